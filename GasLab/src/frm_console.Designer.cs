namespace GasLab {
	partial class frm_console {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			this.rtb_console = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// rtb_console
			// 
			this.rtb_console.BackColor = System.Drawing.Color.White;
			this.rtb_console.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtb_console.Font = new System.Drawing.Font("Courier New", 9F);
			this.rtb_console.Location = new System.Drawing.Point(0, 0);
			this.rtb_console.Name = "rtb_console";
			this.rtb_console.ReadOnly = true;
			this.rtb_console.Size = new System.Drawing.Size(584, 361);
			this.rtb_console.TabIndex = 0;
			this.rtb_console.Text = "";
			// 
			// frm_console
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(584, 361);
			this.Controls.Add(this.rtb_console);
			this.Name = "frm_console";
			this.ShowInTaskbar = false;
			this.Text = "Console";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.RichTextBox rtb_console;
	}
}
