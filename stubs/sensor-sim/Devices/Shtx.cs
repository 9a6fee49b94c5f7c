// Stands in for: the Cubic SHTx methane sensor driven by cm_SHTx. Cmd 0x01 reads CH4 in
// hundreds of ppm (reply data: high, low, status 0, 0; the driver multiplies by 100); cmd 0x4C
// [0, high, low] span-calibrates, cmd 0x4B [0, 0, 0] zero-calibrates (replies without data).
// Readings: --ch4 (ppm).
using System.Collections.Generic;

namespace SensorSim
{
    [Device("shtx")]
    public class Shtx : CubicDevice
    {
        protected override bool Reply(byte cmd, List<byte> data, List<byte> reply)
        {
            if (cmd == 0x01)
            {
                int ch4 = GetInt("ch4", 0) / 100;
                reply.AddRange(new byte[] { (byte)(ch4 >> 8), (byte)ch4, 0, 0 });
                return true;
            }
            if (cmd == 0x4C && data.Count == 3) return true;   // span calibration acknowledged
            if (cmd == 0x4B) return true;                      // zero calibration acknowledged
            return false;
        }
    }
}
