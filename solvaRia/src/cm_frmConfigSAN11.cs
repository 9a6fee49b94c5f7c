using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace solvaRia
{
    /// <summary>
    /// Shows the settings the sensor reported when it was connected and sends those the user
    /// changes; sends the clock, memory and calibration commands; downloads the log, saves it to
    /// a file and loads a saved one into the chart.
    /// </summary>
    public partial class cm_frmConfigSAN11 : Form
    {
        private cm_SAN11 sensor;
        private cm_RequestQueue requests;

        public cm_frmConfigSAN11(cm_SAN11 sensor)
        {
            InitializeComponent();
            this.sensor = sensor;
            requests = new cm_RequestQueue(this, sensor, lblStatus);
        }

        private void cm_frmConfigSAN11_Load(object sender, EventArgs e)
        {
            grpSettings.Enabled = false;
            // Connect sends the information request that fills the sensor's fields. Its handler
            // stays until the reply is complete or has been quiet for 3 s, so the values are in
            // once the sensor is no longer busy.
            requests.Get(cb => ThreadPool.QueueUserWorkItem(o =>
            {
                while (sensor.BUSY)
                {
                    Thread.Sleep(100);
                }
                cb(0);
            }), v => show(), 6000);
            requests.Loaded(grpSettings);
        }

        private void show()
        {
            txtSerial.Text = sensor.serialNumber.ToString();
            cmbPeriod.SelectedIndex = sensor.logPeriodIndex;
            chkManDown.Checked = sensor.manDownOn != 0;
            cmbHigh.SelectedIndex = sensor.hiAlarmIndex;
            cmbLow.SelectedIndex = sensor.loAlarmIndex;
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
            // The sensor does not answer these commands, and its fields are only read at
            // Connect, so they are kept in step with what is sent.
            if (cmbPeriod.SelectedIndex != sensor.logPeriodIndex)
            {
                sensor.setLoggingPeriod(sensor.logPeriodIndex = cmbPeriod.SelectedIndex);
            }
            if (chkManDown.Checked != (sensor.manDownOn != 0))
            {
                sensor.setManDown(sensor.manDownOn = chkManDown.Checked ? 1 : 0);
            }
            if (cmbHigh.SelectedIndex != sensor.hiAlarmIndex)
            {
                sensor.setHiAlarmThreshold(sensor.hiAlarmIndex = cmbHigh.SelectedIndex);
            }
            if (cmbLow.SelectedIndex != sensor.loAlarmIndex)
            {
                sensor.setLoAlarmThreshold(sensor.loAlarmIndex = cmbLow.SelectedIndex);
            }
            lblStatus.Text = "Settings sent.";
        }

        /// <summary>
        /// The clock, memory and calibration commands, which the sensor does not answer.
        /// </summary>
        private void btnCommand_Click(object sender, EventArgs e)
        {
            if (sender == btnClock)
            {
                sensor.resetRTC();
            }
            else if (sender == btnMemory)
            {
                sensor.resetMemory();
            }
            else if (sender == btnAmbient)
            {
                sensor.ambientCalibrate();
            }
            else
            {
                sensor.zeroCalibrate();
            }
            lblStatus.Text = ((Button)sender).Text + ": sent.";
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            btnDownload.Enabled = false;
            lblStatus.Text = "Downloading...";
            // The log has no end marker: the driver ends it after 3 s without data, an empty
            // log too, so the time-out only bounds a log that keeps coming.
            requests.Add<string>(sensor.downloadDatalog, null, log =>
            {
                btnDownload.Enabled = true;
                lblStatus.Text = log == null ? cm_RequestQueue.NoAnswer : "";
                txtLog.Text = log ?? txtLog.Text;
            }, 60000);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                File.WriteAllText(dlgSave.FileName, txtLog.Text);
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                txtLog.Text = File.ReadAllText(dlgOpen.FileName);
                sensor.loadDataFile(txtLog.Text);
            }
        }
    }
}
