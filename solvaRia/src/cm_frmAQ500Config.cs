using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace solvaRia
{
    /// <summary>
    /// Edits the AQ500's configuration (CONF): reads it from the device, writes it back, saves it
    /// to a file and loads a saved one; calibrates a sensor slot; downloads the log and saves it.
    /// The driver is synchronous, so the device calls run on the dialog's thread, except the log
    /// download, which runs in a BackgroundWorker.
    /// </summary>
    public partial class cm_frmAQ500Config : Form
    {
        private cmAQ500 sensor;
        private string[] typeNames = descriptions(typeof(SensorType));

        /// <summary>
        /// The CONF fields shown in the grid of further settings: all but the read-only ones and
        /// those with controls of their own.
        /// </summary>
        private static readonly FieldInfo[] settings = typeof(eep_map).GetFields().Where(f => !new[] {
            "version", "hardwareID", "buildID", "serial", "sensor_def", "pump_mode", "displayMode", "drives" }.Contains(f.Name)).ToArray();

        public cm_frmAQ500Config(cmAQ500 sensor)
        {
            InitializeComponent();
            this.sensor = sensor;
            colType.Items.AddRange(typeNames);
            cmbPump.Items.AddRange(descriptions(typeof(PumpMode)));
            cmbDisplay.Items.AddRange(descriptions(typeof(DisplayMode)));
            if (sensor.SensorTypes != null && sensor.SensorTypes.Count > 0)
            {
                cmbSlot.Items.AddRange(sensor.SensorTypes.Select(t => t.Text).ToArray());
                cmbSlot.SelectedIndex = 0;
            }
            show();
        }

        /// <summary>
        /// The [Description] texts of an enum whose values run 0, 1, 2..., so that a value is
        /// its text's index.
        /// </summary>
        private static string[] descriptions(Type e)
        {
            return e.GetFields(BindingFlags.Public | BindingFlags.Static).Select(f =>
                ((DescriptionAttribute)f.GetCustomAttributes(typeof(DescriptionAttribute), false)[0]).Description).ToArray();
        }

        /// <summary>
        /// Shows CONF. A read that failed leaves it without a name.
        /// </summary>
        private void show()
        {
            eep_map c = sensor.CONF;
            tabPage1.Enabled = c.name != null;
            if (c.name == null)
            {
                lblStatus.Text = "The AQ500 did not answer.";
                return;
            }
            lblInfo.Text = "Version " + c.version + ", hardware " + c.hardwareID + ", build " + c.buildID + ", serial " + BitConverter.ToString(c.serial);
            gridSensors.Rows.Clear();
            foreach (sensor_definition d in c.sensor_def)
            {
                showType(gridSensors.Rows[gridSensors.Rows.Add(typeNames[d.type], d.addr)]);
            }
            cmbPump.SelectedIndex = c.pump_mode;
            cmbDisplay.SelectedIndex = c.displayMode;
            gridDrives.Rows.Clear();
            foreach (drive_output d in c.drives)
            {
                gridDrives.Rows.Add(d.l_level, d.h_level, d.sensor, d.mode, d.outputID);
            }
            gridSettings.Rows.Clear();
            foreach (FieldInfo f in settings)
            {
                object v = f.GetValue(c);
                Array a = v as Array;
                if (a == null)
                {
                    addSetting(f.Name, v is string ? ((string)v).TrimEnd('\0') : v, f.FieldType);
                }
                for (int i = 0; a != null && i < a.Length; i++)
                {
                    addSetting(f.Name + " " + (i + 1), a.GetValue(i), a.GetType().GetElementType());
                }
            }
        }

        /// <summary>
        /// The cell takes the field's type, so the grid refuses an entry that does not fit it.
        /// </summary>
        private void addSetting(string name, object value, Type type)
        {
            gridSettings.Rows[gridSettings.Rows.Add(name, value)].Cells[1].ValueType = type;
        }

        private void showType(DataGridViewRow row)
        {
            SensorType s = (SensorType)Array.IndexOf(typeNames, row.Cells[0].Value);
            row.Cells[2].Value = s == SensorType.None ? "" : SensorData.getName(s);
            row.Cells[3].Value = s == SensorType.None ? "" : SensorData.getUnits(s);
        }

        private void gridSensors_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == 0)
            {
                showType(gridSensors.Rows[e.RowIndex]);
            }
        }

        /// <summary>
        /// Takes the shown values into CONF.
        /// </summary>
        private void take()
        {
            object c = sensor.CONF;
            int row = 0;
            foreach (FieldInfo f in settings)
            {
                Array a = f.GetValue(c) as Array;
                if (a == null)
                {
                    f.SetValue(c, Convert.ChangeType(gridSettings.Rows[row++].Cells[1].Value, f.FieldType));
                }
                for (int i = 0; a != null && i < a.Length; i++)
                {
                    a.SetValue(Convert.ChangeType(gridSettings.Rows[row++].Cells[1].Value, a.GetType().GetElementType()), i);
                }
            }
            sensor.CONF = (eep_map)c;
            for (int i = 0; i < sensor.CONF.sensor_def.Length; i++)
            {
                sensor.CONF.sensor_def[i].type = (byte)Array.IndexOf(typeNames, gridSensors.Rows[i].Cells[0].Value);
                sensor.CONF.sensor_def[i].addr = Convert.ToByte(gridSensors.Rows[i].Cells[1].Value);
            }
            for (int i = 0; i < sensor.CONF.drives.Length; i++)
            {
                DataGridViewCellCollection d = gridDrives.Rows[i].Cells;
                sensor.CONF.drives[i].l_level = Convert.ToInt32(d[0].Value);
                sensor.CONF.drives[i].h_level = Convert.ToInt32(d[1].Value);
                sensor.CONF.drives[i].sensor = Convert.ToByte(d[2].Value);
                sensor.CONF.drives[i].mode = Convert.ToByte(d[3].Value);
                sensor.CONF.drives[i].outputID = Convert.ToByte(d[4].Value);
            }
            sensor.CONF.pump_mode = (byte)cmbPump.SelectedIndex;
            sensor.CONF.displayMode = (byte)cmbDisplay.SelectedIndex;
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            sensor.getConfig();
            show();
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
            take();
            lblStatus.Text = sensor.pushConfig() ? "Configuration written." : "Writing failed.";
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (dlgSaveConfig.ShowDialog() == DialogResult.OK)
            {
                take();
                File.WriteAllBytes(dlgSaveConfig.FileName, sensor.FlattenConfig().ToArray());
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            if (dlgOpenConfig.ShowDialog() == DialogResult.OK)
            {
                // The device's own serial is kept; Write sends the loaded settings to it.
                sensor.getConfig(File.ReadAllBytes(dlgOpenConfig.FileName).ToList(), true);
                show();
            }
        }

        private void btnCal_Click(object sender, EventArgs e)
        {
            // aqCal tells its result itself.
            sensor.aqCal(cmbSlot.SelectedIndex, (int)numCal.Value);
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            btnDownload.Enabled = false;
            tabPage1.Enabled = false;
            lblStatus.Text = "Downloading...";
            bgDownload.RunWorkerAsync();
        }

        private void bgDownload_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = bgDownload;
            e.Result = sensor.DownloadData(ref worker);
        }

        private void bgDownload_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progress.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Shows the 16-byte records one a line: the DS1307 time they begin with, then the four
        /// 16-bit values that follow it, as stored.
        /// </summary>
        private void bgDownload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            List<byte> data = (List<byte>)e.Result;
            StringBuilder csv = new StringBuilder("Time,Value 1,Value 2,Value 3,Value 4\r\n");
            for (int i = 0; i + 16 <= data.Count; i += 16)
            {
                List<byte> rec = data.GetRange(i, 16);
                csv.Append(sensor.getDS1307Time(ref rec, 0).ToString("yyyy-MM-dd HH:mm:ss"));
                for (int v = 7; v < 15; v += 2)
                {
                    csv.Append("," + sensor.getInt(rec, v, 2, false, false));
                }
                csv.Append("\r\n");
            }
            txtLog.Text = csv.ToString();
            lblStatus.Text = data.Count / 16 + " records downloaded.";
            btnDownload.Enabled = true;
            tabPage1.Enabled = sensor.CONF.name != null;
        }

        private void btnSaveLog_Click(object sender, EventArgs e)
        {
            if (dlgSaveLog.ShowDialog() == DialogResult.OK)
            {
                File.WriteAllText(dlgSaveLog.FileName, txtLog.Text);
            }
        }
    }
}
