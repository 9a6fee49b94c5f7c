// Stands in for: a Telaire T6613 or T6615 CO2 sensor, T66xx framed UART protocol without
// checksum. A request is [0xFF, 0xFE, len, cmd, data (len-1 bytes)]; the read command 0x02 of
// the gas concentration 0x03 is answered [0xFF, 0xFA, 0x02, ppm high, ppm low], other requests
// get no answer. Readings: --co2 (ppm).
using System.Collections.Generic;

namespace SensorSim
{
    [Device("t6613")]
    public class T6613 : Device
    {
        public override int Answer(List<byte> input, List<byte> output)
        {
            if (input[0] != 0xFF) return 1;
            if (input.Count < 3) return 0;
            int len = input[2] + 3;
            if (input.Count < len) return 0;
            if (input[1] == 0xFE && len == 5 && input[3] == 0x02 && input[4] == 0x03)
            {
                int ppm = GetInt("co2", 400);
                output.AddRange(new byte[] { 0xFF, 0xFA, 0x02, (byte)(ppm >> 8), (byte)ppm });
            }
            return len;
        }
    }
}
