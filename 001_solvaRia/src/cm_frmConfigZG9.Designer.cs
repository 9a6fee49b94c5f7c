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
            this.SuspendLayout();
            this.tabConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabConfig.Name = "tabConfig";
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "Page 1";
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "Page 2";
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "Page 3";
            this.grpSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpSettings.Name = "grpSettings";
            this.grpSettings.Text = "Settings";
            this.tabConfig.Controls.Add(this.tabPage1);
            this.tabConfig.Controls.Add(this.tabPage2);
            this.tabConfig.Controls.Add(this.tabPage3);
            this.tabPage1.Controls.Add(this.grpSettings);
            this.ClientSize = new System.Drawing.Size(480, 360);
            this.Controls.Add(this.tabConfig);
            this.Name = "cm_frmConfigZG9";
            this.Text = "Configure";
            this.ResumeLayout(false);
        }

        internal System.Windows.Forms.TabControl tabConfig;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        internal System.Windows.Forms.GroupBox grpSettings;
    }
}
