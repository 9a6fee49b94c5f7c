namespace GasLab
{
    partial class frmMain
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.cmbPorts = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnPrint = new System.Windows.Forms.Button();
            this.zedGraph = new ZedGraph.ZedGraphControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnEnableCst = new System.Windows.Forms.Button();
            this.rtbTerm = new System.Windows.Forms.RichTextBox();
            this.grpCst = new System.Windows.Forms.GroupBox();
            this.lblCustomInfo = new System.Windows.Forms.Label();
            this.txtCustom = new System.Windows.Forms.TextBox();
            this.chkChksum = new System.Windows.Forms.CheckBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnStartFTP = new System.Windows.Forms.Button();
            this.label20 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.txtFTPInt = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.cmbFTPInt = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtPword = new System.Windows.Forms.TextBox();
            this.txtUname = new System.Windows.Forms.TextBox();
            this.txtHost = new System.Windows.Forms.TextBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.btnLogView = new System.Windows.Forms.Button();
            this.lblLogView = new System.Windows.Forms.Label();
            this.lblPort = new System.Windows.Forms.Label();
            this.btn00 = new System.Windows.Forms.Button();
            this.btn02 = new System.Windows.Forms.Button();
            this.btn03 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.kitDropdown = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.I2CSelect = new System.Windows.Forms.CheckBox();
            this.lblProd = new System.Windows.Forms.Label();
            this.cmbProduct = new System.Windows.Forms.ComboBox();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.btnConnect = new System.Windows.Forms.Button();
            this.cmbSeries = new System.Windows.Forms.ComboBox();
            this.btnDisconnect = new System.Windows.Forms.Button();
            this.lblSeries = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.lstConnected = new System.Windows.Forms.ListBox();
            this.cmbMod = new System.Windows.Forms.ComboBox();
            this.grpCommands = new System.Windows.Forms.GroupBox();
            this.btn05 = new System.Windows.Forms.Button();
            this.btn07 = new System.Windows.Forms.Button();
            this.btn06 = new System.Windows.Forms.Button();
            this.btn04 = new System.Windows.Forms.Button();
            this.btn01 = new System.Windows.Forms.Button();
            this.grpAuto = new System.Windows.Forms.GroupBox();
            this.btnStartAuto = new System.Windows.Forms.Button();
            this.cmbDurUnits = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.btnClear = new System.Windows.Forms.Button();
            this.txtDur = new System.Windows.Forms.TextBox();
            this.cmbIntervalUnits = new System.Windows.Forms.ComboBox();
            this.Every = new System.Windows.Forms.Label();
            this.txtInterval = new System.Windows.Forms.TextBox();
            this.savCsv = new System.Windows.Forms.SaveFileDialog();
            this.timCheckPort = new System.Windows.Forms.Timer(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radFarenheit = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radPercent = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.btnConfig = new System.Windows.Forms.Button();
            this.chkAll = new System.Windows.Forms.CheckBox();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.lstLogs = new System.Windows.Forms.ListBox();
            this.lblLog = new System.Windows.Forms.Label();
            this.timFTP = new System.Windows.Forms.Timer(this.components);
            this.treeView = new System.Windows.Forms.TreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.status_bar = new System.Windows.Forms.StatusStrip();
            this.lbl_status = new System.Windows.Forms.ToolStripStatusLabel();
            this.lbl_info = new System.Windows.Forms.ToolStripStatusLabel();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.grpCst.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.grpCommands.SuspendLayout();
            this.grpAuto.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.status_bar.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbPorts
            // 
            this.cmbPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPorts.FormattingEnabled = true;
            this.cmbPorts.Location = new System.Drawing.Point(59, 16);
            this.cmbPorts.Name = "cmbPorts";
            this.cmbPorts.Size = new System.Drawing.Size(63, 21);
            this.cmbPorts.TabIndex = 0;
            this.cmbPorts.SelectedIndexChanged += new System.EventHandler(this.cmbPorts_SelectedIndexChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Location = new System.Drawing.Point(155, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(953, 404);
            this.tabControl1.TabIndex = 2;
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.btnPrint);
            this.tabPage1.Controls.Add(this.zedGraph);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(945, 378);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Graph";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Location = new System.Drawing.Point(853, 6);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(75, 23);
            this.btnPrint.TabIndex = 1;
            this.btnPrint.Text = "Print Graph";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // zedGraph
            // 
            this.zedGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.zedGraph.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.zedGraph.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.zedGraph.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.zedGraph.ForeColor = System.Drawing.SystemColors.Control;
            this.zedGraph.IsShowPointValues = true;
            this.zedGraph.Location = new System.Drawing.Point(0, 0);
            this.zedGraph.Name = "zedGraph";
            this.zedGraph.ScrollGrace = 0D;
            this.zedGraph.ScrollMaxX = 0D;
            this.zedGraph.ScrollMaxY = 0D;
            this.zedGraph.ScrollMaxY2 = 0D;
            this.zedGraph.ScrollMinX = 0D;
            this.zedGraph.ScrollMinY = 0D;
            this.zedGraph.ScrollMinY2 = 0D;
            this.zedGraph.Size = new System.Drawing.Size(945, 378);
            this.zedGraph.TabIndex = 0;
            this.zedGraph.Load += new System.EventHandler(this.zedGraph_Load);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.Transparent;
            this.tabPage2.Controls.Add(this.btnEnableCst);
            this.tabPage2.Controls.Add(this.rtbTerm);
            this.tabPage2.Controls.Add(this.grpCst);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(945, 378);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Data Stream";
            // 
            // btnEnableCst
            // 
            this.btnEnableCst.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnEnableCst.Enabled = false;
            this.btnEnableCst.Location = new System.Drawing.Point(651, 327);
            this.btnEnableCst.Name = "btnEnableCst";
            this.btnEnableCst.Size = new System.Drawing.Size(88, 48);
            this.btnEnableCst.TabIndex = 26;
            this.btnEnableCst.Text = "Enable Custom Packets";
            this.btnEnableCst.UseVisualStyleBackColor = true;
            this.btnEnableCst.Click += new System.EventHandler(this.btnEnableCst_Click);
            // 
            // rtbTerm
            // 
            this.rtbTerm.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbTerm.BackColor = System.Drawing.SystemColors.Window;
            this.rtbTerm.ForeColor = System.Drawing.Color.DarkRed;
            this.rtbTerm.Location = new System.Drawing.Point(0, 0);
            this.rtbTerm.Name = "rtbTerm";
            this.rtbTerm.ReadOnly = true;
            this.rtbTerm.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtbTerm.Size = new System.Drawing.Size(902, 322);
            this.rtbTerm.TabIndex = 25;
            this.rtbTerm.Text = "";
            this.rtbTerm.MouseUp += new System.Windows.Forms.MouseEventHandler(this.rtbTerm_MouseUp);
            // 
            // grpCst
            // 
            this.grpCst.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.grpCst.Controls.Add(this.lblCustomInfo);
            this.grpCst.Controls.Add(this.txtCustom);
            this.grpCst.Controls.Add(this.chkChksum);
            this.grpCst.Controls.Add(this.btnSend);
            this.grpCst.Enabled = false;
            this.grpCst.Location = new System.Drawing.Point(89, 322);
            this.grpCst.Name = "grpCst";
            this.grpCst.Size = new System.Drawing.Size(556, 53);
            this.grpCst.TabIndex = 24;
            this.grpCst.TabStop = false;
            // 
            // lblCustomInfo
            // 
            this.lblCustomInfo.AutoSize = true;
            this.lblCustomInfo.Location = new System.Drawing.Point(14, 12);
            this.lblCustomInfo.Name = "lblCustomInfo";
            this.lblCustomInfo.Size = new System.Drawing.Size(0, 13);
            this.lblCustomInfo.TabIndex = 26;
            // 
            // txtCustom
            // 
            this.txtCustom.Location = new System.Drawing.Point(17, 29);
            this.txtCustom.Name = "txtCustom";
            this.txtCustom.Size = new System.Drawing.Size(375, 20);
            this.txtCustom.TabIndex = 25;
            // 
            // chkChksum
            // 
            this.chkChksum.AutoSize = true;
            this.chkChksum.Checked = true;
            this.chkChksum.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkChksum.Location = new System.Drawing.Point(398, 10);
            this.chkChksum.Name = "chkChksum";
            this.chkChksum.Size = new System.Drawing.Size(101, 17);
            this.chkChksum.TabIndex = 24;
            this.chkChksum.Text = "Auto-Checksum";
            this.chkChksum.UseVisualStyleBackColor = true;
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(398, 27);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 18;
            this.btnSend.Text = "Send Packet";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage3.Controls.Add(this.groupBox4);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(945, 378);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Tools";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.groupBox4.Controls.Add(this.btnStartFTP);
            this.groupBox4.Controls.Add(this.label20);
            this.groupBox4.Controls.Add(this.label18);
            this.groupBox4.Controls.Add(this.txtFTPInt);
            this.groupBox4.Controls.Add(this.label19);
            this.groupBox4.Controls.Add(this.cmbFTPInt);
            this.groupBox4.Controls.Add(this.label17);
            this.groupBox4.Controls.Add(this.txtPword);
            this.groupBox4.Controls.Add(this.txtUname);
            this.groupBox4.Controls.Add(this.txtHost);
            this.groupBox4.Location = new System.Drawing.Point(11, 33);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(548, 120);
            this.groupBox4.TabIndex = 15;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Auto-FTP";
            this.groupBox4.UseCompatibleTextRendering = true;
            // 
            // btnStartFTP
            // 
            this.btnStartFTP.Location = new System.Drawing.Point(252, 81);
            this.btnStartFTP.Name = "btnStartFTP";
            this.btnStartFTP.Size = new System.Drawing.Size(75, 23);
            this.btnStartFTP.TabIndex = 19;
            this.btnStartFTP.Text = "Start";
            this.btnStartFTP.UseVisualStyleBackColor = true;
            this.btnStartFTP.Click += new System.EventHandler(this.btnStartFTP_Click);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(9, 80);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(56, 13);
            this.label20.TabIndex = 18;
            this.label20.Text = "Password:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(229, 58);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(45, 13);
            this.label18.TabIndex = 1;
            this.label18.Text = "Interval:";
            // 
            // txtFTPInt
            // 
            this.txtFTPInt.Location = new System.Drawing.Point(280, 55);
            this.txtFTPInt.Name = "txtFTPInt";
            this.txtFTPInt.Size = new System.Drawing.Size(81, 20);
            this.txtFTPInt.TabIndex = 0;
            this.txtFTPInt.Text = "30";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(9, 54);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(58, 13);
            this.label19.TabIndex = 17;
            this.label19.Text = "Username:";
            // 
            // cmbFTPInt
            // 
            this.cmbFTPInt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFTPInt.FormattingEnabled = true;
            this.cmbFTPInt.Items.AddRange(new object[] {
            "Minutes",
            "Hours"});
            this.cmbFTPInt.Location = new System.Drawing.Point(373, 56);
            this.cmbFTPInt.Name = "cmbFTPInt";
            this.cmbFTPInt.Size = new System.Drawing.Size(89, 21);
            this.cmbFTPInt.TabIndex = 2;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(15, 28);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(52, 13);
            this.label17.TabIndex = 16;
            this.label17.Text = "FTP Path";
            // 
            // txtPword
            // 
            this.txtPword.Location = new System.Drawing.Point(73, 77);
            this.txtPword.Name = "txtPword";
            this.txtPword.PasswordChar = '*';
            this.txtPword.Size = new System.Drawing.Size(112, 20);
            this.txtPword.TabIndex = 5;
            // 
            // txtUname
            // 
            this.txtUname.Location = new System.Drawing.Point(73, 51);
            this.txtUname.Name = "txtUname";
            this.txtUname.Size = new System.Drawing.Size(112, 20);
            this.txtUname.TabIndex = 4;
            // 
            // txtHost
            // 
            this.txtHost.Location = new System.Drawing.Point(73, 25);
            this.txtHost.Name = "txtHost";
            this.txtHost.Size = new System.Drawing.Size(463, 20);
            this.txtHost.TabIndex = 3;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.textBox2);
            this.tabPage4.Controls.Add(this.textBox1);
            this.tabPage4.Controls.Add(this.logoPictureBox);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(945, 378);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "About";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // textBox2
            // 
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Location = new System.Drawing.Point(300, 149);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(320, 13);
            this.textBox2.TabIndex = 15;
            this.textBox2.Text = "Version 2.1";
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(300, 103);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(398, 54);
            this.textBox1.TabIndex = 14;
            this.textBox1.Text = "Gaslab Copyright 2021  Evlerix Inc. All Rights Reserved.";
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Image = global::GasLab.Properties.Resources.co2splash2;
            this.logoPictureBox.Location = new System.Drawing.Point(35, 33);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(222, 222);
            this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.logoPictureBox.TabIndex = 13;
            this.logoPictureBox.TabStop = false;
            // 
            // btnLogView
            // 
            this.btnLogView.Location = new System.Drawing.Point(8, 78);
            this.btnLogView.Name = "btnLogView";
            this.btnLogView.Size = new System.Drawing.Size(200, 40);
            this.btnLogView.TabIndex = 1;
            this.btnLogView.Text = "Back to Live View";
            this.btnLogView.UseVisualStyleBackColor = true;
            this.btnLogView.Visible = false;
            this.btnLogView.Click += new System.EventHandler(this.btnLogView_Click);
            // 
            // lblLogView
            // 
            this.lblLogView.AutoSize = true;
            this.lblLogView.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogView.Location = new System.Drawing.Point(9, 44);
            this.lblLogView.Name = "lblLogView";
            this.lblLogView.Size = new System.Drawing.Size(113, 29);
            this.lblLogView.TabIndex = 13;
            this.lblLogView.Text = "Log View";
            this.lblLogView.Visible = false;
            this.lblLogView.Click += new System.EventHandler(this.lblLogView_Click);
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(21, 19);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(29, 13);
            this.lblPort.TabIndex = 3;
            this.lblPort.Text = "Port:";
            // 
            // btn00
            // 
            this.btn00.Location = new System.Drawing.Point(6, 15);
            this.btn00.Name = "btn00";
            this.btn00.Size = new System.Drawing.Size(50, 42);
            this.btn00.TabIndex = 5;
            this.btn00.UseVisualStyleBackColor = true;
            this.btn00.Click += new System.EventHandler(this.Read_Click);
            // 
            // btn02
            // 
            this.btn02.Enabled = false;
            this.btn02.Location = new System.Drawing.Point(118, 15);
            this.btn02.Name = "btn02";
            this.btn02.Size = new System.Drawing.Size(50, 41);
            this.btn02.TabIndex = 7;
            this.btn02.UseVisualStyleBackColor = true;
            this.btn02.Click += new System.EventHandler(this.Read_Click);
            // 
            // btn03
            // 
            this.btn03.Enabled = false;
            this.btn03.Location = new System.Drawing.Point(174, 15);
            this.btn03.Name = "btn03";
            this.btn03.Size = new System.Drawing.Size(50, 41);
            this.btn03.TabIndex = 9;
            this.btn03.UseVisualStyleBackColor = true;
            this.btn03.Click += new System.EventHandler(this.Read_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.groupBox1.Controls.Add(this.kitDropdown);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.I2CSelect);
            this.groupBox1.Controls.Add(this.lblProd);
            this.groupBox1.Controls.Add(this.lblLogView);
            this.groupBox1.Controls.Add(this.btnLogView);
            this.groupBox1.Controls.Add(this.cmbProduct);
            this.groupBox1.Controls.Add(this.txtAddress);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.btnConnect);
            this.groupBox1.Controls.Add(this.cmbSeries);
            this.groupBox1.Controls.Add(this.btnDisconnect);
            this.groupBox1.Controls.Add(this.lblSeries);
            this.groupBox1.Controls.Add(this.txtName);
            this.groupBox1.Controls.Add(this.lblName);
            this.groupBox1.Controls.Add(this.lstConnected);
            this.groupBox1.Controls.Add(this.cmbMod);
            this.groupBox1.Controls.Add(this.cmbPorts);
            this.groupBox1.Controls.Add(this.lblPort);
            this.groupBox1.Location = new System.Drawing.Point(15, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(246, 195);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Sensor Select";
            // 
            // kitDropdown
            // 
            this.kitDropdown.AllowDrop = true;
            this.kitDropdown.FormattingEnabled = true;
            this.kitDropdown.Items.AddRange(new object[] {
            "FTDI(default)",
            "GasBox"});
            this.kitDropdown.Location = new System.Drawing.Point(152, 16);
            this.kitDropdown.Name = "kitDropdown";
            this.kitDropdown.Size = new System.Drawing.Size(89, 21);
            this.kitDropdown.TabIndex = 32;
            this.kitDropdown.SelectedIndexChanged += new System.EventHandler(this.kitDropdown_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(129, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(22, 13);
            this.label1.TabIndex = 31;
            this.label1.Text = "Kit:";
            // 
            // I2CSelect
            // 
            this.I2CSelect.AutoSize = true;
            this.I2CSelect.Enabled = false;
            this.I2CSelect.Location = new System.Drawing.Point(199, 44);
            this.I2CSelect.Name = "I2CSelect";
            this.I2CSelect.Size = new System.Drawing.Size(42, 17);
            this.I2CSelect.TabIndex = 30;
            this.I2CSelect.Text = "I2C";
            this.I2CSelect.UseVisualStyleBackColor = true;
            this.I2CSelect.CheckedChanged += new System.EventHandler(this.I2CSelect_CheckedChanged);
            // 
            // lblProd
            // 
            this.lblProd.AutoSize = true;
            this.lblProd.Location = new System.Drawing.Point(5, 44);
            this.lblProd.Name = "lblProd";
            this.lblProd.Size = new System.Drawing.Size(50, 13);
            this.lblProd.TabIndex = 29;
            this.lblProd.Text = "Product :";
            // 
            // cmbProduct
            // 
            this.cmbProduct.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbProduct.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbProduct.FormattingEnabled = true;
            this.cmbProduct.Location = new System.Drawing.Point(59, 41);
            this.cmbProduct.Name = "cmbProduct";
            this.cmbProduct.Size = new System.Drawing.Size(121, 21);
            this.cmbProduct.TabIndex = 28;
            this.cmbProduct.SelectedIndexChanged += new System.EventHandler(this.cmbProduct_SelectedIndexChanged);
            this.cmbProduct.TextChanged += new System.EventHandler(this.cmbProduct_TextChanged);
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(176, 98);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(35, 20);
            this.txtAddress.TabIndex = 28;
            this.txtAddress.Text = "254";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(128, 102);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(48, 13);
            this.label16.TabIndex = 28;
            this.label16.Text = "Address:";
            // 
            // btnConnect
            // 
            this.btnConnect.BackColor = System.Drawing.Color.LightGreen;
            this.btnConnect.Enabled = false;
            this.btnConnect.Location = new System.Drawing.Point(13, 167);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(70, 23);
            this.btnConnect.TabIndex = 22;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = false;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // cmbSeries
            // 
            this.cmbSeries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSeries.DropDownWidth = 120;
            this.cmbSeries.Location = new System.Drawing.Point(59, 68);
            this.cmbSeries.Name = "cmbSeries";
            this.cmbSeries.Size = new System.Drawing.Size(80, 21);
            this.cmbSeries.TabIndex = 19;
            this.cmbSeries.SelectedIndexChanged += new System.EventHandler(this.cmbSeries_SelectedIndexChanged);
            // 
            // btnDisconnect
            // 
            this.btnDisconnect.BackColor = System.Drawing.Color.IndianRed;
            this.btnDisconnect.Enabled = false;
            this.btnDisconnect.Location = new System.Drawing.Point(89, 167);
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new System.Drawing.Size(83, 23);
            this.btnDisconnect.TabIndex = 17;
            this.btnDisconnect.Text = "Disconnect";
            this.btnDisconnect.UseVisualStyleBackColor = false;
            this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
            // 
            // lblSeries
            // 
            this.lblSeries.AutoSize = true;
            this.lblSeries.Location = new System.Drawing.Point(6, 66);
            this.lblSeries.Name = "lblSeries";
            this.lblSeries.Size = new System.Drawing.Size(44, 26);
            this.lblSeries.TabIndex = 18;
            this.lblSeries.Text = "Series /\r\nModel";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(54, 98);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(68, 20);
            this.txtName.TabIndex = 16;
            this.txtName.Text = "sensor";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(8, 102);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(38, 13);
            this.lblName.TabIndex = 15;
            this.lblName.Text = "Name:";
            // 
            // lstConnected
            // 
            this.lstConnected.FormattingEnabled = true;
            this.lstConnected.Location = new System.Drawing.Point(6, 123);
            this.lstConnected.Name = "lstConnected";
            this.lstConnected.Size = new System.Drawing.Size(211, 43);
            this.lstConnected.TabIndex = 2;
            this.lstConnected.SelectedIndexChanged += new System.EventHandler(this.lstConnected_SelectedIndexChanged);
            // 
            // cmbMod
            // 
            this.cmbMod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMod.DropDownWidth = 120;
            this.cmbMod.FormattingEnabled = true;
            this.cmbMod.Location = new System.Drawing.Point(146, 69);
            this.cmbMod.Name = "cmbMod";
            this.cmbMod.Size = new System.Drawing.Size(95, 21);
            this.cmbMod.TabIndex = 14;
            this.cmbMod.SelectedIndexChanged += new System.EventHandler(this.cmbPorts_SelectedIndexChanged);
            this.cmbMod.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmbMod_MouseClick);
            // 
            // grpCommands
            // 
            this.grpCommands.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.grpCommands.Controls.Add(this.btn05);
            this.grpCommands.Controls.Add(this.btn07);
            this.grpCommands.Controls.Add(this.btn06);
            this.grpCommands.Controls.Add(this.btn04);
            this.grpCommands.Controls.Add(this.btn01);
            this.grpCommands.Controls.Add(this.btn03);
            this.grpCommands.Controls.Add(this.btn00);
            this.grpCommands.Controls.Add(this.btn02);
            this.grpCommands.Enabled = false;
            this.grpCommands.Location = new System.Drawing.Point(267, 9);
            this.grpCommands.Name = "grpCommands";
            this.grpCommands.Size = new System.Drawing.Size(235, 105);
            this.grpCommands.TabIndex = 13;
            this.grpCommands.TabStop = false;
            this.grpCommands.Text = "Sensor Commands";
            // 
            // btn05
            // 
            this.btn05.Enabled = false;
            this.btn05.Location = new System.Drawing.Point(62, 58);
            this.btn05.Name = "btn05";
            this.btn05.Size = new System.Drawing.Size(50, 41);
            this.btn05.TabIndex = 15;
            this.btn05.UseVisualStyleBackColor = true;
            this.btn05.Click += new System.EventHandler(this.Read_Click);
            // 
            // btn07
            // 
            this.btn07.Enabled = false;
            this.btn07.Location = new System.Drawing.Point(174, 58);
            this.btn07.Name = "btn07";
            this.btn07.Size = new System.Drawing.Size(50, 41);
            this.btn07.TabIndex = 14;
            this.btn07.UseVisualStyleBackColor = true;
            this.btn07.Click += new System.EventHandler(this.Read_Click);
            // 
            // btn06
            // 
            this.btn06.Enabled = false;
            this.btn06.Location = new System.Drawing.Point(119, 57);
            this.btn06.Name = "btn06";
            this.btn06.Size = new System.Drawing.Size(50, 41);
            this.btn06.TabIndex = 13;
            this.btn06.UseVisualStyleBackColor = true;
            this.btn06.Click += new System.EventHandler(this.Read_Click);
            // 
            // btn04
            // 
            this.btn04.Enabled = false;
            this.btn04.Location = new System.Drawing.Point(6, 58);
            this.btn04.Name = "btn04";
            this.btn04.Size = new System.Drawing.Size(50, 41);
            this.btn04.TabIndex = 12;
            this.btn04.UseVisualStyleBackColor = true;
            this.btn04.Click += new System.EventHandler(this.Read_Click);
            // 
            // btn01
            // 
            this.btn01.Enabled = false;
            this.btn01.Location = new System.Drawing.Point(62, 14);
            this.btn01.Name = "btn01";
            this.btn01.Size = new System.Drawing.Size(50, 42);
            this.btn01.TabIndex = 11;
            this.btn01.UseVisualStyleBackColor = true;
            this.btn01.Click += new System.EventHandler(this.Read_Click);
            // 
            // grpAuto
            // 
            this.grpAuto.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.grpAuto.Controls.Add(this.btnStartAuto);
            this.grpAuto.Controls.Add(this.cmbDurUnits);
            this.grpAuto.Controls.Add(this.label13);
            this.grpAuto.Controls.Add(this.btnClear);
            this.grpAuto.Controls.Add(this.txtDur);
            this.grpAuto.Controls.Add(this.cmbIntervalUnits);
            this.grpAuto.Controls.Add(this.Every);
            this.grpAuto.Controls.Add(this.txtInterval);
            this.grpAuto.Enabled = false;
            this.grpAuto.Location = new System.Drawing.Point(514, 9);
            this.grpAuto.Name = "grpAuto";
            this.grpAuto.Size = new System.Drawing.Size(188, 157);
            this.grpAuto.TabIndex = 14;
            this.grpAuto.TabStop = false;
            this.grpAuto.Text = "Auto-Logging";
            // 
            // btnStartAuto
            // 
            this.btnStartAuto.Location = new System.Drawing.Point(30, 86);
            this.btnStartAuto.Name = "btnStartAuto";
            this.btnStartAuto.Size = new System.Drawing.Size(130, 29);
            this.btnStartAuto.TabIndex = 9;
            this.btnStartAuto.Text = "Start Logging";
            this.btnStartAuto.UseVisualStyleBackColor = true;
            this.btnStartAuto.Click += new System.EventHandler(this.btnStartAuto_Click);
            // 
            // cmbDurUnits
            // 
            this.cmbDurUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDurUnits.FormattingEnabled = true;
            this.cmbDurUnits.Items.AddRange(new object[] {
            "Seconds",
            "Minutes",
            "Hours"});
            this.cmbDurUnits.Location = new System.Drawing.Point(105, 55);
            this.cmbDurUnits.Name = "cmbDurUnits";
            this.cmbDurUnits.Size = new System.Drawing.Size(68, 21);
            this.cmbDurUnits.TabIndex = 8;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(16, 57);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(22, 13);
            this.label13.TabIndex = 7;
            this.label13.Text = "For";
            // 
            // btnClear
            // 
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClear.BackColor = System.Drawing.Color.IndianRed;
            this.btnClear.Location = new System.Drawing.Point(-4, 126);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(166, 23);
            this.btnClear.TabIndex = 21;
            this.btnClear.Text = "Clear Data";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // txtDur
            // 
            this.txtDur.Location = new System.Drawing.Point(44, 55);
            this.txtDur.Name = "txtDur";
            this.txtDur.Size = new System.Drawing.Size(55, 20);
            this.txtDur.TabIndex = 6;
            this.txtDur.Text = "1";
            // 
            // cmbIntervalUnits
            // 
            this.cmbIntervalUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIntervalUnits.FormattingEnabled = true;
            this.cmbIntervalUnits.Items.AddRange(new object[] {
            "Seconds",
            "Minutes",
            "Hours"});
            this.cmbIntervalUnits.Location = new System.Drawing.Point(105, 26);
            this.cmbIntervalUnits.Name = "cmbIntervalUnits";
            this.cmbIntervalUnits.Size = new System.Drawing.Size(68, 21);
            this.cmbIntervalUnits.TabIndex = 2;
            // 
            // Every
            // 
            this.Every.AutoSize = true;
            this.Every.Location = new System.Drawing.Point(4, 30);
            this.Every.Name = "Every";
            this.Every.Size = new System.Drawing.Size(34, 13);
            this.Every.TabIndex = 1;
            this.Every.Text = "Every";
            // 
            // txtInterval
            // 
            this.txtInterval.Location = new System.Drawing.Point(44, 28);
            this.txtInterval.Name = "txtInterval";
            this.txtInterval.Size = new System.Drawing.Size(55, 20);
            this.txtInterval.TabIndex = 0;
            this.txtInterval.Text = "30";
            // 
            // savCsv
            // 
            this.savCsv.DefaultExt = "csv";
            this.savCsv.Filter = ".Csv Files|*.csv";
            this.savCsv.RestoreDirectory = true;
            // 
            // timCheckPort
            // 
            this.timCheckPort.Enabled = true;
            this.timCheckPort.Interval = 2500;
            this.timCheckPort.Tick += new System.EventHandler(this.timCheckPort_Tick);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.groupBox2.Controls.Add(this.radFarenheit);
            this.groupBox2.Controls.Add(this.radioButton3);
            this.groupBox2.Location = new System.Drawing.Point(268, 120);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(108, 60);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Temperature";
            // 
            // radFarenheit
            // 
            this.radFarenheit.AutoSize = true;
            this.radFarenheit.Location = new System.Drawing.Point(6, 37);
            this.radFarenheit.Name = "radFarenheit";
            this.radFarenheit.Size = new System.Drawing.Size(69, 17);
            this.radFarenheit.TabIndex = 3;
            this.radFarenheit.Text = "Farenheit";
            this.radFarenheit.UseVisualStyleBackColor = true;
            this.radFarenheit.CheckedChanged += new System.EventHandler(this.radFarenheit_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Checked = true;
            this.radioButton3.Location = new System.Drawing.Point(6, 15);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(58, 17);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "Celsius";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.groupBox3.Controls.Add(this.radPercent);
            this.groupBox3.Controls.Add(this.radioButton1);
            this.groupBox3.Location = new System.Drawing.Point(382, 120);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(120, 60);
            this.groupBox3.TabIndex = 19;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Concentration";
            // 
            // radPercent
            // 
            this.radPercent.AutoSize = true;
            this.radPercent.Location = new System.Drawing.Point(6, 37);
            this.radPercent.Name = "radPercent";
            this.radPercent.Size = new System.Drawing.Size(62, 17);
            this.radPercent.TabIndex = 1;
            this.radPercent.Text = "Percent";
            this.radPercent.UseVisualStyleBackColor = true;
            this.radPercent.CheckedChanged += new System.EventHandler(this.radPercent_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(6, 19);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(48, 17);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "PPM";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // btnConfig
            // 
            this.btnConfig.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnConfig.Location = new System.Drawing.Point(285, 183);
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new System.Drawing.Size(134, 21);
            this.btnConfig.TabIndex = 20;
            this.btnConfig.Text = "Configure Sensor";
            this.btnConfig.UseVisualStyleBackColor = true;
            this.btnConfig.Visible = false;
            this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
            // 
            // chkAll
            // 
            this.chkAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.chkAll.AutoSize = true;
            this.chkAll.Location = new System.Drawing.Point(533, 190);
            this.chkAll.Name = "chkAll";
            this.chkAll.Size = new System.Drawing.Size(181, 17);
            this.chkAll.TabIndex = 21;
            this.chkAll.Text = "Only Show/Log Selected Sensor";
            this.chkAll.UseVisualStyleBackColor = true;
            this.chkAll.CheckedChanged += new System.EventHandler(this.chkAll_CheckedChanged);
            // 
            // linkLabel2
            // 
            this.linkLabel2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new System.Drawing.Point(714, 4);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(52, 13);
            this.linkLabel2.TabIndex = 26;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "Log Files:";
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // lstLogs
            // 
            this.lstLogs.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lstLogs.FormattingEnabled = true;
            this.lstLogs.Location = new System.Drawing.Point(717, 20);
            this.lstLogs.Name = "lstLogs";
            this.lstLogs.Size = new System.Drawing.Size(232, 160);
            this.lstLogs.TabIndex = 25;
            this.lstLogs.SelectedIndexChanged += new System.EventHandler(this.lstLogs_SelectedIndexChanged);
            this.lstLogs.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstLogs_MouseDoubleClick);
            // 
            // lblLog
            // 
            this.lblLog.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblLog.AutoSize = true;
            this.lblLog.Location = new System.Drawing.Point(530, 166);
            this.lblLog.Name = "lblLog";
            this.lblLog.Size = new System.Drawing.Size(10, 13);
            this.lblLog.TabIndex = 27;
            this.lblLog.Text = ".";
            // 
            // timFTP
            // 
            this.timFTP.Tick += new System.EventHandler(this.timFTP_Tick);
            // 
            // treeView
            // 
            this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(153, 613);
            this.treeView.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.lblLog);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.linkLabel2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.grpCommands);
            this.panel1.Controls.Add(this.grpAuto);
            this.panel1.Controls.Add(this.lstLogs);
            this.panel1.Controls.Add(this.chkAll);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.btnConfig);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Location = new System.Drawing.Point(155, 403);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(953, 210);
            this.panel1.TabIndex = 28;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(782, 183);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 28;
            this.button1.Text = "Test Form";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // status_bar
            // 
            this.status_bar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbl_status,
            this.lbl_info});
            this.status_bar.Location = new System.Drawing.Point(0, 616);
            this.status_bar.Name = "status_bar";
            this.status_bar.Size = new System.Drawing.Size(1110, 22);
            this.status_bar.TabIndex = 29;
            this.status_bar.Text = "statusStrip1";
            // 
            // lbl_status
            // 
            this.lbl_status.Name = "lbl_status";
            this.lbl_status.Size = new System.Drawing.Size(547, 17);
            this.lbl_status.Spring = true;
            this.lbl_status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_info
            // 
            this.lbl_info.Name = "lbl_info";
            this.lbl_info.Size = new System.Drawing.Size(547, 17);
            this.lbl_info.Spring = true;
            this.lbl_info.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1110, 638);
            this.Controls.Add(this.status_bar);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMain";
            this.Text = "GasLab v???";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.grpCst.ResumeLayout(false);
            this.grpCst.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpCommands.ResumeLayout(false);
            this.grpAuto.ResumeLayout(false);
            this.grpAuto.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.status_bar.ResumeLayout(false);
            this.status_bar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ComboBox cmbPorts;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Button btn00;
        private System.Windows.Forms.Button btn02;
        private System.Windows.Forms.Button btn03;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmbMod;
        private System.Windows.Forms.GroupBox grpCommands;
        private System.Windows.Forms.GroupBox grpCst;
        private System.Windows.Forms.CheckBox chkChksum;
        private System.Windows.Forms.GroupBox grpAuto;
        private System.Windows.Forms.Button btnStartAuto;
        private System.Windows.Forms.ComboBox cmbDurUnits;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtDur;
        private System.Windows.Forms.ComboBox cmbIntervalUnits;
        private System.Windows.Forms.Label Every;
        private System.Windows.Forms.TextBox txtInterval;
        private System.Windows.Forms.SaveFileDialog savCsv;
        private System.Windows.Forms.Timer timCheckPort;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radFarenheit;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radPercent;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Button btnConfig;
        private System.Windows.Forms.RichTextBox rtbTerm;
        private System.Windows.Forms.Button btnEnableCst;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Button btnDisconnect;
        private System.Windows.Forms.CheckBox chkAll;
        private System.Windows.Forms.Button btn01;
        private System.Windows.Forms.ComboBox cmbSeries;
        private System.Windows.Forms.Label lblSeries;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.ListBox lstLogs;
        private System.Windows.Forms.ListBox lstConnected;
        private System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label lblLog;
        private System.Windows.Forms.Button btn04;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox txtHost;
        private System.Windows.Forms.ComboBox cmbFTPInt;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtFTPInt;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtPword;
        private System.Windows.Forms.Button btnStartFTP;
        private System.Windows.Forms.Timer timFTP;
        private System.Windows.Forms.TextBox txtUname;
        private System.Windows.Forms.Label lblLogView;
        private System.Windows.Forms.Button btnLogView;
        private System.Windows.Forms.Button btn05;
        private System.Windows.Forms.Button btn07;
        private System.Windows.Forms.Button btn06;
        private System.Windows.Forms.TextBox txtCustom;
        private System.Windows.Forms.Label lblCustomInfo;
        private System.Windows.Forms.Label lblProd;
        private System.Windows.Forms.ComboBox cmbProduct;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.StatusStrip status_bar;
        private System.Windows.Forms.ToolStripStatusLabel lbl_status;
        private System.Windows.Forms.ToolStripStatusLabel lbl_info;
        private ZedGraph.ZedGraphControl zedGraph;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.PictureBox logoPictureBox;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.CheckBox I2CSelect;
        private System.Windows.Forms.ComboBox kitDropdown;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.HelpProvider helpProvider1;
    }
}
