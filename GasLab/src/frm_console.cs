using System;
using System.Windows.Forms;
using solvaRia;

namespace GasLab {
	/// <summary>
	/// Shows the lines the host sends and the sensor returns. Closing only hides the window, so
	/// the lines are kept, until SetClose allows the real close.
	/// </summary>
	public partial class frm_console : Form {
		private bool m_canClose = false;

		public frm_console() {
			InitializeComponent();
		}

		public void WriteLine(string line, bool isTX) {
			rtb_console.AppendText((isTX ? "Host>>>  " : "Sensor>>>  ") + line + Environment.NewLine);
			rtb_console.ScrollToCaret();
		}

		/// <summary>
		/// Log lines carry no sensor, so the console starts afresh for the newly selected one.
		/// </summary>
		public void SetSensor(cmSensor pSensor) {
			rtb_console.Clear();
			Text = "Console - " + pSensor.portName + " " + pSensor.Model;
		}

		public void SetClose() {
			m_canClose = true;
		}

		protected override void OnFormClosing(FormClosingEventArgs e) {
			if (!m_canClose) {
				e.Cancel = true;
				Hide();
			} else {
				base.OnFormClosing(e);
			}
		}
	}
}
