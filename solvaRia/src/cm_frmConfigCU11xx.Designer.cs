namespace solvaRia
{
    partial class cm_frmConfigCU11xx
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabConfig = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.lblConc = new System.Windows.Forms.Label();
            this.numConc = new System.Windows.Forms.NumericUpDown();
            this.btnCalibrate = new System.Windows.Forms.Button();
            this.lblNoSettings = new System.Windows.Forms.Label();
            this.lblNoLog = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numConc)).BeginInit();
            this.SuspendLayout();
            this.tabConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabConfig.Name = "tabConfig";
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "Calibration";
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "Settings";
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "Logging";
            this.lblConc.AutoSize = true;
            this.lblConc.Location = new System.Drawing.Point(12, 14);
            this.lblConc.Name = "lblConc";
            this.lblConc.Text = "CO2 concentration (ppm)";
            this.numConc.Location = new System.Drawing.Point(180, 12);
            this.numConc.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numConc.Name = "numConc";
            this.numConc.Value = new decimal(new int[] { 400, 0, 0, 0 });
            this.btnCalibrate.Location = new System.Drawing.Point(180, 42);
            this.btnCalibrate.Name = "btnCalibrate";
            this.btnCalibrate.Size = new System.Drawing.Size(160, 23);
            this.btnCalibrate.Text = "Calibrate";
            this.btnCalibrate.Click += new System.EventHandler(this.btnCalibrate_Click);
            this.lblNoSettings.AutoSize = true;
            this.lblNoSettings.Location = new System.Drawing.Point(12, 12);
            this.lblNoSettings.Name = "lblNoSettings";
            this.lblNoSettings.Text = "This sensor has no settings to change.";
            this.lblNoLog.AutoSize = true;
            this.lblNoLog.Location = new System.Drawing.Point(12, 12);
            this.lblNoLog.Name = "lblNoLog";
            this.lblNoLog.Text = "This sensor keeps no log.";
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(480, 20);
            this.tabConfig.Controls.Add(this.tabPage1);
            this.tabConfig.Controls.Add(this.tabPage2);
            this.tabConfig.Controls.Add(this.tabPage3);
            this.tabPage1.Controls.Add(this.lblConc);
            this.tabPage1.Controls.Add(this.numConc);
            this.tabPage1.Controls.Add(this.btnCalibrate);
            this.tabPage2.Controls.Add(this.lblNoSettings);
            this.tabPage3.Controls.Add(this.lblNoLog);
            this.ClientSize = new System.Drawing.Size(480, 360);
            this.Controls.Add(this.tabConfig);
            this.Controls.Add(this.lblStatus);
            this.Name = "cm_frmConfigCU11xx";
            this.Text = "Configure";
            ((System.ComponentModel.ISupportInitialize)(this.numConc)).EndInit();
            this.ResumeLayout(false);
        }

        internal System.Windows.Forms.TabControl tabConfig;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label lblConc;
        private System.Windows.Forms.NumericUpDown numConc;
        private System.Windows.Forms.Button btnCalibrate;
        private System.Windows.Forms.Label lblNoSettings;
        private System.Windows.Forms.Label lblNoLog;
        private System.Windows.Forms.Label lblStatus;
    }
}
