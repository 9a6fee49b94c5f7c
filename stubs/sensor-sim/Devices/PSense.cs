// Stands in for: the pSense (SQ-100) CO2 sensor read by cm_pSense. It streams one text line
// about every 400 ms, unprompted, with ':'-separated fields, each a letter then a number:
// "C 612:T 21.50:H 45.00:w 14.80:d 9.10\r\n" (CO2 ppm, temperature °C, humidity %,
// wet bulb °C, dew point °C). Requests are read and ignored. Readings: --co2 --temp --rh
// --wet --dew.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SensorSim
{
    [Device("psense")]
    public class PSense : Device
    {
        int ticks;

        public override int Answer(List<byte> input, List<byte> output) { return input.Count; }

        public override void Tick(List<byte> output)
        {
            if (ticks++ % 2 != 0) return;
            CultureInfo c = CultureInfo.InvariantCulture;
            string line = string.Format(c, "C {0}:T {1:0.00}:H {2:0.00}:w {3:0.00}:d {4:0.00}\r\n",
                GetInt("co2", 400), Get("temp", 21.5), Get("rh", 45), Get("wet", 14.8), Get("dew", 9.1));
            output.AddRange(Encoding.ASCII.GetBytes(line));
        }
    }
}
