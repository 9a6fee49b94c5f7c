// Stands in for: the Cubic CU11xx CO2 sensor driven by cm_CU11xx. Cmd 0x01 reads CO2
// (reply data: CO2 high, low, status 0, 0); cmd 0x03 [high, low] calibrates to that ppm
// (reply without data). Readings: --co2 (ppm).
using System.Collections.Generic;

namespace SensorSim
{
    [Device("cu11xx")]
    public class Cu11xx : CubicDevice
    {
        protected override bool Reply(byte cmd, List<byte> data, List<byte> reply)
        {
            if (cmd == 0x01)
            {
                int co2 = GetInt("co2", 400);
                reply.AddRange(new byte[] { (byte)(co2 >> 8), (byte)co2, 0, 0 });
                return true;
            }
            if (cmd == 0x03 && data.Count == 2) return true;   // calibration acknowledged
            return false;
        }
    }
}
