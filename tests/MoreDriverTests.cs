using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace solvaRia.Tests
{
    /// <summary>
    /// The drivers of Flux, iAQ-2000, G-Series, CI1000, Backplane, MicroHybrid, TecMicro, DM72
    /// and MPS, built with frmMain's arguments, given frmMain's Model and connected as frmMain
    /// connects them, read what the stand-in sensor was started with.
    /// </summary>
    public class MoreDriverTests
    {
        static object[] Row(string device, string key, string value, int series, Func<string, cmSensor> build, dType type, double expected)
        {
            return new object[] { device, key, value, series, build, type, expected };
        }

        public static IEnumerable<object[]> SynchronousDrivers()
        {
            yield return Row("flux", "--co2", "612", 6, p => new cmFlux(p, "flux"), dType.CO2, 612);
            yield return Row("iaq2000", "--voc", "950", 8, p => new cm_iAQ2000(p, "iaq"), dType.CO2, 950);
            yield return Row("gseries", "--co", "4200", 10, p => new gSeries(p, "g100"), dType.CO, 4200);
            yield return Row("ci1000", "--co2", "1500", 13, p => new cm_1000(p, "ci"), dType.CO2, 1500);
            yield return Row("backplane", "--temp", "21.5", 14, p => new bpPlatform(p, "bp", 254), dType.TEMP, 21.5);
            yield return Row("dm72", "--co2", "733", 26, p => new cm_DM72(p, "dm", 254, false, 0), dType.CO2, 733);
            yield return Row("mps", "--lel", "12", 27, p => new cm_NevadaNano(p, "mps", 254, false, 0), dType.CH4, 12);
        }

        /// <summary>
        /// frmMain prints getVal() as soon as Read returns, so the value must be there by then.
        /// </summary>
        [Theory]
        [MemberData(nameof(SynchronousDrivers))]
        public void SynchronousDriverHasTheReadingWhenReadReturns(string device, string key, string value, int series, Func<string, cmSensor> build, dType type, double expected)
        {
            using (var sim = new SimDevice(device, key, value))
            {
                cmSensor sensor = build(sim.PortName);
                sensor.Model = cmSensor.getSensorTypes()[series].Models[0];
                cmDataType t = sim.Connect(sensor).Data.Type(type);
                sensor.Read(t, DateTime.Now);
                Assert.Equal(expected, t.getVal());
            }
        }

        /// <summary>
        /// The reply arrives after Read returns, in two pieces here; as frmMain.UpdateTree does
        /// for cm_TecMicro, the type has a tree node and updateGraph, which storing it calls.
        /// </summary>
        [Theory]
        [InlineData("microhybrid")]
        [InlineData("tecmicro")]
        public void AsynchronousDriverStoresTheReplyAndRedraws(string device)
        {
            using (var sim = new SimDevice(device, "--address", "5", "--co2", "845", "--chunked"))
            {
                cmSensor sensor = device == "tecmicro" ? (cmSensor)new cm_TecMicro(sim.PortName, "tec", 5) : new cm_MicroHybrid(sim.PortName, "mh", 5, false, 0);
                cmDataType t = sim.Connect(sensor).Data.Type(dType.CO2);
                bool redrawn = false;
                t.updateGraph = () => redrawn = true;
                t.setNode(new TreeNode(t.String));
                Assert.Equal(845, sim.Read(sensor, dType.CO2));
                Assert.True(redrawn);
            }
        }
    }
}
