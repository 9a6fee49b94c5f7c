// Stands in for: a LuminOx (LOX) O2 sensor, ASCII at 9600 baud. "A\r\n" is answered
// "O pppp.p T +tt.t P pppp % ooo.oo e 0000\r\n": the partial pressure of O2 (mbar, computed from
// the O2 share and the pressure), temperature, pressure and O2; other lines get no answer.
// Readings: --o2 (%), --temp (°C), --press (mbar).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SensorSim
{
    [Device("luminox")]
    public class LuminOx : Device
    {
        public override int Answer(List<byte> input, List<byte> output)
        {
            int end = input.IndexOf(0x0A);
            if (end < 0) return 0;
            if (Encoding.ASCII.GetString(input.ToArray(), 0, end).Trim() == "A")
            {
                double o2 = Get("o2", 20.9), temp = Get("temp", 25), press = Get("press", 1013);
                string line = string.Format(CultureInfo.InvariantCulture, "O {0:0000.0} T {1}{2:000.0} P {3:0000} % {4:000.00} e 0000\r\n",
                    o2 * press / 100, temp < 0 ? "-" : "+", Math.Abs(temp), press, o2);
                output.AddRange(Encoding.ASCII.GetBytes(line));
            }
            return end + 1;
        }
    }
}
