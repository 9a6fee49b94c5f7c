namespace solvaRia
{
    partial class cm_frmConfigZG9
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
            this.lblI2C = new System.Windows.Forms.Label();
            this.numI2C = new System.Windows.Forms.NumericUpDown();
            this.lblABC = new System.Windows.Forms.Label();
            this.numABC = new System.Windows.Forms.NumericUpDown();
            this.lblBaro = new System.Windows.Forms.Label();
            this.numBaro = new System.Windows.Forms.NumericUpDown();
            this.chkPC = new System.Windows.Forms.CheckBox();
            this.btnWrite = new System.Windows.Forms.Button();
            this.lblCal = new System.Windows.Forms.Label();
            this.btnAmbient = new System.Windows.Forms.Button();
            this.btnZero = new System.Windows.Forms.Button();
            this.lblNoLog = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numI2C)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numABC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBaro)).BeginInit();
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
            this.lblI2C.AutoSize = true;
            this.lblI2C.Location = new System.Drawing.Point(12, 58);
            this.lblI2C.Name = "lblI2C";
            this.lblI2C.Text = "I2C address";
            this.numI2C.Location = new System.Drawing.Point(180, 56);
            this.numI2C.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numI2C.Name = "numI2C";
            this.lblABC.AutoSize = true;
            this.lblABC.Location = new System.Drawing.Point(12, 88);
            this.lblABC.Name = "lblABC";
            this.lblABC.Text = "ABC period (hours)";
            this.numABC.Location = new System.Drawing.Point(180, 86);
            this.numABC.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numABC.Name = "numABC";
            this.lblBaro.AutoSize = true;
            this.lblBaro.Location = new System.Drawing.Point(12, 118);
            this.lblBaro.Name = "lblBaro";
            this.lblBaro.Text = "Altitude (m)";
            this.numBaro.Location = new System.Drawing.Point(180, 116);
            this.numBaro.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numBaro.Name = "numBaro";
            this.chkPC.AutoSize = true;
            this.chkPC.Location = new System.Drawing.Point(12, 148);
            this.chkPC.Name = "chkPC";
            this.chkPC.Text = "Pressure compensation";
            this.btnWrite.Location = new System.Drawing.Point(180, 180);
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
            this.grpSettings.Controls.Add(this.lblI2C);
            this.grpSettings.Controls.Add(this.numI2C);
            this.grpSettings.Controls.Add(this.lblABC);
            this.grpSettings.Controls.Add(this.numABC);
            this.grpSettings.Controls.Add(this.lblBaro);
            this.grpSettings.Controls.Add(this.numBaro);
            this.grpSettings.Controls.Add(this.chkPC);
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
            this.Name = "cm_frmConfigZG9";
            this.Text = "Configure";
            this.Load += new System.EventHandler(this.cm_frmConfigZG9_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numI2C)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numABC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBaro)).EndInit();
            this.ResumeLayout(false);
        }

        internal System.Windows.Forms.TabControl tabConfig;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        internal System.Windows.Forms.GroupBox grpSettings;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.NumericUpDown numAddress;
        private System.Windows.Forms.Label lblI2C;
        private System.Windows.Forms.NumericUpDown numI2C;
        private System.Windows.Forms.Label lblABC;
        private System.Windows.Forms.NumericUpDown numABC;
        private System.Windows.Forms.Label lblBaro;
        private System.Windows.Forms.NumericUpDown numBaro;
        private System.Windows.Forms.CheckBox chkPC;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.Label lblCal;
        private System.Windows.Forms.Button btnAmbient;
        private System.Windows.Forms.Button btnZero;
        private System.Windows.Forms.Label lblNoLog;
        private System.Windows.Forms.Label lblStatus;
    }
}
