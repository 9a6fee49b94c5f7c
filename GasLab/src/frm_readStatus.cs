using System.Windows.Forms;

namespace GasLab
{
    /// <summary>
    /// Shown by frmMain while a slow sensor is read. One instance is reused: it is hidden, never
    /// closed, so it has no control box.
    /// </summary>
    public partial class frm_readStatus : Form
    {
        public frm_readStatus()
        {
            InitializeComponent();
        }
    }
}
