// Stands in for: the DM72 CO2 sensor read by cm_DM72 (InputRegDevice). Readings: --co2 (ppm).
namespace SensorSim
{
    [Device("dm72")]
    public class Dm72 : InputRegDevice
    {
        public Dm72() : base("co2") { }
    }
}
