using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace solvaRia.Tests
{
    /// <summary>
    /// Each existing driver, connected as GasLab connects it, reads what the stand-in sensor
    /// (stubs/sensor-sim) was started with.
    /// </summary>
    public class ExistingDriverTests
    {
        [Fact]
        public void ZG09ReadsCO2OverModbus()
        {
            using (var sim = new SimDevice("zg09", "--address", "1", "--co2", "612"))
                Assert.Equal(612, sim.Read(sim.Connect(new cm_ZG09(sim.PortName, "zg", 1)), dType.CO2));
        }

        [Fact]
        public void ZG09ReadsCO2OverI2C()
        {
            // In I2C mode the constructor flashes the I2C passthrough firmware.
            using (var sim = new SimDevice("zg09", "--address", "98", "--co2", "1234", "--i2c"))
            {
                var zg = SimDevice.WithFirmware(@"Radiant\ZG9_I2C_Passthru.ino.eightanaloginputs.hex", () => new cm_ZG09(sim.PortName, "zg", 98, true, 0));
                Assert.Equal(1234, sim.Read(sim.Connect(zg), dType.CO2));
            }
        }

        [Fact]
        public void S11ReadsCO2()
        {
            using (var sim = new SimDevice("s11", "--address", "254", "--co2", "777"))
                Assert.Equal(777, sim.Read(sim.Connect(new cm_S11(sim.PortName, "s11", 254)), dType.CO2));
        }

        [Fact]
        public void CU11xxReadsCO2()
        {
            using (var sim = new SimDevice("cu11xx", "--co2", "1234"))
                Assert.Equal(1234, sim.Read(sim.Connect(new cm_CU11xx(sim.PortName, "cu", 0, false)), dType.CO2));
        }

        [Fact]
        public void PMxxReadsParticles()
        {
            using (var sim = new SimDevice("pmxx", "--pm1", "5", "--pm25", "12", "--pm10", "20"))
            {
                var pm = sim.Connect(new cm_PMxx(sim.PortName, "pm", 2, false));
                Assert.Equal(12, sim.Read(pm, dType.P25UM));
                Assert.Equal(5, pm.Data.Type(dType.P10UM).getVal());
                Assert.Equal(20, pm.Data.Type(dType.P100UM).getVal());
            }
        }

        [Fact]
        public void SHTxReadsMethane()
        {
            using (var sim = new SimDevice("shtx", "--ch4", "2500"))
                Assert.Equal(2500, sim.Read(sim.Connect(new cm_SHTx(sim.PortName, "sht", 4, false)), dType.CH4));
        }

        [Fact]
        public void PSenseReadsTheLatestStreamedValues()
        {
            using (var sim = new SimDevice("psense", "--co2", "612", "--temp", "18.9", "--rh", "40"))
            {
                var ps = sim.Connect(new cm_pSense(sim.PortName, "ps"));
                Assert.True(SimDevice.Until(() => sim.Read(ps, dType.CO2) == 612), sim.Output);
                Assert.Equal(18.9, sim.Read(ps, dType.TEMP), 6);
                Assert.Equal(40, sim.Read(ps, dType.RH));
            }
        }

        [Fact]
        public void AQ500ReadsItsInputRegisters()
        {
            using (var sim = new SimDevice("aq500", "--co2", "612", "--temp", "21.5", "--rh", "40", "--o2", "2090", "--ch4", "2500", "--k33", "5000"))
            {
                var aq = sim.Connect(new cmAQ500(sim.PortName, "aq", 254));
                var types = new[] { dType.CO2, dType.TEMP, dType.RH, dType.OX, dType.CH4 };
                Assert.Equal(types.Concat(new[] { dType.CO2 }).ToArray(), aq.Data.Types.Select(t => t.Type).ToArray());
                Assert.Equal(new[] { 612, 21.5, 40, 2090, 2500 }, types.Select(t => sim.Read(aq, t)));
                // Reading a kind fills each of its types from that type's own slot.
                aq.Read(dType.CO2, DateTime.Now);
                Assert.Equal(new[] { 612.0, 5000 }, aq.Data.Types.Where(t => t.Type == dType.CO2).Select(t => t.getVal()));
            }
        }

        /// <summary>Runs call, closing each message box it shows; returns their texts.</summary>
        static List<string> Said(Action call)
        {
            var said = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d.Modal && d.Visible).ToList())
                {
                    said.Add((string)d.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d));
                    d.Close();
                }
            };
            timer.Start();
            try { call(); }
            finally { timer.Stop(); }
            return said;
        }

        [Fact]
        public void AQ500ReportsWhatItsDeviceLeavesUnansweredAndSkipsAShortLogFrame()
        {
            // Modbus at another address, no EEPROM reads (0x60) and no K30 calibration (0xD0).
            using (var sim = new SimDevice("aq500", "--address", "9", "--ignore", "60,D0", "--short-record", "1"))
            {
                var aq = new cmAQ500(sim.PortName, "aq", 254);
                try
                {
                    Assert.Contains("no response", Said(() => Assert.Equal(DetectStatus.SUCCESS, aq.Detect(aq.portName))));
                    Assert.Equal("", aq.Serial);
                    Assert.Equal(new[] { "Sensor is not responding" }, Said(() => aq.Read(dType.CO2, DateTime.Now)));
                    Assert.Equal(new[] { "calibration failed!" }, Said(() => Assert.False(aq.aqCal(0, 400))));
                    var worker = new BackgroundWorker { WorkerReportsProgress = true };
                    Assert.Equal(32, aq.DownloadData(ref worker).Count);
                }
                finally { aq.disconnect(); }
            }
        }

        [Fact]
        public void SAN11ReadsItsDeviceInformation()
        {
            using (var sim = new SimDevice("san11", "--serial", "4711"))
            {
                var san = sim.Connect(new cm_SAN11(sim.PortName, "san", 1));
                Assert.True(SimDevice.Until(() => san.serialNumber == 4711), sim.Output);
                Assert.Equal(3, san.logPeriodIndex);   // 300 s
                Assert.Equal(2, san.hiAlarmIndex);     // 10000ppm
            }
        }

        [Fact]
        public void AReplyInTwoChunksReachesTheDriverWhole()
        {
            using (var sim = new SimDevice("zg09", "--address", "1", "--co2", "845", "--chunked"))
                Assert.Equal(845, sim.Read(sim.Connect(new cm_ZG09(sim.PortName, "zg", 1)), dType.CO2));
        }
    }
}
