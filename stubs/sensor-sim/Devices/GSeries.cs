// Stands in for: the G-Series (G100) CO sensor read by gSeries (InputRegDevice).
// Readings: --co (ppm).
namespace SensorSim
{
    [Device("gseries")]
    public class GSeries : InputRegDevice
    {
        public GSeries() : base("co") { }
    }
}
