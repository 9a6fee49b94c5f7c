using System;
using System.Windows.Forms;

namespace GasLab
{
    /// <summary>
    /// Shown by btnConnect_Click instead of frm_connecting when a kit is chosen, while its board
    /// is flashed and the sensor connects.
    /// </summary>
    public partial class frm_configuring : Form
    {
        public frm_configuring()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The UI thread is busy connecting right after Show, so the window is brought up and
        /// painted here, which takes the pending window messages.
        /// </summary>
        private void frm_configuring_Shown(object sender, EventArgs e)
        {
            Application.DoEvents();
        }
    }
}
