// Stands in for: the Flux CO2 sensor read by cmFlux (InputRegDevice). Readings: --co2 (ppm).
namespace SensorSim
{
    [Device("flux")]
    public class Flux : InputRegDevice
    {
        public Flux() : base("co2") { }
    }
}
