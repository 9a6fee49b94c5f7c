// Stands in for: the CI1000 CO2 sensor read by cm_1000 (InputRegDevice). Readings: --co2 (ppm).
namespace SensorSim
{
    [Device("ci1000")]
    public class Ci1000 : InputRegDevice
    {
        public Ci1000() : base("co2") { }
    }
}
