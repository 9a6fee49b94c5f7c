namespace solvaRia
{
    partial class cm_frmConfigSAN11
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
            this.tabDatalogs = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.SuspendLayout();
            this.tabDatalogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabDatalogs.Name = "tabDatalogs";
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "Page 1";
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "Page 2";
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "Page 3";
            this.tabDatalogs.Controls.Add(this.tabPage1);
            this.tabDatalogs.Controls.Add(this.tabPage2);
            this.tabDatalogs.Controls.Add(this.tabPage3);
            this.ClientSize = new System.Drawing.Size(480, 360);
            this.Controls.Add(this.tabDatalogs);
            this.Name = "cm_frmConfigSAN11";
            this.Text = "Configure";
            this.ResumeLayout(false);
        }

        internal System.Windows.Forms.TabControl tabDatalogs;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
    }
}
