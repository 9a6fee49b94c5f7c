using System;
using System.Collections.Generic;

namespace solvaRia
{
    /// <summary>
    /// Driver for the SenseAir LP8 CO2 sensor, Modbus on UART at 9600 baud and address 0x68, as
    /// its integration guideline describes: writing the calculation control byte 0x10 (initial
    /// measurement) to RAM 0x80 with function 0x41 starts a measurement, then function 0x44 reads
    /// RAM from 0x80, where 0x9A holds the concentration (ppm, filtered and pressure compensated)
    /// and 0xA2 the space temperature (0.01 °C). The sensor needs a host board for its power and
    /// ready lines, so kit normally names one, which gets the UART passthrough firmware first.
    /// One synchronous read fills every type: frmMain gives the LP8 a single "Read Sensor" button.
    /// </summary>
    public class cm_LP8 : cmSensor
    {
        public cm_LP8(int model, string port, string name, int kit) : base(port, name)
        {
            Baud = 9600;
            Protocol = packetType.kSeries;
            Address = 0x68;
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

        /// <summary>
        /// Logging reads once, since one read fills every type.
        /// </summary>
        public override void ReadALL(DateTime time)
        {
            Read(dType.CO2, time);
        }

        public override void Read(dType type, DateTime time, int ind = 0)
        {
            List<byte> start = new List<byte> { (byte)Address, 0x41, 0x00, 0x80, 0x01, 0x10 };
            List<byte> ram = sendReq(start, true) ? readMEM(mem.RAM, 0x80, 0x2C, false, false) : null;
            if (ram == null)
            {
                return;
            }
            int co2 = getInt(ram, 0x9A - 0x80, 2, true, false);
            int temp = getInt(ram, 0xA2 - 0x80, 2, true, false);
            Data.Push(Type(dType.CO2), co2, time);
            writeValueForDataType(Type(dType.CO2), co2);
            Data.Push(Type(dType.TEMP), temp, time);
            writeValueForDataType(Type(dType.TEMP), temp);
        }

        public override void setValues()
        {
            Data.AddType(new cmDataType(dType.CO2));
            Data.AddType(new cmDataType(dType.TEMP));
        }
    }
}
