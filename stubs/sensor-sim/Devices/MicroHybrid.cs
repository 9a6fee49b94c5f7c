// Stands in for: the MicroHybrid CO2 sensor read by cm_MicroHybrid (InputRegDevice).
// Readings: --co2 (ppm).
namespace SensorSim
{
    [Device("microhybrid")]
    public class MicroHybrid : InputRegDevice
    {
        public MicroHybrid() : base("co2") { }
    }
}
