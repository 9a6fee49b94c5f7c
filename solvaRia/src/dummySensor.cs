using System;

namespace solvaRia
{
    /// <summary>
    /// A sensor with no device behind it: it holds the data of an imported log, or stands in a
    /// list without a connection. It has no port, and reading does nothing.
    /// </summary>
    public class dummySensor : cmSensor
    {
        public dummySensor() : base("", "dummy")
        {
        }

        public dummySensor(cmDataSet data) : base("", data.Name)
        {
            Data = data;
            data.Parent = this;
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

        public override void ReadALL(DateTime time)
        {
        }

        public override void setValues()
        {
        }
    }
}
