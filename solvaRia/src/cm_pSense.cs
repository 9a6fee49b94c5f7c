/*
 * Caches the latest sensor readings parsed from incoming ASCII serial packets and pushes a chosen
 * one into the data store when asked. packetReceived updates five cached fields, keyed by each
 * line's leading letter. Read later turns the cached value into an integer and pushes it with the
 * caller's timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace solvaRia
{
    public class cm_pSense : cmSensor
    {
        /// <summary>
        /// Every cached value starts at zero, so a Read before any matching packet has arrived
        /// pushes 0.
        /// </summary>
        double lastCo2 = 0;
        double lastDew = 0;
        double lastWet = 0;
        double lastTemp = 0;
        double lastHum = 0;

        public cm_pSense(string port, string name) : base(port, name)
        {
            Baud = 9600;
            Protocol = packetType.ASCII;
        }


        public override bool HasLogging()
        {
            return false;
        }

        public override void Read(dType type, DateTime time, int ind = 0)
        {
            // A type outside the switch below keeps this 0.
            double val = 0;

            int stored = 0;

            switch (type)
            {
                case dType.CO2: val = lastCo2; break;
                case dType.TEMP: val = lastTemp; break;
                case dType.RH: val = lastHum; break;
                case dType.DEW: val = lastDew; break;
                case dType.WET: val = lastWet; break;
            }

            // Types with decimals are stored as hundredths, e.g. 21.57 becomes 2157.
            if (Type(type).Dec)
            {
                stored = (int)Math.Round(val * 100);
            }
            else
            {
                // Types without decimals are truncated rather than rounded, e.g. 412.9 is stored
                // as 412.
                stored = (int)val;
            }

            Data.Push(type, stored, time);
        }

        public override void Read(cmDataType type, DateTime time)
        {
            Read(type.Type, time);
        }

        public override bool Calibrate(dType type, int val, int ind = 0)
        {
            return false;
        }

        public override void Configure(bool setLogPage = false)
        {

        }

        public override void setValues()
        {
            Data.AddType(new cmDataType(dType.CO2));
            Data.AddType(new cmDataType(dType.TEMP));
            Data.AddType(new cmDataType(dType.RH));
            Data.AddType(new cmDataType(dType.WET));
            Data.AddType(new cmDataType(dType.DEW));
        }

        public override void packetReceived(List<byte> packet)
        {
            // Turning CRLF into colons lets a single Split handle both line breaks and colon
            // separators.
            string data = asText(packet).Replace("\r\n", ":");

            foreach (string line in data.Split(':'))
            {
                double val = getDigits(line, false);

                // Lines containing "$" or giving the -255 result are skipped.
                if (line.Contains("$") == false && val != -255)
                {
                    // The key letters are case-sensitive, and a line starting with any other
                    // letter changes nothing.
                    switch (line[0])
                    {
                        case 'C': lastCo2 = val; break;
                        case 'H': lastHum = val; break;
                        case 'T': lastTemp = val; break;
                        case 'w': lastWet = val; break;
                        case 'd': lastDew = val; break;
                    }
                }
            }
        }
    }
}
