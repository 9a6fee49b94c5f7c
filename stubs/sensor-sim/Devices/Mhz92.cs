// Stands in for: a Winsen MH-Z92/MH-Z95 dual-gas sensor (cmMHZ92), the frames of the mhz device;
// the 0x86 read of sensor number 1 answers CO2, of 2 CH4, both in 0.01 % vol.
// Readings: --co2, --ch4 (ppm).
using System;

namespace SensorSim
{
    [Device("mhz92")]
    public class Mhz92 : Mhz
    {
        protected override int Gas(byte sensor)
        {
            return (int)Math.Round(Get(sensor == 2 ? "ch4" : "co2", 0) / 100);
        }
    }
}
