// Stands in for: a SenseAir LP8 CO2 sensor at Modbus address 0x68 (K-series memory access).
// Writing a calculation control byte to RAM 0x80 (function 0x41) makes a measurement: the
// concentration goes to RAM 0x9A (ppm) and the space temperature to 0xA2 (0.01 °C), high byte
// first, where a RAM read (0x44) finds them. Readings: --co2 (ppm), --temp (°C).
using System.Collections.Generic;

namespace SensorSim
{
    [Device("lp8")]
    public class Lp8 : KSeriesDevice
    {
        public Lp8() { Address = 0x68; }

        protected override void Other(List<byte> frame, List<byte> reply)
        {
            base.Other(frame, reply);
            if (frame[1] == 0x41 && ((frame[2] << 8) | frame[3]) == 0x80)
            {
                Put16(Ram, 0x9A, GetInt("co2", 400));
                Put16(Ram, 0xA2, (int)System.Math.Round(Get("temp", 25) * 100));
            }
        }
    }
}
