namespace GasLab {
	partial class frm_main {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_main));
			this.mnu_strip = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.exportToSpreadsheetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveGraphToImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.consoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.shipLogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.graphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showAllSensorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.selectedSensorOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
			this.clearGraphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.manualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.changeLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.installDriversToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.checkForUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sb_mainForm = new System.Windows.Forms.StatusStrip();
			this.sb_lbl_left = new System.Windows.Forms.ToolStripStatusLabel();
			this.sb_lbl_middle = new System.Windows.Forms.ToolStripStatusLabel();
			this.sb_lbl_right = new System.Windows.Forms.ToolStripStatusLabel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.zedGraph = new ZedGraph.ZedGraphControl();
			this.tv_ports = new System.Windows.Forms.TreeView();
			this.cms_treeview = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.configureSensorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.manageSensorLogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.startCollectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
			this.clearDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
			this.viewWebsiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btn_configureSensor = new System.Windows.Forms.Button();
			this.btn_manageLogs = new System.Windows.Forms.Button();
			this.btn_realTime = new System.Windows.Forms.Button();
			this.btn_connect = new System.Windows.Forms.Button();
			this.tbl_sensorDetails = new System.Windows.Forms.TableLayoutPanel();
			this.pnl_tempLegend = new System.Windows.Forms.Panel();
			this.rb_farenheit = new System.Windows.Forms.RadioButton();
			this.rb_celsius = new System.Windows.Forms.RadioButton();
			this.lbl_tempLegend = new System.Windows.Forms.Label();
			this.pnl_gasConcentrationLegend = new System.Windows.Forms.Panel();
			this.rb_gasInPercentage = new System.Windows.Forms.RadioButton();
			this.rb_gasInPPM = new System.Windows.Forms.RadioButton();
			this.lbl_gasConcentration = new System.Windows.Forms.Label();
			this.pnl_sensorInfo = new System.Windows.Forms.Panel();
			this.lbl_humidityVal = new System.Windows.Forms.Label();
			this.lbl_temperatureVal = new System.Windows.Forms.Label();
			this.lbl_sensorFeatures = new System.Windows.Forms.Label();
			this.lnk_sensorWeb = new System.Windows.Forms.LinkLabel();
			this.lbl_sensorSerial = new System.Windows.Forms.Label();
			this.lbl_sensorName = new System.Windows.Forms.Label();
			this.pb_sensorImage = new System.Windows.Forms.PictureBox();
			this.lnklb_sensor = new System.Windows.Forms.LinkLabel();
			this.pnl_sensorGasInfo = new System.Windows.Forms.Panel();
			this.lbl_gas8 = new System.Windows.Forms.Label();
			this.lbl_gas7 = new System.Windows.Forms.Label();
			this.lbl_gas6 = new System.Windows.Forms.Label();
			this.lbl_gas5 = new System.Windows.Forms.Label();
			this.lbl_gas4 = new System.Windows.Forms.Label();
			this.lbl_gas3 = new System.Windows.Forms.Label();
			this.lbl_gas2 = new System.Windows.Forms.Label();
			this.lbl_gas1 = new System.Windows.Forms.Label();
			this.btn_readValues = new System.Windows.Forms.Button();
			this.tmr_realTime = new System.Windows.Forms.Timer(this.components);
			this.mnu_strip.SuspendLayout();
			this.sb_mainForm.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.cms_treeview.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tbl_sensorDetails.SuspendLayout();
			this.pnl_tempLegend.SuspendLayout();
			this.pnl_gasConcentrationLegend.SuspendLayout();
			this.pnl_sensorInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pb_sensorImage)).BeginInit();
			this.pnl_sensorGasInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// mnu_strip
			// 
			this.mnu_strip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.graphToolStripMenuItem,
            this.helpToolStripMenuItem});
			this.mnu_strip.Location = new System.Drawing.Point(0, 0);
			this.mnu_strip.Name = "mnu_strip";
			this.mnu_strip.Size = new System.Drawing.Size(1159, 24);
			this.mnu_strip.TabIndex = 3;
			this.mnu_strip.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openLogToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exportToSpreadsheetToolStripMenuItem,
            this.saveGraphToImageToolStripMenuItem,
            this.toolStripMenuItem2,
            this.printToolStripMenuItem,
            this.toolStripMenuItem3,
            this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// openLogToolStripMenuItem
			// 
			this.openLogToolStripMenuItem.Name = "openLogToolStripMenuItem";
			this.openLogToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
			this.openLogToolStripMenuItem.Text = "&Open Log";
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(185, 6);
			// 
			// exportToSpreadsheetToolStripMenuItem
			// 
			this.exportToSpreadsheetToolStripMenuItem.Name = "exportToSpreadsheetToolStripMenuItem";
			this.exportToSpreadsheetToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
			this.exportToSpreadsheetToolStripMenuItem.Text = "&Export to Spreadsheet";
			// 
			// saveGraphToImageToolStripMenuItem
			// 
			this.saveGraphToImageToolStripMenuItem.Name = "saveGraphToImageToolStripMenuItem";
			this.saveGraphToImageToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
			this.saveGraphToImageToolStripMenuItem.Text = "Save &Graph to Image";
			this.saveGraphToImageToolStripMenuItem.Click += new System.EventHandler(this.saveGraphToImageToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(185, 6);
			// 
			// printToolStripMenuItem
			// 
			this.printToolStripMenuItem.Name = "printToolStripMenuItem";
			this.printToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
			this.printToolStripMenuItem.Text = "&Print Graph";
			this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(185, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
			this.exitToolStripMenuItem.Text = "E&xit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// toolsToolStripMenuItem
			// 
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.consoleToolStripMenuItem,
            this.shipLogsToolStripMenuItem});
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
			this.toolsToolStripMenuItem.Text = "&Tools";
			// 
			// consoleToolStripMenuItem
			// 
			this.consoleToolStripMenuItem.Name = "consoleToolStripMenuItem";
			this.consoleToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.consoleToolStripMenuItem.Text = "&Console";
			this.consoleToolStripMenuItem.Click += new System.EventHandler(this.consoleToolStripMenuItem_Click);
			// 
			// shipLogsToolStripMenuItem
			// 
			this.shipLogsToolStripMenuItem.Name = "shipLogsToolStripMenuItem";
			this.shipLogsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.shipLogsToolStripMenuItem.Text = "&Ship Logs";
			// 
			// graphToolStripMenuItem
			// 
			this.graphToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showAllSensorsToolStripMenuItem,
            this.selectedSensorOnlyToolStripMenuItem,
            this.toolStripMenuItem9,
            this.clearGraphToolStripMenuItem});
			this.graphToolStripMenuItem.Name = "graphToolStripMenuItem";
			this.graphToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
			this.graphToolStripMenuItem.Text = "&Graph";
			// 
			// showAllSensorsToolStripMenuItem
			// 
			this.showAllSensorsToolStripMenuItem.Name = "showAllSensorsToolStripMenuItem";
			this.showAllSensorsToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.showAllSensorsToolStripMenuItem.Text = "&All Sensors";
			this.showAllSensorsToolStripMenuItem.Click += new System.EventHandler(this.showAllSensorsToolStripMenuItem_Click);
			// 
			// selectedSensorOnlyToolStripMenuItem
			// 
			this.selectedSensorOnlyToolStripMenuItem.Checked = true;
			this.selectedSensorOnlyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.selectedSensorOnlyToolStripMenuItem.Name = "selectedSensorOnlyToolStripMenuItem";
			this.selectedSensorOnlyToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.selectedSensorOnlyToolStripMenuItem.Text = "&Selected Sensor Only";
			this.selectedSensorOnlyToolStripMenuItem.Click += new System.EventHandler(this.selectedSensorOnlyToolStripMenuItem_Click);
			// 
			// toolStripMenuItem9
			// 
			this.toolStripMenuItem9.Name = "toolStripMenuItem9";
			this.toolStripMenuItem9.Size = new System.Drawing.Size(181, 6);
			// 
			// clearGraphToolStripMenuItem
			// 
			this.clearGraphToolStripMenuItem.Name = "clearGraphToolStripMenuItem";
			this.clearGraphToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.clearGraphToolStripMenuItem.Text = "&Clear Graph";
			this.clearGraphToolStripMenuItem.Click += new System.EventHandler(this.clearGraphToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.manualToolStripMenuItem,
            this.toolStripMenuItem5,
            this.changeLogToolStripMenuItem,
            this.toolStripMenuItem6,
            this.installDriversToolStripMenuItem,
            this.checkForUpdateToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.helpToolStripMenuItem.Text = "&Help";
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
			this.aboutToolStripMenuItem.Text = "&About";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// manualToolStripMenuItem
			// 
			this.manualToolStripMenuItem.Name = "manualToolStripMenuItem";
			this.manualToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
			this.manualToolStripMenuItem.Text = "&Manual";
			this.manualToolStripMenuItem.Click += new System.EventHandler(this.manualToolStripMenuItem_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(163, 6);
			// 
			// changeLogToolStripMenuItem
			// 
			this.changeLogToolStripMenuItem.Name = "changeLogToolStripMenuItem";
			this.changeLogToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
			this.changeLogToolStripMenuItem.Text = "Change Log";
			this.changeLogToolStripMenuItem.Click += new System.EventHandler(this.changeLogToolStripMenuItem_Click);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(163, 6);
			// 
			// installDriversToolStripMenuItem
			// 
			this.installDriversToolStripMenuItem.Name = "installDriversToolStripMenuItem";
			this.installDriversToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
			this.installDriversToolStripMenuItem.Text = "Install Drivers";
			this.installDriversToolStripMenuItem.Click += new System.EventHandler(this.installDriversToolStripMenuItem_Click);
			// 
			// checkForUpdateToolStripMenuItem
			// 
			this.checkForUpdateToolStripMenuItem.Name = "checkForUpdateToolStripMenuItem";
			this.checkForUpdateToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
			this.checkForUpdateToolStripMenuItem.Text = "Check for Update";
			// 
			// sb_mainForm
			// 
			this.sb_mainForm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sb_lbl_left,
            this.sb_lbl_middle,
            this.sb_lbl_right});
			this.sb_mainForm.Location = new System.Drawing.Point(0, 615);
			this.sb_mainForm.Name = "sb_mainForm";
			this.sb_mainForm.Size = new System.Drawing.Size(1159, 22);
			this.sb_mainForm.TabIndex = 4;
			this.sb_mainForm.Text = "statusStrip1";
			// 
			// sb_lbl_left
			// 
			this.sb_lbl_left.Name = "sb_lbl_left";
			this.sb_lbl_left.Size = new System.Drawing.Size(381, 17);
			this.sb_lbl_left.Spring = true;
			this.sb_lbl_left.Text = "Status";
			this.sb_lbl_left.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sb_lbl_middle
			// 
			this.sb_lbl_middle.Name = "sb_lbl_middle";
			this.sb_lbl_middle.Size = new System.Drawing.Size(381, 17);
			this.sb_lbl_middle.Spring = true;
			this.sb_lbl_middle.Text = "Info";
			this.sb_lbl_middle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sb_lbl_right
			// 
			this.sb_lbl_right.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.sb_lbl_right.Name = "sb_lbl_right";
			this.sb_lbl_right.Size = new System.Drawing.Size(381, 17);
			this.sb_lbl_right.Spring = true;
			this.sb_lbl_right.Text = "Right";
			this.sb_lbl_right.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.55047F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 81.44952F));
			this.tableLayoutPanel1.Controls.Add(this.zedGraph, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.tv_ports, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.tbl_sensorDetails, 1, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 24);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 71.06599F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28.93401F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(1159, 591);
			this.tableLayoutPanel1.TabIndex = 5;
			// 
			// zedGraph
			// 
			this.zedGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.zedGraph.Location = new System.Drawing.Point(217, 3);
			this.zedGraph.Name = "zedGraph";
			this.zedGraph.ScrollGrace = 0D;
			this.zedGraph.ScrollMaxX = 0D;
			this.zedGraph.ScrollMaxY = 0D;
			this.zedGraph.ScrollMaxY2 = 0D;
			this.zedGraph.ScrollMinX = 0D;
			this.zedGraph.ScrollMinY = 0D;
			this.zedGraph.ScrollMinY2 = 0D;
			this.zedGraph.Size = new System.Drawing.Size(939, 413);
			this.zedGraph.TabIndex = 0;
			// 
			// tv_ports
			// 
			this.tv_ports.ContextMenuStrip = this.cms_treeview;
			this.tv_ports.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tv_ports.Location = new System.Drawing.Point(3, 3);
			this.tv_ports.Name = "tv_ports";
			this.tv_ports.Size = new System.Drawing.Size(208, 413);
			this.tv_ports.TabIndex = 1;
			// 
			// cms_treeview
			// 
			this.cms_treeview.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.configureSensorToolStripMenuItem,
            this.manageSensorLogsToolStripMenuItem,
            this.startCollectionToolStripMenuItem,
            this.toolStripMenuItem7,
            this.clearDataToolStripMenuItem,
            this.toolStripMenuItem8,
            this.viewWebsiteToolStripMenuItem});
			this.cms_treeview.Name = "cms_treeview";
			this.cms_treeview.Size = new System.Drawing.Size(156, 148);
			// 
			// connectToolStripMenuItem
			// 
			this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
			this.connectToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
			this.connectToolStripMenuItem.Text = "&Connect";
			this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
			// 
			// configureSensorToolStripMenuItem
			// 
			this.configureSensorToolStripMenuItem.Name = "configureSensorToolStripMenuItem";
			this.configureSensorToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
			this.configureSensorToolStripMenuItem.Text = "Con&figure";
			this.configureSensorToolStripMenuItem.Click += new System.EventHandler(this.configureSensorToolStripMenuItem_Click);
			// 
			// manageSensorLogsToolStripMenuItem
			// 
			this.manageSensorLogsToolStripMenuItem.Name = "manageSensorLogsToolStripMenuItem";
			this.manageSensorLogsToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
			this.manageSensorLogsToolStripMenuItem.Text = "&Manage Logs";
			this.manageSensorLogsToolStripMenuItem.Click += new System.EventHandler(this.manageSensorLogsToolStripMenuItem_Click);
			// 
			// startCollectionToolStripMenuItem
			// 
			this.startCollectionToolStripMenuItem.Name = "startCollectionToolStripMenuItem";
			this.startCollectionToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
			this.startCollectionToolStripMenuItem.Text = "Start Collection";
			this.startCollectionToolStripMenuItem.Click += new System.EventHandler(this.startCollectionToolStripMenuItem_Click);
			// 
			// toolStripMenuItem7
			// 
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Size = new System.Drawing.Size(152, 6);
			// 
			// clearDataToolStripMenuItem
			// 
			this.clearDataToolStripMenuItem.Name = "clearDataToolStripMenuItem";
			this.clearDataToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
			this.clearDataToolStripMenuItem.Text = "Clear &Data";
			this.clearDataToolStripMenuItem.Click += new System.EventHandler(this.clearDataToolStripMenuItem_Click);
			// 
			// toolStripMenuItem8
			// 
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Size = new System.Drawing.Size(152, 6);
			// 
			// viewWebsiteToolStripMenuItem
			// 
			this.viewWebsiteToolStripMenuItem.Name = "viewWebsiteToolStripMenuItem";
			this.viewWebsiteToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
			this.viewWebsiteToolStripMenuItem.Text = "View &Website";
			this.viewWebsiteToolStripMenuItem.Click += new System.EventHandler(this.viewWebsiteToolStripMenuItem_Click);
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.Controls.Add(this.btn_configureSensor);
			this.panel1.Controls.Add(this.btn_manageLogs);
			this.panel1.Controls.Add(this.btn_realTime);
			this.panel1.Controls.Add(this.btn_connect);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 422);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(208, 166);
			this.panel1.TabIndex = 2;
			// 
			// btn_configureSensor
			// 
			this.btn_configureSensor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_configureSensor.Location = new System.Drawing.Point(15, 48);
			this.btn_configureSensor.MaximumSize = new System.Drawing.Size(0, 32);
			this.btn_configureSensor.MinimumSize = new System.Drawing.Size(120, 25);
			this.btn_configureSensor.Name = "btn_configureSensor";
			this.btn_configureSensor.Size = new System.Drawing.Size(120, 32);
			this.btn_configureSensor.TabIndex = 7;
			this.btn_configureSensor.Text = "Configure Sensor";
			this.btn_configureSensor.UseVisualStyleBackColor = true;
			this.btn_configureSensor.Click += new System.EventHandler(this.btn_configureSensor_Click);
			// 
			// btn_manageLogs
			// 
			this.btn_manageLogs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_manageLogs.Location = new System.Drawing.Point(15, 86);
			this.btn_manageLogs.MaximumSize = new System.Drawing.Size(0, 32);
			this.btn_manageLogs.MinimumSize = new System.Drawing.Size(120, 25);
			this.btn_manageLogs.Name = "btn_manageLogs";
			this.btn_manageLogs.Size = new System.Drawing.Size(120, 32);
			this.btn_manageLogs.TabIndex = 6;
			this.btn_manageLogs.Text = "Manage Sensor Logs";
			this.btn_manageLogs.UseVisualStyleBackColor = true;
			this.btn_manageLogs.Click += new System.EventHandler(this.btn_manageLogs_Click);
			// 
			// btn_realTime
			// 
			this.btn_realTime.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_realTime.Location = new System.Drawing.Point(15, 124);
			this.btn_realTime.MaximumSize = new System.Drawing.Size(0, 32);
			this.btn_realTime.MinimumSize = new System.Drawing.Size(120, 25);
			this.btn_realTime.Name = "btn_realTime";
			this.btn_realTime.Size = new System.Drawing.Size(120, 32);
			this.btn_realTime.TabIndex = 5;
			this.btn_realTime.Text = "Real Time Collection";
			this.btn_realTime.UseVisualStyleBackColor = true;
			this.btn_realTime.Click += new System.EventHandler(this.btn_realTime_Click);
			// 
			// btn_connect
			// 
			this.btn_connect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_connect.Location = new System.Drawing.Point(15, 10);
			this.btn_connect.MaximumSize = new System.Drawing.Size(0, 32);
			this.btn_connect.MinimumSize = new System.Drawing.Size(120, 25);
			this.btn_connect.Name = "btn_connect";
			this.btn_connect.Size = new System.Drawing.Size(120, 32);
			this.btn_connect.TabIndex = 4;
			this.btn_connect.Text = "Connect To Sensor";
			this.btn_connect.UseVisualStyleBackColor = true;
			this.btn_connect.Click += new System.EventHandler(this.btn_connect_Click);
			// 
			// tbl_sensorDetails
			// 
			this.tbl_sensorDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbl_sensorDetails.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
			this.tbl_sensorDetails.ColumnCount = 2;
			this.tbl_sensorDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tbl_sensorDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tbl_sensorDetails.Controls.Add(this.pnl_tempLegend, 0, 0);
			this.tbl_sensorDetails.Controls.Add(this.pnl_gasConcentrationLegend, 1, 0);
			this.tbl_sensorDetails.Controls.Add(this.pnl_sensorInfo, 0, 1);
			this.tbl_sensorDetails.Controls.Add(this.pnl_sensorGasInfo, 1, 1);
			this.tbl_sensorDetails.Location = new System.Drawing.Point(217, 419);
			this.tbl_sensorDetails.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.tbl_sensorDetails.Name = "tbl_sensorDetails";
			this.tbl_sensorDetails.RowCount = 2;
			this.tbl_sensorDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 18.6747F));
			this.tbl_sensorDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 81.3253F));
			this.tbl_sensorDetails.Size = new System.Drawing.Size(939, 169);
			this.tbl_sensorDetails.TabIndex = 3;
			// 
			// pnl_tempLegend
			// 
			this.pnl_tempLegend.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnl_tempLegend.BackColor = System.Drawing.Color.White;
			this.pnl_tempLegend.Controls.Add(this.rb_farenheit);
			this.pnl_tempLegend.Controls.Add(this.rb_celsius);
			this.pnl_tempLegend.Controls.Add(this.lbl_tempLegend);
			this.pnl_tempLegend.Location = new System.Drawing.Point(1, 1);
			this.pnl_tempLegend.Margin = new System.Windows.Forms.Padding(0);
			this.pnl_tempLegend.Name = "pnl_tempLegend";
			this.pnl_tempLegend.Size = new System.Drawing.Size(468, 31);
			this.pnl_tempLegend.TabIndex = 0;
			// 
			// rb_farenheit
			// 
			this.rb_farenheit.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rb_farenheit.AutoSize = true;
			this.rb_farenheit.Location = new System.Drawing.Point(232, 5);
			this.rb_farenheit.Name = "rb_farenheit";
			this.rb_farenheit.Size = new System.Drawing.Size(69, 17);
			this.rb_farenheit.TabIndex = 2;
			this.rb_farenheit.Text = "Farenheit";
			this.rb_farenheit.UseVisualStyleBackColor = true;
			this.rb_farenheit.CheckedChanged += new System.EventHandler(this.rb_farenheit_CheckedChanged);
			// 
			// rb_celsius
			// 
			this.rb_celsius.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rb_celsius.AutoSize = true;
			this.rb_celsius.Checked = true;
			this.rb_celsius.Location = new System.Drawing.Point(156, 5);
			this.rb_celsius.Name = "rb_celsius";
			this.rb_celsius.Size = new System.Drawing.Size(58, 17);
			this.rb_celsius.TabIndex = 1;
			this.rb_celsius.TabStop = true;
			this.rb_celsius.Text = "Celsius";
			this.rb_celsius.UseVisualStyleBackColor = true;
			this.rb_celsius.CheckedChanged += new System.EventHandler(this.rb_celsius_CheckedChanged);
			// 
			// lbl_tempLegend
			// 
			this.lbl_tempLegend.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lbl_tempLegend.AutoSize = true;
			this.lbl_tempLegend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_tempLegend.Location = new System.Drawing.Point(8, 7);
			this.lbl_tempLegend.Name = "lbl_tempLegend";
			this.lbl_tempLegend.Size = new System.Drawing.Size(142, 13);
			this.lbl_tempLegend.TabIndex = 0;
			this.lbl_tempLegend.Text = "Display Temperature In:";
			// 
			// pnl_gasConcentrationLegend
			// 
			this.pnl_gasConcentrationLegend.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnl_gasConcentrationLegend.BackColor = System.Drawing.Color.White;
			this.pnl_gasConcentrationLegend.Controls.Add(this.rb_gasInPercentage);
			this.pnl_gasConcentrationLegend.Controls.Add(this.rb_gasInPPM);
			this.pnl_gasConcentrationLegend.Controls.Add(this.lbl_gasConcentration);
			this.pnl_gasConcentrationLegend.Location = new System.Drawing.Point(470, 1);
			this.pnl_gasConcentrationLegend.Margin = new System.Windows.Forms.Padding(0);
			this.pnl_gasConcentrationLegend.Name = "pnl_gasConcentrationLegend";
			this.pnl_gasConcentrationLegend.Size = new System.Drawing.Size(468, 31);
			this.pnl_gasConcentrationLegend.TabIndex = 1;
			// 
			// rb_gasInPercentage
			// 
			this.rb_gasInPercentage.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rb_gasInPercentage.AutoSize = true;
			this.rb_gasInPercentage.Location = new System.Drawing.Point(264, 5);
			this.rb_gasInPercentage.Name = "rb_gasInPercentage";
			this.rb_gasInPercentage.Size = new System.Drawing.Size(79, 17);
			this.rb_gasInPercentage.TabIndex = 2;
			this.rb_gasInPercentage.Text = "Percent (%)";
			this.rb_gasInPercentage.UseVisualStyleBackColor = true;
			this.rb_gasInPercentage.CheckedChanged += new System.EventHandler(this.rb_gasInPercentage_CheckedChanged);
			// 
			// rb_gasInPPM
			// 
			this.rb_gasInPPM.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rb_gasInPPM.AutoSize = true;
			this.rb_gasInPPM.Checked = true;
			this.rb_gasInPPM.Location = new System.Drawing.Point(197, 5);
			this.rb_gasInPPM.Name = "rb_gasInPPM";
			this.rb_gasInPPM.Size = new System.Drawing.Size(48, 17);
			this.rb_gasInPPM.TabIndex = 1;
			this.rb_gasInPPM.TabStop = true;
			this.rb_gasInPPM.Text = "PPM";
			this.rb_gasInPPM.UseVisualStyleBackColor = true;
			this.rb_gasInPPM.CheckedChanged += new System.EventHandler(this.rb_gasInPPM_CheckedChanged);
			// 
			// lbl_gasConcentration
			// 
			this.lbl_gasConcentration.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lbl_gasConcentration.AutoSize = true;
			this.lbl_gasConcentration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_gasConcentration.Location = new System.Drawing.Point(15, 7);
			this.lbl_gasConcentration.Name = "lbl_gasConcentration";
			this.lbl_gasConcentration.Size = new System.Drawing.Size(176, 13);
			this.lbl_gasConcentration.TabIndex = 0;
			this.lbl_gasConcentration.Text = "Display Gas Concentration In:";
			// 
			// pnl_sensorInfo
			// 
			this.pnl_sensorInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnl_sensorInfo.Controls.Add(this.lbl_humidityVal);
			this.pnl_sensorInfo.Controls.Add(this.lbl_temperatureVal);
			this.pnl_sensorInfo.Controls.Add(this.lbl_sensorFeatures);
			this.pnl_sensorInfo.Controls.Add(this.lnk_sensorWeb);
			this.pnl_sensorInfo.Controls.Add(this.lbl_sensorSerial);
			this.pnl_sensorInfo.Controls.Add(this.lbl_sensorName);
			this.pnl_sensorInfo.Controls.Add(this.pb_sensorImage);
			this.pnl_sensorInfo.Controls.Add(this.lnklb_sensor);
			this.pnl_sensorInfo.Location = new System.Drawing.Point(4, 36);
			this.pnl_sensorInfo.Name = "pnl_sensorInfo";
			this.pnl_sensorInfo.Size = new System.Drawing.Size(462, 129);
			this.pnl_sensorInfo.TabIndex = 3;
			// 
			// lbl_humidityVal
			// 
			this.lbl_humidityVal.AutoSize = true;
			this.lbl_humidityVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_humidityVal.Location = new System.Drawing.Point(353, 47);
			this.lbl_humidityVal.Name = "lbl_humidityVal";
			this.lbl_humidityVal.Size = new System.Drawing.Size(47, 29);
			this.lbl_humidityVal.TabIndex = 7;
			this.lbl_humidityVal.Text = "RH";
			// 
			// lbl_temperatureVal
			// 
			this.lbl_temperatureVal.AutoSize = true;
			this.lbl_temperatureVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_temperatureVal.Location = new System.Drawing.Point(353, 8);
			this.lbl_temperatureVal.Name = "lbl_temperatureVal";
			this.lbl_temperatureVal.Size = new System.Drawing.Size(77, 29);
			this.lbl_temperatureVal.TabIndex = 6;
			this.lbl_temperatureVal.Text = "Temp";
			// 
			// lbl_sensorFeatures
			// 
			this.lbl_sensorFeatures.AutoSize = true;
			this.lbl_sensorFeatures.Location = new System.Drawing.Point(113, 85);
			this.lbl_sensorFeatures.Name = "lbl_sensorFeatures";
			this.lbl_sensorFeatures.Size = new System.Drawing.Size(0, 13);
			this.lbl_sensorFeatures.TabIndex = 5;
			// 
			// lnk_sensorWeb
			// 
			this.lnk_sensorWeb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lnk_sensorWeb.AutoSize = true;
			this.lnk_sensorWeb.Location = new System.Drawing.Point(10, 110);
			this.lnk_sensorWeb.Name = "lnk_sensorWeb";
			this.lnk_sensorWeb.Size = new System.Drawing.Size(137, 13);
			this.lnk_sensorWeb.TabIndex = 4;
			this.lnk_sensorWeb.TabStop = true;
			this.lnk_sensorWeb.Text = "http://www.evlerix.com/";
			// 
			// lbl_sensorSerial
			// 
			this.lbl_sensorSerial.AutoSize = true;
			this.lbl_sensorSerial.Location = new System.Drawing.Point(112, 52);
			this.lbl_sensorSerial.Name = "lbl_sensorSerial";
			this.lbl_sensorSerial.Size = new System.Drawing.Size(73, 13);
			this.lbl_sensorSerial.TabIndex = 3;
			this.lbl_sensorSerial.Text = "Serial Number";
			// 
			// lbl_sensorName
			// 
			this.lbl_sensorName.AutoSize = true;
			this.lbl_sensorName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_sensorName.Location = new System.Drawing.Point(112, 35);
			this.lbl_sensorName.Name = "lbl_sensorName";
			this.lbl_sensorName.Size = new System.Drawing.Size(82, 13);
			this.lbl_sensorName.TabIndex = 2;
			this.lbl_sensorName.Text = "Sensor Name";
			// 
			// pb_sensorImage
			// 
			this.pb_sensorImage.BackColor = System.Drawing.Color.Transparent;
			this.pb_sensorImage.ImageLocation = "";
			this.pb_sensorImage.InitialImage = null;
			this.pb_sensorImage.Location = new System.Drawing.Point(13, 30);
			this.pb_sensorImage.Name = "pb_sensorImage";
			this.pb_sensorImage.Size = new System.Drawing.Size(82, 68);
			this.pb_sensorImage.TabIndex = 1;
			this.pb_sensorImage.TabStop = false;
			// 
			// lnklb_sensor
			// 
			this.lnklb_sensor.AutoSize = true;
			this.lnklb_sensor.Location = new System.Drawing.Point(10, 8);
			this.lnklb_sensor.Name = "lnklb_sensor";
			this.lnklb_sensor.Size = new System.Drawing.Size(85, 13);
			this.lnklb_sensor.TabIndex = 0;
			this.lnklb_sensor.TabStop = true;
			this.lnklb_sensor.Text = "Selected Sensor";
			this.lnklb_sensor.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklb_sensor_LinkClicked);
			// 
			// pnl_sensorGasInfo
			// 
			this.pnl_sensorGasInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnl_sensorGasInfo.AutoScroll = true;
			this.pnl_sensorGasInfo.AutoScrollMinSize = new System.Drawing.Size(0, 125);
			this.pnl_sensorGasInfo.Controls.Add(this.lbl_gas8);
			this.pnl_sensorGasInfo.Controls.Add(this.lbl_gas7);
			this.pnl_sensorGasInfo.Controls.Add(this.lbl_gas6);
			this.pnl_sensorGasInfo.Controls.Add(this.lbl_gas5);
			this.pnl_sensorGasInfo.Controls.Add(this.lbl_gas4);
			this.pnl_sensorGasInfo.Controls.Add(this.lbl_gas3);
			this.pnl_sensorGasInfo.Controls.Add(this.lbl_gas2);
			this.pnl_sensorGasInfo.Controls.Add(this.lbl_gas1);
			this.pnl_sensorGasInfo.Controls.Add(this.btn_readValues);
			this.pnl_sensorGasInfo.Location = new System.Drawing.Point(473, 36);
			this.pnl_sensorGasInfo.Name = "pnl_sensorGasInfo";
			this.pnl_sensorGasInfo.Size = new System.Drawing.Size(462, 129);
			this.pnl_sensorGasInfo.TabIndex = 4;
			// 
			// lbl_gas8
			// 
			this.lbl_gas8.AutoSize = true;
			this.lbl_gas8.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_gas8.Location = new System.Drawing.Point(191, 78);
			this.lbl_gas8.Name = "lbl_gas8";
			this.lbl_gas8.Size = new System.Drawing.Size(52, 20);
			this.lbl_gas8.TabIndex = 10;
			this.lbl_gas8.Text = "Gas8:";
			// 
			// lbl_gas7
			// 
			this.lbl_gas7.AutoSize = true;
			this.lbl_gas7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_gas7.Location = new System.Drawing.Point(191, 56);
			this.lbl_gas7.Name = "lbl_gas7";
			this.lbl_gas7.Size = new System.Drawing.Size(52, 20);
			this.lbl_gas7.TabIndex = 9;
			this.lbl_gas7.Text = "Gas7:";
			// 
			// lbl_gas6
			// 
			this.lbl_gas6.AutoSize = true;
			this.lbl_gas6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_gas6.Location = new System.Drawing.Point(191, 33);
			this.lbl_gas6.Name = "lbl_gas6";
			this.lbl_gas6.Size = new System.Drawing.Size(52, 20);
			this.lbl_gas6.TabIndex = 8;
			this.lbl_gas6.Text = "Gas6:";
			// 
			// lbl_gas5
			// 
			this.lbl_gas5.AutoSize = true;
			this.lbl_gas5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_gas5.Location = new System.Drawing.Point(191, 11);
			this.lbl_gas5.Name = "lbl_gas5";
			this.lbl_gas5.Size = new System.Drawing.Size(52, 20);
			this.lbl_gas5.TabIndex = 7;
			this.lbl_gas5.Text = "Gas5:";
			// 
			// lbl_gas4
			// 
			this.lbl_gas4.AutoSize = true;
			this.lbl_gas4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_gas4.Location = new System.Drawing.Point(15, 78);
			this.lbl_gas4.Name = "lbl_gas4";
			this.lbl_gas4.Size = new System.Drawing.Size(52, 20);
			this.lbl_gas4.TabIndex = 6;
			this.lbl_gas4.Text = "Gas4:";
			// 
			// lbl_gas3
			// 
			this.lbl_gas3.AutoSize = true;
			this.lbl_gas3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_gas3.Location = new System.Drawing.Point(15, 56);
			this.lbl_gas3.Name = "lbl_gas3";
			this.lbl_gas3.Size = new System.Drawing.Size(52, 20);
			this.lbl_gas3.TabIndex = 5;
			this.lbl_gas3.Text = "Gas3:";
			// 
			// lbl_gas2
			// 
			this.lbl_gas2.AutoSize = true;
			this.lbl_gas2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_gas2.Location = new System.Drawing.Point(15, 33);
			this.lbl_gas2.Name = "lbl_gas2";
			this.lbl_gas2.Size = new System.Drawing.Size(52, 20);
			this.lbl_gas2.TabIndex = 4;
			this.lbl_gas2.Text = "Gas2:";
			// 
			// lbl_gas1
			// 
			this.lbl_gas1.AutoSize = true;
			this.lbl_gas1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_gas1.Location = new System.Drawing.Point(15, 11);
			this.lbl_gas1.Name = "lbl_gas1";
			this.lbl_gas1.Size = new System.Drawing.Size(52, 20);
			this.lbl_gas1.TabIndex = 3;
			this.lbl_gas1.Text = "Gas1:";
			// 
			// btn_readValues
			// 
			this.btn_readValues.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btn_readValues.Location = new System.Drawing.Point(279, 98);
			this.btn_readValues.Name = "btn_readValues";
			this.btn_readValues.Size = new System.Drawing.Size(178, 25);
			this.btn_readValues.TabIndex = 2;
			this.btn_readValues.Text = "Read Sensor Values";
			this.btn_readValues.UseVisualStyleBackColor = true;
			this.btn_readValues.Click += new System.EventHandler(this.btn_readValues_Click);
			// 
			// tmr_realTime
			// 
			this.tmr_realTime.Interval = 1000;
			this.tmr_realTime.Tick += new System.EventHandler(this.tmr_realTime_Tick);
			// 
			// frm_main
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1159, 637);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.sb_mainForm);
			this.Controls.Add(this.mnu_strip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "frm_main";
			this.Text = "frm_main";
			this.mnu_strip.ResumeLayout(false);
			this.mnu_strip.PerformLayout();
			this.sb_mainForm.ResumeLayout(false);
			this.sb_mainForm.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.cms_treeview.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.tbl_sensorDetails.ResumeLayout(false);
			this.pnl_tempLegend.ResumeLayout(false);
			this.pnl_tempLegend.PerformLayout();
			this.pnl_gasConcentrationLegend.ResumeLayout(false);
			this.pnl_gasConcentrationLegend.PerformLayout();
			this.pnl_sensorInfo.ResumeLayout(false);
			this.pnl_sensorInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pb_sensorImage)).EndInit();
			this.pnl_sensorGasInfo.ResumeLayout(false);
			this.pnl_sensorGasInfo.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.MenuStrip mnu_strip;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openLogToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem exportToSpreadsheetToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveGraphToImageToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem consoleToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem shipLogsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem manualToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem changeLogToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem installDriversToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem checkForUpdateToolStripMenuItem;
		private System.Windows.Forms.StatusStrip sb_mainForm;
		private System.Windows.Forms.ToolStripStatusLabel sb_lbl_left;
		private System.Windows.Forms.ToolStripStatusLabel sb_lbl_middle;
		private System.Windows.Forms.ToolStripStatusLabel sb_lbl_right;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TreeView tv_ports;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btn_configureSensor;
		private System.Windows.Forms.Button btn_manageLogs;
		private System.Windows.Forms.Button btn_realTime;
		private System.Windows.Forms.Button btn_connect;
		private System.Windows.Forms.TableLayoutPanel tbl_sensorDetails;
		private System.Windows.Forms.Panel pnl_tempLegend;
		private System.Windows.Forms.RadioButton rb_celsius;
		private System.Windows.Forms.Label lbl_tempLegend;
		private System.Windows.Forms.RadioButton rb_farenheit;
		private System.Windows.Forms.Panel pnl_gasConcentrationLegend;
		private System.Windows.Forms.Label lbl_gasConcentration;
		private System.Windows.Forms.RadioButton rb_gasInPercentage;
		private System.Windows.Forms.RadioButton rb_gasInPPM;
		private ZedGraph.ZedGraphControl zedGraph;
		private System.Windows.Forms.Button btn_readValues;
		private System.Windows.Forms.Timer tmr_realTime;
		private System.Windows.Forms.Panel pnl_sensorInfo;
		private System.Windows.Forms.LinkLabel lnklb_sensor;
		private System.Windows.Forms.PictureBox pb_sensorImage;
		private System.Windows.Forms.LinkLabel lnk_sensorWeb;
		private System.Windows.Forms.Label lbl_sensorSerial;
		private System.Windows.Forms.Label lbl_sensorName;
		private System.Windows.Forms.Panel pnl_sensorGasInfo;
		private System.Windows.Forms.Label lbl_sensorFeatures;
		private System.Windows.Forms.Label lbl_gas8;
		private System.Windows.Forms.Label lbl_gas7;
		private System.Windows.Forms.Label lbl_gas6;
		private System.Windows.Forms.Label lbl_gas5;
		private System.Windows.Forms.Label lbl_gas4;
		private System.Windows.Forms.Label lbl_gas3;
		private System.Windows.Forms.Label lbl_gas2;
		private System.Windows.Forms.Label lbl_gas1;
		private System.Windows.Forms.ContextMenuStrip cms_treeview;
		private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem configureSensorToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem manageSensorLogsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem startCollectionToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
		private System.Windows.Forms.ToolStripMenuItem clearDataToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
		private System.Windows.Forms.ToolStripMenuItem viewWebsiteToolStripMenuItem;
		private System.Windows.Forms.Label lbl_humidityVal;
		private System.Windows.Forms.Label lbl_temperatureVal;
		private System.Windows.Forms.ToolStripMenuItem graphToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showAllSensorsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem selectedSensorOnlyToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
		private System.Windows.Forms.ToolStripMenuItem clearGraphToolStripMenuItem;
	}
}
