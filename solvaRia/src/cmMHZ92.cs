using System;

namespace solvaRia
{
    /// <summary>
    /// Driver for the Winsen MH-Z92/MH-Z95 dual-gas infrared sensors (SensorType MHZ95CO2 and
    /// MHZ95CH4), which speak the 9-byte frames of cmMHZ. As the AQ500 addresses the two gases
    /// with separate command codes, CO2 first (aqCal_MH), the 0x86 read names the gas by its
    /// sensor number: 1 reads CO2, 2 reads CH4. Both come in 0.01 % vol, stored in ppm.
    /// </summary>
    public class cmMHZ92 : cmMHZ
    {
        public cmMHZ92(string port, string name) : base(port, name)
        {
        }

        public override void Read(dType type, DateTime time, int ind = 0)
        {
            readGas(Type(type), (byte)(type == dType.CH4 ? 2 : 1), time);
        }

        public override void setValues()
        {
            Data.AddType(new cmDataType(dType.CO2, 100));
            Data.AddType(new cmDataType(dType.CH4, 100));
        }
    }
}
