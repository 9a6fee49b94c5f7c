using System;
using System.Windows.Forms;

namespace solvaRia
{
    /// <summary>
    /// Calibrates the sensor to the concentration of the gas it is in.
    /// </summary>
    public partial class cm_frmConfigCU11xx : Form
    {
        private cm_CU11xx sensor;
        private cm_RequestQueue requests;

        public cm_frmConfigCU11xx(cm_CU11xx sensor)
        {
            InitializeComponent();
            this.sensor = sensor;
            requests = new cm_RequestQueue(this, sensor, lblStatus);
        }

        private void btnCalibrate_Click(object sender, EventArgs e)
        {
            requests.Calibrate(cb => sensor.calibrate((int)numConc.Value, cb));
        }
    }
}
