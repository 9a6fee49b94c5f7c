// Stands in for: the SAN-11 CO2 detector driven by cm_SAN11. Commands are ASCII "SAN-11 " plus a
// command, with no terminator; one ends at the next "SAN-11 ", at its known length, or after a
// quiet gap:
//   I      -> "SN=<serial>,FW=1.00,LP=<n>s,MD=<0|1>,HA=<alarm>,LA=<alarm>\r\n"
//   D      -> CSV log lines "yyyy,M,d,H,m,s,gas,temp,rh,pressure,alarm\r\n" (no end marker)
//   Pnnn (log period, s), M<n> (man down), H<i>/L<i> (alarm index 0..4), TCyyMMddHHmmss,
//   RES (clear log), AIR, N2 (calibrations): kept, no answer.
// Alarm labels by index: 5000ppm, 5000ppm TWA, 10000ppm, 15000ppm, 30000ppm.
// Readings: --serial, --co2 (ppm), --temp, --rh, --press.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SensorSim
{
    [Device("san11")]
    public class San11 : Device
    {
        static readonly string[] alarms = { "5000ppm", "5000ppm TWA", "10000ppm", "15000ppm", "30000ppm" };
        const string Prefix = "SAN-11 ";
        int period = 300, manDown = 0, hi = 2, lo = 0, records = 5;

        public override int Answer(List<byte> input, List<byte> output)
        {
            string s = Encoding.ASCII.GetString(input.ToArray());
            if (!Prefix.StartsWith(s) && !s.StartsWith(Prefix))
            {
                int at = s.IndexOf(Prefix, 1, StringComparison.Ordinal);
                return at > 0 ? at : (Idle ? s.Length : 0);   // noise before a command
            }
            if (s.Length <= Prefix.Length) return 0;
            int end = s.IndexOf(Prefix, Prefix.Length, StringComparison.Ordinal);
            string cmd = s.Substring(Prefix.Length, (end < 0 ? s.Length : end) - Prefix.Length);
            if (end < 0 && !Complete(cmd) && !Idle) return 0;
            Do(cmd, output);
            return Prefix.Length + cmd.Length;
        }

        static bool Complete(string c)
        {
            if (c == "I" || c == "D" || c == "RES" || c == "AIR" || c == "N2") return true;
            if (c.StartsWith("TC")) return c.Length >= 14;
            if (c.StartsWith("P")) return c.Length >= 4;
            return (c.StartsWith("M") || c.StartsWith("H") || c.StartsWith("L")) && c.Length >= 2;
        }

        void Do(string c, List<byte> output)
        {
            int n;
            bool hasNumber = int.TryParse(c.Length > 1 ? c.Substring(1) : "", out n);
            string text = null;
            if (c == "I")
                text = string.Format("SN={0},FW=1.00,LP={1}s,MD={2},HA={3},LA={4}\r\n",
                    GetInt("serial", 12345), period, manDown, alarms[hi], alarms[lo]);
            else if (c == "D") text = Log();
            else if (c == "RES") records = 0;
            else if (c[0] == 'P' && hasNumber) period = n;
            else if (c[0] == 'M' && hasNumber) manDown = n;
            else if (c[0] == 'H' && hasNumber && n >= 0 && n < alarms.Length) hi = n;
            else if (c[0] == 'L' && hasNumber && n >= 0 && n < alarms.Length) lo = n;
            if (text != null) output.AddRange(Encoding.ASCII.GetBytes(text));
        }

        string Log()
        {
            var sb = new StringBuilder();
            var t = new DateTime(2024, 3, 5, 14, 0, 0);
            CultureInfo c = CultureInfo.InvariantCulture;
            for (int i = 0; i < records; i++, t = t.AddSeconds(period))
                sb.AppendFormat(c, "{0},{1},{2},{3},{4},{5},{6},{7:0.0},{8:0.0},{9},0\r\n", t.Year, t.Month, t.Day,
                    t.Hour, t.Minute, t.Second, GetInt("co2", 400) + i, Get("temp", 21.5), Get("rh", 45), Get("press", 1013));
            return sb.ToString();
        }
    }
}
