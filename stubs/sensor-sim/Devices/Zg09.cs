// Stands in for: the ZG09 CO2 sensor driven by cm_ZG09. Modbus RTU: CO2 in input register 3
// (fn 0x04); holding registers 0 Modbus address, 6 I2C address, 7 pressure compensation,
// 16 barometric altitude (m), 31 ABC period (h), 40 calibration (400 = fresh air, 0 = zero).
// With --i2c it also answers the I2C passthrough form [address, 0x03] with two bytes, low byte
// first. Readings: --co2 (ppm).
using System.Collections.Generic;

namespace SensorSim
{
    [Device("zg09")]
    public class Zg09 : ModbusDevice
    {
        public Zg09() { Address = 1; }

        public override void Init()
        {
            Input[3] = (ushort)GetInt("co2", 400);
            Holding[0] = (ushort)Address;
            Holding[6] = (ushort)GetInt("i2c-address", Address);
            Holding[7] = 1;
            Holding[16] = 0;
            Holding[31] = 168;
            Holding[40] = 0;
        }

        protected override void Written(int reg, ushort value)
        {
            if (reg == 0) Address = value & 0xFF;   // answers at the new address from now on
        }

        public override int Answer(List<byte> input, List<byte> output)
        {
            // A lone [address, 0x03] is the I2C passthrough read; a Modbus 0x03 frame is 8 bytes.
            if (Has("i2c") && input.Count == 2 && input[0] == Address && input[1] == 0x03)
            {
                output.Add((byte)Input[3]);
                output.Add((byte)(Input[3] >> 8));
                return 2;
            }
            return base.Answer(input, output);
        }
    }
}
