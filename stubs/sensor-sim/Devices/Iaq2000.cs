// Stands in for: the iAQ-2000 VOC sensor read by cm_iAQ2000 (InputRegDevice).
// Readings: --voc (ppm CO2 equivalent).
namespace SensorSim
{
    [Device("iaq2000")]
    public class Iaq2000 : InputRegDevice
    {
        public Iaq2000() : base("voc") { }
    }
}
