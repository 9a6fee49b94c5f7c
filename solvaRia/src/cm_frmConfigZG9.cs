/*
 * Every read, write and calibration goes through one cm_RequestQueue, which reports to lblStatus.
 * load queues one Get per setting and caches the values read. The Write button compares each
 * control with that cache and queues a Set only for values that differ. It then calls load again,
 * so the form and the cache show what the sensor returns.
 */
using System;
using System.Windows.Forms;

namespace solvaRia
{
    /// <summary>
    /// Reads the sensor's settings when it opens, writes those the user changed and reads them
    /// back, and starts the ambient and zero calibrations.
    /// </summary>
    public partial class cm_frmConfigZG9 : Form
    {
        private cm_ZG09 sensor;
        private cm_RequestQueue requests;

        // The values last read, so that only changed ones are written.
        private int abc;
        private int baro;
        private bool pc;
        private int i2c;

        public cm_frmConfigZG9(cm_ZG09 sensor)
        {
            InitializeComponent();
            this.sensor = sensor;
            requests = new cm_RequestQueue(this, sensor, lblStatus);
            // The I2C address can only be edited, read or written when the sensor uses the I2C
            // protocol; otherwise i2c stays 0.
            numI2C.Enabled = sensor.i2cProtocol;
        }

        private void cm_frmConfigZG9_Load(object sender, EventArgs e)
        {
            load();
        }

        private void load()
        {
            // The settings group is disabled while its reads are queued, and grpSettings is passed
            // to Loaded after the last Get.
            grpSettings.Enabled = false;
            requests.Get(sensor.GetAddress, v => numAddress.Value = v);
            requests.Get(sensor.GetABC, v => numABC.Value = abc = v);
            requests.Get(sensor.GetBaro, v => numBaro.Value = baro = v);
            // Any nonzero reading counts as enabled, so 1 checks the box and 0 clears it.
            requests.Get(sensor.GetPCEnable, v => chkPC.Checked = pc = v != 0);
            if (sensor.i2cProtocol)
            {
                requests.Get(sensor.GetI2CAddress, v => numI2C.Value = i2c = v);
            }
            requests.Loaded(grpSettings);
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
            if (numABC.Value != abc)
            {
                requests.Set(cb => sensor.setABC((int)numABC.Value, cb));
            }
            if (numBaro.Value != baro)
            {
                requests.Set(cb => sensor.setBaro((int)numBaro.Value, cb));
            }
            if (chkPC.Checked != pc)
            {
                requests.Set(cb => sensor.setPCEnable(chkPC.Checked, cb));
            }
            if (sensor.i2cProtocol && numI2C.Value != i2c)
            {
                requests.Set(cb => sensor.setI2CAddress((int)numI2C.Value, cb));
            }
            // The Modbus address is compared with sensor.Address, not a cached value. Its
            // SetAddress is queued after all other sets and is also given GetAddress.
            if (numAddress.Value != sensor.Address)
            {
                requests.SetAddress(sensor.setAddress, sensor.GetAddress, (int)numAddress.Value);
            }
            // Queued after the writes, so the cached values are refreshed from what the sensor
            // reads back.
            load();
        }

        private void btnAmbient_Click(object sender, EventArgs e)
        {
            requests.Calibrate(sensor.calibrateAmbient);
        }

        private void btnZero_Click(object sender, EventArgs e)
        {
            requests.Calibrate(sensor.calibrateZero);
        }
    }
}
