using System;
using System.Collections.Generic;

namespace solvaRia
{
    /// <summary>
    /// Driver for the EC/MX series (EC200 electrochemical, MX200 and LOX O2 sensors) at 9600 baud.
    /// The LOX O2 speaks the LuminOx ASCII protocol of its datasheet: "A" with CR LF is answered
    /// "O ppO2(mbar) T temperature(°C) P pressure(mbar) % O2(%) e status". For the EC200 and
    /// MX200 the code gives no protocol, so they read with the project's Modbus fallback: input
    /// registers from 0 hold the types in Data.Types order, in the units of the AQ500's MX slots
    /// (gas in ppm, or 0.01 % for the MX200 CO and any O2; ppO2 0.01 mbar; temperature and RH
    /// 0.1; pressure mbar). With rs485 the sensor answers at its bus address, else at the
    /// any-sensor address 0xFE. A nonzero kit gets the UART passthrough firmware first. One
    /// synchronous read fills every type.
    /// </summary>
    public class cmEC200 : cmSensor
    {
        /// <summary>
        /// The model name split into words, e.g. "MX200", "CO", "5%".
        /// </summary>
        private string[] model;

        public cmEC200(int model, string port, string name, int address, bool rs485, int kit) : base(port, name)
        {
            this.model = getSensorTypes()[15].Models[model].Split(' ');
            Baud = 9600;
            Address = rs485 ? address : 0xFE;
            Protocol = this.model[0] == "LOX" ? packetType.ascii : packetType.modBus;
            if (kit != 0)
            {
                PassthroughFirmware.upload(false, port, kit);
            }
        }

        /// <summary>
        /// Sends a custom packet, with the checksum of Protocol when addChecksum is set (CR LF for
        /// the LOX O2, the Modbus CRC for the others). sendReq shows the reply in the terminal in
        /// hex; an ASCII reply is shown as text too.
        /// </summary>
        public void sendRequest(List<byte> packet, bool addChecksum)
        {
            if (sendReq(packet, addChecksum, 1) && Protocol == packetType.ascii)
            {
                writeLine(asText(packetBuffer[0]).TrimEnd(), 2);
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

        /// <summary>
        /// Logging reads once, since one read fills every type.
        /// </summary>
        public override void ReadALL(DateTime time)
        {
            Read(Data.Types[0].Type, time);
        }

        public override void Read(dType type, DateTime time, int ind = 0)
        {
            List<int> values = new List<int>();
            if (Protocol == packetType.ascii)
            {
                string[] fields = sendReq(new List<byte> { (byte)'A' }, true) ? asText(packetBuffer[0]).Split(' ') : new string[0];
                // The fields after O, T, P and % in the units of the types below.
                double[] scale = { 100, 10, 1, 100 };
                for (int i = 0; i < scale.Length && 2 * i + 1 < fields.Length; i++)
                {
                    values.Add((int)Math.Round(getDigits(fields[2 * i + 1], true) * scale[i]));
                }
            }
            else
            {
                List<byte> regs = readMEM(mem.INPUT, 0, Data.Types.Count, false, false);
                for (int i = 0; regs != null && i < Data.Types.Count; i++)
                {
                    values.Add(getInt(regs, 2 * i, 2, Data.Types[i].Type == dType.TEMP, false));
                }
            }
            if (values.Count < Data.Types.Count)
            {
                return;
            }
            for (int i = 0; i < values.Count; i++)
            {
                Data.Push(Data.Types[i], values[i], time);
                writeValueForDataType(Data.Types[i], values[i]);
            }
        }

        public override void setValues()
        {
            if (model[0] == "LOX")
            {
                Data.AddType(new cmDataType(dType.PPO2));
                Data.AddType(new cmDataType(dType.TEMP, 10));
                Data.AddType(new cmDataType(dType.PRESS));
                Data.AddType(new cmDataType(dType.OX, 10));
                return;
            }
            if (model[1] == "O2")
            {
                Data.AddType(new cmDataType(dType.OX, 10));
            }
            else
            {
                Data.AddType(new cmDataType(dType.CO, model[0] == "MX200" ? 100 : 1) { String = model[1] });
            }
            if (model[0] == "MX200" && model[1] == "O2")
            {
                Data.AddType(new cmDataType(dType.PPO2));
            }
            Data.AddType(new cmDataType(dType.TEMP, 10));
            Data.AddType(new cmDataType(dType.RH, 10));
            Data.AddType(new cmDataType(dType.PRESS));
        }
    }
}
