// Stands in for: a Figaro CDM7160 CO2 module at address 0x69. Over UART it answers the project's
// Modbus fallback, with the ppm in input register 3; with --i2c it also answers the I2C
// passthrough form [address, 0x03] with the registers DAL and DAH, the ppm low byte first.
// Readings: --co2 (ppm).
using System.Collections.Generic;

namespace SensorSim
{
    [Device("cdm7160")]
    public class Cdm7160 : ModbusDevice
    {
        public Cdm7160() { Address = 0x69; }

        public override void Init()
        {
            Input[3] = (ushort)GetInt("co2", 400);
        }

        public override int Answer(List<byte> input, List<byte> output)
        {
            if (!Has("i2c") || input[0] != Address) return base.Answer(input, output);
            if (input.Count < 2) return 0;
            if (input[1] == 0x03) output.AddRange(new[] { (byte)Input[3], (byte)(Input[3] >> 8) });
            return 2;
        }
    }
}
