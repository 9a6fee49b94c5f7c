// Stands in for: a SenseAir K-series CO2 sensor (a K30, or a K33 ELG/BLG when given --temp and
// --rh) driven by kSeries. K-series memory at address 0xFE: RAM 0x08 CO2 (ppm), 0x12 temperature
// and 0x14 humidity (hundredths), 0x28 the sensor ID (4 bytes), all high byte first. With --i2c
// it also answers the I2C passthrough form [address, 0x20 | count, memHi, memLo, sum of the
// three] with [0x21, count RAM bytes, sum of those]. Readings: --co2 (ppm), --temp (°C), --rh
// (%), --serial (sensor ID).
using System;
using System.Collections.Generic;
using System.Linq;

namespace SensorSim
{
    [Device("k30")]
    public class K30 : KSeriesDevice
    {
        public override void Init()
        {
            Put16(Ram, 0x08, GetInt("co2", 400));
            Put16(Ram, 0x12, (int)Math.Round(Get("temp", 0) * 100));
            Put16(Ram, 0x14, (int)Math.Round(Get("rh", 0) * 100));
            long id = (long)Get("serial", 0);
            Put16(Ram, 0x28, (int)(id >> 16));
            Put16(Ram, 0x2A, (int)id);
        }

        public override int Answer(List<byte> input, List<byte> output)
        {
            if (Has("i2c") && input[0] == Address && input.Count > 1 && (input[1] & 0xF0) == 0x20)
            {
                if (input.Count < 5) return 0;
                if ((byte)input.Skip(1).Take(3).Sum(b => b) != input[4]) return 5;
                var reply = new List<byte> { 0x21 };
                reply.AddRange(Ram.Skip((input[2] << 8) | input[3]).Take(input[1] & 0x0F));
                reply.Add((byte)reply.Sum(b => b));
                output.AddRange(reply);
                return 5;
            }
            return base.Answer(input, output);
        }
    }
}
