using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace solvaRia
{
    /// <summary>
    /// Base of the drivers whose device protocol neither the code nor a public datasheet gives.
    /// They use the project's own Modbus map: the n-th data type given to the constructor is input
    /// register 3 + n (register 3 is the CO2 register of the S11 and ZG09), read with function 0x04
    /// at Address through readMEM, so the value is in the type when Read returns. Decimal types
    /// (temperature, humidity, dew point) are hundredths and signed; the rest unsigned.
    /// </summary>
    public abstract class cmInputRegSensor : cmSensor
    {
        private dType[] types;

        protected cmInputRegSensor(string port, string name, int address, params dType[] types)
            : base(port, name)
        {
            Baud = 9600;
            PAR = Parity.None;
            Protocol = packetType.modBus;
            Address = address;
            this.types = types;
        }

        public override void Configure(bool setLogPage = false)
        {
        }

        public override bool HasLogging()
        {
            return false;
        }

        public override void setValues()
        {
            foreach (dType t in types)
            {
                Data.AddType(new cmDataType(t));
            }
        }

        public override void Read(cmDataType type, DateTime time)
        {
            Read(type.Type, time);
        }

        /// <summary>
        /// Reads the type's register and stores it; without a valid reply nothing is stored
        /// (sendReq has written "No response").
        /// </summary>
        public override void Read(dType type, DateTime time, int ind = 0)
        {
            List<byte> data = readMEM(mem.INPUT, register(type), 1, false, false);
            if (data != null)
            {
                store(type, data, 0, time);
            }
        }

        protected int register(dType type)
        {
            return 3 + Array.IndexOf(types, type);
        }

        /// <summary>
        /// Pushes the register value at offset in data and writes it to the terminal.
        /// </summary>
        protected void store(dType type, List<byte> data, int offset, DateTime time)
        {
            int value = getInt(data, offset, 2, cmDataType.isDec(type), false);
            Data.Push(type, value, time);
            writeValueForDataType(Type(type), value);
        }
    }
}
