// Stands in for: the Cubic PM20xxU/PM50xxU particle sensor driven by cm_PMxx. Cmd 0x0B [0x07]
// reads the measurement: 13 big-endian 4-byte fields (version, size, reserved, PM1/PM2.5/PM10,
// raw PM1/PM2.5, PM1/PM2.5/PM10 (the three the driver records), 2 reserved), 56 bytes in all.
// Cmd 0x03 [high, low] calibrates.
// Readings: --pm1 --pm25 --pm10 (ug/m3).
using System.Collections.Generic;

namespace SensorSim
{
    [Device("pmxx")]
    public class Pmxx : CubicDevice
    {
        protected override bool Reply(byte cmd, List<byte> data, List<byte> reply)
        {
            if (cmd == 0x0B)
            {
                int pm1 = GetInt("pm1", 0), pm25 = GetInt("pm25", 0), pm10 = GetInt("pm10", 0);
                foreach (int v in new[] { 1, 52, 0, pm1, pm25, pm10, pm1, pm25, pm1, pm25, pm10, 0, 0 })
                    reply.AddRange(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
                return true;
            }
            if (cmd == 0x03 && data.Count == 2) return true;   // calibration acknowledged
            return false;
        }
    }
}
