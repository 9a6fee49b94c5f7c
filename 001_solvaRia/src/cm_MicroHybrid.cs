using System;
using System.Collections.Generic;

namespace solvaRia
{
    /// <summary>
    /// Skeleton: its driver issue writes it.
    /// </summary>
    public class cm_MicroHybrid : cmSensor
    {
        public cm_MicroHybrid(string port, string name, int address, bool i2c = false, int kit = 0) : base(port, name)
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
