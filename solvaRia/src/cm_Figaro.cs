using System;
using System.Collections.Generic;

namespace solvaRia
{
    /// <summary>
    /// Driver for the Figaro CDM7160 CO2 module at its address 0x69. Over I2C it is reached
    /// through the I2C passthrough firmware, flashed first whatever the kit, as cm_ZG09 does:
    /// the passthrough form [address, 0x03] reads two bytes from register 0x03 on, the module's
    /// DAL and DAH, so the ppm comes low byte first. Over UART (9600 baud) the code gives no
    /// frame layout, so it reads with the project's Modbus fallback: input register 3, the number
    /// of the CO2 register in the I2C map, at the same address; a nonzero kit gets the UART
    /// passthrough firmware first. Reads are synchronous.
    /// </summary>
    public class cm_Figaro : cmSensor
    {
        public cm_Figaro(int model, string port, string name, bool i2c, int kit) : base(port, name)
        {
            Baud = 9600;
            Address = 0x69;
            Protocol = i2c ? packetType.I2C : packetType.modBus;
            if (i2c || kit != 0)
            {
                PassthroughFirmware.upload(i2c, port, kit);
            }
        }

        public override void Configure(bool setLogPage = false)
        {
        }

        public override bool HasLogging()
        {
            return false;
        }

        public override void Read(cmDataType type, DateTime time)
        {
            Read(type.Type, time);
        }

        public override void Read(dType type, DateTime time, int ind = 0)
        {
            bool i2c = Protocol == packetType.I2C;
            List<byte> ppm = null;
            if (!i2c)
            {
                ppm = readMEM(mem.INPUT, 3, 1, false, false);
            }
            else if (sendReq(new List<byte> { (byte)Address, 0x03 }, false) && packetBuffer[0].Count >= 2)
            {
                ppm = packetBuffer[0];
            }
            if (ppm == null)
            {
                return;
            }
            int value = getInt(ppm, 0, 2, false, i2c);
            Data.Push(Type(dType.CO2), value, time);
            writeValueForDataType(Type(dType.CO2), value);
        }

        public override void setValues()
        {
            Data.AddType(new cmDataType(dType.CO2));
        }
    }
}
