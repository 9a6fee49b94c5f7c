using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace solvaRia
{
    /// <summary>
    /// Driver for the Telaire T6XXX CO2 sensors over UART, at 19200 baud. Each model speaks the
    /// protocol of its family, the dual-channel 5% variants T6615 and T6715 included. The T6613
    /// and T6615 take the T66xx framed protocol without checksum, [0xFF, 0xFE, length, command,
    /// data]: command 0x02 (read) of 0x03 (gas ppm) is answered [0xFF, 0xFA, 0x02, ppm high, ppm
    /// low]. The T6713 and T6715 take Modbus RTU at 8E1 and address 0x15, with the ppm in input
    /// register 5003 (0x138B). Reads are synchronous.
    /// </summary>
    public class cm_T6XXX_UART : cmSensor
    {
        public cm_T6XXX_UART(int model, string port, string name) : base(port, name)
        {
            Baud = 19200;
            if ((T6XXXModels)model == T6XXXModels.T6713 || (T6XXXModels)model == T6XXXModels.T6715)
            {
                Protocol = packetType.modBus;
                PAR = Parity.Even;
                Address = 0x15;
            }
            else
            {
                // The framed protocol has no checksum, so custom packets get nothing added.
                Protocol = packetType.ir;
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
            List<byte> ppm = null;
            if (Protocol == packetType.modBus)
            {
                ppm = readMEM(mem.INPUT, 0x138B, 1, false, false);
            }
            else if (sendReq(new List<byte> { 0xFF, 0xFE, 0x02, 0x02, 0x03 }, false) && packetBuffer[0].Count >= 5 && packetBuffer[0][1] == 0xFA)
            {
                ppm = packetBuffer[0].GetRange(3, 2);
            }
            if (ppm == null)
            {
                return;
            }
            int value = getInt(ppm, 0, 2, false, false);
            Data.Push(Type(dType.CO2), value, time);
            writeValueForDataType(Type(dType.CO2), value);
        }

        public override void setValues()
        {
            Data.AddType(new cmDataType(dType.CO2));
        }
    }
}
