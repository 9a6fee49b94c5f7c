namespace solvaRia
{
    partial class cm_frmConfigS11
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
            this.grpSettings = new System.Windows.Forms.GroupBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.numAddress = new System.Windows.Forms.NumericUpDown();
            this.lblABC = new System.Windows.Forms.Label();
            this.numABC = new System.Windows.Forms.NumericUpDown();
            this.lblPeriod = new System.Windows.Forms.Label();
            this.numPeriod = new System.Windows.Forms.NumericUpDown();
            this.btnWrite = new System.Windows.Forms.Button();
            this.lblCal = new System.Windows.Forms.Label();
            this.btnAmbient = new System.Windows.Forms.Button();
            this.btnZero = new System.Windows.Forms.Button();
            this.lblNoLog = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numABC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPeriod)).BeginInit();
            this.SuspendLayout();
            this.tabConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabConfig.Name = "tabConfig";
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "Settings";
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "Calibration";
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "Logging";
            this.grpSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpSettings.Name = "grpSettings";
            this.grpSettings.Text = "Settings";
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(12, 28);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Text = "Modbus address";
            this.numAddress.Location = new System.Drawing.Point(180, 26);
            this.numAddress.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numAddress.Name = "numAddress";
            this.lblABC.AutoSize = true;
            this.lblABC.Location = new System.Drawing.Point(12, 58);
            this.lblABC.Name = "lblABC";
            this.lblABC.Text = "ABC period (hours)";
            this.numABC.Location = new System.Drawing.Point(180, 56);
            this.numABC.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numABC.Name = "numABC";
            this.lblPeriod.AutoSize = true;
            this.lblPeriod.Location = new System.Drawing.Point(12, 88);
            this.lblPeriod.Name = "lblPeriod";
            this.lblPeriod.Text = "Measurement period (s)";
            this.numPeriod.Location = new System.Drawing.Point(180, 86);
            this.numPeriod.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numPeriod.Name = "numPeriod";
            this.btnWrite.Location = new System.Drawing.Point(180, 120);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(120, 23);
            this.btnWrite.Text = "Write";
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            this.lblCal.AutoSize = true;
            this.lblCal.Location = new System.Drawing.Point(12, 12);
            this.lblCal.Name = "lblCal";
            this.lblCal.Text = "Ambient: in fresh air (400 ppm). Zero: in CO2-free gas.";
            this.btnAmbient.Location = new System.Drawing.Point(12, 40);
            this.btnAmbient.Name = "btnAmbient";
            this.btnAmbient.Size = new System.Drawing.Size(160, 23);
            this.btnAmbient.Text = "Ambient calibration";
            this.btnAmbient.Click += new System.EventHandler(this.btnAmbient_Click);
            this.btnZero.Location = new System.Drawing.Point(12, 70);
            this.btnZero.Name = "btnZero";
            this.btnZero.Size = new System.Drawing.Size(160, 23);
            this.btnZero.Text = "Zero calibration";
            this.btnZero.Click += new System.EventHandler(this.btnZero_Click);
            this.lblNoLog.AutoSize = true;
            this.lblNoLog.Location = new System.Drawing.Point(12, 12);
            this.lblNoLog.Name = "lblNoLog";
            this.lblNoLog.Text = "This sensor keeps no log.";
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(480, 20);
            this.grpSettings.Controls.Add(this.lblAddress);
            this.grpSettings.Controls.Add(this.numAddress);
            this.grpSettings.Controls.Add(this.lblABC);
            this.grpSettings.Controls.Add(this.numABC);
            this.grpSettings.Controls.Add(this.lblPeriod);
            this.grpSettings.Controls.Add(this.numPeriod);
            this.grpSettings.Controls.Add(this.btnWrite);
            this.tabConfig.Controls.Add(this.tabPage1);
            this.tabConfig.Controls.Add(this.tabPage2);
            this.tabConfig.Controls.Add(this.tabPage3);
            this.tabPage1.Controls.Add(this.grpSettings);
            this.tabPage2.Controls.Add(this.lblCal);
            this.tabPage2.Controls.Add(this.btnAmbient);
            this.tabPage2.Controls.Add(this.btnZero);
            this.tabPage3.Controls.Add(this.lblNoLog);
            this.ClientSize = new System.Drawing.Size(480, 360);
            this.Controls.Add(this.tabConfig);
            this.Controls.Add(this.lblStatus);
            this.Name = "cm_frmConfigS11";
            this.Text = "Configure";
            this.Load += new System.EventHandler(this.cm_frmConfigS11_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numABC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPeriod)).EndInit();
            this.ResumeLayout(false);
        }

        internal System.Windows.Forms.TabControl tabConfig;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        internal System.Windows.Forms.GroupBox grpSettings;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.NumericUpDown numAddress;
        private System.Windows.Forms.Label lblABC;
        private System.Windows.Forms.NumericUpDown numABC;
        private System.Windows.Forms.Label lblPeriod;
        private System.Windows.Forms.NumericUpDown numPeriod;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.Label lblCal;
        private System.Windows.Forms.Button btnAmbient;
        private System.Windows.Forms.Button btnZero;
        private System.Windows.Forms.Label lblNoLog;
        private System.Windows.Forms.Label lblStatus;
    }
}
