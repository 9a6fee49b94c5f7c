/*
 * Each test builds a driver for one sensor class, connects it through SimDevice to a simulated
 * serial device started with the given arguments, and checks readings, retry and give-up timing,
 * partial-reply handling and calibration results. SimDevice supplies the port name, Connect, Read,
 * the Until poll and the device's traffic log in Output. Log lines beginning with "<< " are
 * counted as requests the driver sent. Some tests feed bytes by hand into a driver's
 * receiveDataPacket handler, so the read or calibration has to be started first. Said answers
 * modal boxes from a WinForms timer and collects their texts for the AQ500 error test.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace solvaRia.Tests
{
    /// <summary>
    /// Each existing driver, connected as GasLab connects it, reads what the stand-in sensor
    /// (stubs/sensor-sim) was started with. PMxx, which has no configuration dialog, is
    /// calibrated here too.
    /// </summary>
    public class ExistingDriverTests
    {
        [Fact]
        public void ZG09ReadsCO2OverModbus()
        {
            // The device answers at Modbus address 1 and the driver is built for address 1, so the
            // read returns the configured 612.
            using (var sim = new SimDevice("zg09", "--address", "1", "--co2", "612"))
                Assert.Equal(612, sim.Read(sim.Connect(new cm_ZG09(sim.PortName, "zg", 1)), dType.CO2));
        }

        [Fact]
        public void ZG09ReadsCO2OverI2C()
        {
            // In I2C mode the constructor flashes the I2C passthrough firmware.
            using (var sim = new SimDevice("zg09", "--address", "98", "--co2", "1234", "--i2c"))
            {
                // The constructor runs inside WithFirmware with the passthrough image's path
                // because the I2C constructor flashes that image; 98 matches the device's
                // --address.
                var zg = SimDevice.WithFirmware(@"Radiant\ZG9_I2C_Passthru.ino.eightanaloginputs.hex", () => new cm_ZG09(sim.PortName, "zg", 98, true, 0));
                Assert.Equal(1234, sim.Read(sim.Connect(zg), dType.CO2));
            }
        }

        [Fact]
        public void ZG09GivesUpAReadThatASilentSensorNeverAnswers()
        {
            // The stand-in answers at address 9 only, so the driver at 1 hears nothing.
            using (var sim = new SimDevice("zg09", "--address", "9"))
            {
                var zg = sim.Connect(new cm_ZG09(sim.PortName, "zg", 1));
                // Read only starts the exchange, so BUSY is still set when it returns; the next
                // line checks that before any reply could have come.
                zg.Read(zg.Data.Type(dType.CO2), DateTime.Now);
                Assert.True(zg.BUSY);
                // With no answer, the driver has to clear BUSY by itself within the Until window;
                // sim.Output is the failure message.
                Assert.True(SimDevice.Until(() => !zg.BUSY), sim.Output);
            }
        }

        [Fact]
        public void ZG09RetriesTwiceWhenAReplyInPiecesStops()
        {
            using (var sim = new SimDevice("zg09", "--address", "9"))
            {
                var zg = sim.Connect(new cm_ZG09(sim.PortName, "zg", 1));
                zg.Read(zg.Data.Type(dType.CO2), DateTime.Now);
                // The handler is taken after Read because Read installs it; calling it directly
                // feeds bytes as if they came from the port.
                ReceiveDataPacket handler = zg.receiveDataPacket;
                foreach (byte b in new byte[] { 1, 4, 2 })
                    handler(new List<byte> { b });
                // 1.5 s is past the first one-second check, so a driver that dropped the broken
                // reply at that check would no longer be busy.
                Thread.Sleep(1500);
                Assert.True(zg.BUSY, "gave up at the first one-second tick");
                // After its two retries the driver still has to give up and clear BUSY.
                Assert.True(SimDevice.Until(() => !zg.BUSY), sim.Output);
            }
        }

        [Fact]
        public void ZG09AddressWritesWaitForTheWholeEcho()
        {
            // --chunked makes the device send each reply in more than one piece, including the
            // echo of a write.
            using (var sim = new SimDevice("zg09", "--address", "1", "--chunked"))
            {
                var zg = sim.Connect(new cm_ZG09(sim.PortName, "zg", 1));
                int i2c = 0, address = 0;
                // Each reading starts from the write's callback, before the echo's tail could come.
                zg.setI2CAddress(7, ok => { if (ok) zg.GetI2CAddress(v => i2c = v); });
                Assert.True(SimDevice.Until(() => i2c == 7), sim.Output);
                zg.setAddress(5, ok => { if (ok) { zg.Address = 5; zg.GetAddress(v => address = v); } });
                Assert.True(SimDevice.Until(() => address == 5), sim.Output);
                // Asked once each: no echo's tail spoilt the first reply.
                string[] lines = sim.Output.Split('\n');
                // Exactly one such request each: a second one would be a resend after a reply the
                // echo's tail had spoilt.
                Assert.Single(lines, l => l.StartsWith("<< 01 03 00 06"));
                Assert.Single(lines, l => l.StartsWith("<< 05 03 00 00"));
            }
        }

        [Fact]
        public void ZG09ZeroCalibrationWaitsWhenTheReplyStartsWithOneByte()
        {
            using (var sim = new SimDevice("zg09", "--address", "9"))
            {
                var zg = sim.Connect(new cm_ZG09(sim.PortName, "zg", 1));
                var results = new List<bool>();
                // results.Add is the callback; each call records one outcome.
                zg.calibrateZero(results.Add);
                ReceiveDataPacket handler = zg.receiveDataPacket;
                var reply = new List<byte> { 1, 6, 0, 40, 0, 0 };
                // addCRC appends two checksum bytes, so the 6-byte reply becomes 8 bytes, split
                // below into 1 + 7.
                zg.addCRC(ref reply);
                handler(reply.GetRange(0, 1));
                handler(reply.GetRange(1, 7));
                // Exactly one true result: the lone first byte must not complete or fail the
                // calibration, and the callback must run only once.
                Assert.Equal(new[] { true }, results);
            }
        }

        [Fact]
        public void S11ReadsCO2()
        {
            // The driver address 254 matches the device's --address 254.
            using (var sim = new SimDevice("s11", "--address", "254", "--co2", "777"))
                Assert.Equal(777, sim.Read(sim.Connect(new cm_S11(sim.PortName, "s11", 254)), dType.CO2));
        }

        [Fact]
        public void CU11xxReadsCO2()
        {
            using (var sim = new SimDevice("cu11xx", "--co2", "1234"))
                Assert.Equal(1234, sim.Read(sim.Connect(new cm_CU11xx(sim.PortName, "cu", 0, false)), dType.CO2));
        }

        /// <summary>
        /// A sensor that never answers (the stand-in listens at another address): the read is sent
        /// three times, a second apart, then given up.
        /// </summary>
        [Theory]
        [InlineData("s11", "05")]
        [InlineData("cu11xx", "11")]
        public void AReadThatGetsNoAnswerIsSentThreeTimesThenGivenUp(string driver, string firstByte)
        {
            // Both drivers talk to the same simulated device, which listens at 9 and so never
            // answers either of them.
            using (var sim = new SimDevice("s11", "--address", "9"))
            {
                cmSensor sensor = sim.Connect(driver == "s11" ? (cmSensor)new cm_S11(sim.PortName, "s11", 5) : new cm_CU11xx(sim.PortName, "cu", 0, false));
                sensor.Read(sensor.Data.Type(dType.CO2), DateTime.Now);
                // A driver that gives up clears its receiveDataPacket handler, which is what this
                // waits for.
                Assert.True(SimDevice.Until(() => sensor.receiveDataPacket == null), sim.Output);
                // Counts log lines that read exactly "<< " plus firstByte; three lines mean the
                // first send plus two resends.
                Assert.True(SimDevice.Until(() => sim.Output.Split('\n').Count(l => l.Trim() == "<< " + firstByte) == 3), sim.Output);
            }
        }

        [Fact]
        public void S11I2CReadRetriesTheCO2RequestItself()
        {
            // The stand-in leaves its first answer to [address, 0x06] unsent.
            using (var sim = new SimDevice("s11", "--address", "104", "--co2", "777", "--i2c", "--mute", "2"))
            {
                // The driver address 104 matches --address, and the firmware image is flashed by
                // the I2C constructor.
                var s11 = SimDevice.WithFirmware(@"Senseair\S11_I2C_Passthru.ino.eightanaloginputs.hex", () => new cm_S11(sim.PortName, "s11", 104, true, 0));
                Assert.Equal(777, sim.Read(sim.Connect(s11), dType.CO2));
            }
        }

        [Fact]
        public void PMxxReadsParticles()
        {
            // The reply is binary: 10 is a line-end byte, 150 and 200 lie above 0x7F.
            using (var sim = new SimDevice("pmxx", "--pm1", "10", "--pm25", "150", "--pm10", "200"))
            {
                var pm = sim.Connect(new cm_PMxx(sim.PortName, "pm", 2, false));
                // One reply fills all three particle types, so only PM2.5 is requested through
                // sim.Read and the other two are read straight from Data.
                Assert.Equal(150, sim.Read(pm, dType.P25UM));
                Assert.Equal(10, pm.Data.Type(dType.P10UM).getVal());
                Assert.Equal(200, pm.Data.Type(dType.P100UM).getVal());
            }
        }

        [Fact]
        public void PMxxRecordsNothingFromASilentSensor()
        {
            // The SHTx stand-in does not know the particle request.
            using (var sim = new SimDevice("shtx"))
            {
                var pm = sim.Connect(new cm_PMxx(sim.PortName, "pm", 2, false));
                // ReadALL asks for every type; the device does not know the request, so nothing
                // arrives.
                pm.ReadALL(DateTime.Now);
                // Count 0 means no sample at all was pushed, not even a zero.
                Assert.Equal(0, pm.Data.Type(dType.P25UM).Count);
            }
        }

        [Fact]
        public void PMxxCalibrationFailsOnceAfterTwoResendsWhenTheReplyIsMissingOrCutShort()
        {
            // The SHTx stand-in does not know the calibration; --partial cuts each reply short.
            foreach (string[] args in new[] { new[] { "shtx" }, new[] { "pmxx", "--partial", "--chunked" } })
                using (var sim = new SimDevice(args[0], args.Skip(1).ToArray()))
                {
                    var pm = sim.Connect(new cm_PMxx(sim.PortName, "pm", 2, false));
                    var results = new ConcurrentQueue<bool>();
                    // 1000 is the calibration value handed to the driver; results.Enqueue is safe
                    // to call from the driver's thread.
                    pm.calibrate(1000, results.Enqueue);
                    // 4.5 s covers the first send and both resends, about a second apart.
                    Thread.Sleep(4500);
                    // Exactly one false: the driver reports the failure once, after its last
                    // resend, and never reports success.
                    Assert.Equal(new[] { false }, results);
                    // One send plus two resends gives three copies of the same request in the
                    // device's log.
                    Assert.Equal(3, Regex.Matches(sim.Output, "<< 11 03 03 03 E8").Count);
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
                // The device streams its values, so the first reads may come before a frame has
                // arrived; Until keeps reading until 612 shows.
                Assert.True(SimDevice.Until(() => sim.Read(ps, dType.CO2) == 612), sim.Output);
                // Compared to six decimal places, since 18.9 comes back as a double.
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
                // Five types in order, then a second CO2 type last, six in all.
                Assert.Equal(types.Concat(new[] { dType.CO2 }).ToArray(), aq.Data.Types.Select(t => t.Type).ToArray());
                // The mixed literals make this a double array, which matches the doubles that
                // sim.Read returns.
                Assert.Equal(new[] { 612, 21.5, 40, 2090, 2500 }, types.Select(t => sim.Read(aq, t)));
                // Reading a kind fills each of its types from that type's own slot.
                aq.Read(dType.CO2, DateTime.Now);
                // Both CO2 types are filled by one Read: the first from the CO2 register (612),
                // the second from its own slot, set here by --k33 (5000).
                Assert.Equal(new[] { 612.0, 5000 }, aq.Data.Types.Where(t => t.Type == dType.CO2).Select(t => t.getVal()));
            }
        }

        /// <summary>Runs call, closing each message box it shows; returns their texts.</summary>
        static List<string> Said(Action call)
        {
            var said = new List<string>();
            // A WinForms timer ticks on this thread's message loop, which keeps running while a
            // modal box is open, so each box is found within about 50 ms.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToList copies the matching forms before any is closed, because closing changes
                // Application.OpenForms.
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d.Modal && d.Visible).ToList())
                {
                    // The message box keeps its text in the non-public field msgbox_text, which is
                    // read by reflection.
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
                // Built without sim.Connect, because Detect is called directly below.
                var aq = new cmAQ500(sim.PortName, "aq", 254);
                try
                {
                    // Detect still returns SUCCESS, even though the EEPROM read gets no answer and
                    // a "no response" box appears.
                    Assert.Contains("no response", Said(() => Assert.Equal(DetectStatus.SUCCESS, aq.Detect(aq.portName))));
                    // The serial stays empty because the EEPROM read it comes from was ignored.
                    Assert.Equal("", aq.Serial);
                    Assert.Equal(new[] { "Sensor is not responding" }, Said(() => aq.Read(dType.CO2, DateTime.Now)));
                    // The ignored calibration command makes aqCal return false and show one box.
                    Assert.Equal(new[] { "calibration failed!" }, Said(() => Assert.False(aq.aqCal(0, 400))));
                    var worker = new BackgroundWorker { WorkerReportsProgress = true };
                    // With --short-record 1 one log frame is cut short; 32 records come back
                    // because that frame is left out.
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
                // The device information arrives asynchronously after connecting, so this polls
                // until the serial is set.
                Assert.True(SimDevice.Until(() => san.serialNumber == 4711), sim.Output);
                Assert.Equal(3, san.logPeriodIndex);   // 300 s
                Assert.Equal(2, san.hiAlarmIndex);     // 10000ppm
                // The low alarm is the last field, before CR LF.
                san.setLoAlarmThreshold(3);
                san.disconnect();
                // A fresh driver reads the settings back from the device, so loAlarmIndex 3 proves
                // the write landed in the last field.
                var again = sim.Connect(new cm_SAN11(sim.PortName, "san", 1));
                Assert.True(SimDevice.Until(() => again.loAlarmIndex == 3), sim.Output);
            }
        }

        [Fact]
        public void AReplyInTwoChunksReachesTheDriverWhole()
        {
            // --chunked splits the reply, and the driver still has to see 845 whole.
            using (var sim = new SimDevice("zg09", "--address", "1", "--co2", "845", "--chunked"))
                Assert.Equal(845, sim.Read(sim.Connect(new cm_ZG09(sim.PortName, "zg", 1)), dType.CO2));
        }
    }
}
