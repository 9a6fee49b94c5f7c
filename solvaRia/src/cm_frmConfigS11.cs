using System;
using System.Windows.Forms;

namespace solvaRia
{
    /// <summary>
    /// Reads the sensor's settings when it opens, writes those the user changed and reads them
    /// back, and starts the ambient and zero calibrations.
    /// </summary>
    public partial class cm_frmConfigS11 : Form
    {
        private cm_S11 sensor;
        private cm_RequestQueue requests;

        // The values last read, so that only changed ones are written.
        private int abc;
        private int period;

        public cm_frmConfigS11(cm_S11 sensor)
        {
            InitializeComponent();
            this.sensor = sensor;
            requests = new cm_RequestQueue(this, sensor, lblStatus);
        }

        private void cm_frmConfigS11_Load(object sender, EventArgs e)
        {
            load();
        }

        private void load()
        {
            grpSettings.Enabled = false;
            requests.Get(sensor.GetAddress, v => numAddress.Value = v);
            requests.Get(sensor.GetABC, v => numABC.Value = abc = v);
            requests.Get(sensor.GetMeasurementPeriod, v => numPeriod.Value = period = v);
            requests.Loaded(grpSettings);
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
            if (numABC.Value != abc)
            {
                // setABC reports success as soon as it has sent the reset that follows, before
                // the sensor answers it. Waiting out the time-out keeps that answer from being
                // taken for the reply to the next request.
                requests.Set(cb => sensor.setABC((int)numABC.Value, ok => { }), true);
            }
            if (numPeriod.Value != period)
            {
                requests.Set(cb => sensor.setMeasurementPeriod((int)numPeriod.Value, cb));
            }
            if (numAddress.Value != sensor.Address)
            {
                requests.SetAddress(sensor.setAddress, sensor.GetAddress, (int)numAddress.Value);
            }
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
