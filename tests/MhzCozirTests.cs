using System;
using Xunit;

namespace solvaRia.Tests
{
    /// <summary>
    /// cmMHZ, cmMHZ92, cmCozir and cmAtex, built with frmMain's arguments, given frmMain's Model
    /// and connected as frmMain connects them, have the stand-in's reading when Read returns.
    /// </summary>
    public class MhzCozirTests
    {
        static cmDataType Read(SimDevice sim, cmSensor sensor, int series, int model, dType type)
        {
            sensor.Model = cmSensor.getSensorTypes()[series].Models[model];
            cmDataType t = sim.Connect(sensor).Data.Type(type);
            sensor.Read(t, DateTime.Now);
            return t;
        }

        [Fact]
        public void MHZReadsCO2()
        {
            using (var sim = new SimDevice("mhz", "--co2", "612"))
                Assert.Equal(612, Read(sim, new cmMHZ(sim.PortName, "mhz"), 9, 2, dType.CO2).getVal());
        }

        [Fact]
        public void MHZRefusesAReplyWithAWrongChecksum()
        {
            using (var sim = new SimDevice("mhz", "--co2", "612", "--bad-checksum"))
                Assert.Empty(Read(sim, new cmMHZ(sim.PortName, "mhz"), 9, 2, dType.CO2).Values);
        }

        [Fact]
        public void MHZ95ReadsCO2AndCH4InPpm()
        {
            using (var sim = new SimDevice("mhz92", "--co2", "12000", "--ch4", "2500"))
            {
                var mhz = new cmMHZ92(sim.PortName, "mhz95");
                Assert.Equal(12000, Read(sim, mhz, 2, 1, dType.CO2).getVal());
                mhz.Read(mhz.Data.Type(dType.CH4), DateTime.Now);
                Assert.Equal(2500, mhz.Data.Type(dType.CH4).getVal());
            }
        }

        /// <summary>
        /// The sensor starts out streaming, and the multiplier it reports wins over its range's.
        /// </summary>
        [Fact]
        public void CozirScalesZByTheMultiplierTheSensorReports()
        {
            using (var sim = new SimDevice("cozir", "--co2", "4120", "--multiplier", "10"))
                Assert.Equal(4120, Read(sim, new cmCozir(0, sim.PortName, "gss", 0), 3, 0, dType.CO2).getVal());
        }

        [Fact]
        public void SprintirReadsCO2()
        {
            using (var sim = new SimDevice("cozir", "--co2", "253400", "--multiplier", "100"))
                Assert.Equal(253400, Read(sim, new cmAtex(2, sim.PortName, "spr", 254, 0), 21, 2, dType.CO2).getVal());
        }
    }
}
