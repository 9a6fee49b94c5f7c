using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace solvaRia
{
    /// <summary>
    /// Driver for the Winsen MH-Z16, MH-Z14A and MH-Z19 infrared CO2 sensors on UART at 9600
    /// baud, 8N1. Every command is a 9-byte frame: 0xFF, the sensor number (1), the command, five
    /// data bytes and a checksum. Command 0x86 reads the concentration, answered [0xFF, 0x86, ppm
    /// high, ppm low, four more bytes, checksum]. A reply whose checksum does not match is refused.
    /// Reads are synchronous.
    /// </summary>
    public class cmMHZ : cmSensor
    {
        public cmMHZ(string port, string name) : base(port, name)
        {
            Baud = 9600;
            PAR = Parity.None;
            // The checksum is part of every frame the driver builds, so custom packets get
            // nothing added.
            Protocol = packetType.ir;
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
            readGas(Type(type), 1, time);
        }

        public override void setValues()
        {
            Data.AddType(new cmDataType(dType.CO2));
        }

        /// <summary>
        /// Sends the 0x86 read to the given sensor number and pushes the value of the reply, in
        /// the units of the sensor scaled by the type's Mult.
        /// </summary>
        protected void readGas(cmDataType type, byte sensor, DateTime time)
        {
            List<byte> req = new List<byte> { 0xFF, sensor, 0x86, 0x00, 0x00, 0x00, 0x00, 0x00 };
            req.Add(checksum(req));
            clearPort();
            if (!sendReq(req, false))
            {
                return;
            }
            List<byte> r = packetBuffer[0];
            if (r.Count < 9 || r[0] != 0xFF || r[1] != 0x86 || r[8] != checksum(r))
            {
                writeLine("Invalid response!", 0);
                return;
            }
            int value = getInt(r, 2, 2, false, false);
            Data.Push(type, value, time);
            writeValueForDataType(type, value);
        }

        /// <summary>
        /// 0xFF minus the byte-wrapped sum of bytes 1 to 7, plus 1: 0x79 for the CO2 read.
        /// </summary>
        static byte checksum(List<byte> frame)
        {
            byte sum = 0;
            for (int i = 1; i < 8; i++)
            {
                sum += frame[i];
            }
            return (byte)(0xFF - sum + 1);
        }
    }
}
