/*
 * Polls the machine's serial ports and tracks which of them have a detected sensor. A 500 ms timer
 * tick stops the timer, calls PortRefresh and restarts the timer unless Stop or ShutdownManager
 * has run. PortRefresh uses PopulatePorts to sync m_ports with the current port names, then probes
 * every entry still null through DetectSensor. Every notification is raised directly when the
 * caller already runs on the stored UI context, and posted to that context otherwise. So handlers
 * run on the UI thread, and a Post returns before the handler runs.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Threading;

using solvaRia;

namespace GasLab {

    public class PortManager {
        public delegate void Shutdown();
        public delegate void NoPortsFound();
        public delegate void PortUpdate(PortStatus pInfo);
        public delegate void SensorUpdate(SensorInfo sInfo);
        public delegate void SensorEvent(String pLine, int pDir);
        public delegate void BeginSensorDetect(String port);
        public delegate void EndSensorDetect(String port);

        public event NoPortsFound OnNoPortsFound;
        public event PortUpdate OnPortUpdate;
        public event SensorUpdate OnSensorUpdate;
        public event Shutdown OnShutdown;
        public event SensorEvent OnSensorEvent;
        public event BeginSensorDetect OnBeginSensorDetect;
        public event EndSensorDetect OnEndSensorDetect;

        private System.Timers.Timer m_timer;
        /// <summary>
        /// Keyed by port name from SerialPort.GetPortNames; the value stays null until a sensor is
        /// detected, and a null value marks the port for probing on every tick. Adds, removes and
        /// assignments happen under a lock on the dictionary itself.
        /// </summary>
        private Dictionary<string, cmSensor> m_ports = new Dictionary<string, cmSensor>();

        private string m_errorText = "";

        /// <summary>
        /// Compared by reference with SynchronizationContext.Current before each event to decide
        /// between a direct call and Post.
        /// </summary>
        private SynchronizationContext m_uiContext;

        // Set by Stop and ShutdownManager, cleared by Start, so a tick still running then does not
        // start the timer again.
        private bool m_stopped = false;

        /// <summary>
        /// The timer is only configured here; polling begins once Start is called.
        /// </summary>
        public PortManager(SynchronizationContext originalContext) {
            m_uiContext = originalContext;

            m_timer = new System.Timers.Timer();
            m_timer.Interval = 500;
            m_timer.Elapsed += new System.Timers.ElapsedEventHandler(TimerElapsed);
        }

        public void Start() { m_stopped = false; m_timer.Start(); }

        public void Stop() { m_stopped = true; m_timer.Stop(); }

        /// <summary>
        /// Polling is stopped before the sensors are disconnected, so a later tick cannot re-detect
        /// them; OnShutdown is then raised on the UI context.
        /// </summary>
        public void ShutdownManager() {
            m_stopped = true;
            m_timer.Stop();
            DisconnectAllSensors();

            if (m_uiContext != SynchronizationContext.Current) {
                m_uiContext.Post(o => OnShutdown(), null);
            } else {
                OnShutdown();
            }
        }

        /// <summary>
        /// Returns false when the port is not a key in m_ports, since the indexer throws, or when
        /// disconnect throws. A port whose entry is still null returns true without any action.
        /// </summary>
        public bool DisconnectSensor(string pPort) {
            try {
                if (m_ports[pPort] != null) {
                    m_ports[pPort].disconnect();
                }
            } catch (Exception) {
                // Whoops! 
                return false;
            }

            return true;
        }

        public void DisconnectAllSensors() {
            // Disconnect from all ports (so we can do firmware update)
            List<string> keys;
            // The keys are copied under the lock so the loop does not enumerate the dictionary
            // while the timer thread adds or removes entries.
            lock (m_ports) { keys = m_ports.Keys.ToList(); }
            foreach (string port in keys) {
                try {
                    if (m_ports[port] != null) { m_ports[port].disconnect(); }
                } catch (Exception) { }
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread. Stopping first keeps a slow
        /// probe from overlapping the next tick, and the finally block restarts polling even when
        /// the refresh throws.
        /// </summary>
        private void TimerElapsed(Object sender, System.Timers.ElapsedEventArgs e) {
            m_timer.Stop();
            try {
                PortRefresh();
            } catch (Exception) { }    // our UI may have changed!
            finally { if (!m_stopped) { m_timer.Start(); } }
        }

        protected void PopulatePorts() {
            List<string> ports = SerialPort.GetPortNames().ToList();

            // Removals are checked only when the counts differ. For example, with COM3 and COM4
            // tracked and only COM3 present, 1 differs from 2, so COM4 is disconnected, removed
            // and reported as Remove.
            if (ports.Count != m_ports.Count) {
                // Check for removal
                string[] keys = m_ports.Keys.ToArray();
                foreach (string key in keys) {
                    if (!ports.Contains(key)) {
                        DisconnectSensor(key);

                        lock (m_ports) { m_ports.Remove(key); }            // Yep, there's one less now...
                        if (m_uiContext != SynchronizationContext.Current) {
                            m_uiContext.Post(o => OnPortUpdate(new PortStatus(key, PortAction.Remove)), null);
                        } else {
                            OnPortUpdate(new PortStatus(key, PortAction.Remove));
                        }
                    }
                }
            }

            // With no ports at all, OnNoPortsFound is raised again on every tick.
            if (ports.Count > 0) {
                try {
                    foreach (string pname in ports) {
                        if (!m_ports.ContainsKey(pname)) {
                            // Added with a null sensor, so PortRefresh probes it later in this
                            // same tick.
                            lock (m_ports) { m_ports.Add(pname, null); }

                            // notify of new port
                            if (m_uiContext != SynchronizationContext.Current) {
                                m_uiContext.Post(o => OnPortUpdate(new PortStatus(pname, PortAction.Add)), null);
                            } else {
                                OnPortUpdate(new PortStatus(pname, PortAction.Add));
                            }
                        }
                    }
                } catch (Exception) {
                    m_errorText = "Error retrieving Sensor List";
                }
            } else {
                if (m_uiContext != SynchronizationContext.Current) {
                    m_uiContext.Post(o => OnNoPortsFound(), null);
                } else {
                    OnNoPortsFound();
                }
            }
        }

        private void PortRefresh() {
            // if anything is added or deleted, update now
            PopulatePorts();

            // A snapshot, because DetectSensor assigns into m_ports while this loop runs.
            foreach (string port in m_ports.Keys.ToList()) {
                if (m_ports[port] == null) {
                    DetectSensor(port);
                }
            }
        }

        private void DetectSensor(string port) {
            DetectSensor detect = new DetectSensor();

            // Begin sensor detection
            if (m_uiContext != SynchronizationContext.Current) {
                m_uiContext.Post(o => OnBeginSensorDetect(port), null);
            } else {
                OnBeginSensorDetect(port);
            }

            // Runs on the timer thread and blocks it; no other tick starts until this returns.
            // A port where no sensor answers, or that cannot be opened (a probe then throws), is
            // reported unknown; its entry stays null, so it is probed again on the next tick.
            SensorInfo si = null;
            try {
                si = detect.QueryPort(port);
            } catch (Exception) { }
            si = si ?? new SensorInfo { PortName = port, Status = DetectStatus.eDS_UNKOWN };

            if (si.Sensor != null) {
                // The sensor keeps the context current on the thread running detection, and its
                // log lines are routed through LogEvent to OnSensorEvent.
                si.Sensor.CallerContext = SynchronizationContext.Current;
                si.Sensor.OnLogEvent += new cmSensor.LogEvent(LogEvent);

                // Only a found sensor replaces the null entry, which ends probing for this port.
                lock (m_ports) { m_ports[port] = si.Sensor; }
            }

            // End sensor detection
            if (m_uiContext != SynchronizationContext.Current) {
                m_uiContext.Post(o => OnEndSensorDetect(port), null);
            } else {
                OnEndSensorDetect(port);
            }

            // Update UI
            if (m_uiContext != SynchronizationContext.Current) {
                // Sent for every probe, including the unknown status when no sensor was found.
                m_uiContext.Post(o => OnSensorUpdate(si), null);
            } else {
                OnSensorUpdate(si);
            }
        }

        protected void LogEvent(String pLine, int pDir) {
            if (m_uiContext != SynchronizationContext.Current) {
                m_uiContext.Post(o => OnSensorEvent(pLine, pDir), null);
            } else {
                OnSensorEvent(pLine, pDir);
            }
        }
    }
}
