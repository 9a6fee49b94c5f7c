using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;

namespace solvaRia
{
    /// <summary>
    /// Driver for the GSS CO2 sensors (COZIR and its range variants; frmMain reads the Gascard
    /// through it too) in their ASCII command protocol at 9600 baud, 8N1: a command letter, any
    /// argument and CR LF, answered by a line that echoes the letter, "Z\r\n" by " Z 00412\r\n".
    /// The sensors power up streaming readings, so setValues first switches to polling ("K 2")
    /// and then asks the multiplier (".", " . 00010"), by which every Z reading is scaled to ppm
    /// through the type's Mult. Until the sensor reports it, the multiplier of the model's range
    /// applies. kit other than 0 flashes the UART passthrough firmware first. Reads are
    /// synchronous.
    /// </summary>
    public class cmCozir : cmSensor
    {
        /// <summary>
        /// By model index: 0-1%, 0-5%, 0-20%, 0-65%, 0-100%.
        /// </summary>
        static readonly int[] rangeMultipliers = { 1, 10, 10, 100, 100 };

        int multiplier;

        public cmCozir(int model, string port, string name, int kit)
            : this(port, name, kit, rangeMultipliers[model])
        {
        }

        protected cmCozir(string port, string name, int kit, int rangeMultiplier) : base(port, name)
        {
            Baud = 9600;
            PAR = Parity.None;
            Protocol = packetType.ascii;
            multiplier = rangeMultiplier;
            if (kit != 0)
            {
                PassthroughFirmware.upload(false, port, kit);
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
            int value = ask("Z");
            if (value == -255)
            {
                return;
            }
            Data.Push(Type(type), value, time);
            writeValueForDataType(Type(type), value);
        }

        public override void setValues()
        {
            ask("K 2");
            int reported = ask(".");
            if (reported > 0)
            {
                multiplier = reported;
            }
            Data.AddType(new cmDataType(dType.CO2, multiplier));
        }

        /// <summary>
        /// Sends the command with CR LF and gives the number after the letter echoed in the reply,
        /// or -255 without one. A line streamed before polling began may come first, so up to
        /// three more lines are read for the echo.
        /// </summary>
        int ask(string command)
        {
            clearPort();
            if (!sendReq(new List<byte>(Encoding.ASCII.GetBytes(command)), true))
            {
                return -255;
            }
            string key = " " + command[0] + " ";
            string line = asText(packetBuffer[0]);
            for (int i = 0; i < 3 && !line.Contains(key); i++)
            {
                line = readln();
            }
            if (!line.Contains(key))
            {
                writeLine("Invalid response!", 0);
                return -255;
            }
            return (int)getDigits(line.Substring(line.IndexOf(key) + key.Length), false);
        }
    }
}
