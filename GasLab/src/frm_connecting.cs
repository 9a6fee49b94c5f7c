using System;
using System.Windows.Forms;

namespace GasLab
{
    /// <summary>
    /// Shown by btnConnect_Click while the sensor connects and closed when it is done.
    /// </summary>
    public partial class frm_connecting : Form
    {
        public frm_connecting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The UI thread is busy connecting right after Show, so the window is brought up and
        /// painted here, which takes the pending window messages.
        /// </summary>
        private void frm_connecting_Shown(object sender, EventArgs e)
        {
            Application.DoEvents();
        }
    }
}
