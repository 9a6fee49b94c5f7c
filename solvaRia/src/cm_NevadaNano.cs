using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace solvaRia
{
    /// <summary>
    /// Driver for the MPS flammable gas sensor, by the UART protocol of its public user manual:
    /// 38400 baud, 8N1. A request is an 8-byte header, each field two bytes, low byte first:
    /// command, payload length, reserved (0) and a CRC-16/CCITT (polynomial 0x1021, start 0xFFFF)
    /// over the header, taken with the CRC field zero, and the payload, which follows. A reply is
    /// command, status, length (2 bytes), CRC (2 bytes), then the payload, checked the same way.
    /// Readings are little-endian floats: gas (command 0x03, %LEL, stored as CH4), temperature
    /// (0x21, °C) and humidity (0x23, %). Reads are synchronous. Address, i2c and kit are unused
    /// (frmMain passes false and 0).
    /// </summary>
    public class cm_NevadaNano : cmSensor
    {
        public cm_NevadaNano(string port, string name, int address, bool i2c = false, int kit = 0)
            : base(port, name)
        {
            Baud = 38400;
            PAR = Parity.None;
            // The CRC sits inside the header, so custom packets go out as typed ("Auto-add nothing").
            Protocol = packetType.ir;
            Address = address;
        }

        public override void Configure(bool setLogPage = false)
        {
        }

        public override bool HasLogging()
        {
            return false;
        }

        /// <summary>
        /// Declares the types and starts continuous measurement (command 0x61, payload 2).
        /// </summary>
        public override void setValues()
        {
            Data.AddType(new cmDataType(dType.CH4));
            Data.AddType(new cmDataType(dType.TEMP));
            Data.AddType(new cmDataType(dType.RH));
            sendReq(request(0x61, 0x02), false);
        }

        public override void Read(cmDataType type, DateTime time)
        {
            Read(type.Type, time);
        }

        /// <summary>
        /// Stores the reading rounded, in hundredths for the decimal types. A reply without a
        /// 4-byte payload (an error status) or with a wrong CRC stores nothing.
        /// </summary>
        public override void Read(dType type, DateTime time, int ind = 0)
        {
            byte cmd = (byte)(type == dType.CH4 ? 0x03 : type == dType.TEMP ? 0x21 : 0x23);
            if (!sendReq(request(cmd), false))
            {
                return;
            }
            List<byte> reply = packetBuffer[0];
            if (reply.Count < 10 || reply[0] != cmd || reply[2] != 4 || crc(reply, 4) != reply[4] + (reply[5] << 8))
            {
                writeLine("Invalid response", 0);
                return;
            }
            float reading = BitConverter.ToSingle(reply.ToArray(), 6);
            int value = (int)Math.Round(cmDataType.isDec(type) ? reading * 100 : reading);
            Data.Push(type, value, time);
            writeValueForDataType(Type(type), value);
        }

        private List<byte> request(byte cmd, params byte[] payload)
        {
            List<byte> packet = new List<byte> { cmd, 0, (byte)payload.Length, 0, 0, 0, 0, 0 };
            packet.AddRange(payload);
            ushort sum = crc(packet, 6);
            packet[6] = (byte)sum;
            packet[7] = (byte)(sum >> 8);
            return packet;
        }

        /// <summary>
        /// CRC-16/CCITT of the header and the payload that its length at [2] gives (payloads here
        /// are under 256 bytes), with the two CRC bytes at at taken as zero.
        /// </summary>
        private static ushort crc(List<byte> packet, int at)
        {
            int end = Math.Min(packet.Count, at + 2 + packet[2]);
            ushort sum = 0xFFFF;
            for (int i = 0; i < end; i++)
            {
                sum ^= (ushort)((i == at || i == at + 1 ? 0 : packet[i]) << 8);
                for (int b = 0; b < 8; b++)
                {
                    sum = (sum & 0x8000) != 0 ? (ushort)((sum << 1) ^ 0x1021) : (ushort)(sum << 1);
                }
            }
            return sum;
        }
    }
}
