// Stands in for: the SenseAir S11 CO2 sensor driven by cm_S11. Modbus RTU: CO2 in input
// register 3 (fn 0x04); holding registers 1 command (0x7C05 background, 0x7C07 zero
// calibration), 2 calibration target, 0x0B measurement period (s), 0x0D ABC period (h).
// K-series memory: RAM 0x20 and EEPROM 0x00 hold the Modbus address; the device answers at the
// address written to RAM from then on. With --i2c it also answers the I2C passthrough form:
// [address, 0x30] with a one-byte acknowledge, [address, 0x06] with the CO2 as two bytes, high
// byte first. Readings: --co2 (ppm).
using System.Collections.Generic;

namespace SensorSim
{
    [Device("s11")]
    public class S11 : KSeriesDevice
    {
        public override void Init()
        {
            Input[3] = (ushort)GetInt("co2", 400);
            Holding[1] = 0;
            Holding[2] = 400;
            Holding[0x0B] = 16;
            Holding[0x0D] = 180;
            Ram[0x20] = (byte)Address;
            Eeprom[0x00] = (byte)Address;
        }

        protected override void Other(List<byte> frame, List<byte> reply)
        {
            base.Other(frame, reply);
            Address = Ram[0x20];
        }

        public override int Answer(List<byte> input, List<byte> output)
        {
            if (Has("i2c") && input.Count == 2 && input[0] == Address && (input[1] == 0x30 || input[1] == 0x06))
            {
                if (input[1] == 0x30) output.Add(0x01);
                else { output.Add((byte)(Input[3] >> 8)); output.Add((byte)Input[3]); }
                return 2;
            }
            return base.Answer(input, output);
        }
    }
}
