/*
 * Integration tests that start the sensor simulator with a device profile and known measurement
 * values, connect one driver to the simulator's linked port, and check that a read returns those
 * values. Each test's using block disposes the SimDevice, which disconnects the driver and stops
 * the simulator, so every run starts on a fresh port.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace solvaRia.Tests
{
    /// <summary>
    /// cm_T6XXX_UART, cm_LP8, cm_Figaro, cmEC200 and cmOX100, built with frmMain's arguments and
    /// connected as GasLab connects them, read what the stand-in sensor was started with.
    /// </summary>
    public class T6LP8FigaroEcOxTests
    {
        [Fact]
        public void T6XXXReadsCO2InTheProtocolOfEachModel()
        {
            // The same two simulator profiles appear twice because the loop index is also cast to
            // T6XXXModels, so each of the four model values gets its own run.
            string[] devices = { "t6613", "t6713", "t6613", "t6713" };
            for (int model = 0; model < devices.Length; model++)
            {
                // A CO2 value of 500 plus the index makes each run's expected reading distinct.
                using (var sim = new SimDevice(devices[model], "--co2", (500 + model).ToString()))
                {
                    var t6 = sim.Connect(new cm_T6XXX_UART(model, sim.PortName, "t6") { Model = ((T6XXXModels)model).ToString() });
                    Assert.Equal(500 + model, sim.Read(t6, dType.CO2));
                }
            }
        }

        [Fact]
        public void LP8MeasuresCO2AndTemperatureInOneRead()
        {
            using (var sim = new SimDevice("lp8", "--co2", "734", "--temp", "22.75"))
            {
                var lp8 = sim.Connect(new cm_LP8(0, sim.PortName, "lp8", 0) { Model = "LP8" });
                Assert.Equal(734, sim.Read(lp8, dType.CO2));
                // The temperature comes from the same read as CO2, so no second Read call is made;
                // 22.75 is expected in Value as 2275.
                Assert.Equal(2275, lp8.Data.Type(dType.TEMP).Value);
            }
        }

        [Fact]
        public void FigaroReadsCO2OverUART()
        {
            using (var sim = new SimDevice("cdm7160", "--co2", "1520"))
                Assert.Equal(1520, sim.Read(sim.Connect(new cm_Figaro(0, sim.PortName, "cdm", false, 0) { Model = "CDM7160" }), dType.CO2));
        }

        [Fact]
        public void EC200ReadsEveryTypeOfAnMX200O2AtItsRS485Address()
        {
            using (var sim = new SimDevice("ec200", "--address", "7", "--o2", "20.9", "--ppo2", "212.5", "--temp", "21.5", "--rh", "40", "--press", "1017"))
            {
                // The driver is built with address 7, the same address the simulator was started
                // with.
                var mx = sim.Connect(new cmEC200(8, sim.PortName, "mx", 7, true, 0) { Model = "MX200 O2" });
                Assert.Equal(20900, sim.Read(mx, dType.OX));
                // The expected values follow the order of the driver's type list: 20.9 becomes
                // 20900, 212.5 becomes 21250, 21.5 becomes 2150, 40 becomes 4000, and 1017 stays
                // as it is.
                Assert.Equal(new[] { 20900, 21250, 2150, 4000, 1017 }, mx.Data.Types.Select(t => t.Value));
            }
        }

        [Fact]
        public void EC200ReadsTheMX200COInHundredthsOfAPercentAsPpm()
        {
            using (var sim = new SimDevice("ec200", "--co", "2.5"))
            {
                var mx = sim.Connect(new cmEC200(9, sim.PortName, "mx", 1, false, 0) { Model = "MX200 CO 5%" });
                // A CO value of 2.5 % equals 25000 ppm.
                Assert.Equal(25000, sim.Read(mx, dType.CO));
            }
        }

        [Fact]
        public void EC200ReadsTheLuminOxLineOfTheLOXO2()
        {
            using (var sim = new SimDevice("luminox", "--o2", "20.9", "--temp", "-5.5", "--press", "1000"))
            {
                var lox = sim.Connect(new cmEC200(11, sim.PortName, "lox", 254, false, 0) { Model = "LOX O2" });
                Assert.Equal(20900, sim.Read(lox, dType.OX));
                // The LOX list holds four values, and the O2 value of 20900 appears both first and
                // last.
                Assert.Equal(new[] { 20900, -550, 1000, 20900 }, lox.Data.Types.Select(t => t.Value));
            }
        }

        [Fact]
        public void EC200SendRequestAddsCRLFAndShowsTheReplyInTheTerminal()
        {
            using (var sim = new SimDevice("luminox", "--o2", "20.9", "--temp", "21", "--press", "1000"))
            {
                var lox = sim.Connect(new cmEC200(11, sim.PortName, "lox", 254, false, 0) { Model = "LOX O2" });
                RichTextBox term = new RichTextBox();
                lox.setTerm(ref term);
                lox.sendRequest(new List<byte> { (byte)'A' }, true);
                // The terminal is polled for up to 5 s, because the reply arrives asynchronously
                // after sendRequest returns.
                Assert.True(SimDevice.Until(() => term.Text.Contains("Sensor>>>  O 0209.0 T +021.0 P 1000 % 020.90 e 0000")), term.Text);
            }
        }

        [Fact]
        public void OX100ReadsO2AtItsAddress()
        {
            // The cmOX100 driver is given address 3, which matches the --address argument passed
            // to the simulator.
            using (var sim = new SimDevice("ox100", "--address", "3", "--o2", "20.95"))
                Assert.Equal(20950, sim.Read(sim.Connect(new cmOX100(sim.PortName, "ox", 3)), dType.OX));
        }
    }
}
