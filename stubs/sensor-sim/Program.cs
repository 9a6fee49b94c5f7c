// Stands in for: a real sensor device on a serial port. Opens a pty pair, links --link to the
// slave, prints "READY <link>", then answers the driver's requests through the chosen Device.
//   mono sensor-sim.exe --device NAME --link /dev/ttyUSB<n> [--address N] [--co2 N] [--temp X]
//        [--rh X] [--ch4 N] [--o2 X] [--pm1 N --pm25 N --pm10 N] [--i2c] [--chunked] [--mute N]
//        [--key value ...]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace SensorSim
{
    /// <summary>
    /// Collects each --key value pair into the device's Readings (a key with no value reads
    /// "true"), picks the Device class whose DeviceAttribute carries the --device name, then loops:
    /// every 20 ms poll appends bytes and lets Answer consume whole frames, 200 ms of quiet hands a
    /// partial frame over once more before dropping it, and every 200 ms Tick may send output
    /// unasked. Unlike a real sensor, --chunked splits each reply into two writes 30 ms apart, and
    /// --mute N logs the N-th reply without sending it.
    /// </summary>
    static class Program
    {
        static string link;
        static int mute, answered;

        static int Main(string[] args)
        {
            var opts = new Dictionary<string, string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (!args[i].StartsWith("--")) { Console.Error.WriteLine("unexpected argument " + args[i]); return 2; }
                bool hasValue = i + 1 < args.Length && !args[i + 1].StartsWith("--");
                opts[args[i].Substring(2)] = hasValue ? args[++i] : "true";
            }
            string name;
            if (!opts.TryGetValue("device", out name) || !opts.TryGetValue("link", out link))
            {
                Console.Error.WriteLine("usage: sensor-sim --device NAME --link PATH [--address N] [--key value ...]");
                Console.Error.WriteLine("devices: " + string.Join(", ", DeviceTypes().Keys));
                return 2;
            }
            Type type;
            if (!DeviceTypes().TryGetValue(name, out type))
            {
                Console.Error.WriteLine("unknown device " + name + "; devices: " + string.Join(", ", DeviceTypes().Keys));
                return 2;
            }
            var dev = (Device)Activator.CreateInstance(type);
            dev.Readings = opts;
            if (opts.ContainsKey("address")) dev.Address = dev.GetInt("address", dev.Address);
            dev.Init();
            bool chunked = opts.ContainsKey("chunked");
            mute = dev.GetInt("mute", 0);

            var pty = new Pty();
            Pty.Link(pty.SlaveName, link);
            new Thread(WaitForSignal) { IsBackground = true }.Start();
            Console.WriteLine("READY " + link);
            Console.Out.Flush();

            var input = new List<byte>();
            DateTime lastByte = DateTime.Now, lastTick = DateTime.Now;
            while (true)
            {
                byte[] got = pty.Read(20);
                if (got.Length > 0)
                {
                    input.AddRange(got);
                    lastByte = DateTime.Now;
                    Process(dev, input, pty, chunked);
                }
                else if (input.Count > 0 && (DateTime.Now - lastByte).TotalMilliseconds >= 200)
                {
                    dev.Idle = true;
                    Process(dev, input, pty, chunked);
                    dev.Idle = false;
                    if (input.Count > 0) { Console.WriteLine("<< " + Show(input) + "  (incomplete, dropped)"); input.Clear(); }
                }
                if ((DateTime.Now - lastTick).TotalMilliseconds >= 200)
                {
                    lastTick = DateTime.Now;
                    var output = new List<byte>();
                    dev.Tick(output);
                    if (output.Count > 0) Send(pty, output, chunked);
                }
            }
        }

        static Dictionary<string, Type> DeviceTypes()
        {
            var map = new Dictionary<string, Type>();
            foreach (Type t in typeof(Program).Assembly.GetTypes())
                foreach (DeviceAttribute a in t.GetCustomAttributes(typeof(DeviceAttribute), false))
                    map[a.Name] = t;
            return map;
        }

        static void Process(Device dev, List<byte> input, Pty pty, bool chunked)
        {
            while (input.Count > 0)
            {
                var output = new List<byte>();
                int used = Math.Min(dev.Answer(input, output), input.Count);
                if (used <= 0) return;
                Console.WriteLine("<< " + Show(input.GetRange(0, used)));
                input.RemoveRange(0, used);
                if (output.Count > 0 && ++answered == mute) Console.WriteLine(">> (muted) " + Show(output));
                else if (output.Count > 0) Send(pty, output, chunked);
                else Console.WriteLine(">> (no answer)");
            }
        }

        static void Send(Pty pty, List<byte> output, bool chunked)
        {
            Console.WriteLine(">> " + Show(output));
            byte[] all = output.ToArray();
            if (!chunked || all.Length < 2) { pty.Write(all); return; }
            int half = all.Length / 2;
            pty.Write(all.Take(half).ToArray());
            Thread.Sleep(30);
            pty.Write(all.Skip(half).ToArray());
        }

        /// <summary>Hex bytes, plus the text when every byte is printable or CR/LF.</summary>
        static string Show(IList<byte> data)
        {
            string hex = string.Join(" ", data.Select(b => b.ToString("X2")));
            if (data.All(b => (b >= 0x20 && b < 0x7F) || b == 13 || b == 10))
                hex += "  \"" + Encoding.ASCII.GetString(data.ToArray()).Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
            return hex;
        }

        static void WaitForSignal()
        {
            var signals = new[] {
                new Mono.Unix.UnixSignal(Mono.Unix.Native.Signum.SIGTERM),
                new Mono.Unix.UnixSignal(Mono.Unix.Native.Signum.SIGINT) };
            Mono.Unix.UnixSignal.WaitAny(signals);
            Pty.Unlink(link);
            Console.WriteLine("EXIT");
            Console.Out.Flush();
            Environment.Exit(0);
        }
    }
}
