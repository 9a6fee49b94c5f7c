using System;
using System.Windows.Forms;

namespace GasLab
{
    /// <summary>
    /// Asks for the name of the session file, offering frmMain.getName(), and sets the owner's
    /// SessionFileName to that file in the GaslabLogs folder that lstLogs lists.
    /// </summary>
    public partial class frmName : Form
    {
        frmMain main;

        public frmName(frmMain owner)
        {
            InitializeComponent();
            main = owner;
            txtName.Text = main.getName();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The name is set however the box is closed, because StartLogging writes to
        /// SessionFileName without checking it. A blank name falls back to the offered one.
        /// </summary>
        private void frmName_FormClosing(object sender, FormClosingEventArgs e)
        {
            string name = txtName.Text.Trim();
            if (name == "")
                name = main.getName();
            main.SessionFileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/GaslabLogs/" + name;
        }
    }
}
