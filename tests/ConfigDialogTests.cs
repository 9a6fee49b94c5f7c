/*
 * Drives each sensor's configuration dialog against a sensor-sim process, with no message loop of
 * its own. run connects the driver, shows the form, installs a context that posts back to the
 * form, and in every case restores the old context, disposes the form and disconnects. pump stands
 * in for Application.Run by calling DoEvents until a condition holds, and click brings a button's
 * tab page forward before clicking it. A failed wait reports sim.Output, and several tests search
 * or count its "<<" lines, which hold the hex of each frame the simulator took in, to prove what
 * reached the sensor.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace solvaRia.Tests
{
    /// <summary>
    /// Each configuration dialog, shown without blocking, against the stand-in sensor.
    /// </summary>
    public class ConfigDialogTests
    {
        /// <summary>
        /// Posts to the dialog's thread, as under Application.Run, for a BackgroundWorker: Mono's
        /// WindowsFormsSynchronizationContext serves only the first thread that made one.
        /// </summary>
        class OnDialog : SynchronizationContext
        {
            readonly Control form;
            public OnDialog(Control form) { this.form = form; }
            /// <summary>
            /// BeginInvoke queues the callback, so it runs on the form's thread the next time pump
            /// calls DoEvents. Send is not overridden, so a Send still runs the callback at once on
            /// the calling thread, as the base SynchronizationContext does.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { form.BeginInvoke(d, state); }
        }

        /// <summary>Connects the sensor, shows its dialog and runs the test on it.</summary>
        static void run<T>(T sensor, Func<T, Form> dialog, Action<Form> test) where T : cmSensor
        {
            Assert.True(sensor.Connect(false));
            // Saved so that the finally block can put it back; otherwise a later test on this
            // thread would post to a disposed form.
            SynchronizationContext old = SynchronizationContext.Current;
            Form form = dialog(sensor);
            try
            {
                // Show returns at once, unlike ShowDialog, so the test keeps the thread and pumps
                // messages itself.
                form.Show();
                // Installed only after Show, because BeginInvoke needs the window handle that Show
                // creates.
                SynchronizationContext.SetSynchronizationContext(new OnDialog(form));
                test(form);
            }
            finally
            {
                // The context is restored before the form is disposed, and the sensor is
                // disconnected only after the form is gone.
                SynchronizationContext.SetSynchronizationContext(old);
                form.Dispose();
                sensor.disconnect();
            }
        }

        static T find<T>(Form f, string name) where T : Control
        {
            // The search includes nested controls. A name that matches nothing throws
            // IndexOutOfRangeException on the empty array instead of failing an assert.
            return (T)f.Controls.Find(name, true)[0];
        }

        /// <summary>Pumps the dialog's messages until cond holds; false after ms.</summary>
        static bool pump(Func<bool> cond, int ms = 15000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // The condition is checked before any pumping, so a condition that already holds
            // returns true without a DoEvents call.
            while (!cond())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                // The 10 ms sleep keeps the wait from spinning. With the default of 15000 ms, a
                // condition that never holds costs 15 s before false is returned.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>Shows the button's page, then clicks it.</summary>
        static void click(Form f, string button)
        {
            Button b = find<Button>(f, button);
            Control page = b;
            while (!(page is TabPage)) page = page.Parent;
            ((TabControl)page.Parent).SelectedTab = (TabPage)page;
            b.PerformClick();
        }

        static bool loaded(Form f)
        {
            // The dialog counts as loaded while the grpSettings group is enabled. The tests use
            // this both for the first read and for the reload that follows a write.
            return find<GroupBox>(f, "grpSettings").Enabled;
        }

        [Fact]
        public void ZG09AddressChangeIsReadBackAndAmbientCalibrationIsDone()
        {
            using (SimDevice sim = new SimDevice("zg09"))
            {
                cm_ZG09 sensor = new cm_ZG09(sim.PortName, "zg", 1);
                run(sensor, s => new cm_frmConfigZG9(s), form =>
                {
                    Assert.True(pump(() => loaded(form)), sim.Output);
                    // 168 is the ABC value that the zg09 simulator reports when it is started
                    // without options.
                    Assert.Equal(168, find<NumericUpDown>(form, "numABC").Value);
                    find<NumericUpDown>(form, "numAddress").Value = 5;
                    click(form, "btnWrite");
                    // After btnWrite the settings are read again, so waiting for loaded also waits
                    // for the read-back.
                    Assert.True(pump(() => loaded(form)), sim.Output);
                    // Both the driver's Address and the field must show 5, proving the dialog read
                    // the new address back rather than keeping the typed value.
                    Assert.Equal(5, sensor.Address);
                    Assert.Equal(5, find<NumericUpDown>(form, "numAddress").Value);
                    click(form, "btnAmbient");
                    Assert.True(pump(() => find<Label>(form, "lblStatus").Text == "Calibration done."), sim.Output);
                });
            }
        }

        [Fact]
        public void ASilentSensorTimesOutLeavesTheSettingsDisabledAndFailsCalibration()
        {
            // The simulator listens at address 9 while the driver asks at address 1, so no request
            // is ever answered.
            using (SimDevice sim = new SimDevice("zg09", "--address", "9"))
            {
                cm_ZG09 sensor = new cm_ZG09(sim.PortName, "zg", 1);
                run(sensor, s => new cm_frmConfigZG9(s), form =>
                {
                    // No sim.Output message here, since the simulator's log has nothing to show
                    // for frames it ignored.
                    Assert.True(pump(() => find<Label>(form, "lblStatus").Text == cm_RequestQueue.NoAnswer));
                    Assert.False(loaded(form));
                    // A null receiveDataPacket shows that nothing was taken as a reply.
                    Assert.Null(sensor.receiveDataPacket);
                    click(form, "btnAmbient");
                    Assert.True(pump(() => find<Label>(form, "lblStatus").Text == "Calibration failed."));
                });
            }
        }

        [Fact]
        public void S11MeasurementPeriodIsWrittenAndReadBack()
        {
            using (SimDevice sim = new SimDevice("s11"))
            {
                run(new cm_S11(sim.PortName, "s11", 254), s => new cm_frmConfigS11(s), form =>
                {
                    Assert.True(pump(() => loaded(form)), sim.Output);
                    NumericUpDown period = find<NumericUpDown>(form, "numPeriod");
                    // 16 is the period that the s11 simulator reports when it is started without
                    // options.
                    Assert.Equal(16, period.Value);
                    period.Value = 30;
                    click(form, "btnWrite");
                    Assert.True(pump(() => loaded(form)), sim.Output);
                    Assert.Equal(30, period.Value);
                });
            }
        }

        /// <summary>
        /// A setting the sensor refuses, with an exception reply in two pieces (a ZG09 holds no
        /// register 0x0D): GetABC, as the dialog calls it, is sent three times and answers -1 once.
        /// </summary>
        [Fact]
        public void S11RefusedSettingInPiecesIsRetriedAndFailsOnce()
        {
            // The exception reply 01 83 02 plus CRC is 5 bytes, so --chunked sends it as 2 bytes
            // and then, 30 ms later, 3 bytes.
            using (var sim = new SimDevice("zg09", "--chunked"))
            {
                cm_S11 sensor = new cm_S11(sim.PortName, "s11", 1);
                Assert.True(sensor.Connect(false));
                int calls = 0, value = 0;
                // The callback may run on another thread, hence the Interlocked counter.
                sensor.GetABC(v => { value = v; Interlocked.Increment(ref calls); });
                Assert.True(SimDevice.Until(() => calls > 0), sim.Output);
                // The extra 1.5 s catches any further retry or a second callback that arrived
                // after the first.
                Thread.Sleep(1500);
                sensor.disconnect();
                Assert.Equal(1, calls);
                Assert.Equal(-1, value);
                // Each "<< 01 03 00 0D" line is one read of holding register 0x0D at address 1, so
                // three lines mean two resends after the first request.
                Assert.Equal(3, sim.Output.Split('\n').Count(l => l.StartsWith("<< 01 03 00 0D")));
            }
        }

        /// <summary>
        /// The address write's replies come in two pieces: setAddress calls back only after the
        /// second step's whole reply, so GetAddress, sent from its callback, is answered at once.
        /// </summary>
        [Fact]
        public void S11AddressWriteInPiecesEndsBeforeTheReadBack()
        {
            using (var sim = new SimDevice("s11", "--chunked"))
            {
                // Address 254 is 0xFE, the address the K-series simulator answers besides its own.
                cm_S11 sensor = new cm_S11(sim.PortName, "s11", 254);
                Assert.True(sensor.Connect(false));
                int address = 0;
                // GetAddress is sent only from setAddress's callback, so the read-back cannot
                // start before the write has ended.
                sensor.setAddress(5, ok => sensor.GetAddress(v => address = v));
                // address starts at 0, so any non-zero value means the read-back was answered.
                Assert.True(SimDevice.Until(() => address != 0), sim.Output);
                sensor.disconnect();
                Assert.Equal(5, address);
                // Exactly one "<< FE 44" line, a RAM read at 0xFE, shows that no such frame was
                // sent again while replies came in two pieces.
                Assert.Equal(1, sim.Output.Split('\n').Count(l => l.StartsWith("<< FE 44")));
            }
        }

        [Fact]
        public void SAN11ShowsTheReportedPeriodAndSendsTheNewOne()
        {
            using (SimDevice sim = new SimDevice("san11"))
            {
                cm_SAN11 sensor = new cm_SAN11(sim.PortName, "san", 1);
                run(sensor, s => new cm_frmConfigSAN11(s), form =>
                {
                    Assert.True(pump(() => loaded(form)), sim.Output);
                    ComboBox period = find<ComboBox>(form, "cmbPeriod");
                    // The combo shows the period the simulator reports; selecting index 1 then
                    // picks the next entry to write.
                    Assert.Equal("300 s", period.Text);
                    period.SelectedIndex = 1;
                    click(form, "btnWrite");
                    // The simulator quotes a frame's text when every byte is printable, so this
                    // finds the ASCII command the write sent.
                    Assert.True(pump(() => sim.Output.Contains("\"SAN-11 P060\"")), sim.Output);
                    Assert.Equal(1, sensor.logPeriodIndex);
                });
            }
        }

        [Fact]
        public void SAN11LogDownloads()
        {
            using (SimDevice sim = new SimDevice("san11", "--co2", "700", "--press", "1013.5"))
            {
                cm_SAN11 sensor = new cm_SAN11(sim.PortName, "san", 1);
                run(sensor, s => new cm_frmConfigSAN11(s), form =>
                {
                    Assert.True(pump(() => loaded(form)), sim.Output);
                    click(form, "btnDownload");
                    TextBox log = find<TextBox>(form, "txtLog");
                    Assert.True(pump(() => log.Text != ""), sim.Output);
                    // The first row starts with date and time fields, followed by the --co2 value
                    // of 700.
                    Assert.StartsWith("2024,3,5,14,0,0,700,", log.Text);
                    Assert.Equal(5, log.Lines.Count(l => l != ""));
                    // The downloaded rows also fill the driver's data set: five CO2 readings
                    // rising by 1 from 700.
                    Assert.Equal(new double[] { 700, 701, 702, 703, 704 }, sensor.Data.getData(dType.CO2));
                    // An empty log is no answer at all; the download ends after 3 s quiet.
                    click(form, "btnMemory");
                    click(form, "btnDownload");
                    Assert.True(pump(() => log.Text == ""), sim.Output);
                    // Beyond an empty log, the status label must be blank too, so the quiet end
                    // does not report a failure.
                    Assert.Equal("", find<Label>(form, "lblStatus").Text);
                });
            }
        }

        [Fact]
        public void CU11xxCalibrationReachesTheSensor()
        {
            using (SimDevice sim = new SimDevice("cu11xx"))
            {
                // 0x03E8 is 1000, so the logged request carries the typed concentration high byte
                // first.
                run(new cm_CU11xx(sim.PortName, "cu", 0, false, 0), s => new cm_frmConfigCU11xx(s), form =>
                {
                    find<NumericUpDown>(form, "numConc").Value = 1000;
                    click(form, "btnCalibrate");
                    Assert.True(pump(() => find<Label>(form, "lblStatus").Text == "Calibration done."), sim.Output);
                    // Only this frame in the log proves the calibration reached the sensor; the
                    // status text alone would not.
                    Assert.Contains("<< 11 03 03 03 E8", sim.Output);
                });
            }
        }

        [Fact]
        public void SHTxSpanCalibrationReachesTheSensor()
        {
            using (SimDevice sim = new SimDevice("shtx"))
            {
                run(new cm_SHTx(sim.PortName, "sht", 4, false, 0), s => new cm_frmConfigSHTx(s), form =>
                {
                    find<NumericUpDown>(form, "numConc").Value = 5000;
                    click(form, "btnSpan");
                    Assert.True(pump(() => find<Label>(form, "lblStatus").Text == "Calibration done."), sim.Output);
                    // 0x1388 is 5000, the span concentration, high byte first.
                    Assert.Contains("<< 11 04 4C 00 13 88", sim.Output);
                });
            }
        }

        [Fact]
        public void SHTxCalibrationOfASilentSensorFails()
        {
            // The PMxx stand-in does not know the SHTx calibrations. The dialog's own time-out would
            // hide a driver that never calls back, so the driver is called directly.
            using (SimDevice sim = new SimDevice("pmxx"))
            {
                cm_SHTx sensor = sim.Connect(new cm_SHTx(sim.PortName, "sht", 4, false, 0));
                // Both the span calibration, fixed at 5000, and the zero calibration run through
                // the same check.
                foreach (Action<Action<bool>> calibration in new Action<Action<bool>>[] { cb => sensor.calibrate(5000, cb), sensor.zeroCalibrate })
                {
                    ConcurrentQueue<bool> results = new ConcurrentQueue<bool>();
                    // ConcurrentQueue.Enqueue is the callback, so results from any thread are
                    // collected without a lock.
                    calibration(results.Enqueue);
                    Thread.Sleep(4500);
                    // Exactly one false after 4.5 s: the driver called back once, and did not
                    // report success.
                    Assert.Equal(new[] { false }, results);
                }
            }
        }

        [Fact]
        public void AQ500LogIntervalIsWrittenAndReadBack()
        {
            using (SimDevice sim = new SimDevice("aq500"))
            {
                cmAQ500 sensor = new cmAQ500(sim.PortName, "aq");
                run(sensor, s => { s.getConfig(); return new cm_frmAQ500Config(s); }, form =>
                {
                    DataGridView grid = find<DataGridView>(form, "gridSettings");
                    // The row is looked up by its name on every call, so the lookup still finds
                    // the cell if the grid has been filled again.
                    Func<DataGridViewCell> interval = () => grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == "log_interval").Cells[1];
                    // The expected value is a uint, because the boxed cell value equals only a
                    // boxed uint; an int 60 would fail.
                    Assert.Equal(60u, interval().Value);
                    interval().Value = 120u;
                    click(form, "btnWrite");
                    // Clearing the driver's cached value means a 120 after Read can only have come
                    // back from the sensor.
                    sensor.CONF.log_interval = 0;
                    click(form, "btnRead");
                    Assert.Equal(120u, interval().Value);
                });
            }
        }

        [Fact]
        public void AQ500LogDownloadsInTheBackgroundAsTimedRecords()
        {
            using (SimDevice sim = new SimDevice("aq500", "--co2", "812"))
            {
                run(new cmAQ500(sim.PortName, "aq"), s => { s.getConfig(); return new cm_frmAQ500Config(s); }, form =>
                {
                    click(form, "btnDownload");
                    TextBox log = find<TextBox>(form, "txtLog");
                    Assert.True(pump(() => log.Text != ""), sim.Output);
                    Assert.Equal("2024-03-05 14:02:30,812,0,0,0", log.Lines[3]);
                    // The fifth line must be empty, so the check pins both the record's format and
                    // where the log ends.
                    Assert.Equal("", log.Lines[4]);
                });
            }
        }
    }
}
