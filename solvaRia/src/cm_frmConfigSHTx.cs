using System;
using System.Windows.Forms;

namespace solvaRia
{
    /// <summary>
    /// Calibrates the methane sensor to a span gas of the given concentration, or to zero.
    /// </summary>
    public partial class cm_frmConfigSHTx : Form
    {
        private cm_SHTx sensor;
        private cm_RequestQueue requests;

        public cm_frmConfigSHTx(cm_SHTx sensor)
        {
            InitializeComponent();
            this.sensor = sensor;
            requests = new cm_RequestQueue(this, sensor, lblStatus);
        }

        private void btnSpan_Click(object sender, EventArgs e)
        {
            requests.Calibrate(cb => sensor.calibrate((int)numConc.Value, cb));
        }

        private void btnZero_Click(object sender, EventArgs e)
        {
            requests.Calibrate(sensor.zeroCalibrate);
        }
    }
}
