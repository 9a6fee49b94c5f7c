// Stands in for: a sensor read through the project's own Modbus map (cmInputRegSensor): the n-th
// reading a device names is input register 3 + n (fn 0x04), at address 0xFE unless --address
// is given; --temp and --rh are kept in hundredths, other readings as given.
using System;

namespace SensorSim
{
    public abstract class InputRegDevice : ModbusDevice
    {
        readonly string[] keys;

        protected InputRegDevice(params string[] keys)
        {
            Address = 0xFE;
            this.keys = keys;
        }

        public override void Init()
        {
            for (int i = 0; i < keys.Length; i++)
                Input[3 + i] = (ushort)Math.Round(Get(keys[i], 0) * (keys[i] == "temp" || keys[i] == "rh" ? 100 : 1));
        }
    }
}
