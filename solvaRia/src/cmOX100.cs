using System;
using System.Collections.Generic;

namespace solvaRia
{
    /// <summary>
    /// Driver for the OX-100 zirconia O2 sensor at its Modbus address, 9600 baud. The code gives
    /// no protocol of its own (cmAQ500 only sends it command words through the AQ500), so it reads
    /// with the project's Modbus fallback: input register 0 holds the O2 in 0.01 %, which the type
    /// scales by 10, as cmAQ500 scales its OX100 slot. Reads are synchronous.
    /// </summary>
    public class cmOX100 : cmSensor
    {
        public cmOX100(string port, string name, int address) : base(port, name)
        {
            Baud = 9600;
            Protocol = packetType.modBus;
            Address = address;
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
            List<byte> o2 = readMEM(mem.INPUT, 0, 1, false, false);
            if (o2 == null)
            {
                return;
            }
            int value = getInt(o2, 0, 2, false, false);
            Data.Push(Type(dType.OX), value, time);
            writeValueForDataType(Type(dType.OX), value);
        }

        public override void setValues()
        {
            Data.AddType(new cmDataType(dType.OX, 10));
        }
    }
}
