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
        /// The UI thread is busy connecting right after Show, so the window paints itself at once.
        /// </summary>
        private void frm_configuring_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
                this.Refresh();
        }
    }
}
