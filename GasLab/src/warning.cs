using System;
using System.Windows.Forms;

namespace GasLab
{
    /// <summary>
    /// Asks the user to confirm; ok is true only when OK was clicked.
    /// </summary>
    public partial class warning : Form
    {
        public bool ok;

        public warning(string title, string message)
        {
            InitializeComponent();
            this.Text = title;
            lblMessage.Text = message;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ok = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
