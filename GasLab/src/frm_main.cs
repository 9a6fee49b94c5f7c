/*
 * Drives the main window of a gas-sensor monitor. A PortManager runs its Start loop on a
 * background thread and reports ports, detected sensors, console traffic and shutdown back through
 * events that this form handles. Each port gets a top-level tree node keyed by port name plus
 * "_key". Once detection succeeds, that node's Tag holds the cmSensor, and the buttons, the
 * reading code and the graph all find sensors through those Tags. Readings flow from cmSensor.Read
 * into the labels and into ZedGraph curves. This happens on demand, on a one-second timer, or
 * whenever a unit or graph-mode setting changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using solvaRia;
using ZedGraph;

namespace GasLab { 
	public partial class frm_main : Form { 
		/// <summary>
		/// The SynchronizationContext is captured during field initialization, before the
		/// constructor body runs, so it is whatever context the constructing thread has at that
		/// moment.
		/// </summary>
		private PortManager m_portManager = new PortManager(SynchronizationContext.Current);
		private Thread m_portThread = null;
		private List<ProductModelMap> m_models = new List<ProductModelMap>();
		/// <summary>
		/// Created once with the form and reused; the console is shown and hidden rather than
		/// recreated.
		/// </summary>
		private frm_console m_console = new frm_console();
		/// <summary>
		/// Set by the first close request, so that the second pass through OnFormClosing is allowed
		/// to close the form.
		/// </summary>
		private bool m_isClosing = false;

		public frm_main() {
			InitializeComponent();
			InitForm();
			InitializeGraph();
		}

		protected void InitForm() {
			string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
			this.Text = string.Format("Gaslab v{0}", version);
			DisableSensorButtons();
			HideSensorOutputs();
			LoadModelMap();
			// Every handler is attached before the port thread starts, so no event raised by the
			// manager's first scan can go unheard.
			m_portManager.OnNoPortsFound += new PortManager.NoPortsFound(port_NoPortsFound);
			m_portManager.OnPortUpdate += new PortManager.PortUpdate(port_PortUpdate);
			m_portManager.OnSensorUpdate += new PortManager.SensorUpdate(port_SensorUpdate);
			m_portManager.OnShutdown += new PortManager.Shutdown(port_Shutdown);
			m_portManager.OnSensorEvent += new PortManager.SensorEvent(port_SensorEvent);
	    m_portManager.OnBeginSensorDetect += new PortManager.BeginSensorDetect(port_BeginSensorDetect);
	    m_portManager.OnEndSensorDetect += new PortManager.EndSensorDetect(port_EndSensorDetect);
			// The image list must exist before any node is added, because nodes refer to images by
			// index.
			TreeViewInit();
			m_portThread = new Thread(new ThreadStart(m_portManager.Start));
			// As a background thread it does not keep the process alive once the form has closed.
			m_portThread.IsBackground = true;
			m_portThread.Start();
		}

		protected override void OnFormClosing(FormClosingEventArgs e) {
			// The first request is cancelled and only starts the port manager's shutdown.
			// port_Shutdown then calls Close again, and because the flag is already set, that
			// second pass reaches the base handler and the form closes.
			if (!m_isClosing) {
				m_isClosing = true;
				e.Cancel = true;
				m_portManager.ShutdownManager();
			} else {
				base.OnFormClosing(e);
			}
		}

		// GUI UPDATE FUCNTIONS
		protected void DisableSensorButtons() {
			btn_connect.Enabled = false;
			btn_configureSensor.Enabled = false;
			btn_manageLogs.Enabled = false;
			btn_readValues.Enabled = false;
			btn_realTime.Enabled = false;
		}

		protected void HideSensorOutputs() {
			lbl_gas1.Visible = false;
			lbl_gas2.Visible = false;
			lbl_gas3.Visible = false;
			lbl_gas4.Visible = false;
			lbl_gas5.Visible = false;
			lbl_gas6.Visible = false;
			lbl_gas7.Visible = false;
			lbl_gas8.Visible = false;
			lbl_temperatureVal.Visible = false;
      lbl_humidityVal.Visible = false;
		}

		/// <summary>
		/// Gas labels are handed out in the order the sensor lists its types, with temperature and
		/// humidity skipped. For example, the types [Temperature, CO2, Humidity, O2] show lbl_gas1
		/// for CO2 and lbl_gas2 for O2. After eight gases, i stops at 9 and any further types get
		/// no label.
		/// </summary>
		protected void ToggleSensorOutputs(cmSensor pSensor) {
			int i = 1;
			foreach (cmDataType type in pSensor.Data.Types) {
				switch (type.Type) {
					case dType.eTemperature:
						lbl_temperatureVal.Visible = true;
            pnl_tempLegend.Enabled = true;
						break;

					case dType.eHumidity:
						lbl_humidityVal.Visible = true;
						break;

					default:
						switch (i) {
							case 1:
								lbl_gas1.Visible = true;
								++i;
								break;

							case 2:
								lbl_gas2.Visible = true;
								++i;
								break;

							case 3:
								lbl_gas3.Visible = true;
								++i;
								break;

							case 4:
								lbl_gas4.Visible = true;
								++i;
								break;

							case 5:
								lbl_gas5.Visible = true;
								++i;
								break;

							case 6:
								lbl_gas6.Visible = true;
								++i;
								break;

							case 7:
								lbl_gas7.Visible = true;
								++i;
								break;

							case 8:
								lbl_gas8.Visible = true;
								++i;
								break;
						}
						break;
				}
			}

			// remove extra
			for (int j = i; j < 9; ++j) {
				switch (j) {
					case 1:
						lbl_gas1.Visible = false;
						break;

					case 2:
						lbl_gas2.Visible = false;
						break;

					case 3:
						lbl_gas3.Visible = false;
						break;

					case 4:
						lbl_gas4.Visible = false;
						break;

					case 5:
						lbl_gas5.Visible = false;
						break;

					case 6:
						lbl_gas6.Visible = false;
						break;

					case 7:
						lbl_gas7.Visible = false;
						break;

					case 8:
						lbl_gas8.Visible = false;
						break;
				}
			}

			// A has() result of zero or less hides the temperature value and also disables the
			// unit choice, which would have nothing to act on.
			if (pSensor.has(dType.eTemperature, true) <= 0) {
				lbl_temperatureVal.Visible = false;
        pnl_tempLegend.Enabled = false;
			}
      if (pSensor.has(dType.eHumidity, true) <= 0) {
        lbl_humidityVal.Visible = false;
      }
		}

		protected void HideSensorInfo() {
			lnklb_sensor.Enabled = false;
			lbl_sensorName.Visible = false;
			lbl_sensorSerial.Visible = false;
			lbl_sensorFeatures.Visible = false;
		}

		protected void LoadModelMap() {
			// Add models 
			string modelLines = GasLab.Properties.Resources.models;
            if (modelLines != null)
            {
                // Each piece becomes an entry, including an empty piece after a trailing newline.
                // With CRLF text, a '\r' stays at the end of each line.
                foreach (string line in modelLines.Split('\n'))
                {
                    m_models.Add(new ProductModelMap(line));
                }
            }
		}

		protected void EnableSensorButtons(TreeNode pNode) {
			// Every button starts disabled, so any node text other than the two states below
			// leaves all of them off. This covers "(detecting)", "(done)", "(unknown)" and "(In
			// use - locked)".
			DisableSensorButtons(); // disable all buttons first
			if (pNode != null && pNode.Tag != null) {
				// The disconnected test has to come first, because "(disconnected)" also contains
				// "(connected)".
				if (pNode.Text.ToLowerInvariant().Contains("(disconnected)")) {
					btn_connect.Text = "Connect to Sensor";
					connectToolStripMenuItem.Text = "Connect";
					btn_connect.Enabled = true;
				} else if (pNode.Text.ToLowerInvariant().Contains("(connected)")) {
					btn_connect.Text = "Disconnect Sensor";
					connectToolStripMenuItem.Text = "Disconnect";
					btn_connect.Enabled = true;
					btn_configureSensor.Enabled = true;
					if (GetSelectedSensor().HasLogging()) {
						btn_manageLogs.Enabled = true;
					}
					btn_readValues.Enabled = true;
					btn_realTime.Enabled = true;
				}
			}
		}

		/// <summary>
		/// A disconnected sensor (its Port is null) is not read.
		/// </summary>
		protected void UpdateCurrentSensor() {
			cmSensor mSensor = GetSelectedSensor();
			if (mSensor == null || mSensor.Port == null) {
				return;
			}
			ShowSensorOutputs(mSensor);
		}

		/// <summary>
		/// In all-sensors mode every top-level node with a connected sensor Tag is read and plotted.
		/// Otherwise only the selection is read, and nothing happens when no sensor is selected.
		/// </summary>
		protected void UpdateSensors() {
			if (!showAllSensorsToolStripMenuItem.Checked) {
				UpdateCurrentSensor();
				return;
			}
			// All curves are rebuilt on every pass. The counter i is a position among connected
			// sensors only, and it selects each sensor's colour shift. For example, with ports A
			// (disconnected), B and C, sensor B gets 0 and sensor C gets 1.
			zedGraph.GraphPane.CurveList.Clear();
			int i = 0;
			foreach (TreeNode _node in tv_ports.Nodes) {
				if (_node.Level == 0 && _node.Tag != null && ((cmSensor) _node.Tag).Port != null) {
					ShowSensorOutputs((cmSensor) _node.Tag, i);
					++i;
				}
			}
		}

		/// <summary>
		/// A sensorPos of -1 means the single-sensor view: the graph is cleared here and the
		/// unshifted colours are used. Any other value adds curves to a graph that UpdateSensors
		/// has already cleared.
		/// </summary>
		protected void ShowSensorOutputs(cmSensor pSensor, int sensorPos = -1) {
			ToggleSensorOutputs(pSensor);
			int i = 1;
			int yAxisIndex = 0;
			if (sensorPos == -1) {
				zedGraph.GraphPane.CurveList.Clear();
				sensorPos = 0;
			}
			// Additonal Outputs Update
			foreach (cmDataType _type in pSensor.Data.Types) {
				dType type = _type.Type;
				DateTime now = DateTime.Now;
				GraphPane pane = zedGraph.GraphPane;
				PointPairList[] list = new PointPairList[pSensor.Data.Types.Count];
				LineItem[] curve = new LineItem[pSensor.Data.Types.Count];
				pSensor.Read(_type, now);
				double value = pSensor.Type(type).getVal();
				// Axes are picked by the type's position in this sensor, not by its dType value.
				// When several sensors are drawn, each one rewrites the titles of the axes it
				// shares with the others.
				pane.YAxisList[yAxisIndex].Title.Text = GetYAxisName(_type);
				pane.YAxisList[yAxisIndex].IsVisible = true;
				// This builds the unit flags for getData. With Percent and Fahrenheit both
				// selected, the string is "%f", and with PPM and Celsius it is empty.
				string param = "";
				if (rb_gasInPercentage.Checked) {
					param += "%";
				}
				if (rb_farenheit.Checked) {
					param += "f";
				}
				double[] yData = pSensor.Data.getData(type, param);
				double[] xData = pSensor.Data.getZedTimes(type);
				list[yAxisIndex] = new PointPairList(xData, yData);  
				curve[yAxisIndex] = new LineItem(_type.String + " [" + pSensor.Model.TrimEnd() + "]", list[yAxisIndex], ChangeGraphColor(_type.graphColor, sensorPos), SymbolType.Circle, 2.0f);
				pane.CurveList.Add(curve[yAxisIndex]);
				curve[yAxisIndex].YAxisIndex = yAxisIndex;
				++yAxisIndex;
				sb_lbl_right.Text = pSensor.Model.TrimEnd() + " - Last Read: " + now.ToString();
				if (type == dType.eTemperature) {
					lbl_temperatureVal.Text = FormatOutputValue(type, "", value);
				} else if (type == dType.eHumidity) {
					lbl_humidityVal.Text = FormatOutputValue(type, "", value);
				} else {
					// The same order is used as in ToggleSensorOutputs, so the nth gas value lands
					// in the label that was made visible for it.
					switch (i) {
						case 1:
							lbl_gas1.Text = FormatOutputValue(type, cmDataType.typeStrings[(int) type], value);
							++i;
							break;

						case 2:
							lbl_gas2.Text = FormatOutputValue(type, cmDataType.typeStrings[(int) type], value);
							++i;
							break;

						case 3:
							lbl_gas3.Text = FormatOutputValue(type, cmDataType.typeStrings[(int) type], value);
							++i;
							break;

						case 4:
							lbl_gas4.Text = FormatOutputValue(type, cmDataType.typeStrings[(int) type], value);
							++i;
							break;

						case 5:
							lbl_gas5.Text = FormatOutputValue(type, cmDataType.typeStrings[(int) type], value);
							++i;
							break;

						case 6:
							lbl_gas6.Text = FormatOutputValue(type, cmDataType.typeStrings[(int) type], value);
							++i;
							break;

						case 7:
							lbl_gas7.Text = FormatOutputValue(type, cmDataType.typeStrings[(int) type], value);
							++i;
							break;

						case 8:
							lbl_gas8.Text = FormatOutputValue(type, cmDataType.typeStrings[(int) type], value);
							++i;
							break;
					}
				}
			}
			// AxisChange recomputes the scales for the new points before the control repaints.
			zedGraph.AxisChange();
			zedGraph.Invalidate();
			zedGraph.Refresh();
		}

		/// <summary>
		/// Temperature and humidity come back without a prefix, for example "25.00°C" or, with
		/// Fahrenheit selected, 25 × 1.8 + 32 = "77.00°F". Gases come back as "prefix: value unit".
		/// For example, 5000 ppm shown as a percentage is 5000 / 10000 = "0.50 %".
		/// </summary>
		protected string FormatOutputValue(dType pGas, string pPrefix, double pVal) {
			string result = pPrefix + ": ";
			string val = "";
			string suffix = "";
			try {
				if (pGas == dType.eHumidity) {
					val = pVal.ToString("F");
					suffix = "%";
				} else if (pGas == dType.eTemperature) {
					if (rb_farenheit.Checked) {
						val = (pVal * 1.8 + 32).ToString("F");
						suffix = "°F";
					} else {
						val = pVal.ToString("F");
						suffix = "°C";
					}
				} else {
					if (rb_gasInPercentage.Checked) {
						val = (pVal/10000.0).ToString("F");
						suffix = "%";
					} else {
						val = pVal.ToString("F");
						suffix = "ppm";
					}
				}
			} catch (Exception) { }  // ignore
			// When formatting fails, val stays empty and the bare "prefix: " built above is
			// returned.
			if (val != "" && suffix != "") {
        if (pGas == dType.eTemperature || pGas == dType.eHumidity) {
          result = string.Format("{0}{1}", val, suffix);
        }
        else {
          result = string.Format("{0}: {1} {2}", pPrefix, val, suffix);
        }
      }
			return result;
		}

		protected void OpenSensorConfig(bool showLogFirst = false) {
			cmSensor mSensor = GetSelectedSensor();
			if (mSensor == null || mSensor.Port == null) {
				// show error
				string message = "You Must Select a sensor to configure first";
				if (showLogFirst) {
					message = "You Must Select a sensor to manage first";
				}

				MessageBox.Show(message, "No Sensor Selected", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The true argument asks Configure to open on the log view, which the Manage Logs
			// controls use.
			if (showLogFirst) {
				mSensor.Configure(true);
			} else {
				mSensor.Configure();
			}
		}

		/// <summary>
		/// Disconnects the selected port's sensor, or connects it again. The node keeps its Tag, so
		/// the sensor stays known. Connect runs the sensor's setValues, which declares its types
		/// anew (a K-series would hold CO2 twice), so the old types and readings are dropped first.
		/// </summary>
		protected void ToggleConnection() {
			cmSensor mSensor = GetSelectedSensor();
			if (mSensor == null) {
				return;
			}
			// GetSelectedSensor returned a sensor, so a node is selected. Climbing to its
			// top-level node makes a click on a child row act on the port.
			TreeNode node = GetSensorNode(tv_ports.SelectedNode);
			// The port name is recovered from the node key. For example, "COM3_key" gives "COM3",
			// which is the name the port manager knows.
			string port = node.Name.Substring(0, node.Name.Length - "_key".Length);
			if (node.Text.ToLowerInvariant().Contains("(disconnected)")) {
				mSensor.Data.flushData();
				mSensor.Data.Types.Clear();
				if (mSensor.Connect(false)) {
					node.Text = port + " (connected)";
				}
			} else if (m_portManager.DisconnectSensor(port)) {
				node.Text = port + " (disconnected)";
			}
			// The buttons are recomputed from the node text just written. If connecting or
			// disconnecting failed, the text is unchanged and the buttons return to their previous
			// set.
			EnableSensorButtons(node);
		}

		/// <summary>
		/// Starts or stops reading the sensors once a second, as Read Values does once.
		/// </summary>
		protected void ToggleCollection() {
			// The timer interval is 1000 ms, and each tick runs UpdateSensors. The button and the
			// context-menu item are relabelled together, so both show the same state.
			if (tmr_realTime.Enabled) {
				tmr_realTime.Stop();
				btn_realTime.Text = "Real Time Collection";
				startCollectionToolStripMenuItem.Text = "Start Collection";
			} else {
				tmr_realTime.Start();
				btn_realTime.Text = "Stop Collection";
				startCollectionToolStripMenuItem.Text = "Stop Collection";
			}
		}

		#region Sensor Config Controls Events 
		private void btn_configureSensor_Click(object sender, EventArgs e) {
			OpenSensorConfig();
		}

		private void btn_manageLogs_Click(object sender, EventArgs e) {
			OpenSensorConfig(true);
		}

		private void btn_connect_Click(object sender, EventArgs e) {
			ToggleConnection();
		}

		private void btn_realTime_Click(object sender, EventArgs e) {
			ToggleCollection();
		}

		private void tmr_realTime_Tick(object sender, EventArgs e) {
			UpdateSensors();
		}

		private void btn_readValues_Click(object sender, EventArgs e) {
			UpdateSensors();
		}
		#endregion

    #region Temp and Gas concentration legend events.

    /// <summary>
    /// A radio button raises CheckedChanged both when it gains the check and when it loses it, so
    /// one unit switch redraws twice: once per button in the pair.
    /// </summary>
    private void rb_celsius_CheckedChanged(object sender, EventArgs e) {
      UpdateSensors();
    }

    private void rb_farenheit_CheckedChanged(object sender, EventArgs e) {
      UpdateSensors();
    }

    private void rb_gasInPPM_CheckedChanged(object sender, EventArgs e) {
      UpdateSensors();
    }

    private void rb_gasInPercentage_CheckedChanged(object sender, EventArgs e) {
      UpdateSensors();
    }
    #endregion

    #region Port Updata Events
    // Callbacks
    protected void port_Shutdown() {
			if (m_isClosing) {
				// This is reached only after OnFormClosing has begun the shutdown. The form is
				// then closed for the second time, and that pass is not cancelled.
				m_portThread.Abort();
				Close();
			}
		}

		protected void port_NoPortsFound() {
			// The placeholder is added only once. A repeated report while it is showing leaves the
			// tree as it is.
			if (tv_ports.Nodes.ContainsKey("empty_ports")) {
				return;
			}
			// remove all old nodes
			tv_ports.Nodes.Clear();
			// add empty text 
			TreeNode node = new TreeNode("No Ports Found");
			node.Name = "empty_ports";
			tv_ports.Nodes.Add(node);
		}

		protected void port_PortUpdate(PortStatus pInfo) {
			// Added ports get a fresh node in the "(disconnected)" state. Removed ports lose their
			// node by key, together with any sensor held in its Tag.
			if (pInfo.Action == PortAction.Add) {
				AddPortToTreeView(pInfo.PortName);
				sb_lbl_left.Text = "Added: " + pInfo.PortName + "  " + DateTime.Now.ToString();
			} else if (pInfo.Action == PortAction.Remove) {
				tv_ports.Nodes[pInfo.PortName + "_key"].Remove();
				sb_lbl_left.Text = "Removed: " + pInfo.PortName + "  " + DateTime.Now.ToString();
			}
		}

		protected void port_SensorUpdate(SensorInfo sInfo) {
      try {
        // Any exception is dropped. This includes the case where IndexOfKey returns -1 because no
        // node exists for the port.
        UpdateTreeNode(sInfo.PortName, sInfo);
      } catch (Exception) { } // ignore		
		}

		protected void port_SensorEvent(string pLine, int pDir) {
      try {
        // The direction is compared as an int against the Transmit value, so the console can tell
        // sent lines from received ones.
        bool isTX = pDir == (int)SensorInfo.DataDirection.Transmit;
        m_console.WriteLine(pLine, isTX);
      } catch (Exception) { } // ignore
		}

    protected void port_BeginSensorDetect(string pPort) {
      int indx = tv_ports.Nodes.IndexOfKey(pPort + "_key");
      tv_ports.Nodes[indx].Text = pPort + " (detecting)";
      // Image 6 is the animated indicator added last in TreeViewInit.
      tv_ports.Nodes[indx].ImageIndex = 6;
    }

    protected void port_EndSensorDetect(string pPort) {
      int indx = tv_ports.Nodes.IndexOfKey(pPort + "_key");
      // Once this runs, the node text is "(done)" and not a connection state. EnableSensorButtons
      // therefore keeps every button disabled until UpdateTreeNode rewrites the text.
      tv_ports.Nodes[indx].Text = pPort + " (done)";
      tv_ports.Nodes[indx].ImageIndex = 0; // set as usb     
    }
    #endregion

		#region MenuStrip Controls Events 
		private void configureSensorToolStripMenuItem_Click(object sender, EventArgs e) {
			OpenSensorConfig();
		}

		private void connectToolStripMenuItem_Click(object sender, EventArgs e) {
			ToggleConnection();
		}

		private void manageSensorLogsToolStripMenuItem_Click(object sender, EventArgs e) {
			OpenSensorConfig(true);
		}

		private void viewWebsiteToolStripMenuItem_Click(object sender, EventArgs e) {
			System.Diagnostics.Process.Start("http://www.evlerix.com");
		}

		private void clearDataToolStripMenuItem_Click(object sender, EventArgs e) {
			ClearData();
		}
		private void startCollectionToolStripMenuItem_Click(object sender, EventArgs e) {
			ToggleCollection();
		}

		private void manualToolStripMenuItem_Click(object sender, EventArgs e) {
			System.Diagnostics.Process.Start(Application.StartupPath + "\\assets\\Manual-GasLab.pdf");
		}

		private void changeLogToolStripMenuItem_Click(object sender, EventArgs e) {
			System.Diagnostics.Process.Start(Application.StartupPath + "\\changeLog.txt");
		}

		private void installDriversToolStripMenuItem_Click(object sender, EventArgs e) {
			System.Diagnostics.Process.Start(Application.StartupPath + "\\install_driver.bat");
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e) {
			frm_about f = new frm_about();
			f.Show();
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
			// SetClose is called before Close, so the console actually closes.
			if (m_console != null) {
				m_console.SetClose();
				m_console.Close();
			}
			// Close only begins the port shutdown, as described in OnFormClosing. Application.Exit
			// then raises FormClosing again, and because m_isClosing is already set, that pass is
			// not cancelled.
			Close();
			Application.Exit();
		}

		private void consoleToolStripMenuItem_Click(object sender, EventArgs e) {
			// The console is hidden only when it is both visible and marked as checked. In every
			// other case it is shown and checked, which reopens a console that was hidden some
			// other way.
			if (m_console.Visible && consoleToolStripMenuItem.Checked) {
				consoleToolStripMenuItem.Checked = false;
				m_console.Hide();
			} else {
				consoleToolStripMenuItem.Checked = true;
				m_console.Show();
			}
		}

		private void saveGraphToImageToolStripMenuItem_Click(object sender, EventArgs e) {
			SaveFileDialog sd = new SaveFileDialog();
			sd.DefaultExt = "*.bmp";
			sd.Filter = "BMP Files|*.bmp";
			sd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			if (sd.ShowDialog() == DialogResult.OK && sd.FileName.Length > 0) {
				// try to save
				try {
					// Any failure while rendering or writing the image ends in the same message
					// box. The dialog offers only BMP and starts in the user's documents folder.
					zedGraph.MasterPane.GetImage().Save(sd.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
				} catch (Exception) {
					MessageBox.Show("We were unable to save your Graph Image, please try again.", "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void printToolStripMenuItem_Click(object sender, EventArgs e) {
			zedGraph.DoPrint();
		}
		#endregion

		#region TreeView Stuff 
		protected void TreeViewInit() {
			tv_ports.HideSelection = false;
			tv_ports.AfterSelect += TreeView_AfterSelect;

      // we need a picture for now
      ImageList images = new ImageList();
			// The images are added in a fixed order, and the index used throughout the form
			// depends on it: 0 usb, 1 database_check, 2 database_alert, 3 info, 4 bar_chart, 5
			// gear_48, 6 spiffygif_20x20.
			images.ImageSize = new Size(20, 20); // normally 16, pseudo hi-res is best at 20 or 32

			// Port
			images.Images.Add(Properties.Resources.usb);
      images.Images.Add(Properties.Resources.database_check);
      images.Images.Add(Properties.Resources.database_alert);
      images.Images.Add(Properties.Resources.info);
      images.Images.Add(Properties.Resources.bar_chart);
      images.Images.Add(Properties.Resources.gear_48);
      images.Images.Add(Properties.Resources.spiffygif_20x20);
      tv_ports.ImageList = images;
		}

		protected void AddPortToTreeView(string pPort) {
			// we must of been empty
			if (tv_ports.Nodes.ContainsKey("empty_ports")) {
				tv_ports.Nodes.RemoveByKey("empty_ports");
			}
      TreeNode node = new TreeNode();
      // The keys follow fixed patterns: "<port>_key" here, and "<port>_device_key",
      // "<port>_series_key" and "<port>_serial_key" for the children. ToggleConnection and
      // UpdateTreeNode look nodes up by these names.
      node.Name = pPort + "_key";
			node.Text = pPort + " (disconnected)";
			// A new port always starts as "(disconnected)" with no Tag, so it counts as a sensor
			// only after detection succeeds.
			node.ImageIndex = node.SelectedImageIndex = 0; // set as usb
      // construct some child nodes
      TreeNode temp = new TreeNode();
      temp.Name = pPort + "_device_key";
      temp.Text = "Device: Unknown";
      temp.ImageIndex = temp.SelectedImageIndex = 2; // set as unknown
      node.Nodes.Add(temp);

      temp = new TreeNode();
      temp.Name = pPort + "_series_key";
      temp.Text = "Series: ";
      temp.ImageIndex = temp.SelectedImageIndex = 4;
      node.Nodes.Add(temp);
      tv_ports.Nodes.Add(node);
		}

		/// <summary>
		/// Only the OK status sets Tag. The rest of the form treats a top-level node with a Tag as
		/// a sensor, connected while its Port is set.
		/// </summary>
		protected void UpdateTreeNode(string pPort, SensorInfo pSensorInfo) {
			// The node is found by key. With no matching node the index is -1, and the indexers
			// that follow throw, which port_SensorUpdate absorbs.
			int indx = tv_ports.Nodes.IndexOfKey(pPort + "_key");
			if (pSensorInfo.Status == DetectStatus.eDS_OK) {
				tv_ports.Nodes[indx].Text = pPort + " (connected)";
        tv_ports.Nodes[indx].Tag = pSensorInfo.Sensor;
				tv_ports.Nodes[indx].ImageIndex = 0; // set as usb
        int deviceIndex = tv_ports.Nodes[indx].Nodes.IndexOfKey(pPort + "_device_key");
        tv_ports.Nodes[indx].Nodes[deviceIndex].Text = "Device: " + pSensorInfo.Sensor.Model;
        tv_ports.Nodes[indx].Nodes[deviceIndex].ImageIndex = 
        tv_ports.Nodes[indx].Nodes[deviceIndex].SelectedImageIndex = 1; 
        TreeNode temp = new TreeNode();
        temp.Name = pPort + "_serial_key";
        temp.Text = "Serial #: " + pSensorInfo.Sensor.Serial;
        temp.ImageIndex = temp.SelectedImageIndex = 3;
        // The serial row goes under the device row, not directly under the port node.
        tv_ports.Nodes[indx].Nodes[deviceIndex].Nodes.Add(temp);
      } else {
        // A status other than OK, locked or unknown leaves the node unchanged.
        if (pSensorInfo.Status == DetectStatus.eDS_LOCKED) {
          tv_ports.Nodes[indx].Text = pPort + " (In use - locked)";
          tv_ports.Nodes[indx].ImageIndex = 2;
          tv_ports.Nodes[indx].SelectedImageIndex = 2;
        }
        else if (pSensorInfo.Status == DetectStatus.eDS_UNKOWN) {
          tv_ports.Nodes[indx].Text = pPort + " (unknown)";
          tv_ports.Nodes[indx].ImageIndex = 2;
          tv_ports.Nodes[indx].SelectedImageIndex = 2;
        }
      }
    }

		protected TreeNode GetSensorNode(TreeNode pNode) {
			// lets go down the stack 
			TreeNode node = pNode;

			// The loop climbs one parent per level, so a serial row at level 2 climbs twice to
			// reach its port node. A null pNode is not accepted.
			if (node.Level > 0) {
				for (int i = pNode.Level; i > 0; --i) {
					node = node.Parent;
				}
			}
			return node;
		}

		private void TreeView_AfterSelect(object sender, TreeViewEventArgs e) {
			TreeNode node = GetSensorNode(e.Node);

			// A node without a Tag has no detected sensor. Selecting it changes nothing else, so
			// the buttons stay as the previous selection left them.
			if (node.Tag != null) {
				// The console filters its lines by sensor, so it is pointed at the newly selected
				// one.
				m_console.SetSensor((cmSensor) node.Tag); // update console to only show transaction of this device

				UpdateStatus((cmSensor) node.Tag);
				EnableSensorButtons(node);

				// Temp for now, lets update the table
				UpdateSensors();
			}
		}

		private cmSensor GetSelectedSensor () {
			if (tv_ports.SelectedNode == null) {
				return null;
			}
			TreeNode selected = GetSensorNode(tv_ports.SelectedNode);
			// Both this and the other sensor lookups rely on the Tag. A port that is still being
			// detected, or that failed detection, returns null.
			if (selected.Tag != null) {
				return (cmSensor) selected.Tag;
			}
			return null;
		}

		protected void UpdateStatus(cmSensor pSensor) {
			lbl_sensorName.Text = pSensor.Model;
      lbl_sensorSerial.Text = pSensor.Serial;
      // Spaces in the model name become underscores in lower case. For example, "Model A" becomes
      // "asset\model_a.jpg", relative to the process's current directory; a missing file falls
      // back to the generic image.
      string imagePath = "asset\\" + pSensor.Model.ToLowerInvariant().Replace(" ", "_") + ".jpg";
      if (File.Exists(imagePath)) {
        pb_sensorImage.ImageLocation = imagePath;
        pb_sensorImage.SizeMode = PictureBoxSizeMode.StretchImage;
      } else {
        imagePath = "asset\\gensensor.jpg";
        pb_sensorImage.ImageLocation = imagePath;
        pb_sensorImage.SizeMode = PictureBoxSizeMode.StretchImage;
      }
    }

		private void lnklb_sensor_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			if (tv_ports.Nodes.Count >= 1 && tv_ports.SelectedNode != null) {
        TreeNode node = tv_ports.SelectedNode;
        // Everything is collapsed, then only the selected branch is expanded, so the selected
        // sensor's details are the only ones open.
        tv_ports.CollapseAll();
        tv_ports.SelectedNode = node;
        tv_ports.SelectedNode.ExpandAll();
        tv_ports.Focus();
			}
		}
		#endregion 

		#region Grpah Stuff 
		private void InitializeGraph() {
			GraphPane pane = zedGraph.GraphPane;
			// The axes have to exist before ShowSensorOutputs indexes YAxisList.
			AddAxis();
			pane.Title.Text = "Real Time Gas Level";

			// Set the XAxis to date type
			pane.XAxis.Type = AxisType.Date;
			// With a Date axis, "T" shows each point's time of day.
			pane.XAxis.Scale.Format = "T";

			zedGraph.AxisChange();
			zedGraph.Invalidate();
			zedGraph.Refresh();
		}

		private void AddAxis() {
			// Add graphs
			GraphPane pane = zedGraph.GraphPane;

			// Axis 0 already exists in a new pane, so it is styled for the eUnknown type rather
			// than added. It is the only axis with a major grid.
			cmDataType _type = new cmDataType(dType.eUnknown, 1);
			pane.YAxisList[0].Title.Text = _type.String;
			pane.YAxisList[0].Scale.FontSpec.FontColor = _type.graphColor;
			pane.YAxisList[0].Title.FontSpec.FontColor = _type.graphColor;
			pane.YAxisList[0].Color = _type.graphColor;
			pane.YAxisList[0].IsVisible = false;
			pane.YAxisList[0].MajorGrid.IsVisible = true;
			
			// add axis (add one extra than we need becasue we start at 0 and not 1)
			for (int i = 1; i < 18; ++i) {
				_type = new cmDataType((dType)i, 1);
				YAxis axis = new YAxis(_type.String);
				pane.YAxisList.Add(axis);
				axis.Scale.FontSpec.FontColor = _type.graphColor;
				axis.Title.FontSpec.FontColor = _type.graphColor;
				axis.Color = _type.graphColor;
				axis.IsVisible = false;
			}

		}

		private Color ChangeGraphColor(Color color, int deg) {
			// returns a color with different degree
			byte r = (byte)(color.R + deg*75);
			byte g = (byte)(color.G + deg*85);
			byte b = (byte)(color.B + deg*65);
		  return Color.FromArgb(255, r, g, b);
		}

    private string GetYAxisName(cmDataType dataType) {
      var dtype = dataType.Type;
      string name = cmDataType.typeStrings[(int)dtype];
      // For example, a temperature axis reads "<name> °F" when Fahrenheit is selected. Pressure
      // types are always in mbar, and every other type follows the PPM/percent choice.
      switch (dtype) {
        case dType.eTemperature:
          name += rb_farenheit.Checked ? " °F" : " °C";
          break;

        case dType.eHumidity:
          name += " %";
          break;

        case dType.ePressure:
        case dType.eCO2Press:
          name += " mbar";
          break;

        default:
          name += rb_gasInPercentage.Checked ? " %" : " PPM";
          break;
      }
      return name;
    }

    private void selectedSensorOnlyToolStripMenuItem_Click(object sender, EventArgs e) {
			if (selectedSensorOnlyToolStripMenuItem.Checked == true) {
				selectedSensorOnlyToolStripMenuItem.Checked = false;
			} else {
				selectedSensorOnlyToolStripMenuItem.Checked = true;
			}
			// force sanity check
			if (selectedSensorOnlyToolStripMenuItem.Checked && showAllSensorsToolStripMenuItem.Checked) {
				showAllSensorsToolStripMenuItem.Checked = false;
			}
			if (!selectedSensorOnlyToolStripMenuItem.Checked && !showAllSensorsToolStripMenuItem.Checked) {
				showAllSensorsToolStripMenuItem.Checked = true;
			}
			UpdateSensors();
    }

    private void showAllSensorsToolStripMenuItem_Click(object sender, EventArgs e) {
			if (showAllSensorsToolStripMenuItem.Checked == true) {
				showAllSensorsToolStripMenuItem.Checked = false;
			} else {
				showAllSensorsToolStripMenuItem.Checked = true;
			}
			// force sanity check
			if (showAllSensorsToolStripMenuItem.Checked && selectedSensorOnlyToolStripMenuItem.Checked) {
				selectedSensorOnlyToolStripMenuItem.Checked = false;
			}
			// Clicking All Sensors while it is already checked unchecks it. With neither mode
			// checked, it is checked again, so that click changes nothing.
			if (!showAllSensorsToolStripMenuItem.Checked && !selectedSensorOnlyToolStripMenuItem.Checked) {
				showAllSensorsToolStripMenuItem.Checked = true;
			}
			UpdateSensors();
		}

		private void clearGraphToolStripMenuItem_Click(object sender, EventArgs e) {
			// clear the data
			ClearData();
		}

		// Helpers 
		private void ClearData() {
			// clear each sensors data
			foreach (TreeNode _node in tv_ports.Nodes) {
				// Tagged sensors are flushed whether or not they are connected, so their old
				// readings do not come back on the next plot.
				if (_node.Level == 0 && _node.Tag != null) {
					((cmSensor) _node.Tag).Data.flushData();
				}
			}
			
			// The curves are dropped and the graph repainted at once, so the plot is empty before
			// the next read.
			zedGraph.GraphPane.CurveList.Clear();
			zedGraph.AxisChange();
			zedGraph.Invalidate();
			zedGraph.Refresh();
		}

		#endregion


	}
// End namespace
}
