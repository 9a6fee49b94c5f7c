/*
 * Drives frm_main through reflection on its own STA thread. OnMain builds the window and marks
 * every machine port that no SimDevice uses as already probed. It then shows the window, pumps
 * messages until each SimDevice's node reads "(connected)", runs one test body on that thread and
 * closes the window. Tests read private fields with F, invoke handlers with Call and Click, and
 * wait with Pump. For modal forms, OnDialog uses a Forms timer that ticks inside the modal loop to
 * inspect and close the dialog, so the blocked handler call returns. An exception on the UI thread
 * is captured and rethrown on the test thread after Join.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using GasLab;
using Xunit;
using ZedGraphControl = ZedGraph.ZedGraphControl;

namespace solvaRia.Tests
{
    /// <summary>
    /// frm_main, the port-watching window, with stand-in sensors: one test per job. The window
    /// runs on an STA thread under Xvfb; private members are reached by reflection and modal
    /// dialogs are handled from a timer.
    /// </summary>
    public class FrmMainWatchTests
    {
        /// <summary>
        /// Posts through a control of the UI thread. Mono's WindowsFormsSynchronizationContext
        /// posts to the first UI thread of the process only, so OnMain also keeps Mono from
        /// installing one with each new control.
        /// </summary>
        class UiContext : SynchronizationContext
        {
            /// <summary>
            /// Created on the UI thread, so BeginInvoke on it queues work to that thread's message
            /// loop.
            /// </summary>
            readonly Control control = new Control();

            /// <summary>
            /// Reading Handle forces the native window to exist, because BeginInvoke needs a
            /// control that has a handle.
            /// </summary>
            public UiContext() { IntPtr handle = control.Handle; }

            /// <summary>
            /// Only Post is overridden; Send and the other members keep the base
            /// SynchronizationContext behaviour.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { control.BeginInvoke(d, state); }
        }

        static object F(object o, string name)
        {
            // Walks up the base types because GetField with NonPublic does not return private
            // fields declared on a base class. The loop has no end test, so a name that no type
            // declares reaches object, whose BaseType is null, and the next GetField call throws
            // NullReferenceException.
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException when the field holds another type.
        /// </summary>
        static T F<T>(object o, string name) { return (T)F(o, name); }

        static void Call(object o, string name, params object[] args)
        {
            // Looks the method up by name alone on the runtime type, so an overloaded name makes
            // GetMethod throw AmbiguousMatchException. Exceptions from the target arrive wrapped
            // in TargetInvocationException, which OnMain unwraps.
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>
        /// Calls the handler with the form as sender, so it runs synchronously on the calling
        /// thread, which is the UI thread inside OnMain.
        /// </summary>
        static void Click(Form main, string handler) { Call(main, handler, main, EventArgs.Empty); }

        /// <summary>
        /// DoEvents runs before each check, so queued BeginInvoke posts and timer ticks get handled
        /// between checks. A false result means 30000 ms passed without the condition holding.
        /// </summary>
        static bool Pump(Func<bool> cond) { return SimDevice.Until(() => { Application.DoEvents(); return cond(); }, 30000); }

        static TreeView Tree(Form main) { return F<TreeView>(main, "tv_ports"); }

        /// <summary>
        /// Nodes are keyed by port name plus "_key". Nodes[key] returns null when no node has that
        /// key, and the Pump conditions rely on that.
        /// </summary>
        static TreeNode Node(Form main, SimDevice sim) { return Tree(main).Nodes[sim.PortName + "_key"]; }

        static void Select(Form main, SimDevice sim) { Tree(main).SelectedNode = Node(main, sim); }

        /// <summary>
        /// The node's Tag holds the sensor, and the count of the CO2 Values list is the number of
        /// stored readings.
        /// </summary>
        static List<int> Co2(Form main, SimDevice sim) { return ((cmSensor)Node(main, sim).Tag).Data.Type(dType.CO2).Values; }

        static string[] Curves(Form main)
        {
            // Curve labels show which sensors and quantities are plotted.
            return F<ZedGraphControl>(main, "zedGraph").GraphPane.CurveList.Select(c => c.Label.Text).ToArray();
        }

        /// <summary>
        /// Opens frm_main, waits until each sim's port shows "(connected)", runs body, closes it.
        /// </summary>
        static void OnMain(Action<Form> body, params SimDevice[] sims)
        {
            ExceptionDispatchInfo error = null;
            // AutoInstall is static, so it is saved, turned off for the run and restored after
            // Join, whether the body passed or failed.
            bool autoInstall = WindowsFormsSynchronizationContext.AutoInstall;
            WindowsFormsSynchronizationContext.AutoInstall = false;
            var ui = new Thread(() =>
            {
                Form main = null;
                try
                {
                    // Installed before frm_main is created, so the window's controls and any
                    // posted continuations go through UiContext on this thread.
                    SynchronizationContext.SetSynchronizationContext(new UiContext());
                    main = new frm_main();
                    // The ports the machine already has count as probed, so only the sims are:
                    // cmAQ500 probes a silent port for minutes, calling
                    // Application.DoEvents on the timer thread, which can crash Mono.
                    var probed = F<Dictionary<string, cmSensor>>(F(main, "m_portManager"), "m_ports");
                    // Writing these entries into m_ports before Show makes the port manager treat
                    // the ports as known. Only the SimDevice ports are then left to detect.
                    foreach (string port in SerialPort.GetPortNames().Except(sims.Select(s => s.PortName))) probed[port] = new dummySensor();
                    main.Show();
                    // On timeout the message lists every node's text, which shows how far
                    // detection got.
                    Assert.True(Pump(() => sims.All(s => Node(main, s) != null && Node(main, s).Text.EndsWith("(connected)"))),
                        string.Join(", ", Tree(main).Nodes.Cast<TreeNode>().Select(n => n.Text)));
                    body(main);
                }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e is TargetInvocationException ? e.InnerException : e); }
                finally { if (main != null && !main.IsDisposed) { main.Close(); Pump(() => main.IsDisposed); } }
            });
            // WinForms windows and the common dialogs need a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Join blocks the test thread until the body and the closing of the window have
            // finished on the UI thread.
            ui.Join();
            WindowsFormsSynchronizationContext.AutoInstall = autoInstall;
            // Rethrowing through ExceptionDispatchInfo keeps the UI thread's stack trace in the
            // test failure.
            if (error != null) error.Throw();
        }

        /// <summary>Runs call while a timer waits for the modal form of that type, hands it to seen, then closes it.</summary>
        static void OnDialog(string type, Action<Form> seen, Action call)
        {
            // A Forms timer ticks on the UI thread, and a modal dialog runs its own message loop,
            // so Tick still fires while call is blocked inside that dialog.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Matches by type name and requires Visible, so a form that is not yet shown or is
                // already hidden is skipped.
                Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == type && x.Visible);
                if (d == null) return;
                // Stopped before seen runs, so the same dialog cannot be picked up twice while
                // seen or Close is running.
                timer.Stop();
                seen(d);
                d.Close();
            };
            timer.Start();
            call();
            // Also stops the timer when call returns without any dialog having appeared.
            timer.Stop();
        }

        [Fact]
        public void EachSensorPortShowsConnectedWithDeviceAndSerial()
        {
            using (var k30 = new SimDevice("k30", "--co2", "812"))
            using (var aq = new SimDevice("aq500"))
                OnMain(main =>
                {
                    // The device node is keyed by port name plus "_device_key", and its first
                    // child holds the serial line.
                    TreeNode device = Node(main, aq).Nodes[aq.PortName + "_device_key"];
                    Assert.Equal("Device: AQ500", device.Text);
                    Assert.Equal("Serial #: 12-34-56-78", device.Nodes[0].Text);
                    Assert.Equal("Device: K-Series", Node(main, k30).Nodes[k30.PortName + "_device_key"].Text);
                }, k30, aq);
        }

        [Fact]
        public void APortWhereNoSensorAnswersShowsUnknown()
        {
            OnMain(main =>
            {
                const string port = "/dev/ttyUSB_none";
                // No SimDevice stands behind this port name, so nothing can answer there.
                Call(main, "AddPortToTreeView", port);
                object manager = F(main, "m_portManager");
                // Detection runs off the UI thread, so the tree update reaches the window only
                // through the UI context that Pump drains.
                new Thread(() => Call(manager, "DetectSensor", port)).Start();
                TreeNode node = Tree(main).Nodes[port + "_key"];
                Assert.True(Pump(() => node.Text.EndsWith("(unknown)")), node.Text);
                // A port with no answering sensor keeps no sensor in its Tag.
                Assert.Null(node.Tag);
            });
        }

        [Fact]
        public void APortThatGoesAwayIsDroppedAndNoPortsLeavesAPlaceholder()
        {
            using (var aq = new SimDevice("aq500"))
                OnMain(main =>
                {
                    // Disposing the SimDevice removes its port, so the next PopulatePorts pass no
                    // longer lists it and the node is removed.
                    aq.Dispose();
                    Call(F(main, "m_portManager"), "PopulatePorts");
                    Assert.True(Pump(() => Node(main, aq) == null));
                    // The handler replaces every remaining node with the single placeholder node.
                    Call(main, "port_NoPortsFound");
                    Assert.Equal(new[] { "No Ports Found" }, Tree(main).Nodes.Cast<TreeNode>().Select(n => n.Text));
                }, aq);
        }

        [Fact]
        public void SelectingASensorEnablesItsButtonsAndManageLogsOnlyWithLoggingAndConnectTogglesIt()
        {
            var buttons = new[] { "btn_connect", "btn_configureSensor", "btn_readValues", "btn_realTime" };
            using (var k30 = new SimDevice("k30", "--co2", "812"))
            using (var aq = new SimDevice("aq500"))
                OnMain(main =>
                {
                    // The image path is relative to the working folder; on Linux "asset\\x.jpg" is one file name.
                    string image = "asset\\" + ((cmSensor)Node(main, k30).Tag).Model.ToLowerInvariant().Replace(" ", "_") + ".jpg";
                    // A 4x4 JPEG at that path gives selection an image to find. It is deleted
                    // right after Select, and ImageLocation still holds the path afterwards.
                    new System.Drawing.Bitmap(4, 4).Save(image, System.Drawing.Imaging.ImageFormat.Jpeg);
                    try { Select(main, k30); }
                    finally { File.Delete(image); }
                    Assert.Equal(image, F<PictureBox>(main, "pb_sensorImage").ImageLocation);
                    // On a connected K30 all four buttons are enabled while Manage Logs stays off;
                    // selecting the AQ500 later turns it on.
                    Assert.True(buttons.All(b => F<Button>(main, b).Enabled));
                    Assert.False(F<Button>(main, "btn_manageLogs").Enabled);
                    // btn_connect toggles the connection: on a connected sensor it disconnects,
                    // relabels the button and leaves only itself enabled.
                    Click(main, "btn_connect_Click");
                    Assert.Equal(k30.PortName + " (disconnected)", Node(main, k30).Text);
                    Assert.Equal("Connect to Sensor", F<Button>(main, "btn_connect").Text);
                    Assert.Equal(new[] { "btn_connect" }, buttons.Where(b => F<Button>(main, b).Enabled));
                    Click(main, "btn_readValues_Click");   // a disconnected sensor is not read
                    // The menu item goes through the same toggle and reconnects.
                    Click(main, "connectToolStripMenuItem_Click");
                    Assert.Equal(k30.PortName + " (connected)", Node(main, k30).Text);
                    Assert.True(buttons.All(b => F<Button>(main, b).Enabled));
                    Click(main, "btn_readValues_Click");
                    // Exactly one reading of 812 shows that the read while disconnected stored
                    // nothing.
                    Assert.Equal(new[] { 812 }, Co2(main, k30));
                    // A K30 read adds a single curve.
                    Assert.Single(Curves(main));
                    Select(main, aq);
                    Assert.True(F<Button>(main, "btn_manageLogs").Enabled);
                }, k30, aq);
        }

        [Fact]
        public void ReadValuesShowsEachValueInTheChosenUnits()
        {
            using (var aq = new SimDevice("aq500", "--co2", "640", "--temp", "21.5", "--rh", "40"))
                OnMain(main =>
                {
                    Select(main, aq);
                    Click(main, "btn_readValues_Click");
                    Assert.Equal("CO2: 640.00 ppm", F<Label>(main, "lbl_gas1").Text);
                    Assert.Equal("21.50°C", F<Label>(main, "lbl_temperatureVal").Text);
                    Assert.Equal("40.00%", F<Label>(main, "lbl_humidityVal").Text);
                    // One curve each for CO2, temperature and humidity.
                    Assert.Equal(3, Curves(main).Length);
                    F<RadioButton>(main, "rb_gasInPercentage").Checked = true;
                    F<RadioButton>(main, "rb_farenheit").Checked = true;
                    // Percent is ppm divided by 10000: 640 gives 0.064, which shows to two places
                    // as 0.06.
                    Assert.Equal("CO2: 0.06 %", F<Label>(main, "lbl_gas1").Text);
                    // Fahrenheit is 21.5 × 9/5 + 32 = 70.7.
                    Assert.Equal("70.70°F", F<Label>(main, "lbl_temperatureVal").Text);
                    // The graph is also replotted in the new unit: the first point of the first
                    // curve is 0.064, not 640.
                    Assert.Equal(0.064, F<ZedGraphControl>(main, "zedGraph").GraphPane.CurveList[0].Points[0].Y, 6);
                }, aq);
        }

        [Fact]
        public void AllSensorsPlotsEverySensorAndSelectedOnlyTheSelectedOne()
        {
            using (var k30 = new SimDevice("k30"))
            using (var aq = new SimDevice("aq500"))
                OnMain(main =>
                {
                    Select(main, aq);
                    Click(main, "showAllSensorsToolStripMenuItem_Click");
                    // Each curve label ends with the sensor's device name in brackets.
                    Assert.Contains(Curves(main), c => c.EndsWith("[K-Series]"));
                    Assert.Contains(Curves(main), c => c.EndsWith("[AQ500]"));
                    Click(main, "selectedSensorOnlyToolStripMenuItem_Click");
                    // After the switch, every remaining curve belongs to the selected AQ500.
                    Assert.All(Curves(main), c => Assert.EndsWith("[AQ500]", c));
                }, k30, aq);
        }

        [Fact]
        public void ClearGraphAndClearDataEmptyTheGraphAndTheReadings()
        {
            using (var aq = new SimDevice("aq500"))
                OnMain(main =>
                {
                    Select(main, aq);
                    // Each clear is tried after a fresh read, and both must empty the graph and
                    // the stored CO2 readings.
                    foreach (string clear in new[] { "clearGraphToolStripMenuItem_Click", "clearDataToolStripMenuItem_Click" })
                    {
                        Click(main, "btn_readValues_Click");
                        Click(main, clear);
                        Assert.Empty(Curves(main));
                        Assert.Empty(Co2(main, aq));
                    }
                }, aq);
        }

        [Fact]
        public void RealTimeCollectionReadsEverySecondUntilClickedAgain()
        {
            using (var k30 = new SimDevice("k30"))
                OnMain(main =>
                {
                    Select(main, k30);
                    // Count before collection starts; at least two new readings must arrive within
                    // Pump's 30 s.
                    int read = Co2(main, k30).Count;
                    Click(main, "btn_realTime_Click");
                    Assert.Equal("Stop Collection", F<Button>(main, "btn_realTime").Text);
                    Assert.True(Pump(() => Co2(main, k30).Count >= read + 2));
                    // The menu item turns the same collection off.
                    Click(main, "startCollectionToolStripMenuItem_Click");
                    Assert.Equal("Real Time Collection", F<Button>(main, "btn_realTime").Text);
                    read = Co2(main, k30).Count;
                    // Pumps for 2500 ms with a condition that never holds, giving a timer that is
                    // still running time to add readings.
                    SimDevice.Until(() => { Application.DoEvents(); return false; }, 2500);
                    Assert.Equal(read, Co2(main, k30).Count);
                }, k30);
        }

        [Fact]
        public void SaveGraphToImageWritesABmpFile()
        {
            // Unique file name in the temp folder; it is read and deleted after OnMain returns.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
            using (var aq = new SimDevice("aq500"))
                OnMain(main =>
                {
                    Select(main, aq);
                    OnDialog("DialogForm", d =>
                    {
                        // The visible form's owner field holds the dialog object whose controls
                        // take the file name.
                        object dialog = F(d, "owner");
                        F<ComboBox>(dialog, "fileNameComboBox").Text = file;
                        F<Button>(dialog, "openSaveButton").PerformClick();
                    }, () => Click(main, "saveGraphToImageToolStripMenuItem_Click"));
                }, aq);
            byte[] bmp = File.ReadAllBytes(file);
            File.Delete(file);
            // A BMP file starts with the bytes 'B' 'M'.
            Assert.Equal(new byte[] { (byte)'B', (byte)'M' }, bmp.Take(2));
        }

        [Fact]
        public void PrintOffersTheGraphToThePrintDialog()
        {
            OnMain(main =>
            {
                PrintDocument doc = null;
                // The owner of the visible form is the PrintDialog, and only the document it was
                // given is checked.
                OnDialog("DialogForm", d => doc = F<PrintDialog>(d, "owner").Document, () => Click(main, "printToolStripMenuItem_Click"));
                Assert.Same(F<ZedGraphControl>(main, "zedGraph").PrintDocument, doc);
            });
        }

        [Fact]
        public void ConfigureAndManageLogsOpenTheSensorDialogOnItsPage()
        {
            using (var aq = new SimDevice("aq500"))
                OnMain(main =>
                {
                    Select(main, aq);
                    int page = -1;
                    OnDialog("cm_frmAQ500Config", d => page = F<TabControl>(d, "tabControl1").SelectedIndex, () => Click(main, "btn_manageLogs_Click"));
                    // Manage Logs opens the AQ500 config on its second tab (index 1), and
                    // Configure opens it on the first.
                    Assert.Equal(1, page);
                    OnDialog("cm_frmAQ500Config", d => page = F<TabControl>(d, "tabControl1").SelectedIndex, () => Click(main, "btn_configureSensor_Click"));
                    Assert.Equal(0, page);
                }, aq);
        }

        [Fact]
        public void ConsoleShowsTheSelectedSensorsLinesAndClosingOnlyHidesIt()
        {
            using (var aq = new SimDevice("aq500"))
                OnMain(main =>
                {
                    Click(main, "consoleToolStripMenuItem_Click");
                    Form console = F<Form>(main, "m_console");
                    Assert.True(console.Visible);
                    Select(main, aq);
                    RichTextBox text = F<RichTextBox>(console, "rtb_console");
                    Assert.True(Pump(() => text.Text.Contains("Host>>>") && text.Text.Contains("Sensor>>>")), text.Text);
                    console.Close();
                    // Close only hides the console; after SetClose, Close disposes it.
                    Assert.False(console.Visible || console.IsDisposed);
                    Call(console, "SetClose");
                    console.Close();
                    Assert.True(console.IsDisposed);
                }, aq);
        }

        [Fact]
        public void AboutOpensTheAboutBox()
        {
            OnMain(main =>
            {
                Click(main, "aboutToolStripMenuItem_Click");
                // Single fails unless exactly one about box is open. Click has already returned,
                // so the box was shown without blocking.
                Form about = Application.OpenForms.Cast<Form>().Single(x => x.GetType().Name == "frm_about");
                Assert.True(about.Visible);
                about.Close();
            });
        }

        [Fact]
        public void ExitShutsThePortManagerDownAndClosesTheWindow()
        {
            using (var aq = new SimDevice("aq500"))
                OnMain(main =>
                {
                    var sensor = (cmSensor)Node(main, aq).Tag;
                    Click(main, "exitToolStripMenuItem_Click");
                    Assert.True(Pump(() => main.IsDisposed));
                    // After Exit shuts the port manager down, the sensor no longer holds a Port.
                    Assert.Null(sensor.Port);
                }, aq);
        }
    }
}
