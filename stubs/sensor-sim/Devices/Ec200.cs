// Stands in for: an EC200 or MX200 sensor, read with the project's Modbus fallback at its RS-485
// address (default 1) or the any-sensor address 0xFE. Input registers from 0 hold, in this order:
// the gas (--o2, or --co for the MX200 CO, in 0.01 %, else --gas as given), --ppo2 (0.01 mbar)
// when given, --temp (0.1 °C), --rh (0.1 %) and --press (mbar).
using System;

namespace SensorSim
{
    [Device("ec200")]
    public class Ec200 : ModbusDevice
    {
        public Ec200() { Address = 1; }

        protected override bool IsMine(byte address) { return address == Address || address == 0xFE; }

        public override void Init()
        {
            int r = 0;
            string percent = Has("o2") ? "o2" : "co";
            Input[r++] = (ushort)(Has(percent) ? Math.Round(Get(percent, 0) * 100) : GetInt("gas", 0));
            if (Has("ppo2")) Input[r++] = (ushort)Math.Round(Get("ppo2", 0) * 100);
            Input[r++] = (ushort)Math.Round(Get("temp", 25) * 10);
            Input[r++] = (ushort)Math.Round(Get("rh", 50) * 10);
            Input[r++] = (ushort)GetInt("press", 1013);
        }
    }
}
