// Stands in for: an OX-100 zirconia O2 sensor, read with the project's Modbus fallback at its
// address (default 1): input register 0 holds the O2 in 0.01 %. Readings: --o2 (%).
namespace SensorSim
{
    [Device("ox100")]
    public class Ox100 : ModbusDevice
    {
        public Ox100() { Address = 1; }

        public override void Init()
        {
            Input[0] = (ushort)System.Math.Round(Get("o2", 20.9) * 100);
        }
    }
}
