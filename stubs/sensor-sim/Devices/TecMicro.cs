// Stands in for: the TecMicro CO2 sensor read by cm_TecMicro (InputRegDevice).
// Readings: --co2 (ppm).
namespace SensorSim
{
    [Device("tecmicro")]
    public class TecMicro : InputRegDevice
    {
        public TecMicro() : base("co2") { }
    }
}
