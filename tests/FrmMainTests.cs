/*
 * These tests drive the main window frmMain as a user would, on its own STA thread, by calling its
 * private handlers and reading its private controls by reflection. OnMain creates and shows the
 * form, installs OnForm as the synchronization context, and answers every modal form from a 50 ms
 * timer while recording its text. Exceptions thrown on that thread are rethrown on the test thread
 * after Join. Pump lets the form's message loop run while it waits for a condition. Device tests
 * start simulated sensors through SimDevice, the FTP tests run a local pure-ftpd server, and the
 * log tests write CSV files under Logs and delete them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using GasLab;
using Xunit;
using ZedGraph;

namespace solvaRia.Tests
{
    /// <summary>
    /// The jobs of GasLab's main window, driven through frmMain's own handlers on an STA thread
    /// under Xvfb, with the stand-in sensor where a device is needed. Every modal box is answered
    /// with its accept button from a timer, and its text (a dialog's type name) is kept in a list.
    /// </summary>
    public class FrmMainTests
    {
        /// <summary>
        /// Log files go in GaslabLogs under the home folder; tests create and delete their own
        /// files there by exact name.
        /// </summary>
        static readonly string Logs = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/GaslabLogs/";

        /// <summary>
        /// Posts to the window's thread: Mono's WindowsFormsSynchronizationContext serves only the
        /// first thread that made one, so in a test no control installs one.
        /// </summary>
        class OnForm : SynchronizationContext
        {
            readonly Control c;
            public OnForm(Control c) { this.c = c; }
            /// <summary>
            /// BeginInvoke queues the callback on the form's thread without blocking the caller;
            /// the form's handle must already exist, which is why it is installed after Show.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { c.BeginInvoke(d, state); }
            /// <summary>
            /// Invoke runs the callback on the form's thread and blocks until it returns.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state) { c.Invoke(d, state); }
        }

        static T Get<T>(frmMain f, string name)
        {
            // The field name has to match frmMain's private field exactly; the value is cast to
            // the control type the caller asks for.
            return (T)typeof(frmMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
        }

        static void Do(frmMain f, string handler, object sender = null, EventArgs e = null)
        {
            // The sender defaults to the form itself and the event args to EventArgs.Empty;
            // exceptions come back wrapped in TargetInvocationException, which OnMain unwraps.
            typeof(frmMain).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new[] { sender ?? f, e ?? EventArgs.Empty });
        }

        static void Pump(Func<bool> cond)
        {
            // DoEvents on each poll lets BeginInvoke callbacks, form timers and the
            // dialog-answering timer run; the wait is capped at 10 s.
            Assert.True(SimDevice.Until(() => { Application.DoEvents(); return cond(); }, 10000));
        }

        /// <summary>Shows a new frmMain, runs body, closes it; answer may fill a dialog before it is accepted.</summary>
        static void OnMain(Action<frmMain, List<string>> body, Action<Form> answer = null)
        {
            ExceptionDispatchInfo error = null;
            var ui = new Thread(() =>
            {
                var said = new List<string>();
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    // !d.InvokeRequired keeps to forms owned by this thread, so their fields and
                    // buttons can be touched directly.
                    foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d.Modal && d.Visible && !d.InvokeRequired).ToList())
                    {
                        FieldInfo text = d.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        // Message boxes give their text; any other dialog gives its type name,
                        // which is what the tests compare against.
                        said.Add(text != null ? (string)text.GetValue(d) : d.GetType().Name);
                        // answer runs before the accept click, so it can fill in a dialog's fields
                        // or press another button itself.
                        answer?.Invoke(d);
                        // Clicking AcceptButton runs the dialog's own OK path; a form without one
                        // is just closed.
                        if (d.AcceptButton != null) d.AcceptButton.PerformClick(); else d.Close();
                    }
                };
                frmMain f = null;
                try
                {
                    // Stops creating controls from installing the WinForms context, so OnForm
                    // stays in place; it is a static setting, so it is turned back on in finally.
                    WindowsFormsSynchronizationContext.AutoInstall = false;
                    timer.Start();
                    f = new frmMain();
                    f.Show();
                    // Set after Show, because OnForm's BeginInvoke needs the form's handle.
                    SynchronizationContext.SetSynchronizationContext(new OnForm(f));
                    body(f, said);
                }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e is TargetInvocationException ? e.InnerException : e); }
                finally
                {
                    WindowsFormsSynchronizationContext.AutoInstall = true;
                    timer.Stop();
                    if (f != null)
                    {
                        // Sensors are disconnected before the form closes so their serial ports
                        // are released for the next test.
                        f.Sensors.ForEach(s => s.disconnect());
                        f.Close();
                    }
                }
            });
            // STA is needed for WinForms dialogs and the clipboard used in the terminal copy test.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ui.Join();
            // Rethrown on the test thread, keeping the original stack trace, only after the UI
            // thread has finished.
            error?.Throw();
        }

        /// <summary>Picks series, model, port and address as a user does, then clicks Connect.</summary>
        static void Connect(frmMain f, int series, int model, string port, string address)
        {
            // Series 20, model 0 is the choice the ZG09 tests make; the model list depends on the
            // series, so the series is set first.
            Get<ComboBox>(f, "cmbSeries").SelectedIndex = series;
            Get<ComboBox>(f, "cmbMod").SelectedIndex = model;
            Connect(f, port, address);
        }

        /// <summary>Picks port and address as a user does, then clicks Connect.</summary>
        static void Connect(frmMain f, string port, string address)
        {
            ComboBox ports = Get<ComboBox>(f, "cmbPorts");
            // The simulated port or a made-up path may not be in the scanned list, so it is added
            // before it is selected.
            if (!ports.Items.Contains(port)) ports.Items.Add(port);
            ports.SelectedItem = port;
            Get<TextBox>(f, "txtAddress").Text = address;
            Do(f, "btnConnect_Click");
        }

        static void OnZg09(Action<frmMain, List<string>> body, Action<Form> answer = null)
        {
            using (var sim = new SimDevice("zg09", "--co2", "612"))
                OnMain((f, said) =>
                {
                    // The device runs at address 1 by default, so the address typed here is "1".
                    Connect(f, 20, 0, sim.PortName, "1");
                    Assert.Single(f.Sensors);
                    body(f, said);
                }, answer);
        }

        static dummySensor Dummy(string name, params int[] co2)
        {
            // A dummy that needs no port; only its name, model and two data types matter to the
            // window.
            var s = new dummySensor { Name = name, Model = "K30" };
            s.Data.Name = name;
            s.Data.AddType(new cmDataType(dType.CO2));
            s.Data.AddType(new cmDataType(dType.TEMP));
            // Samples start five minutes ago, one second apart, so every one of them falls inside
            // the graph's range.
            DateTime t = DateTime.Now.AddMinutes(-5);
            for (int i = 0; i < co2.Length; i++)
            {
                s.Data.Push(dType.CO2, co2[i], t.AddSeconds(i));
                // Temperature is stored as 2150, which the graph shows as 21.5 °C.
                s.Data.Push(dType.TEMP, 2150, t.AddSeconds(i));
            }
            return s;
        }

        static void Show(frmMain f, params cmSensor[] sensors)
        {
            foreach (cmSensor s in sensors)
            {
                f.Sensors.Add(s);
                Get<ListBox>(f, "lstConnected").Items.Add(s.ToString());
            }
            // Setting the selection runs the list's selection handler, which fills the tree and
            // graph for the sensors just added.
            Get<ListBox>(f, "lstConnected").SelectedIndex = 0;
        }

        [Fact]
        public void StartShowsTheSeriesProductsPortsLogsAndGraph()
        {
            string log = Logs + "FrmMainTests-start.csv";
            Directory.CreateDirectory(Logs);
            // An empty file is enough to appear in the log list at start-up.
            File.WriteAllText(log, "");
            try
            {
                using (var sim = new SimDevice("aq500"))
                    OnMain((f, said) =>
                    {
                        Assert.Equal(cmSensor.getSensorTypes().Select(s => s.Title), Get<ComboBox>(f, "cmbSeries").Items.Cast<string>());
                        Assert.Equal(cmSensor.getSensorTypes().SelectMany(s => s.Models), Get<ComboBox>(f, "cmbProduct").Items.Cast<string>());
                        Assert.Contains(sim.PortName, Get<ComboBox>(f, "cmbPorts").Items.Cast<string>());
                        Assert.Contains("FrmMainTests-start.csv", Get<ListBox>(f, "lstLogs").Items.Cast<string>());
                        // The graph is built with 18 Y axes at start-up.
                        Assert.Equal(18, Get<ZedGraphControl>(f, "zedGraph").GraphPane.YAxisList.Count);
                        Assert.StartsWith("Gaslab v", f.Text);
                        Assert.Equal("FTDI(default)", Get<ComboBox>(f, "kitDropdown").Text);
                    });
            }
            finally { File.Delete(log); }
        }

        [Fact]
        public void ChoosingAProductSetsSeriesModelAndI2CBox()
        {
            OnMain((f, said) =>
            {
                // Choosing a product sets the series and model boxes through the product box's
                // handler.
                Get<ComboBox>(f, "cmbProduct").SelectedItem = "PM2008U";
                Assert.Equal("Cubic", Get<ComboBox>(f, "cmbSeries").Text);
                Assert.Equal("PM2008U", Get<ComboBox>(f, "cmbMod").Text);
                Assert.False(Get<CheckBox>(f, "I2CSelect").Enabled);
                Get<ComboBox>(f, "cmbProduct").SelectedItem = "ZG09";
                Assert.Equal("ZG-Series", Get<ComboBox>(f, "cmbSeries").Text);
                Assert.True(Get<CheckBox>(f, "I2CSelect").Enabled);
            });
        }

        [Fact]
        public void ConnectAddsTheSensorAndDisconnectRemovesIt()
        {
            using (var first = new SimDevice("zg09", "--co2", "612"))
            using (var second = new SimDevice("zg09", "--co2", "700"))
                OnMain((f, said) =>
                {
                    // The same product, picked again for a second port.
                    foreach (SimDevice sim in new[] { first, second })
                    {
                        Get<ComboBox>(f, "cmbProduct").SelectedItem = "ZG09";
                        Connect(f, sim.PortName, "1");
                    }
                    Assert.Equal(2, f.Sensors.Count);
                    // No connecting dialog may be left open after both connects finish.
                    Assert.Empty(Application.OpenForms.OfType<frm_connecting>());
                    Assert.Equal(f.Sensors.Select(s => s.ToString()), Get<ListBox>(f, "lstConnected").Items.Cast<string>());
                    Assert.Contains("ZG09   'sensor' Connected on " + first.PortName, Get<RichTextBox>(f, "rtbTerm").Text);
                    // The first click removes the selected sensor.
                    Do(f, "btnDisconnect_Click");
                    // A lost selection snaps back to the sensor that is left.
                    Get<ListBox>(f, "lstConnected").SelectedIndex = -1;
                    Do(f, "btnDisconnect_Click");
                    Assert.Empty(f.Sensors);
                    Assert.Empty(Get<ListBox>(f, "lstConnected").Items);
                    Assert.False(Get<GroupBox>(f, "grpCommands").Enabled);
                });
        }

        [Fact]
        public void ConnectRefusesABusyPortAndAddressesOutOfRange()
        {
            OnMain((f, said) =>
            {
                // A dummy already holding the port makes the next connect on it fail with "in
                // use".
                f.Sensors.Add(new dummySensor { portName = "/dev/ttyBusy" });
                Connect(f, 20, 0, "/dev/ttyBusy", "1");
                Get<CheckBox>(f, "I2CSelect").Checked = true;
                // With I2C ticked the address range is 0 to 127, so 128 is refused.
                Connect(f, 20, 0, "/dev/ttyBusy", "128");
                // Series 15 uses RS485 addresses 1 to 31, so 32 is refused.
                Connect(f, 15, 0, "/dev/ttyBusy", "32");
                Assert.Equal(new[] { "COM Port is Already in Use", "I2C Address must be between 0 and 127", "RS485 Address must be between 1 and 31" }, said);
                // Only the dummy is left: none of the three refused attempts added a sensor.
                Assert.Single(f.Sensors);
            });
        }

        [Fact]
        public void ReadPutsTheValueInTheTerminalTreeAndGraph()
        {
            OnZg09((f, said) =>
            {
                cmDataType co2 = f.Sensors[0].Data.Types[0];
                // Connecting already takes one reading, so the click below should bring the count
                // to two.
                Pump(() => co2.Count == 1);
                Get<RichTextBox>(f, "rtbTerm").Clear();
                // The sender is the button for the first type, which chooses what Read_Click
                // reads.
                Do(f, "Read_Click", Get<Button>(f, "btn00"));
                Pump(() => co2.Count == 2 && Get<RichTextBox>(f, "rtbTerm").Text.Contains("CO2 = 612"));
                TreeNode node = Get<TreeView>(f, "treeView").Nodes[0].Nodes[0];
                Assert.Equal(new[] { "Readings: 2", "Value: 612", "Max: 612", "Min: 612" }, node.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Pump(() => Get<ZedGraphControl>(f, "zedGraph").GraphPane.CurveList[0].Points.Count == 2);
                Assert.Equal(612, Get<ZedGraphControl>(f, "zedGraph").GraphPane.CurveList[0].Points[1].Y);
            });
        }

        [Fact]
        public void CustomPacketsAreEnabledThroughTheWarningAndSentWithTheChecksum()
        {
            OnZg09((f, said) =>
            {
                Do(f, "btnEnableCst_Click");
                Assert.Equal("warning", said.Single());
                Assert.True(Get<GroupBox>(f, "grpCst").Enabled);
                // The text mixes a 0x prefix with bare hex bytes; both forms are accepted.
                Get<TextBox>(f, "txtCustom").Text = "0x01 04 00 03 00 01";
                // With the checksum box ticked, two checksum bytes are appended to the sent
                // packet.
                Get<CheckBox>(f, "chkChksum").Checked = true;
                Get<RichTextBox>(f, "rtbTerm").Clear();
                Do(f, "btnSend_Click");
                string term = Get<RichTextBox>(f, "rtbTerm").Text;
                // The echo shows every byte sent, including the two checksum bytes added after the
                // six typed ones.
                Assert.Contains("Host>>>  0x1 0x4 0x0 0x3 0x0 0x1 0xC1 0xCA", term);
                Assert.Contains("Sensor>>>  0x1 0x4 0x2 0x2 0x64 0xB9 0xBB", term);
            });
        }

        [Fact]
        public void ConfigOpensTheSelectedSensorsDialog()
        {
            OnZg09((f, said) =>
            {
                Do(f, "btnConfig_Click");
                Assert.Equal("cm_frmConfigZG9", said.Single());
            });
        }

        [Fact]
        public void LoggingAsksForTheFileAndAppendsARowEachIntervalUntilStopped()
        {
            string[] logs = { Logs + "FrmMainTests-logging.csv", Logs + "FrmMainTests-logging-new.csv" };
            int named = 0;
            Array.ForEach(logs, File.Delete);
            try
            {
                OnZg09((f, said) =>
                {
                    // 0.2 s is above the 0.05 s minimum, so rows build up quickly.
                    Get<TextBox>(f, "txtInterval").Text = "0.2";
                    foreach (string log in logs)
                    {
                        // The first start asks for a name through frmName; answer fills it with
                        // the next file in logs.
                        Do(f, "btnStartAuto_Click");
                        // The session file is the name typed into frmName, placed under Logs.
                        Assert.Equal(log, f.SessionFileName);
                        // Two header rows plus at least four data rows.
                        Pump(() => File.ReadAllLines(log).Length >= 6);
                        // The second click stops logging; the button text changes back once the
                        // stop is done.
                        Do(f, "btnStartAuto_Click");
                        Pump(() => Get<Button>(f, "btnStartAuto").Text == "Start Logging");
                        string[] rows = File.ReadAllLines(log);
                        Assert.Equal(new[] { ",sensor [ZG09],", ",CO2," }, rows.Take(2));
                        Assert.All(rows.Skip(2), r => Assert.EndsWith(",\"612\",", r));
                        // Runs the message loop for 0.5 s with no condition, so the row count
                        // check below proves no timer added rows after the stop.
                        SimDevice.Until(() => { Application.DoEvents(); return false; }, 500);
                        Assert.Equal(rows.Length, File.ReadAllLines(log).Length);
                    }
                    // The file that answering No started opens in the log view.
                    Do(f, "timCheckPort_Tick");
                    // Selecting a log opens it in log view, which swaps the connected sensors for
                    // the one named in its header.
                    Get<ListBox>(f, "lstLogs").SelectedItem = Path.GetFileName(logs[1]);
                    Assert.Equal("sensor [ZG09]", f.Sensors.Single().Name);
                    // Boxes in order: the name for the first file, the append question answered
                    // No, then the name for the second file.
                    Assert.Equal(new[] { "frmName", "Would you like to append to the previous log?", "frmName" }, said);
                }, d =>
                {
                    // named goes up once per frmName, so the first dialog gets the first file name
                    // and the second gets the next.
                    if (d is frmName) d.Controls["txtName"].Text = Path.GetFileName(logs[named++]);
                    else d.Controls.OfType<Button>().Single(b => b.Text == "No").PerformClick();
                });
            }
            finally { Array.ForEach(logs, File.Delete); }
        }

        [Fact]
        public void LoggingRefusesShortIntervalsAndText()
        {
            OnMain((f, said) =>
            {
                // A session file name is set, but the file itself must never be created.
                f.SessionFileName = Logs + "FrmMainTests-refused.csv";
                Show(f, new kSeries(4, "/dev/null", "elg", 254, 0));
                foreach (string interval in new[] { "15", "0.01", "abc" })
                {
                    // Swapping in a dummy K30 removes the 20 s rule for ELG units, so 0.01 meets
                    // the general 0.05 s minimum instead.
                    if (interval == "0.01") f.Sensors[0] = Dummy("d");
                    Get<TextBox>(f, "txtInterval").Text = interval;
                    Do(f, "btnStartAuto_Click");
                    Assert.Equal("Start Logging", Get<Button>(f, "btnStartAuto").Text);
                }
                // Five boxes for three clicks, in this order; the button stays "Start Logging"
                // after each click.
                Assert.Equal(new[] { "For ELG/BLG Units the minimum logging interval is 20 seconds.", "Would you like to append to the previous log?",
                    "Minimum logging interval is 0.05 second.", "Would you like to append to the previous log?", "Invalid Auto-Log Interval" }, said);
                Assert.False(File.Exists(f.SessionFileName));
            });
        }

        [Fact]
        public void ALogShowsItsSensorsAndBackToLiveRestoresTheConnectedOnes()
        {
            string log = Logs + "FrmMainTests-view.csv";
            DateTime last = DateTime.MinValue;
            // An older log keeps this one off the list's first row.
            File.WriteAllText(Logs + "FrmMainTests-older.csv", "");
            Thread.Sleep(50);
            // Writes the dummy's three CO2 readings, 500, 510 and 520, into the view log.
            cmDataHelper.mergeToCSV(new List<cmDataSet> { Dummy("old", 500, 510, 520).Data }, log, ref last);
            try
            {
                OnMain((f, said) =>
                {
                    cmSensor live = Dummy("live", 400);
                    Show(f, live);
                    Get<ListBox>(f, "lstLogs").SelectedItem = "FrmMainTests-view.csv";
                    // Log view names the sensor from the file's header, so it shows "old [K30]",
                    // not the live sensor.
                    Assert.Equal("old [K30]", f.Sensors.Single().Name);
                    IPointList points = Get<ZedGraphControl>(f, "zedGraph").GraphPane.CurveList[0].Points;
                    Assert.Equal(new double[] { 500, 510, 520 }, Enumerable.Range(0, points.Count).Select(i => points[i].Y));
                    // Goes back to live, which should bring back the live sensor.
                    Do(f, "btnLogView_Click");
                    // The 2.5 s refresh of the log list keeps the live view.
                    Do(f, "timCheckPort_Tick");
                    // The same object as before log view, not a copy rebuilt from the file.
                    Assert.Same(live, f.Sensors.Single());
                    Assert.Equal(live.ToString(), Get<ListBox>(f, "lstConnected").Items.Cast<string>().Single());
                });
            }
            finally
            {
                File.Delete(log);
                File.Delete(Logs + "FrmMainTests-older.csv");
            }
        }

        [Fact]
        public void GraphShowsUnitsAndSensorsChosenPrintsAndClears()
        {
            OnMain((f, said) =>
            {
                Show(f, Dummy("a", 612), Dummy("b", 700));
                GraphPane pane = Get<ZedGraphControl>(f, "zedGraph").GraphPane;
                // With chkAll ticked, curves are combined by type across sensors: one for CO2, one
                // for temperature.
                Get<CheckBox>(f, "chkAll").Checked = true;
                Assert.Equal(new[] { "CO2", "Temperature" }, pane.CurveList.Select(c => c.Label.Text));
                Get<CheckBox>(f, "chkAll").Checked = false;
                // Unticked, each sensor gets its own curve per type, labelled with the sensor
                // name.
                Assert.Equal(new[] { "CO2[a]", "Temperature[a]", "CO2[b]", "Temperature[b]" }, pane.CurveList.Select(c => c.Label.Text));
                Get<RadioButton>(f, "radPercent").Checked = true;
                Get<RadioButton>(f, "radFarenheit").Checked = true;
                Assert.Equal("CO2 %", pane.YAxisList[0].Title.Text);
                // In percent, 612 ppm becomes 612 / 10000 = 0.0612.
                Assert.Equal(0.0612, pane.CurveList[0].Points[0].Y, 6);
                Assert.Equal("Temperature F°", pane.YAxisList[3].Title.Text);
                // 2150 is 21.5 °C, and 21.5 × 1.8 + 32 = 70.7 °F.
                Assert.Equal(70.7, pane.CurveList[1].Points[0].Y, 6);
                Do(f, "btnPrint_Click");
                // The print preview stays open without blocking the thread, so it is found and
                // closed here.
                PrintPreviewDialog preview = Application.OpenForms.OfType<PrintPreviewDialog>().Single();
                Assert.Same(Get<ZedGraphControl>(f, "zedGraph").PrintDocument, preview.Document);
                preview.Close();
                Do(f, "btnClear_Click");
                // The clear question is accepted by the timer, after which every curve is empty.
                Assert.Contains("Do you want to clear all data from this session?", said);
                Assert.All(pane.CurveList, c => Assert.Equal(0, c.Points.Count));
            });
        }

        /// <summary>Runs pure-ftpd on a free port of 127.0.0.1 for user gaslab, password secret; body gets the port and home.</summary>
        static void OnFtp(Action<int, string> body)
        {
            // A unique folder per run keeps the server's user database and home separate from
            // other runs.
            string dir = Path.Combine(Path.GetTempPath(), "gaslab-ftp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir + "/home");
            // The home belongs to nobody:nogroup, the account the virtual user runs as, so uploads
            // can be written there.
            Process.Start("chown", "nobody:nogroup " + dir + "/home").WaitForExit();
            // pure-pw reads the password twice from stdin, adds user gaslab to the passwd file,
            // and -m builds the database the server reads.
            Process.Start("sh", "-c 'printf \"secret\\nsecret\\n\" | pure-pw useradd gaslab -u nobody -g nogroup -d " + dir + "/home -f " + dir + "/passwd -m -F " + dir + "/db'").WaitForExit();
            var l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            // Binding to port 0 makes the system pick a free port; the listener is stopped so the
            // server can take it.
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // -E refuses anonymous logins, and -p limits passive data ports to 40000 to 40999.
            Process ftpd = Process.Start(new ProcessStartInfo("pure-ftpd", "-S 127.0.0.1," + port + " -l puredb:" + dir + "/db -E -p 40000:40999") { UseShellExecute = false });
            try
            {
                // Waits until the server accepts TCP connections before the test begins.
                Assert.True(SimDevice.Until(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }));
                body(port, dir + "/home/");
            }
            finally
            {
                // The server is killed and awaited before its folder is deleted.
                ftpd.Kill();
                ftpd.WaitForExit();
                Directory.Delete(dir, true);
            }
        }

        static void FtpSession(frmMain f, int port, string file, string password)
        {
            f.SessionFileName = file;
            // The upload target is the session file's own name in the FTP home.
            Get<TextBox>(f, "txtHost").Text = "ftp://127.0.0.1:" + port + "/" + Path.GetFileName(file);
            Get<TextBox>(f, "txtUname").Text = "gaslab";
            Get<TextBox>(f, "txtPword").Text = password;
        }

        [Fact]
        public void FtpUploadsTheSessionFileNowAndOnEachTickUntilStopped()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "row 1\n");
            OnFtp((port, home) => OnMain((f, said) =>
            {
                FtpSession(f, port, file, "secret");
                Do(f, "btnStartFTP_Click");
                // Starting uploads once straight away, before any timer tick.
                Assert.Equal("row 1\n", File.ReadAllText(home + Path.GetFileName(file)));
                Assert.Equal("STOP", Get<Button>(f, "btnStartFTP").Text);
                // Uploads repeat every 30 minutes: 30 × 60000 = 1800000 ms.
                Assert.Equal(30 * 60000, Get<System.Windows.Forms.Timer>(f, "timFTP").Interval);
                File.AppendAllText(file, "row 2\n");
                // A tick uploads the whole file again, so the copy in home now has both rows.
                Do(f, "timFTP_Tick");
                Assert.Equal("row 1\nrow 2\n", File.ReadAllText(home + Path.GetFileName(file)));
                Assert.Contains("FTP: 226-File successfully transferred", Get<RichTextBox>(f, "rtbTerm").Text);
                Get<TextBox>(f, "txtHost").Text = "ftp://127.0.0.1:1/x";   // the server went away
                // An upload to a port with no server fails, yet the timer stays on and no box
                // appears.
                Do(f, "timFTP_Tick");
                Assert.True(Get<System.Windows.Forms.Timer>(f, "timFTP").Enabled);
                Do(f, "btnStartFTP_Click");
                Assert.Equal("START", Get<Button>(f, "btnStartFTP").Text);
                Assert.False(Get<System.Windows.Forms.Timer>(f, "timFTP").Enabled);
                Assert.Empty(said);
            }));
            File.Delete(file);
        }

        [Fact]
        public void FtpReportsAMissingLogAndABadLogIn()
        {
            OnFtp((port, home) => OnMain((f, said) =>
            {
                // A blank session file counts as no log at all.
                FtpSession(f, port, " ", "secret");
                Do(f, "btnStartFTP_Click");
                // An existing file, so only the wrong password causes the refusal.
                FtpSession(f, port, typeof(FrmMainTests).Assembly.Location, "wrong");
                Do(f, "btnStartFTP_Click");
                Assert.Equal(new[] { "No current log file, please start the logger", "Invalid Log-in" }, said);
                // After both refusals the button reads "Start".
                Assert.Equal("Start", Get<Button>(f, "btnStartFTP").Text);
                // Neither attempt uploaded anything.
                Assert.Empty(Directory.GetFiles(home));
            }));
        }

        [Fact]
        public void TerminalCopyPutsTheSelectionOnTheClipboard()
        {
            OnMain((f, said) =>
            {
                RichTextBox term = Get<RichTextBox>(f, "rtbTerm");
                term.Text = "Host>>>  0x1 0x4\n";
                // "Host>>>  " is 9 characters, so 7 characters from index 9 select "0x1 0x4".
                term.Select(9, 7);
                // A right-button mouse-up builds the terminal's context menu, which holds only the
                // Copy item.
                Do(f, "rtbTerm_MouseUp", term, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                MenuItem copy = term.ContextMenu.MenuItems.Cast<MenuItem>().Single();
                Assert.Equal("Copy", copy.Text);
                copy.PerformClick();
                Assert.Equal("0x1 0x4", Clipboard.GetText());
            });
        }
    }
}
