// Stands in for: a GSS CO2 sensor, COZIR or SprintIR (cmCozir, cmAtex), ASCII command protocol:
// each request is a letter, any argument and CR LF, each answer echoes the letter with five
// digits. "K n" sets the mode (" K 0000n"), "Z" gives the CO2 divided by the multiplier
// (" Z 00412"), "." the multiplier (" . 00010"); other lines get no answer. It powers up in
// mode 1, streaming the Z line unprompted, until "K 2" selects polling. Readings: --co2 (ppm),
// --multiplier (1 unless given).
using System;
using System.Collections.Generic;
using System.Text;

namespace SensorSim
{
    [Device("cozir")]
    public class Cozir : Device
    {
        int mode = 1;

        public override int Answer(List<byte> input, List<byte> output)
        {
            int end = input.IndexOf(0x0A);
            if (end < 0) return 0;
            string cmd = Encoding.ASCII.GetString(input.ToArray(), 0, end).Trim();
            int n;
            if (cmd.StartsWith("K ") && int.TryParse(cmd.Substring(2), out n)) Line(output, 'K', mode = n);
            else if (cmd == "Z") Line(output, 'Z', Z());
            else if (cmd == ".") Line(output, '.', GetInt("multiplier", 1));
            return end + 1;
        }

        public override void Tick(List<byte> output)
        {
            if (mode == 1) Line(output, 'Z', Z());
        }

        int Z() { return (int)Math.Round(Get("co2", 400) / GetInt("multiplier", 1)); }

        static void Line(List<byte> output, char letter, int value)
        {
            output.AddRange(Encoding.ASCII.GetBytes(string.Format(" {0} {1:00000}\r\n", letter, value)));
        }
    }
}
