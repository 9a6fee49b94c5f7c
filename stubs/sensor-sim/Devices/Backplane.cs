// Stands in for: the Backplane platform read by bpPlatform (InputRegDevice).
// Readings: --co2 (ppm), --temp (°C), --rh (%).
namespace SensorSim
{
    [Device("backplane")]
    public class Backplane : InputRegDevice
    {
        public Backplane() : base("co2", "temp", "rh") { }
    }
}
