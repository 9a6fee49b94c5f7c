using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Xunit;

namespace solvaRia.Tests
{
    /// <summary>
    /// Runs stubs/sensor-sim (a stand-in sensor on a pty linked as /dev/ttyUSB&lt;n&gt;) for one test;
    /// Dispose stops it. Output holds what the sim printed: its READY line and every request and
    /// answer in hex.
    /// </summary>
    public sealed class SimDevice : IDisposable
    {
        static int next = 39;
        readonly Process proc;
        cmSensor sensor;
        readonly StringBuilder output = new StringBuilder();
        public readonly string PortName;

        public string Output { get { lock (output) return output.ToString(); } }

        public SimDevice(string device, params string[] args)
        {
            do PortName = "/dev/ttyUSB" + Interlocked.Increment(ref next);
            while (File.Exists(PortName));
            string exe = Path.Combine(RepoRoot(), "stubs", "sensor-sim", "bin", "Debug", "net48", "sensor-sim.exe");
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" --device " + device + " --link " + PortName + " " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            var ready = new ManualResetEventSlim();
            proc = new Process { StartInfo = psi };
            DataReceivedEventHandler collect = (s, e) =>
            {
                if (e.Data == null) return;
                lock (output) output.AppendLine(e.Data);
                if (e.Data.StartsWith("READY")) ready.Set();
            };
            proc.OutputDataReceived += collect;
            proc.ErrorDataReceived += collect;
            proc.Start();
            proc.BeginOutputReadLine();
            proc.BeginErrorReadLine();
            if (!ready.Wait(10000))
            {
                Dispose();
                throw new Exception("sensor-sim " + device + " not ready within 10 s:\n" + Output);
            }
        }

        static string RepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            if (dir == null) throw new Exception("no stubs/ above " + AppDomain.CurrentDomain.BaseDirectory);
            return dir;
        }

        [DllImport("libc")]
        static extern int kill(int pid, int sig);

        public void Dispose()
        {
            if (sensor != null) sensor.disconnect();
            try
            {
                if (proc.HasExited) return;
                kill(proc.Id, 15);   // SIGTERM: the sim removes its link and exits
                if (!proc.WaitForExit(3000)) proc.Kill();
                proc.WaitForExit();
            }
            catch (InvalidOperationException) { }
        }

        /// <summary>Polls cond every 20 ms for at most ms; true once it holds.</summary>
        public static bool Until(Func<bool> cond, int ms = 5000)
        {
            var sw = Stopwatch.StartNew();
            while (!cond())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Builds a driver in a temporary working directory that holds hexFile (as the drivers name
        /// it, e.g. Radiant\x.hex) holding an Intel HEX end-of-file record, since drivers flash
        /// firmware from there.
        /// </summary>
        public static T WithFirmware<T>(string hexFile, Func<T> build)
        {
            string cwd = Environment.CurrentDirectory;
            string dir = Path.Combine(Path.GetTempPath(), "fw-" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(dir, hexFile.Replace('\\', '/'));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, ":00000001FF\n");
            Environment.CurrentDirectory = dir;
            try { return build(); }
            finally { Environment.CurrentDirectory = cwd; Directory.Delete(dir, true); }
        }

        /// <summary>Connects the driver as GasLab does, Connect(false); Dispose disconnects it.</summary>
        public T Connect<T>(T driver) where T : cmSensor
        {
            sensor = driver;
            Assert.True(driver.Connect(false), "Connect failed\n" + Output);
            return driver;
        }

        /// <summary>
        /// Calls Read(cmDataType, now) for the driver's type t and waits at most 5 s for a value
        /// (asynchronous drivers call back later); returns it in display units (getVal).
        /// </summary>
        public double Read(cmSensor driver, dType t)
        {
            cmDataType type = driver.Data.Type(t);
            Assert.True(type != null, t + " is not among the driver's types\n" + Output);
            int before = type.Count;
            driver.Read(type, DateTime.Now);
            Assert.True(Until(() => type.Count > before), "no " + t + " value arrived\n" + Output);
            return type.getVal();
        }
    }
}
