namespace GasLab {
	partial class frm_about {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			this.pb_logo = new System.Windows.Forms.PictureBox();
			this.lbl_name = new System.Windows.Forms.Label();
			this.lbl_version = new System.Windows.Forms.Label();
			this.btn_ok = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pb_logo)).BeginInit();
			this.SuspendLayout();
			// 
			// pb_logo
			// 
			this.pb_logo.Image = global::GasLab.Properties.Resources.co2splash2;
			this.pb_logo.Location = new System.Drawing.Point(12, 12);
			this.pb_logo.Name = "pb_logo";
			this.pb_logo.Size = new System.Drawing.Size(222, 222);
			this.pb_logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pb_logo.TabIndex = 0;
			this.pb_logo.TabStop = false;
			// 
			// lbl_name
			// 
			this.lbl_name.AutoSize = true;
			this.lbl_name.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
			this.lbl_name.Location = new System.Drawing.Point(250, 80);
			this.lbl_name.Name = "lbl_name";
			this.lbl_name.Size = new System.Drawing.Size(80, 24);
			this.lbl_name.TabIndex = 1;
			this.lbl_name.Text = "GasLab";
			// 
			// lbl_version
			// 
			this.lbl_version.AutoSize = true;
			this.lbl_version.Location = new System.Drawing.Point(252, 115);
			this.lbl_version.Name = "lbl_version";
			this.lbl_version.Size = new System.Drawing.Size(42, 13);
			this.lbl_version.TabIndex = 2;
			this.lbl_version.Text = "Version";
			// 
			// btn_ok
			// 
			this.btn_ok.Location = new System.Drawing.Point(337, 211);
			this.btn_ok.Name = "btn_ok";
			this.btn_ok.Size = new System.Drawing.Size(75, 23);
			this.btn_ok.TabIndex = 3;
			this.btn_ok.Text = "OK";
			this.btn_ok.UseVisualStyleBackColor = true;
			this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
			// 
			// frm_about
			// 
			this.AcceptButton = this.btn_ok;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(424, 246);
			this.Controls.Add(this.btn_ok);
			this.Controls.Add(this.lbl_version);
			this.Controls.Add(this.lbl_name);
			this.Controls.Add(this.pb_logo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frm_about";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About GasLab";
			((System.ComponentModel.ISupportInitialize)(this.pb_logo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.PictureBox pb_logo;
		private System.Windows.Forms.Label lbl_name;
		private System.Windows.Forms.Label lbl_version;
		private System.Windows.Forms.Button btn_ok;
	}
}
