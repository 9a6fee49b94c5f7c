using System;

namespace solvaRia
{
    /// <summary>
    /// K-series CO2 sensors.
    /// </summary>
    public class kSeries : cmSensor
    {
        public kSeries(int model, string port, string name, bool i2c, int kit, int address, int x) : base(port, name)
        {
            intModel = model;
            Address = address;
        }

        public kSeries(int model, string port, string name, int address, int x) : this(model, port, name, false, 0, address, x)
        {
        }

        public kSeries(string port, int address, int x) : this(0, port, "auto-detect", false, 0, address, x)
        {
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
        }

        public override void Read(dType type, DateTime time, int ind = 0)
        {
        }

        public override void setValues()
        {
        }
    }
}
