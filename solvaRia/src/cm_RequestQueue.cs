using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace solvaRia
{
    /// <summary>
    /// Runs a configuration dialog's requests to a sensor one at a time, since a driver has only
    /// one reply handler. Each callback is brought onto the dialog's thread. Not every driver
    /// calls back for a sensor that stays silent, so every request has a time-out after which it
    /// ends with the value given for silence. It outlasts a driver's own three one-second tries,
    /// whose last tick would otherwise clear the next request's reply handler.
    /// </summary>
    public class cm_RequestQueue
    {
        private readonly Form owner;
        private readonly cmSensor sensor;
        private readonly Label status;
        private readonly Timer timer = new Timer();
        private readonly Queue<Action> steps = new Queue<Action>();
        private Action timedOut;
        private int current;
        private int last;
        private bool failed;

        public cm_RequestQueue(Form owner, cmSensor sensor, Label status)
        {
            this.owner = owner;
            this.sensor = sensor;
            this.status = status;
            timer.Tick += (s, e) => timedOut();
        }

        /// <summary>
        /// Queues a request; done gets its result on the dialog's thread, or silent when no result
        /// came within timeout ms.
        /// </summary>
        public void Add<T>(Action<Action<T>> request, T silent, Action<T> done, int timeout = 4000)
        {
            steps.Enqueue(() =>
            {
                int id = current = ++last;
                Action<T> finish = v =>
                {
                    if (id != current)
                    {
                        return;
                    }
                    current = 0;
                    timer.Stop();
                    if (!owner.IsDisposed)
                    {
                        done(v);
                        next();
                    }
                };
                timedOut = () =>
                {
                    // The driver's handler may wait for this reply for ever.
                    sensor.receiveDataPacket = null;
                    finish(silent);
                };
                timer.Interval = timeout;
                timer.Start();
                request(v =>
                {
                    if (!owner.IsDisposed)
                    {
                        owner.BeginInvoke(finish, v);
                    }
                });
            });
            next();
        }

        /// <summary>
        /// Queues a reading. No answer, or the -1 a driver gives after an incomplete reply, skips
        /// done and keeps Loaded from enabling the settings; the readings after it up to Loaded
        /// are then not sent.
        /// </summary>
        public void Get(Action<Action<int>> request, Action<int> done, int timeout = 4000)
        {
            Add(cb =>
            {
                if (failed)
                {
                    cb(-1);
                }
                else
                {
                    request(cb);
                }
            }, -1, v =>
            {
                if (v < 0)
                {
                    failed = true;
                }
                else
                {
                    done(v);
                }
            }, timeout);
        }

        /// <summary>
        /// Queues a write. Its result is not shown: the reading queued after it shows what the
        /// sensor holds.
        /// </summary>
        public void Set(Action<Action<bool>> request, bool silent = false)
        {
            Add(request, silent, ok => { });
        }

        /// <summary>
        /// Queues an address change. The sensor's Address follows, and goes back when the sensor
        /// does not answer at the new one.
        /// </summary>
        public void SetAddress(Action<int, Action<bool>> set, Action<Action<int>> get, int address)
        {
            int old = sensor.Address;
            Add<bool>(cb => set(address, cb), false, ok =>
            {
                if (ok)
                {
                    sensor.Address = address;
                }
            });
            Add(get, -1, v =>
            {
                if (v != address)
                {
                    sensor.Address = old;
                }
            });
        }

        /// <summary>
        /// Queues a calibration and shows its result in the status line.
        /// </summary>
        public void Calibrate(Action<Action<bool>> request)
        {
            status.Text = "Calibrating...";
            Add(request, false, ok => status.Text = ok ? "Calibration done." : "Calibration failed.");
        }

        /// <summary>
        /// Queues the end of a reading: the settings are enabled once every value came in, else
        /// the status line tells that the sensor did not answer.
        /// </summary>
        public void Loaded(Control settings)
        {
            steps.Enqueue(() =>
            {
                settings.Enabled = !failed;
                status.Text = failed ? NoAnswer : "";
                failed = false;
            });
            next();
        }

        public const string NoAnswer = "The sensor did not answer.";

        private void next()
        {
            while (current == 0 && steps.Count > 0)
            {
                steps.Dequeue()();
            }
        }
    }
}
