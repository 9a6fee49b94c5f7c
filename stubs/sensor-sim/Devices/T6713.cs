// Stands in for: a Telaire T6713 or T6715 CO2 sensor, Modbus RTU at address 0x15 with the ppm in
// input register 5003. Readings: --co2 (ppm).
namespace SensorSim
{
    [Device("t6713")]
    public class T6713 : ModbusDevice
    {
        public T6713() { Address = 0x15; }

        public override void Init()
        {
            Input[5003] = (ushort)GetInt("co2", 400);
        }
    }
}
