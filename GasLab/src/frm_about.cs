using System;
using System.Windows.Forms;

namespace GasLab {
	/// <summary>
	/// About box: the logo, the program name and the assembly version.
	/// </summary>
	public partial class frm_about : Form {
		public frm_about() {
			InitializeComponent();
			lbl_version.Text = "Version " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		private void btn_ok_Click(object sender, EventArgs e) {
			Close();
		}
	}
}
