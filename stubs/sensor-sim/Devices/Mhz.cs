// Stands in for: a Winsen MH-Z16, MH-Z14A or MH-Z19 CO2 sensor (cmMHZ). 9-byte frames [0xFF,
// sensor number, command, 5 data bytes, checksum], the checksum 0xFF minus the byte-wrapped sum
// of bytes 1 to 7, plus 1. The read 0x86 with a valid checksum is answered [0xFF, 0x86, ppm
// high, ppm low, 0, 0, 0, 0, checksum]; anything else gets no answer. Readings: --co2 (ppm);
// --bad-checksum sends every reply with its checksum off by one.
using System.Collections.Generic;

namespace SensorSim
{
    [Device("mhz")]
    public class Mhz : Device
    {
        public override int Answer(List<byte> input, List<byte> output)
        {
            if (input[0] != 0xFF) return 1;
            if (input.Count < 9) return 0;
            if (input[2] == 0x86 && input[8] == Checksum(input))
            {
                int v = Gas(input[1]);
                var reply = new List<byte> { 0xFF, 0x86, (byte)(v >> 8), (byte)v, 0, 0, 0, 0 };
                reply.Add((byte)(Checksum(reply) + (Has("bad-checksum") ? 1 : 0)));
                output.AddRange(reply);
            }
            return 9;
        }

        /// <summary>The value the read of that sensor number answers.</summary>
        protected virtual int Gas(byte sensor) { return GetInt("co2", 400); }

        static byte Checksum(List<byte> frame)
        {
            byte sum = 0;
            for (int i = 1; i < 8; i++) sum += frame[i];
            return (byte)(0xFF - sum + 1);
        }
    }
}
