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
        /// The UI thread is busy connecting right after Show, so the window paints itself at once.
        /// </summary>
        private void frm_connecting_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
                this.Refresh();
        }
    }
}
