/*
 * Lets a user connect gas sensors over serial ports, send reads and raw packets, log readings to
 * CSV, graph them, browse old logs and upload the current log by FTP. Each connected sensor sits
 * in Sensors with a matching row in lstConnected at the same index. selectedIndex, set from the
 * list selection, picks the sensor that the read buttons, custom packets, configuration and
 * single-sensor logging act on. StartLogging checks the interval and duration fields, opens or
 * appends the session CSV, and hands the interval and reading count to a BackgroundWorker; each of
 * its progress reports makes ProcessLogging take one reading and append a row on the UI thread.
 * RefreshGraph rebuilds every ZedGraph curve from the sensors' data sets on the 18 Y axes that
 * addAxis creates, one per data type index. Choosing a file in lstLogs moves the live sensors into
 * backup and loads the imported ones, and switchView("LIVE") puts them back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using solvaRia;
using Timer = System.Windows.Forms.Timer;
using ZedGraph;
namespace GasLab
{
    public partial class frmMain : Form
    {
        #region Declarations
        
        /// <summary>
        /// Number used to build the next default name put in txtName, such as "sensor3" after it
        /// reaches 3.
        /// </summary>
        int sensorNameCount;
        /// <summary>
        /// Name of the log file shown in log view; "" means the live view is showing.
        /// lstLogs_SelectedIndexChanged compares against it to skip re-importing the same file and
        /// to decide whether the live sensors still need backing up.
        /// </summary>
        string selectedLog = "";
        /// <summary>
        /// Counts ProcessLogging calls since StartLogging last reset it to zero.
        /// </summary>
        int logCount;
        int logsWritten;
        /// <summary>
        /// Readings per second, 1000 divided by the interval in milliseconds; a 30000 ms interval
        /// gives about 0.0333, which ProcessLogging shows in lblLog followed by "Hz".
        /// </summary>
        double logFrequency;
        /// <summary>
        /// True while auto-logging runs. timCheckPort_Tick and updateGraph return early while it is
        /// set, so port rescans and extra redraws do not interleave with readings.
        /// </summary>
        bool isLogging;       
        string[] txtPacket = new string[9];
        /// <summary>
        /// One status window, reused for every read: Read_Click shows and hides it around kSeries
        /// model 4 and 5 reads, and UpdateUI repaints it.
        /// </summary>
        Form frmStatus = new frm_readStatus();
        private delegate void LoggingDelegate();
        /// <summary>
        /// Index into both Sensors and lstConnected; -1 means no sensor is selected, which
        /// enableButtons treats as "disable the sensor groups".
        /// </summary>
        int selectedIndex;
        /// <summary>
        /// Logging length taken from txtDur and cmbDurUnits by StartLogging; zero for the unlimited
        /// case.
        /// </summary>
        TimeSpan duration;
        Stopwatch logged_duration;
        
        Version vers;
        /// <summary>
        /// Mirrors the I2CSelect checkbox. It is passed to the sensor constructors, lets btnConnect
        /// accept a second sensor on a port that is already in use, and makes a sensor that shares
        /// a port reconnect in that mode.
        /// </summary>
        bool i2cSelected;
        /// <summary>
        /// Index chosen in kitDropdown, 0 being the first entry. Any non-zero value makes
        /// btnConnect show frm_configuring instead of frm_connecting, and it is passed on to many
        /// sensor constructors.
        /// </summary>
        int kit;
        /// <summary>
        /// Stopped by switchView("LOG") when it exists and is running.
        /// </summary>
        MultimediaTimer m_logTimer;

        /// <summary>
        /// Parsed from the products resource in the same order the keys are added to cmbProduct, so
        /// cmbProduct.SelectedIndex indexes this list directly.
        /// </summary>
        List<productKey> product_keys = new List<productKey>();

        #endregion
        #region Varaibles

        /// <summary>
        /// Runs the interval wait loop for auto-logging; its handlers are attached once in the
        /// constructor.
        /// </summary>
        BackgroundWorker logginBackgroundWorker = new BackgroundWorker();
        /// <summary>
        /// Sensors shown by the form: live connections, or in log view the sensors imported from a
        /// CSV. Their order matches the lstConnected rows.
        /// </summary>
        public List<cmSensor> Sensors = new List<cmSensor>();
        /// <summary>
        /// Live sensors held aside while a log file is viewed; switchView("LIVE") copies them back
        /// into Sensors.
        /// </summary>
        public List<cmSensor> backup = new List<cmSensor>();
        /// <summary>
        /// Passed by reference to cmDataHelper.mergeToCSV when a new log is written.
        /// </summary>
        public DateTime lastSave = new DateTime(0);
        /// <summary>
        /// Path of the current session CSV. A single space means no session file yet: StartLogging
        /// then creates one through newLog, and btnStartFTP's error message tells the user to start
        /// the logger. newLog reads it right after its name dialog closes.
        /// </summary>
        public string SessionFileName = " ";
        /// <summary>
        /// Reset by StartLogging and incremented once per ProcessLogging call.
        /// </summary>
        public int ticks;
        
        #endregion
        #region Constructor
        public frmMain()
        {
            // InitializeComponent must run first, since every call below touches designer-created
            // controls.
            InitializeComponent();
            // Index 2 is "Hours" and index 0 is "Seconds", so with the designer's default text the
            // form offers one reading every 30 seconds for 1 hour.
            cmbDurUnits.SelectedIndex = 2;
            cmbIntervalUnits.SelectedIndex = 0;
            // Fills cmbPorts with the serial port names found now; timCheckPort_Tick repeats this
            // every tick.
            refreshPorts();
            // Creates the 18 Y axes before any RefreshGraph call, which indexes YAxisList by data
            // type number.
            initializeGraph();
            // Fills cmbSeries in the order of cmSensor.getSensorTypes(), the order btnConnect's
            // switch and cmbSeries_SelectedIndexChanged rely on.
            loadSensorTypes();
			getLogs();
            // Fills cmbProduct after loadSensorTypes, since a product selection sets
            // cmbSeries.SelectedIndex.
            getProductKeys();
            cmbFTPInt.SelectedIndex = 0;

            // Network-deployed installs title the window with the deployed version; otherwise the
            // assembly version is used. Mono has no System.Deployment: deployedTitle then fails to
            // load and counts as not deployed.
            bool deployed = false;
            try
            {
                deployed = deployedTitle();
            }
            catch (Exception)
            {
            }
            if (!deployed)
            {
                this.Text = string.Format("Gaslab v{0}", typeof(frmMain).Assembly.GetName().Version);
                // Only this branch updates the About tab's version text; deployedTitle sets just
                // the window title.
                this.textBox2.Text = string.Format("Version {0}", typeof(frmMain).Assembly.GetName().Version);
            }

            // Handlers are attached once here; btnStartAuto_Click reuses the same worker for every
            // logging run.
            logginBackgroundWorker.DoWork += LogginBackgroundWorker_DoWork;
            logginBackgroundWorker.ProgressChanged += LogginBackgroundWorker_ProgressChanged;
            logginBackgroundWorker.RunWorkerCompleted += LogginBackgroundWorker_RunWorkerCompleted;
            // ReportProgress raises InvalidOperationException unless WorkerReportsProgress is
            // true, and CancelAsync does the same unless WorkerSupportsCancellation is true, so
            // both flags are needed by DoWork and btnStartAuto_Click.
            logginBackgroundWorker.WorkerReportsProgress = true;
            logginBackgroundWorker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Names System.Deployment, so it is kept out of the constructor, which must still JIT
        /// under Mono.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool deployedTitle()
        {
            if (!System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
                return false;
            // Keeps the deployed version in vers and writes its four parts into the window title.
            vers = System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CurrentVersion;
            this.Text = string.Format("Gaslab v{0}.{1}.{2}.{3}", vers.Major, vers.Minor, vers.Build, vers.Revision);
            return true;
        }

        /// <summary>
        /// Returns a file name, not a path, made of the month name, day and year plus ".csv". If
        /// that name is already taken in the GaslabLogs folder under the user's Personal folder,
        /// "(1)", "(2)" and so on are appended until a free one is found: with name.csv and
        /// name(1).csv present the result is name(2).csv.
        /// </summary>
        public string getName()
        {
            string logDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/GaslabLogs/";
            string name = DateTime.Now.ToString("MMMM-dd-yyyy");
            int append = 0;
            string s = "";
            while (File.Exists(logDir + name + s + ".csv"))
            {
                //duplicate file exists, appending (1) etc
                append++;
                s = "(" + append + ")";
            }
            return name + s + ".csv";
        }

        /// <summary>
        /// Asks for the new log's name, then writes its header rows and the readings held so far.
        /// </summary>
        private void newLog()
        {
			// ShowDialog blocks until the name form closes, so SessionFileName is read below only
			// after the user has answered it.
			frmName f = new frmName(this);
            f.ShowDialog();
            //file name now set.
            List<cmDataSet> passer = new List<cmDataSet>();
            // Gathers each sensor's data set in Sensors order so the CSV columns follow the sensor
            // list.
            foreach (cmSensor s in Sensors)
                passer.Add(s.Data);
            try
            {
                // Exceptions from writing the file are caught and ignored here, so StartLogging
                // carries on either way.
                cmDataHelper.mergeToCSV(passer, this.SessionFileName, ref this.lastSave, false);
                
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Called by StartLogging when a session file already exists. Answering No clears the
        /// terminal and all sensor data, then asks for a new file name; answering Yes keeps
        /// SessionFileName so later rows go to the same file.
        /// </summary>
        private void appendFile()
        {
            if (MessageBox.Show("Would you like to append to the previous log?", "Append Log", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                clearData();
                newLog();
            }

            // The label shows only the part after the last '/', so a full path reads as a bare
            // file name. BeginInvoke is used when the call comes from a thread other than the one
            // that owns lblLog.
            if (lblLog.InvokeRequired)
            {
                lblLog.BeginInvoke((MethodInvoker)delegate { lblLog.Text = "Logging to: " + SessionFileName.Substring(SessionFileName.LastIndexOf('/') + 1); });
            }
            else
            {
                lblLog.Text = "Logging to: " + SessionFileName.Substring(SessionFileName.LastIndexOf('/') + 1); ;
            }
        }
        /// <summary>
        /// Builds the sensor object for the chosen series, shares an already open port when one
        /// exists, and connects. The sensor is then added to Sensors and lstConnected at the same
        /// index, which selectedIndex later indexes.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            // Shows the wait cursor and a progress form while the sensor object is built and
            // connected; the form is closed on every exit path below.
            Cursor.Current = Cursors.WaitCursor;
            Form frm;
            if (this.kit != 0)
            {
                frm = new frm_configuring();
            }
            else
            {
                frm = new frm_connecting();
            }
            
            frm.Show(this);
            // A port and a model must both be chosen; otherwise the progress form is closed and
            // the method goes on to reset the selectors.
            if (cmbPorts.SelectedIndex != -1 && cmbMod.SelectedIndex != -1)
            {
                cmSensor newSen;
                string name = txtName.Text;
                string port = cmbPorts.Text;
                // A second sensor on a port already used by Sensors is refused, unless I2C is
                // selected, in which case several sensors may share one port.
                foreach (cmSensor cm in Sensors)
                {
                    if (cm.portName == port && !this.i2cSelected)
                    {
                        frm.Close();
                        MessageBox.Show("COM Port is Already in Use", "Connection Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // txtAddress holds a decimal integer; anything else gives address 0.
                Int32 address;
                Int32.TryParse(txtAddress.Text, out address);
                Int32 modelIndex = cmbMod.SelectedIndex;

                // The case numbers are cmbSeries indexes, which follow the order of
                // cmSensor.getSensorTypes(), so this switch and that list must change together.
                switch (cmbSeries.SelectedIndex)
                {
                    case 0:
                        newSen = new kSeries(modelIndex, port, name, this.i2cSelected, this.kit, address, 0);
                        break;
                    case 1:
                        newSen = new kSeries(modelIndex, port, name, this.i2cSelected, this.kit, address, 0);
                        break;
                    case 2:
                        newSen = new cmMHZ92(port, name);
                        break;
                    case 3:
                        newSen = new cmCozir(modelIndex, port, name, this.kit);
                        break;
                    case 4:
                        newSen = new cmCozir(modelIndex, port, name, this.kit); //Gascard
                        break;
                    case 5:
                        newSen = new cmOX100(cmbPorts.Text, txtName.Text, address);//Ox100 /I2C_Comm.cmOX100
                        break;
                    case 6:
                        newSen = new cmFlux(this.cmbPorts.Text, this.txtName.Text); //Flux
                        break;
                    case 7:
                        newSen = new cmAQ500(cmbPorts.Text, txtName.Text, Int32.Parse(txtAddress.Text)); //AQ500
                        break;
                    case 8:
                        newSen = new cm_iAQ2000(port, name); // AQ2000
                        break;
                    case 9:
                        newSen = new cmMHZ(port, name); // MHZ16, MHZ14a, MHZ19
                        break;
                    case 10:
                        newSen = new gSeries(port, name); // GSeries (G100 etc)
                        break;
                    case 11:
                        newSen = new cm_pSense(port, name); // PSense (Sq-100)
                        break;
                    case 12:
                        // Model index 4 and the 0xEE value are fixed here whatever model is
                        // selected; repReq is turned off and Name is overwritten after
                        // construction.
                        newSen = new kSeries(4, port, name, address, 0xEE); // K30WC
                        newSen.repReq = false;
                        newSen.Name = "NFEEWC";
                        break;
                    case 13:
                        newSen = new cm_1000(port, name); // CI1000
                        break;

                    case 14: //Backplane
                        newSen = new bpPlatform(port, name, address);
                        break;
                    case 15: //ECXX
                        // Only checked when the checkbox is ticked: an address outside 1 to 31
                        // closes the progress form and aborts before any sensor object is created.
                        if (this.i2cSelected && (address > 31 || address < 1))
                        {
                            frm.Close();
                            MessageBox.Show("RS485 Address must be between 1 and 31", "Invalid Address", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        newSen = new cmEC200(modelIndex, port, name, address, this.i2cSelected, this.kit);
                        break;
                    case 16: //T6XXX
                        newSen = new cm_T6XXX_UART(modelIndex, port, name);
                        break;
                    case 17: //LP8
                        newSen = new cm_LP8(modelIndex, port, name, this.kit);
                        break;
                    case 18: //Figaro
                        newSen = new cm_Figaro(modelIndex, port, name, this.i2cSelected, this.kit);
                        break;
                    case 19: //S11
                        newSen = new cm_S11(port, name, address, this.i2cSelected, this.kit);
                        break;
                    case 20: //ZGXX
                        // Without I2C any address passes; with I2C an address above 127 aborts the
                        // connection.
                        if (!this.i2cSelected || address <= 127)
                        {
                            newSen = new cm_ZG09(port, name, address, this.i2cSelected, this.kit);
                        }
                        else
                        {
                            frm.Close();
                            MessageBox.Show("I2C Address must be between 0 and 127", "Invalid Address", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        break;
                    case 21: //Sprintir MCU
                        newSen = new cmAtex(modelIndex, port, name, address, this.kit);
                        break;
                    case 22: //SAN11
                        newSen = new cm_SAN11(port, name, address, false, 0);
                        break;
                    case 23: //CU11, PMxxxU
                        // The model index picks the class: 0 and 1 build cm_CU11xx, 2 and 3 build
                        // cm_PMxx, and 4 or higher builds cm_SHTx.
                        if (modelIndex <= 1) //CU1100H/iD
                        {
                            newSen = new cm_CU11xx(port, name, modelIndex, false, this.kit);
                        }
                        else if (modelIndex > 1 && modelIndex <= 3) //PM20xxU/PM50xxU
                        {
                            newSen = new cm_PMxx(port, name, modelIndex, false, this.kit);
                        }
                        else //SHTx
                        {
                            newSen = new cm_SHTx(port, name, modelIndex, false, this.kit);
                        }
                        break;
                    case 24: //MicroHybrid
                        newSen = new cm_MicroHybrid(port, name, address, false, 0);
                        break;
                    case 25: //TecMicro
                        newSen = new cm_TecMicro(port, name, address);
                        break;
                    case 26: //DM72
                        newSen = new cm_DM72(port, name, address, false, 0 );
                        break;
                    case 27: //Nevada Nano
                        newSen = new cm_NevadaNano(port, name, address, false, 0);
                        break;
                    // An unknown series index closes the progress form and returns without
                    // resetting the selectors or the tree.
                    default:
                        frm.Close();
                        return;
                }

                newSen.Model = cmbMod.Text;
                // The sensor gets the terminal box by reference so it can write its own traffic
                // there.
                newSen.setTerm(ref rtbTerm);
                // Stores the UI thread's synchronization context for the sensor's later use.
                newSen.CallerContext = SynchronizationContext.Current;
                // The sensor's update event runs UpdateUI, which repaints this form and frmStatus.
                newSen.OnUpdateUIEvent += new cmSensor.UpdateUI(UpdateUI);

                // If another sensor already holds this port name, its Port object is shared
                // instead of opening the port a second time.
                foreach (cmSensor s in Sensors)
                {
                    if (s.portName == cmbPorts.Text) // stop those connections from failing!
                    {
                        newSen.Port = s.Port;
                        break;
                    }
                }

                // A null Port means no sensor owns this port yet, so the sensor opens it itself. A
                // shared port is reconnected only in I2C mode.
                if (newSen.Port == null)
                {
                    if (!newSen.Connect(false))
                    {
                        frm.Close();
                        MessageBox.Show("Failed to connect to sensor", "Connection Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Setting Port back to null marks the failure, so the block below does not
                        // add the sensor.
                        newSen.Port = null;
                    }
                }
                else if(this.i2cSelected && !newSen.Connect( this.i2cSelected ) )
                {   // reconnect with i2c
                    frm.Close();
                    MessageBox.Show("Failed to connect to sensor", "Connection Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);                    
                    newSen.Port = null;
                }



                // Adding to Sensors and lstConnected together keeps their indexes aligned for
                // selectedIndex.
                if (newSen.Port != null)
                {
                    frm.Close();
                    Sensors.Add(newSen);
                    lstConnected.Items.Add(newSen.ToString());
                    this.rtbTerm.Text += "**** " + newSen.Model + "   '" + txtName.Text + "' Connected on " + cmbPorts.Text + " ****\n";
                    
                    // sensorNameCount only seeds the next default name; it never indexes Sensors.
                    sensorNameCount++;
                    this.txtName.Text = "sensor" + sensorNameCount.ToString();
                    // Selecting the new row raises lstConnected_SelectedIndexChanged, which sets
                    // selectedIndex, relabels the buttons and reads every enabled type once if the
                    // sensor has no readings yet.
                    lstConnected.SelectedIndex = lstConnected.Items.Count - 1;                    
                }
            }
            else
            {
                frm.Close();
            }

            // With no sensor or a single sensor, the graph and the logger are switched to the
            // selected sensor only.
            if (this.Sensors.Count < 2)
            {
                chkAll.Checked = true;
            }

            // Clearing the selectors makes the next sensor start from a fresh product, series,
            // model and port choice.
            cmbProduct.SelectedIndex = -1;
            cmbMod.SelectedIndex = -1;
            cmbSeries.SelectedIndex = -1;
            cmbPorts.SelectedIndex = -1;

            // Rebuilds the sensor tree so the new sensor and its data types appear.
            this.UpdateTree();
        }

        public void Print_Type_Value(cmDataType type)
        {

        }
        /// <summary>
        /// Shared by btn00 to btn07. The button's position selects Data.Types[i] of the sensor at
        /// selectedIndex.
        /// </summary>
        private void Read_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            bool statusShown = false;
            // kSeries models 4 and 5 show the status window while the read runs; statusShown
            // records this so it can be hidden afterwards.
            if (Sensors[selectedIndex] is kSeries)
            {
                if (Sensors[selectedIndex].intModel == 5 || Sensors[selectedIndex].intModel == 4)
                {
                    frmStatus.Show(this);
                    frmStatus.TopMost = true;
                    frmStatus.Refresh();
                    statusShown = true;
                }
            }

            List<Button> btns = new List<Button> { btn00, btn01, btn02, btn03, btn04, btn05, btn06, btn07 };

            // Finds which of the eight buttons raised the event; its position i is the data type
            // index read.
            for (int i = 0; i < 8; i++)
            {
                if (sender == btns[i])
                {
                    cmDataType dType = Sensors[selectedIndex].Data.Types[i];
                    // The read is stamped with the click time.
                    Sensors[selectedIndex].Read(dType, DateTime.Now);
                    if (Sensors[selectedIndex] is kSeries)
                    {
                        // For these models one read fills every data type, so all values are
                        // printed and the loop ends before the single-value line below.
                        if (Sensors[selectedIndex].intModel == 5 || Sensors[selectedIndex].intModel == 4)
                        {
                            for (int j = 0; j < Sensors[selectedIndex].Data.Types.Count; j++)
                            {
                                dType = Sensors[selectedIndex].Data.Types[j];
                                this.rtbTerm.Text += "\t" + dType.String + " = " + dType.getVal().ToString() + "\n";
                            }

                            this.rtbTerm.Text += "\n";
                            break;
                        }
                    }
                    // These sensor classes skip the single-value line that the other sensors get
                    // below.
                    if(
                        Sensors[selectedIndex] is cm_S11 ||
                        Sensors[selectedIndex] is cm_ZG09 ||
                        Sensors[selectedIndex] is cm_CU11xx ||
                        Sensors[selectedIndex] is cm_MicroHybrid ||
                        Sensors[selectedIndex] is cm_PMxx ||
                        Sensors[selectedIndex] is cm_SHTx ||
                        Sensors[selectedIndex] is cm_TecMicro)  
                    {
                        break;
                    }
                    this.rtbTerm.Text += "\t" + dType.String + " = " + dType.getVal().ToString() + "\n\n";                    
                    break;
                }
            }

            if (statusShown)
            {
                frmStatus.Hide();
            }

            // Redraws after the read so the new value appears on the graph.
            RefreshGraph();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Handler for each sensor's OnUpdateUIEvent, attached in btnConnect_Click; it repaints the
        /// form and the status window.
        /// </summary>
        protected void UpdateUI()
        {
            this.Refresh();
            frmStatus.Refresh();
        }

        /// <summary>
        /// Sends txtCustom as raw bytes to the sensor at selectedIndex. ASCII sensors get the text
        /// as typed. All others expect space-separated hex, so "0xFE 0x44 00" becomes FE 44 00.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            // The bytes to send are gathered first, then handed to the sensor, which may append a
            // checksum when chkChksum is ticked.
            List<byte> packet = new List<byte>();
            if (Sensors[selectedIndex].Protocol == packetType.ascii)
            {
                packet.AddRange(Encoding.ASCII.GetBytes(this.txtCustom.Text));
            }
            else
            {
                // Also rewrites the box itself in upper case without any "0X" prefixes, so the
                // user sees the tokens that were parsed.
                txtCustom.Text = txtCustom.Text.ToUpper().Replace("0X", "");
                foreach (string s in this.txtCustom.Text.Split(' '))
                {
                    // Empty tokens from repeated spaces are skipped. A token that is not hex or is
                    // above FF makes Convert.ToByte throw, and nothing is sent.
                    if (s != " " && s != "")
                        packet.Add(Convert.ToByte(s, 16));
                }

            }
            // cmEC200 sensors are sent the packet through their own sendRequest; all others use
            // sendReq.
            if (Sensors[selectedIndex] is cmEC200)
            {
                (Sensors[selectedIndex] as cmEC200).sendRequest(packet, this.chkChksum.Checked);
            }
            else
                Sensors[selectedIndex].sendReq(packet, this.chkChksum.Checked, 1);
            
            // Scrolls the terminal to its end so the exchange just written is visible.
            capTerm();
        }
        /// <summary>
        /// Starts or stops auto-logging. While the worker is busy, a click only requests
        /// cancellation; the completion handler then takes a last reading and restores the button.
        /// </summary>
        private void btnStartAuto_Click(object sender, EventArgs e)
        {
            if (logginBackgroundWorker.IsBusy)
            {
                logginBackgroundWorker.CancelAsync();
            }
            else
            {
                this.isLogging = true;
                this.btnConfig.Enabled = false;

                // Both unit lists hold Seconds, Minutes and Hours at indexes 0, 1 and 2.
                int intInterval = cmbIntervalUnits.SelectedIndex;
                int intDuration = cmbDurUnits.SelectedIndex;

                List<int> intervalAndCount = this.StartLogging(intInterval, intDuration);

                // The caption changes before validation and is put back below if StartLogging
                // returns null.
                btnStartAuto.Text = "Stop Logging";
                if (intervalAndCount == null)
                {
                    this.isLogging = false;
                    this.btnConfig.Enabled = true;
                    btnStartAuto.Text = "Start Logging";
                    return;
                }
                // The list passed on holds the interval in milliseconds at index 0 and the number
                // of readings at index 1, which DoWork reads back.
                logginBackgroundWorker.RunWorkerAsync(intervalAndCount);
            }
        }
        /// <summary>
        /// Runs on the UI thread when DoWork ends, whether all readings were taken or the user
        /// cancelled. ProcessLogging(true) takes one last reading and clears the logging flags.
        /// </summary>
        private void LogginBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            isLogging = false;
            btnStartAuto.Text = "Start Logging";
            this.ProcessLogging(true);
            logginBackgroundWorker.Dispose();
        }

        /// <summary>
        /// Each ReportProgress from DoWork lands here on the UI thread and becomes one full reading
        /// plus one CSV row.
        /// </summary>
        private void LogginBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.ProcessLogging();
        }

        /// <summary>
        /// Runs on a worker thread and only times the readings; the sensor reads happen in
        /// ProgressChanged on the UI thread.
        /// </summary>
        private void LogginBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<int> info = e.Argument as List<int>;
            // Interval in milliseconds, as computed by StartLogging.
            int intervalMs = info[0];
            int readingCount = info[1];

            Stopwatch sw = new Stopwatch();

            for (int i = 0; i < readingCount; i++)
            {
                // Reporting before the wait makes the first reading happen at once. The loop takes
                // readingCount readings and RunWorkerCompleted takes one more, so one hour at 30
                // seconds gives 120 + 1 = 121 rows.
                logginBackgroundWorker.ReportProgress(0);

                // Block thread for Interval
                sw.Reset();
                // Restarting the stopwatch each pass measures every interval from the moment its
                // reading was requested.
                sw.Start();
                // The empty loop keeps polling the stopwatch without sleeping until the interval
                // has passed or cancellation is requested.
                do { } //block
                while (sw.ElapsedMilliseconds < intervalMs && !logginBackgroundWorker.CancellationPending);
                sw.Stop();

                // Breaks only when cancellation cut the wait short; a wait that ran its full
                // length goes on to the next reading.
                if (sw.ElapsedMilliseconds < intervalMs && logginBackgroundWorker.CancellationPending)
                    break;

            }
        }
        /// <summary>
        /// The custom packet controls stay disabled until the user accepts the warning; on
        /// acceptance the enable button is hidden.
        /// </summary>
        private void btnEnableCst_Click(object sender, EventArgs e)
        {
            warning warn = new warning("WARNING!", "Custom Packets allow in depth communication with the \n sensors internal settings. Improper use can cause the \n sensor to malfunction. Do you want to continue? ");
            warn.ShowDialog();
            if (warn.ok)
            {
                grpCst.Enabled = true;
                btnEnableCst.Visible = false;
            }
        }
        /// <summary>
        /// Removing at selectedIndex from both Sensors and lstConnected keeps their indexes
        /// aligned. selectedIndex = -1 then makes enableButtons disable the sensor groups.
        /// </summary>
        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            // With no selection nothing is removed, but enableButtons still runs.
            if (selectedIndex >= 0)
            {
                if (Sensors[selectedIndex] != null)
                {
                    // The sensor is disconnected before it leaves the list.
                    Sensors[selectedIndex].disconnect();
                    Sensors.RemoveAt(selectedIndex);
                    // The port list is rebuilt, which also clears the port selection.
                    refreshPorts();
                    lstConnected.Items.RemoveAt(selectedIndex);
                    selectedIndex = -1;
                }
            }
            enableButtons();
        }
        /// <summary>
        /// Clears the terminal and every sensor's data only after the user confirms.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("Do you want to clear all data from this session?", "Clear Data set", MessageBoxButtons.YesNo);
            if (dr == DialogResult.Yes)
            {
                this.clearData();
            }
        }
        /// <summary>
        /// Runs the selected sensor's own configuration; enableButtons shows this button only for
        /// sensors whose config flag is set.
        /// </summary>
        private void btnConfig_Click(object sender, EventArgs e)
        {
            Sensors[selectedIndex].Configure(false);
            RefreshGraph();
        }
        /// <summary>
        /// Handles changes in both cmbPorts and cmbMod. Connect becomes available once both show
        /// text and lstConnected is enabled.
        /// </summary>
        private void cmbPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbPorts.Text != "" && cmbMod.Text != "" && lstConnected.Enabled)
            {
                btnConnect.Enabled = true;
            }
            if (sender.ToString().Contains("cmbMod")) //sender is a model change not port
            {
                cmbProduct.Text = "";
            }
        }
        /// <summary>
        /// Runs on Load after the constructor. Selecting the first kit entry raises
        /// kitDropdown_SelectedIndexChanged, which sets kit to 0.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            cmbIntervalUnits.SelectedIndex = 0;
            cmbDurUnits.SelectedIndex = 2;
            kitDropdown.SelectedIndex = 0;
        }
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://evlerix.example");
        }
        /// <summary>
        /// Runs every 2500 ms by the designer's setting. While logging it does nothing; otherwise
        /// it rescans the serial ports and refreshes the log file list.
        /// </summary>
        private void timCheckPort_Tick(object sender, EventArgs e)
        {
            if (isLogging)
                return;
            string sel = cmbPorts.Text;
            refreshPorts();
            // refreshPorts clears the selection, so the previous port name is put back; it is
            // reselected when that port is still listed.
            cmbPorts.Text = sel;
            getLogs();
        }
        /// <summary>
        /// Selects the whole text when the box gains focus, so typing replaces it.
        /// </summary>
        private void txtByte0_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }
        /// <summary>
        /// selectedIndex follows the list selection, since lstConnected rows and Sensors entries
        /// share indexes.
        /// </summary>
        private void lstConnected_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 comes through when the list has no selection, for example after its items are
            // cleared.
            selectedIndex = lstConnected.SelectedIndex;

            if(selectedIndex==-1 && Sensors.Count > 0)
            { 
                // Setting SelectedIndex raises this handler again, which runs the whole body for
                // index 0 before this call continues.
                lstConnected.SelectedIndex = 0;
                selectedIndex = 0;
            }

            if (selectedIndex >= 0)
            {
                btnDisconnect.Enabled = true;
                enableButtons();
                // The protocol decides the hint above the custom packet box and what the checksum
                // checkbox says it will append.
                switch (Sensors[selectedIndex].Protocol)
                {
                    case packetType.ascii:
                        lblCustomInfo.Text = "Enter ASCII Commands as shown in sensor datasheet";
                        chkChksum.Text = "Auto-add \r\n";
                        break;
                    case packetType.kSeries:
                        lblCustomInfo.Text = "Enter packet in hex with bytes seperated by spaces";
                        chkChksum.Text = "Auto-add CRC checksum";
                        break;
                    case packetType.cmsBP:
                        lblCustomInfo.Text = "Enter packet in hex with bytes seperated by spaces";
                        chkChksum.Text = "Auto-add checksum";
                        break;
                    case packetType.cmos7:
                        lblCustomInfo.Text = "Enter packet in hex with bytes seperated by spaces";
                        chkChksum.Text = "Auto-add checksum";
                        break;
                    case packetType.ir:
                        lblCustomInfo.Text = "Enter packet in hex with bytes seperated by spaces";
                        chkChksum.Text = "Auto-add nothing";
                        break;
                    case packetType.modBus: 
                        lblCustomInfo.Text = "Enter packet in hex with bytes separated by spaces";
                        chkChksum.Text = "Auto-add checksum";
                        break;
                }
                // Shows the selected sensor's port in cmbPorts.
                cmbPorts.SelectedItem = Sensors[selectedIndex].portName;

                if (Sensors[selectedIndex].Data.Types.Count > 0)
                {
                    
                    // When the first data type has no readings yet, every enabled read button is
                    // clicked once, so a newly selected sensor fills its values and graph.
                    if (Sensors[selectedIndex].Data.Types[0].getCount() <= 0)
                    {
                        //read all
                        List<Button> btns = new List<Button> { btn00, btn01, btn02, btn03, btn04, btn05, btn06, btn07 };
                        for (int i = 0; i < 8; i++)
                            if (btns[i].Enabled)
                                btns[i].PerformClick();
                    }
                }
                // The status bar shows the selected model and its port.
                lbl_status.Text = "Selected Device: " + Sensors[selectedIndex].Model + " on Port: " + Sensors[selectedIndex].portName; ;
            }
        }


        /// <summary>
        /// Loads the models of the chosen series and selects the first one, which raises
        /// cmbPorts_SelectedIndexChanged through cmbMod.
        /// </summary>
        private void cmbSeries_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbSeries.SelectedIndex > -1)
            {
                cmbMod.Items.Clear();
                Series[] list = cmSensor.getSensorTypes();
                cmbMod.Items.AddRange(list[cmbSeries.SelectedIndex].Models);
                cmbMod.SelectedIndex = 0;
                // Series that can use I2C enable the checkbox; the others untick and disable it,
                // which also clears i2cSelected through I2CSelect_CheckedChanged.
                if (list[cmbSeries.SelectedIndex].I2CCapable)
                {
                    I2CSelect.Enabled = true;
                    // For this series the same checkbox is labelled RS-485, but its value still
                    // goes to i2cSelected.
                    if (list[cmbSeries.SelectedIndex].Title.Equals("EC/MX-Series"))
                    {
                        I2CSelect.Text = "RS-485";
                    }
                    else
                    {
                        I2CSelect.Text = "I2C";
                    }
                }
                else
                {
                    I2CSelect.Checked = false;
                    I2CSelect.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Adds series titles in array order, so cmbSeries indexes equal indexes into
        /// cmSensor.getSensorTypes().
        /// </summary>
        private void loadSensorTypes()
        {
            Series[] list = cmSensor.getSensorTypes();
            foreach (Series t in list)
            {
                cmbSeries.Items.Add(t.Title);
            }
        }

        /// <summary>
        /// Writes bytes to the terminal as "0x" plus upper-case hex with no zero padding, so {0xFE,
        /// 0x04} becomes "0xFE 0x4 ", followed by twelve spaces and the note.
        /// </summary>
        public void writeHex(byte[] packet, int dir, String note="")
        {
            string line = "";
            for (int c = 0; c < packet.Length; c++)
            {
                line += "0x" + packet[c].ToString("X") + " ";
            }
            line += "            "+note+" ";
            writeLine(line,dir);
        }

        /// <summary>
        /// dir 0, 1 and 2 prefix the line with System, Host or Sensor; any other value gets no
        /// prefix. The text box is written directly, with no Invoke, unlike capTerm.
        /// </summary>
        private void writeLine(string line, int dir)
        {
            string linestart="";
            switch (dir)
            {
                case 0:
                    linestart = " System>>>  ";                    
                    break;
                case 1:
                    linestart = "     Host>>>  ";
                    break;
                case 2: 
                    linestart = " Sensor>>>  ";
                    break;
            }
            this.rtbTerm.Text += linestart;
            this.rtbTerm.Text += line+"\n";
            // Host lines get no blank line after them, so a request stays next to the reply that
            // follows.
            if (dir != 1)
                this.rtbTerm.Text += "\n";
            this.rtbTerm.SelectionStart = this.rtbTerm.Text.Length;
            this.rtbTerm.ScrollToCaret();
        }

        public void setExport(int[] ind, string fileName)
        {
        }

        /// <summary>
        /// selectedIndex == -1 or an empty list disables all sensor groups. Otherwise the buttons
        /// are relabelled for the sensor at selectedIndex, and any button past its types is
        /// blanked and disabled.
        /// </summary>
        private void enableButtons()
        {
            if (selectedIndex == -1 || Sensors.Count <= 0)
            {
                grpAuto.Enabled = false;
                grpCommands.Enabled = false;
                btnEnableCst.Enabled = false;      
                return; //no connection
            }
            grpAuto.Enabled = true;
            grpCommands.Enabled = true;
            btnEnableCst.Enabled = true;

            if (Sensors[selectedIndex].config)
                btnConfig.Visible = true;
            else
                btnConfig.Visible = false;

            List<Button> btns = new List<Button> { btn00, btn01, btn02, btn03, btn04, btn05, btn06, btn07 };
            int ind = 0;
            // kSeries sensors, any sensor reporting model 4 or 5, and cm_LP8 get a single "Read
            // Sensor" button. Every other sensor gets one button per data type in Types order, the
            // same order Read_Click indexes.
            if (Sensors[selectedIndex] is kSeries || Sensors[selectedIndex].intModel == 5 || Sensors[selectedIndex].intModel == 4 || Sensors[selectedIndex] is cm_LP8)
            {
                btns[ind].Enabled = true;
                btns[ind].Text = "Read Sensor";
                ind = 1;
            }
            else
            {
                foreach (cmDataType dt in Sensors[selectedIndex].Data.Types)
                {
                    btns[ind].Enabled = true;
                    btns[ind].Text = "Read " + dt.String;
                    ind++;
                }
            }
            // Buttons past the last one used are blanked and disabled.
            for (int i = ind; i < 8; i++)
            {
                btns[i].Text = "";
                btns[i].Enabled = false;
            }


        }

        /// <summary>
        /// Returns the interval in milliseconds and the reading count, or null when the input is
        /// rejected, in which case btnStartAuto_Click does not start the worker.
        /// </summary>
        private List<int> StartLogging(int intervalIndex, int durationIndex)
        {

            // Counters restart for each logging run.
            ticks = 0;
            logCount = 0;
            logsWritten = 0;
            double interval;
            double totalDuration;
            // kSeries models 4 and 5 get a stricter floor, checked in seconds: 0.5 minutes gives
            // intervalSeconds = 30 and passes, 15 seconds fails. Non-numeric text throws here,
            // outside the try below.
            if (Sensors[selectedIndex] is kSeries )
            {
                if (Sensors[selectedIndex].intModel == 5 || Sensors[selectedIndex].intModel == 4)
                {
                    double intervalSeconds = double.Parse(txtInterval.Text);
                    switch (intervalIndex)
                    {
                        case 1:
                            intervalSeconds = intervalSeconds * 60;
                            break;
                        case 2:
                            intervalSeconds = intervalSeconds * 3600;
                            break;
                        case 0:
                            break;
                    }
                    if (intervalSeconds < 20)
                    {
                        System.Windows.Forms.MessageBox.Show("For ELG/BLG Units the minimum logging interval is 20 seconds.", "Logging Interval Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtInterval.Focus();
                        txtInterval.SelectAll();
                        return null;
                    }
                }
            }

            // The session file is created or appended before the general interval check below, so
            // the file name dialog or the append question comes up before an interval under 50 ms
            // is rejected.
            if (this.SessionFileName == " " ) //new log
            {
                newLog();
            }
            else
            {
                appendFile();
            }
            
            interval = 0;
            totalDuration = 0;
            // get logInterval and duration from user.
            try
            {
                // The interval is turned into milliseconds: 30 with Seconds gives 30000, and 0.5
                // with Minutes gives 30000 as well.
                interval = double.Parse(txtInterval.Text);
                switch (intervalIndex)
                {
                    case 0:
                        interval *= (1000.0);
                        break; //seconds
                    case 1:
                        interval *= (60000.0);
                        break; //minutes
                    case 2:
                        interval *= (3600000.0);
                        break; //hours
                }
                // Anything under 50 ms is rejected; 0.04 seconds becomes 40 ms and fails.
                if (interval < 50)
                {
                    System.Windows.Forms.MessageBox.Show("Minimum logging interval is 0.05 second.", "Logging Interval Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtInterval.Focus();
                    txtInterval.SelectAll();
                    return null;
                }
                // Non-numeric text here or in txtInterval throws FormatException, which the catch
                // below turns into an "Invalid Auto-Log Interval" message and a null result.
                totalDuration = double.Parse(txtDur.Text);
                // intervals and duration successfully parsed.
                double readingCount = 0;
                switch (durationIndex)
                {
                    case 0:
                        this.duration = TimeSpan.FromSeconds(totalDuration);
                        // The reading count is the duration in seconds divided by the interval in
                        // seconds. One hour at a 30000 ms interval gives 3600 / 30000 * 1000 =
                        // 120. Case 3 takes int.MaxValue passes, so logging runs until stopped.
                        readingCount = (totalDuration / interval) * 1000.0;
                        break; //seconds
                    case 1:
                        this.duration = TimeSpan.FromMinutes(totalDuration);
                        // Minutes are converted to seconds first: 10 minutes at a 5000 ms interval
                        // gives 10 * 60 / 5000 * 1000 = 120 readings.
                        readingCount = (totalDuration * 60 / interval) * 1000.0;
                        break; //minutes
                    case 2:
                        this.duration = TimeSpan.FromHours(totalDuration);
                        // Hours use 3600 seconds each: 2 hours at 60000 ms gives 2 * 3600 / 60000
                        // * 1000 = 120 readings.
                        readingCount = (totalDuration * 3600 / interval) * 1000.0;
                        break; //hours
                    case 3:
                        this.duration = TimeSpan.FromMilliseconds(0);
                        readingCount = int.MaxValue;
                        break; // unlimited
                }
                // A 500 ms interval gives 2 Hz.
                logFrequency = 1000.0 / (interval);
                // Only the selected sensor's data set is flagged. ProcessLogging(true) clears the
                // flag on whichever sensor selectedIndex points at then.
                Sensors[selectedIndex].Data.loggingActive = true;

                foreach (cmSensor s in Sensors)
                {
                    // Both values are in milliseconds; each sensor whose intervalThresh is above
                    // the interval gets SpeedUp set, and every other sensor has it cleared.
                    if (interval < s.intervalThresh)
                    {
                        s.SpeedUp = true;
                    }
                    else
                    {
                        s.SpeedUp = false;
                    }
                }
                
                // The casts truncate toward zero, so 120.9 readings become 120.
                return new System.Collections.Generic.List<int>() { (int)interval, (int)readingCount};                
                
            }
            catch (Exception ex)
            {
                MessageBox.Show("Invalid Auto-Log Interval");
                return null;
            }
        }
        private void LoggingTick(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Takes one reading and appends one CSV row. With stopLogging set it also ends the run,
        /// clearing the logging flags and restoring the buttons. A single timestamp is taken up
        /// front so every sensor's values in the row share it.
        /// </summary>
        private void ProcessLogging( bool stopLogging = false)
        {
            DateTime logDate_Time = DateTime.Now;

            // When chkAll is ticked, only the selected sensor is read and written, through the
            // single-sensor append.
            if (chkAll.Checked)
            {
                // isLogging is set on the sensor only for the duration of ReadALL.
                this.Sensors[selectedIndex].isLogging = true;
                this.Sensors[selectedIndex].ReadALL(logDate_Time);
                this.Sensors[selectedIndex].lastRead = logDate_Time;
                this.Sensors[selectedIndex].isLogging = false;
                // Waits up to 500 sleeps of 2 ms, about one second at least, for the sensor to
                // clear BUSY before its values are written.
                for(int i =0; this.Sensors[selectedIndex].BUSY && i < 500 ; i++) 
                {
                    System.Threading.Thread.Sleep(2);
                }
                cmDataHelper.appendCSVFileWithSensor(this.SessionFileName, Sensors[selectedIndex], ref logDate_Time);
            }
            else
            {
                // Every sensor is read and waited on in list order before one row covering all of
                // them is appended.
                for (int i = 0; i < Sensors.Count; i++)
                {
                    Sensors[i].isLogging = true;
                    Sensors[i].ReadALL(logDate_Time);
                    Sensors[i].lastRead = logDate_Time;
                    Sensors[i].isLogging = false;
                    for (int iCounter = 0; this.Sensors[i].BUSY && iCounter < 500; iCounter++)
                    {
                        System.Threading.Thread.Sleep(2);
                    }
                }
                cmDataHelper.appendCSVFileWithSensors(this.SessionFileName, Sensors, ref logDate_Time);
            }

            // Shows the logging rate in place of the "Logging to:" text.
            lblLog.Text = logFrequency + " Hz";

            logCount++;
            ticks++;
            if (stopLogging)
            {
                isLogging = false;
                // Clears the flag on the sensor selectedIndex points at now, which StartLogging
                // set on the sensor selected then.
                this.Sensors[selectedIndex].Data.loggingActive = false;
                this.btnConfig.Enabled = true;
                this.btnStartAuto.Text = "Start Logging";
            }
            // Redraws after each reading.
            RefreshGraph();
        }
        /// <summary>
        /// Lists the serial port names present now; clearing the items also drops the current
        /// selection.
        /// </summary>
        private void refreshPorts()
        {
            cmbPorts.Items.Clear();
            foreach (String s in SerialPort.GetPortNames())
            {
                cmbPorts.Items.Add(s);
            }
        }
        /// <summary>
        /// Empties the terminal, then flushes every sensor's stored readings and redraws the now
        /// empty graph. The terminal is cleared through BeginInvoke when called off its owning
        /// thread.
        /// </summary>
        private void clearData()
        {
            if (this.rtbTerm.InvokeRequired)
            {
                rtbTerm.BeginInvoke((MethodInvoker)delegate { rtbTerm.Text = ""; });
            }
            else
            {
                rtbTerm.Text = "";
            }
            foreach (cmSensor s in Sensors)
            {
                s.Data.flushData();
            }
            RefreshGraph();
        }
        /// <summary>
        /// Moves the caret to the end of the terminal and scrolls to it, marshalling to the owning
        /// thread when needed.
        /// </summary>
        private void capTerm()
        {
            if (this.rtbTerm.InvokeRequired)
            {
                rtbTerm.BeginInvoke((MethodInvoker)delegate {
                    this.rtbTerm.SelectionStart = this.rtbTerm.Text.Length;
                    this.rtbTerm.ScrollToCaret(); });
            }
            else
            {
                this.rtbTerm.SelectionStart = this.rtbTerm.Text.Length;
                this.rtbTerm.ScrollToCaret();
                  
            }
        }

        private void SetupGraph(GraphPane myPane = null)
        {
            if (myPane == null)
                myPane = zedGraph.GraphPane;
            string titleString = "";
            if (radPercent.Checked)
                titleString += "%";
            if (radFarenheit.Checked)
                titleString += "f";

        }

        /// <summary>
        /// Removes and rebuilds every curve on each call; no curve is updated in place.
        /// </summary>
        private void RefreshGraph()
        {
            zedGraph.GraphPane.CurveList.Clear();
            GraphPane myPane = zedGraph.GraphPane;

            // The unit suffix goes to getData to choose the value form: "" for the defaults, "%"
            // for percent, "f" for Fahrenheit, "%f" for both.
            string titleString = "";
            if (radPercent.Checked)
                titleString += "%";
            if (radFarenheit.Checked)
                titleString += "f";

            // Axis i belongs to data type i. Each title is the type's name plus a unit from the
            // radio buttons or a fixed unit, and every axis is hidden until a curve for its type
            // is added below.
            for (int i = 0; i < myPane.YAxisList.Count; i++)
            {
                string axisTitle = cmDataType.typeStrings[i];
                switch ((dType)i)
                {
                    case dType.intTemp:
                        axisTitle += (radFarenheit.Checked) ? " F°" : " C°"; 
                        break;
                    case dType.intMoist:
                        axisTitle += " %";
                        break;
                    case dType.intPressure:
                    case dType.intBaroPressure:
                        axisTitle += " mbar";
                        break;
                    case dType.intSignal:
                        axisTitle += " mV";
                        break;
                    case dType.intReference:
                        axisTitle += " mV";
                        break;
                    default:
                        axisTitle += (radPercent.Checked) ? " %" : " PPM";
                        break;
                }

                myPane.YAxisList[i].Title.Text = axisTitle;
                myPane.YAxisList[i].IsVisible = false;
            }
            // The default X range is one minute either side of now; the data's times widen it
            // below.
            DateTime min = DateTime.Now.AddMinutes(-1);
            DateTime max = DateTime.Now.AddMinutes(1);

            // Single-sensor view: only the selected sensor is drawn, with circle symbols filled in
            // each type's own color.
            if (chkAll.Checked && Sensors.Count > 0)
            {
                cmDataSet ds = Sensors[selectedIndex].Data;
                PointPairList[] lists = new PointPairList[ds.Types.Count];
                LineItem[] graphs = new LineItem[ds.Types.Count];
                int nIndex = 0;
                // Walks the 18 data type numbers, matching the 18 axes created by addAxis.
                for (int i = 0; i < 18; i++) //iterates thorugh cmTypes
                {
                    // has(type, true) decides whether the type is drawn at all; has(type, false)
                    // gives how many ranges of it there are, and each range gets its own curve on
                    // axis i.
                    if (Sensors[selectedIndex].has((solvaRia.dType)i, true) != 0) //not all and is gas
                    {
                        for (int j = 0; j < Sensors[selectedIndex].has((solvaRia.dType)i, false); j++) // iterates through the number of Ranges (cmRes) for cmType (j)
                        {
                            cmDataType dataType = Sensors[selectedIndex].Type((solvaRia.dType)i, j);
                            myPane.YAxisList[i].IsVisible = true;
                            double[] values = Sensors[selectedIndex].Data.getData((solvaRia.dType)i, titleString, j);
                            double[] times = Sensors[selectedIndex].Data.getZedTimes((solvaRia.dType)i, j);

                            if (min > Sensors[selectedIndex].Data.getMinTime())
                                min = Sensors[selectedIndex].Data.getMinTime();
                            // The upper bound is taken from this sensor's latest time without
                            // comparison, so the last curve added sets it.
                            max = Sensors[selectedIndex].Data.getMaxTime();

                            lists[nIndex] = new PointPairList(times, values); 
                            graphs[nIndex] = new LineItem(dataType.String, lists[nIndex], dataType.graphColor, SymbolType.Circle, 2);
                            graphs[nIndex].Symbol.Fill = new Fill(dataType.graphColor);
                            myPane.CurveList.Add(graphs[nIndex]);
                            graphs[nIndex].YAxisIndex = i;
                            nIndex++;
                        }
                    }
                }
            }
            else 
            {
                // Counts curves per data type across sensors; the count picks a shifted color, so
                // the second sensor's CO2 curve differs from the first one's.
                int[] cIndex = new int[18];
                foreach (cmSensor sen in Sensors)
                {
                    cmDataSet ds = sen.Data;
                    PointPairList[] lists = new PointPairList[ds.Types.Count];
                    LineItem[] graphs = new LineItem[ds.Types.Count];
                    int nIndex = 0;
                    for (int i = 0; i < 18; i++) //iterates thorugh cmTypes
                    {
                        if (sen.has((solvaRia.dType)i, true) != 0) //not all and is gas
                        {
                            for (int j = 0; j < sen.has((solvaRia.dType)i, false); j++) // iterates through the number of Ranges (cmRes) for cmType (j)
                            {
                                cmDataType dataType = sen.Type((solvaRia.dType)i, j);
                                myPane.YAxisList[i].IsVisible = true;
                                double[] values = sen.Data.getData((solvaRia.dType)i, titleString, j);
                                double[] times = sen.Data.getZedTimes((solvaRia.dType)i, j);

                                if (min > sen.Data.getMinTime())
                                    min = sen.Data.getMinTime();
                                // The first curve sets the upper bound unconditionally, because
                                // the count sum is still zero; later curves can only extend it.
                                if (cIndex.Sum() == 0 || max < sen.Data.getMaxTime())
                                    max = sen.Data.getMaxTime();

                                lists[nIndex] = new PointPairList(times, values);
                                // All-sensors view: curves have no symbols and carry the sensor
                                // name in brackets in their legend entry.
                                graphs[nIndex] = new LineItem(dataType.String + "[" + sen.Name + "]", lists[nIndex], changeCol(dataType.graphColor, cIndex[i]), SymbolType.None);
                                myPane.CurveList.Add(graphs[nIndex]);
                                graphs[nIndex].YAxisIndex = i;
                                nIndex++;
                                cIndex[i]++;
                            }
                        }
                    }
                }
            }
            myPane.Title.Text = "Real Time Gas Level";
            myPane.XAxis.Type = AxisType.Date;
            myPane.XAxis.Scale.Format = "T";
            // Thirty seconds of padding on both sides keep the first and last points off the plot
            // edges.
            myPane.XAxis.Scale.Min = new XDate(min.AddSeconds(-30));
            myPane.XAxis.Scale.Max = new XDate(max.AddSeconds(30));
            // AxisChange recomputes the scales for the new curves before the control is
            // invalidated and repainted.
            zedGraph.AxisChange();

            zedGraph.Invalidate();
            zedGraph.Refresh();

        }

        /// <summary>
        /// Adds deg * 75, deg * 85 and deg * 65 to red, green and blue. deg 0 returns the same
        /// color, fully opaque. The byte casts wrap past 255 under the default unchecked
        /// arithmetic: red 200 with deg 1 gives 275, stored as 19.
        /// </summary>
        private Color changeCol(Color color, int deg)
        {
            byte R = (byte)(color.R + (deg * 75));
            byte G = (byte)(color.G + (deg * 85));
            byte B = (byte)(color.B + (deg * 65));
            return Color.FromArgb(255, R, G, B);
        }

        /// <summary>
        /// Fills the chart area with a texture made from an embedded PNG, then builds the axes. The
        /// resource name must match the embedded file: a missing resource gives a null stream, and
        /// Image.FromStream then throws.
        /// </summary>
        private void initializeGraph()
        {
            GraphPane myPane = zedGraph.GraphPane;
            
            //Asssembly containing resources
            var thisExe = Assembly.GetExecutingAssembly();

            //Resource stream, for PNG images
            System.IO.Stream stream = thisExe.GetManifestResourceStream("GasLab.Resources.GasLab_New_Molecule_Software_Logo1.png");
            TextureBrush brush = new TextureBrush(Image.FromStream(stream));
            myPane.Chart.Fill = new Fill(brush);

            addAxis();

        }

        /// <summary>
        /// Sets up the pane's first Y axis for the CO2 type and appends one axis for each data type
        /// number 1 to 17, giving 18 in all, so RefreshGraph can index YAxisList by type number.
        /// Each axis uses its type's graph color and starts hidden.
        /// </summary>
        private void addAxis()
        {
            GraphPane myPane = zedGraph.GraphPane;
            cmDataType t = new cmDataType(solvaRia.dType.intCO2, 1);
            myPane.YAxisList[0].Title.Text = t.String;
            myPane.YAxisList[0].Scale.FontSpec.FontColor = t.graphColor;
            myPane.YAxisList[0].Title.FontSpec.FontColor = t.graphColor;
            myPane.YAxisList[0].Color = t.graphColor;
            myPane.YAxisList[0].IsVisible = false;
            myPane.YAxisList[0].MajorGrid.IsVisible = true;
            
            // The X axis title is hidden; the time labels are enough.
            myPane.XAxis.Title.Text = "";
            myPane.XAxis.Title.IsVisible = false;

            for (int i = 1; i < 18; i++)
            {
                t = new cmDataType((solvaRia.dType)i, 1);
                YAxis tAxis = new YAxis(t.String);
                myPane.YAxisList.Add(tAxis);
                tAxis.Scale.FontSpec.FontColor = t.graphColor;
                tAxis.Title.FontSpec.FontColor = t.graphColor;
                tAxis.Color = t.graphColor;
                tAxis.IsVisible = false;
            }

            // Time axis with a long time format, starting at now and spanning 25 seconds until
            // RefreshGraph sets real bounds.
            myPane.XAxis.Type = AxisType.Date;
            myPane.XAxis.Scale.Format = "T";
            myPane.XAxis.Scale.Min = new XDate(DateTime.Now);
            myPane.XAxis.Scale.Max = new XDate(DateTime.Now.AddSeconds(25));

        }

        /// <summary>
        /// Callback given to some data types in UpdateTree. It is skipped while logging because
        /// ProcessLogging already redraws after each reading.
        /// </summary>
        public void updateGraph()
        {
            if (isLogging)
                return;
            RefreshGraph();
        }

        /// <summary>
        /// Rebuilds the tree from scratch: one node per sensor with a child node per data type.
        /// setNode ties each child node to its data type, and updateNode fills it in.
        /// </summary>
        public void UpdateTree()
        {
            treeView.Nodes.Clear();
            foreach (cmSensor sen in Sensors)
            {
                TreeNode senNode = new TreeNode(sen.Name);
                foreach (cmDataType dType in sen.Data.Types)
                {
                    TreeNode dNode = new TreeNode(dType.String);
                    // Only these sensor classes get the graph-refresh callback on their data
                    // types.
                    if (sen is cm_S11 || sen is cm_ZG09 || sen is cm_CU11xx || sen is cm_SHTx || sen is cm_PMxx || sen is cm_TecMicro)
                    {
                        dType.updateGraph = updateGraph;
                    }
                    dType.setNode(dNode);
                    dNode.Expand();
                    senNode.Nodes.Add(dNode);
                    dType.updateNode();
                }
                senNode.Expand();
                treeView.Nodes.Add(senNode);
            }
        }

        /// <summary>
        /// Redraws with the new single or all-sensor choice, but only when there is something to
        /// draw.
        /// </summary>
        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            if(this.Sensors.Count > 0)
                RefreshGraph();
        }

        /// <summary>
        /// Lists the GaslabLogs folder, creating it first if missing, with files ordered oldest
        /// first by creation time. The selection and scroll position are saved before the list is
        /// cleared and restored after it is refilled.
        /// </summary>
        private void getLogs()
        {
            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/GaslabLogs/"))
            { Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/GaslabLogs/"); }


            int pos = this.lstLogs.SelectedIndex;
            int top = this.lstLogs.TopIndex;


            this.lstLogs.BeginUpdate();
            this.lstLogs.Items.Clear();
            var d = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/GaslabLogs/");
            var files = from f in d.GetFiles()
                        orderby f.CreationTime
                        select f;
            var fileNames = files.ToArray();
            List<string> nameList = new List<string>();
            foreach (var file in fileNames)
                nameList.Add(file.Name);
            this.lstLogs.Items.AddRange(nameList.ToArray());
            try
            {
                // Restoring the selection raises lstLogs_SelectedIndexChanged, which does nothing
                // while the name matches selectedLog. An index now past the end throws
                // ArgumentOutOfRangeException, and the catch below tries the previous row instead.
                this.lstLogs.SelectedIndex = pos;
            }

            catch
            {
                this.lstLogs.SelectedIndex = pos-1;
            }
            if (lstLogs.Items.Count > 0)
            {
                this.lstLogs.TopIndex = top;
            }
            this.lstLogs.EndUpdate();
        }

        /// <summary>
        /// Opens the double-clicked log with whatever program the shell associates with its file
        /// type.
        /// </summary>
        private void lstLogs_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (lstLogs.SelectedIndex >= 0)
            {
                string name = lstLogs.SelectedItem.ToString();
                Process.Start(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/GaslabLogs/" + name);
            }
        }

        /// <summary>
        /// Opens the log folder in the shell.
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/GaslabLogs/");
        }

        /// <summary>
        /// Start uploads the session file once right away; only a reply whose status text contains
        /// "success", in any case, starts the repeating timer and locks the FTP fields. A second
        /// click stops the timer and unlocks them.
        /// </summary>
        private void btnStartFTP_Click(object sender, EventArgs e)
        {
            if (timFTP.Enabled == false)
            {
                try
                {
                    FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(txtHost.Text);
                    ftp.Method = "STOR";
                    ftp.Credentials = new NetworkCredential(this.txtUname.Text, this.txtPword.Text);
                    // The whole session file is read as text and sent as UTF-8 with the STOR
                    // method.
                    StreamReader streamReader = new StreamReader(this.SessionFileName);
                    byte[] fileContents = Encoding.UTF8.GetBytes(streamReader.ReadToEnd());
                    streamReader.Close();
                    ftp.ContentLength = fileContents.Length;
                    Stream requestStream = ftp.GetRequestStream();
                    requestStream.Write(fileContents, 0, fileContents.Length);
                    requestStream.Close();
                    FtpWebResponse response = (FtpWebResponse)ftp.GetResponse();
                    this.writeLine("FTP: " + response.StatusDescription, 0);
                    response.Close();
                    if (!response.StatusDescription.ToLower().Contains("success"))
                    {
                        MessageBox.Show("FTP error. Check Settings");
                    }
                    else
                    {
                        // The interval is turned into milliseconds: 30 with Minutes gives
                        // 1,800,000, and 2 with Hours gives 7,200,000.
                        int time = int.Parse(this.txtFTPInt.Text);
                        switch (this.cmbFTPInt.SelectedIndex)
                        {
                            case 0:
                                {
                                    time *= 60 * 1000;
                                    break;
                                }
                            case 1:
                                {
                                    time *= 3600000;
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                        this.timFTP.Interval = time;
                        this.timFTP.Enabled = true;
                        this.btnStartFTP.Text = "STOP";
                        this.txtPword.Enabled = false;
                        this.txtUname.Enabled = false;
                        this.txtHost.Enabled = false;
                        this.cmbFTPInt.Enabled = false;
                        this.txtInterval.Enabled = false;
                    }
                }
                catch
                {
                    // Any failure above lands here; the message depends only on whether a session
                    // file has been started.
                    if (this.SessionFileName == " ")
                    {
                        MessageBox.Show("No current log file, please start the logger");
                    }
                    else
                    {
                        MessageBox.Show("Invalid Log-in");
                    }

                }
            }
            else
            {
                // Stopping unlocks the fields locked on start and disables the timer.
                this.txtPword.Enabled = true;
                this.txtUname.Enabled = true;
                this.txtHost.Enabled = true;
                this.cmbFTPInt.Enabled = true;
                this.txtInterval.Enabled = true;
                this.timFTP.Enabled = false;
                this.btnStartFTP.Text = "START";
            }
        }

        /// <summary>
        /// Each tick re-reads the host, user name and password from the boxes and uploads the whole
        /// session file again.
        /// </summary>
        private void timFTP_Tick(object sender, EventArgs e)
        {
            try
            {
                FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(txtHost.Text);
                ftp.Method = "STOR";
                ftp.Credentials = new NetworkCredential(txtUname.Text, txtPword.Text);
                byte[] fileContents;
                using (StreamReader streamReader = new StreamReader(this.SessionFileName))
                    fileContents = Encoding.UTF8.GetBytes(streamReader.ReadToEnd());
                ftp.ContentLength = fileContents.Length;
                using (Stream requestStream = ftp.GetRequestStream())
                    requestStream.Write(fileContents, 0, fileContents.Length);
                using (FtpWebResponse response = (FtpWebResponse)ftp.GetResponse())
                    this.writeLine("FTP: " + response.StatusDescription, 0);
            }
            catch (Exception ex)
            {
                // A failed upload is reported and tried again on the next tick.
                this.writeLine("FTP: " + ex.Message, 0);
            }
        }

        /// <summary>
        /// "LIVE" restores the connection controls and the live sensors from backup; "LOG" hides
        /// the selectors and disables commands, logging and the Data Stream and Tools tabs. Any
        /// other string changes nothing.
        /// </summary>
        private void switchView(string view)
        {
            List<Button> btns = new List<Button> { btn00, btn01, btn02, btn03, btn04, btn05, btn06, btn07 };
            if (view == "LIVE")
            {
                lstConnected.Enabled = true;
                btnConnect.Enabled = true;
                btnDisconnect.Enabled = true;
                btnLogView.Visible = false;
                lblLogView.Visible = false;
                lblPort.Visible = true;
                lblName.Visible = true;
                lblSeries.Visible = true;
                cmbMod.Visible = true;
                cmbPorts.Visible = true;
                cmbSeries.Visible = true;
                txtAddress.Visible = true;
                txtName.Visible = true;
                cmbProduct.Visible = true;
                lblProd.Visible = true;
                // The imported log sensors are dropped here and replaced by the live ones kept in
                // backup.
                this.Sensors.Clear();
                this.lstConnected.Items.Clear();

                grpAuto.Enabled = true;
                grpCommands.Enabled = true;

                // sensorNameCount continues from its current value here rather than restarting.
                foreach (cmSensor s in this.backup)
                {
                    this.Sensors.Add(s);
                    lstConnected.Items.Add(s.ToString());
                    sensorNameCount++;
                    txtName.Text = "sensor" + sensorNameCount.ToString();
                }

                // Set to 0 even when backup is empty; enableButtons below then finds no sensors
                // and disables the sensor groups.
                this.selectedIndex = 0;
                if (lstConnected.Items.Count > 0)
                    lstConnected.SetSelected(0, true);
                
                if (lstLogs.SelectedIndex > -1)
                    lstLogs.SetSelected(lstLogs.SelectedIndex, false);

                // Marks the live view again, so the next log chosen backs up the live sensors
                // first.
                selectedLog = ""; 

                UpdateTree();
                enableButtons();
                btnConfig.Enabled = true;
                chkAll.Enabled = true;

                // These pages were disabled in log view; tabControl1_Selecting blocks disabled
                // pages.
                tabPage2.Enabled = true;
                tabPage3.Enabled = true;
                RefreshGraph();
            }
            if (view == "LOG")
            {
                btnConnect.Enabled = false;
                btnDisconnect.Enabled = false;
                // A running log timer is stopped so nothing keeps logging while old data is shown.
                if (m_logTimer != null && m_logTimer.IsRunning)
                    m_logTimer.Stop();
                btnConfig.Enabled = true;
                btnStartAuto.Text = "Start Logging";
                btnLogView.Visible = true;
                lblLogView.Visible = true;
                lblPort.Visible = false;
                lblName.Visible = false;
                lblSeries.Visible = false;
                cmbProduct.Visible = false;
                lblProd.Visible = false;
                cmbMod.Visible = false;
                cmbPorts.Visible = false;
                cmbSeries.Visible = false;
                txtAddress.Visible = false;
                txtName.Visible = false;
                grpAuto.Enabled = false;
                grpCommands.Enabled = false;
                for (int i = 0; i < 8; i++)
                {
                    btns[i].Enabled = false;
                }
                btnConfig.Enabled = false;
                tabPage2.Enabled = false;
                tabPage3.Enabled = false;
            }
        }

        /// <summary>
        /// Refuses to switch to a disabled page, which keeps the Data Stream and Tools tabs closed
        /// in log view.
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            e.Cancel = !e.TabPage.Enabled;
        }

        private void lstLogs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When nothing is selected SelectedItem is null, the ToString call throws, and the
            // catch at the end ends the handler.
            try
            {
                // The same file name is not imported again, which matters because getLogs
                // reselects the row on every timer tick.
                if (selectedLog != lstLogs.SelectedItem.ToString())
                {
                    // True when coming from the live view, the one case where the live sensors
                    // must be saved to backup.
                    bool fromLiveView = selectedLog == "";

                    string logName = lstLogs.SelectedItem.ToString();
                    selectedLog = logName;
                    // importCSV reports a file it could not read with null and a file with no
                    // sensors with an empty list; both go back to the live view.
                    List<cmSensor> importedSensors = cmDataHelper.importCSV(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/GaslabLogs/" + logName);
                    if (importedSensors == null)
                    {
                        MessageBox.Show("There was an error reading the file\nIs it open in another application?");
                        switchView("LIVE");
                        lstLogs.SelectedIndex = -1;
                        return;
                    }
                    else if (importedSensors != null && importedSensors.Count < 1)
                    {
                        MessageBox.Show("No data was found in the file selected.");
                        switchView("LIVE");
                        lstLogs.SelectedIndex = -1;
                        return;
                    }

                    // Switching from one log to another keeps the backup taken from the live view.
                    if (fromLiveView)
                    {
                        this.backup.Clear();
                        foreach (cmSensor s in this.Sensors)
                        {
                            this.backup.Add(s);
                        }
                    }

                    // Both lists are cleared together so their indexes stay aligned for the
                    // imported sensors.
                    lstConnected.Items.Clear();
                    Sensors.Clear();
                    // sensorNameCount restarts, so default names continue from the number of imported
                    // sensors.
                    this.sensorNameCount = 0;


                    foreach (cmSensor s in importedSensors)
                    {
                        Sensors.Add(s);
                        this.lstConnected.Items.Add(s.ToString());
                        this.sensorNameCount++;
                        this.txtName.Text = "sensor" + sensorNameCount.ToString();
                        // The tree is rebuilt after each addition; the last call shows all
                        // imported sensors.
                        this.UpdateTree();
                    }
                    // Points at the first imported sensor before log view draws it.
                    this.selectedIndex = 0;
                    switchView("LOG");
                    RefreshGraph();
                }
            }
            catch (Exception ex)
            {
                        
            }
           
        }


        /// <summary>
        /// Leaves log view and restores the live sensors.
        /// </summary>
        private void btnLogView_Click(object sender, EventArgs e)
        {
            switchView("LIVE");
        }

        private void lblLogView_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Redraws so values and axis titles use the chosen temperature unit.
        /// </summary>
        private void radFarenheit_CheckedChanged(object sender, EventArgs e)
        {
            RefreshGraph();
        }

        /// <summary>
        /// Redraws so values and axis titles use the chosen concentration unit.
        /// </summary>
        private void radPercent_CheckedChanged(object sender, EventArgs e)
        {
            RefreshGraph();
        }

        /// <summary>
        /// Adds a dummySensor to the lists, as btnConnect_Click does for a real one, but without
        /// opening any port.
        /// </summary>
        private void btnSim_Click(object sender, EventArgs e)
        {
            dummySensor dSen = new dummySensor();

            Sensors.Add(dSen);
            lstConnected.Items.Add(dSen.ToString());
            this.rtbTerm.Text += "**** " + dSen.Model + "   '" + txtName.Text + "' Connected on " + cmbPorts.Text + " ****\n";

            sensorNameCount++;
            this.txtName.Text = "sensor" + sensorNameCount.ToString();
            lstConnected.SelectedIndex = lstConnected.Items.Count - 1;
        }

        /// <summary>
        /// Splits the products resource on '\n' and turns each line, empty ones included, into a
        /// productKey. Keys go into cmbProduct in the same order, so cmbProduct indexes match
        /// product_keys.
        /// </summary>
        public void getProductKeys()
        {
            string[] key_txt = Properties.Resources.products.Split('\n');
            foreach (string key in key_txt)
            {
                product_keys.Add(new productKey(key));
            }
            foreach (productKey pk in product_keys)
            { 
                cmbProduct.Items.Add(pk.key);
            }
        }

        private void cmbProduct_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A chosen product sets its series first, because cmbSeries_SelectedIndexChanged clears
        /// and refills cmbMod; only then is its model selected. The product's own I2C flag then
        /// decides the checkbox, and clearing the product unticks and disables it.
        /// </summary>
        private void cmbProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbProduct.SelectedIndex > -1)
            {
                cmbSeries.SelectedIndex = product_keys[cmbProduct.SelectedIndex].series;
                cmbMod.SelectedIndex = product_keys[cmbProduct.SelectedIndex].model;
                if (product_keys[cmbProduct.SelectedIndex].i2cCapable)
                {
                    I2CSelect.Enabled = true;
                }
                else
                {
                    I2CSelect.Checked = false;
                    I2CSelect.Enabled = false;
                }
            }
            else
            {
                I2CSelect.Checked = false;
                I2CSelect.Enabled = false;
            }
             
        
        }

        /// <summary>
        /// Clicking the model list clears the product text, so a hand-picked model is no longer
        /// shown under a product key.
        /// </summary>
        private void cmbMod_MouseClick(object sender, MouseEventArgs e)
        {
            cmbProduct.Text = "";
        }

        /// <summary>
        /// Opens ZedGraph's print preview of the current graph.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            zedGraph.DoPrintPreview();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens a separate frm_main window; the button that raises this is hidden in the designer.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            frm_main temp = new frm_main();
            temp.Show();
        }

        /// <summary>
        /// Each right-click replaces the terminal's context menu with a new one holding a single
        /// Copy entry.
        /// </summary>
        private void rtbTerm_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ContextMenu mnuCtx = new ContextMenu();
                MenuItem item = new MenuItem("Copy");
                item.Click += CopyAction;
                mnuCtx.MenuItems.Add(item);
                rtbTerm.ContextMenu = mnuCtx;
            }
        }

        /// <summary>
        /// Puts the terminal's selected text on the clipboard as plain text.
        /// </summary>
        private void CopyAction(Object sender, EventArgs e)
        {
            System.Windows.Forms.Clipboard.Clear();
            Clipboard.SetData(DataFormats.Text, rtbTerm.SelectedText);
        }

        private void linkLabel1_LinkClicked(object sender, EventArgs e)
        {
            Process.Start("http://evlerix.example");
        }

        /// <summary>
        /// Keeps i2cSelected equal to the checkbox, including when code unticks it.
        /// </summary>
        private void I2CSelect_CheckedChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.CheckBox cb = (System.Windows.Forms.CheckBox)sender;

            this.i2cSelected = cb.Checked;
        }

        /// <summary>
        /// Stores the kit index; 0 is the first entry, and any other value changes the progress
        /// form btnConnect_Click shows and is passed to the sensor constructors.
        /// </summary>
        private void kitDropdown_SelectedIndexChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.ComboBox dropdown = (System.Windows.Forms.ComboBox)sender;
            this.kit = dropdown.SelectedIndex;
            
        }

        private void zedGraph_Load(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
