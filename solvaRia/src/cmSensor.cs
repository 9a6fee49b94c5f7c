using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace solvaRia
{
    /// <summary>
    /// Base of every sensor driver. It owns the serial port, reads it on a background thread (Mono
    /// never raises SerialPort.DataReceived) and hands each received chunk to receiveDataPacket when
    /// a handler is set, else to packetReceived. sendReq, readMEM and readln are synchronous: while
    /// one of them waits, the received bytes go to it instead.
    /// </summary>
    public abstract class cmSensor
    {
        public delegate void UpdateUI();
        public event UpdateUI OnUpdateUIEvent;

        /// <summary>
        /// pDir is 0 for System, 1 for Host and 2 for Sensor.
        /// </summary>
        public delegate void LogEvent(String pLine, int pDir);
        public event LogEvent OnLogEvent;

        public string portName;
        public string Name;
        public string Model = "";
        public string Serial = "";
        public cmDataSet Data;
        public SerialPort Port;
        public int Baud = 9600;
        public Parity PAR = Parity.None;
        public packetType Protocol = packetType.OTHER;
        public int Address = 254;
        public bool config = false;
        public int intModel = -1;
        public int PacketTimeout = 500;
        /// <summary>
        /// Waits after opening the port, for devices that reset when DTR changes.
        /// </summary>
        public bool bConnectWait = false;
        /// <summary>
        /// [0] holds the last reply frame of sendReq.
        /// </summary>
        public List<List<byte>> packetBuffer = new List<List<byte>>() { new List<byte>() };
        public ReceiveDataPacket receiveDataPacket;
        public SynchronizationContext CallerContext;
        /// <summary>
        /// Repeat request: sendReq sends a request again when no reply came. Sensors that must not
        /// get a request twice (K30WC) set it false.
        /// </summary>
        public bool repReq = true;
        public bool isLogging;
        public DateTime lastRead;
        public int intervalThresh = 0;
        public bool SpeedUp;

        /// <summary>
        /// True while a synchronous request waits or a reply handler is installed.
        /// </summary>
        public bool BUSY
        {
            get { return waiting || receiveDataPacket != null; }
        }

        private RichTextBox term;
        private PortReader reader;
        private readonly object sync = new object();
        private volatile bool waiting;
        private List<byte> reply = new List<byte>();
        private List<byte> lineBuffer = new List<byte>();
        private DateTime lastSend = DateTime.MinValue;

        public cmSensor(string port, string name)
        {
            portName = port;
            Name = name;
            Data = new cmDataSet(name);
            Data.Parent = this;
        }

        public abstract void Configure(bool setLogPage = false);
        public abstract bool HasLogging();
        public abstract void Read(cmDataType type, DateTime time);
        public abstract void Read(dType type, DateTime time, int ind = 0);
        public abstract void setValues();

        public virtual bool Calibrate(dType type, int val, int ind = 0)
        {
            return false;
        }

        public virtual DetectStatus Detect(string port)
        {
            return DetectStatus.FAILED;
        }

        /// <summary>
        /// Unsolicited bytes, when no receiveDataPacket handler is set.
        /// </summary>
        public virtual void packetReceived(List<byte> packet)
        {
        }

        public virtual void ReadALL(DateTime time)
        {
            foreach (cmDataType t in Data.Types.ToList())
            {
                Read(t, time);
            }
        }

        public override string ToString()
        {
            return Name + " - " + Model + " [" + portName + "]";
        }

        public static Series[] getSensorTypes()
        {
            return new Series[] {
                new Series("K-Series", true, "K30", "K30 FR", "K22", "K45"),
                new Series("K33-Series", true, "K33 LP", "K33 ICB", "K33 ICB-F", "K33 BAT", "K33 ELG", "K33 BLG"),
                new Series("MH-Z92/95", false, "MH-Z92", "MH-Z95"),
                new Series("COZIR (GSS)", false, "GSS 0-1%", "GSS 0-5%", "GSS 0-20%", "GSS 0-65%", "GSS 0-100%"),
                new Series("Gascard", false, "Gascard NG"),
                new Series("OX100", false, "OX-100"),
                new Series("Flux", false, "Flux"),
                new Series("AQ500", false, "AQ500"),
                new Series("iAQ-2000", false, "iAQ-2000"),
                new Series("MH-Z", false, "MH-Z16", "MH-Z14A", "MH-Z19"),
                new Series("G-Series", false, "G100 0-5000ppm", "G100 0-1%", "G100 0-5%", "G100 0-10%", "G100 0-20%"),
                new Series("pSense", false, "SQ-100"),
                new Series("K30WC", false, "K30WC"),
                new Series("CI1000", false, "CI1000"),
                new Series("Backplane", false, "Backplane"),
                new Series("EC/MX-Series", true, "EC200 CO", "EC200 O2", "EC200 H2S", "EC200 NO2", "EC200 ET", "EC200 CL2",
                    "EC200 N2O", "EC200 SOH", "MX200 O2", "MX200 CO 5%", "MX200 CO 100%", "LOX O2"),
                new Series("T6XXX", false, "T6613", "T6713", "T6615", "T6715"),
                new Series("LP8", false, "LP8"),
                new Series("Figaro", true, "CDM7160"),
                new Series("S11", true, "S11"),
                new Series("ZG-Series", true, "ZG09"),
                new Series("Sprintir MCU", false, "Sprintir 0-1%/2%", "Sprintir 0-65%", "Sprintir 0-100%"),
                new Series("SAN11", false, "SAN-11"),
                new Series("Cubic", false, "CU1100", "CU1100H/iD", "PM2008U", "PM5003U", "SHT-CH4"),
                new Series("MicroHybrid", false, "MicroHybrid"),
                new Series("TecMicro", false, "TecMicro"),
                new Series("DM72", false, "DM72"),
                new Series("Nevada Nano", false, "MPS Flammable")
            };
        }

        // ------------------------------------------------------------------ connection

        /// <summary>
        /// Opens the port with Baud and PAR, or reuses a Port that another sensor on the same port
        /// handed over, starts the reader and then declares the data types through setValues.
        /// </summary>
        public bool Connect(bool i2c)
        {
            try
            {
                if (Port == null)
                {
                    Port = new SerialPort(portName, Baud, PAR, 8, StopBits.One);
                }
                if (!Port.IsOpen)
                {
                    Port.Open();
                    if (bConnectWait)
                    {
                        Thread.Sleep(1000);
                    }
                }
            }
            catch (Exception ex)
            {
                writeLine("Could not open " + portName + ": " + ex.Message, 0);
                Port = null;
                return false;
            }
            reader = PortReader.Join(Port, this);
            setValues();
            return Port != null;
        }

        /// <summary>
        /// Stops reading and closes the port, unless another sensor still shares it.
        /// </summary>
        public void disconnect()
        {
            receiveDataPacket = null;
            if (reader != null)
            {
                reader.Leave(this);
                reader = null;
            }
            else if (Port != null && Port.IsOpen)
            {
                try { Port.Close(); } catch (Exception) { }
            }
            Port = null;
        }

        /// <summary>
        /// Called by the reader thread with each chunk read from the port.
        /// </summary>
        private void received(List<byte> chunk)
        {
            lock (sync)
            {
                if (waiting)
                {
                    reply.AddRange(chunk);
                    Monitor.PulseAll(sync);
                    return;
                }
                lineBuffer.AddRange(chunk);
                if (lineBuffer.Count > 4096)
                {
                    lineBuffer.RemoveRange(0, lineBuffer.Count - 4096);
                }
                Monitor.PulseAll(sync);
            }

            // A driver installs its handler just after sending, so a reply that comes back at once
            // waits briefly for it.
            ReceiveDataPacket handler = receiveDataPacket;
            for (int i = 0; handler == null && i < 10 && (DateTime.Now - lastSend).TotalMilliseconds < 100; i++)
            {
                Thread.Sleep(2);
                handler = receiveDataPacket;
            }
            try
            {
                if (handler != null)
                {
                    handler(chunk);
                }
                else
                {
                    packetReceived(chunk);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(Name + ": " + ex.Message);
            }
        }

        // ------------------------------------------------------------------ sending

        /// <summary>
        /// Writes the packet as it is. Any reply goes to receiveDataPacket or packetReceived.
        /// </summary>
        public void sendPacket(List<byte> packet)
        {
            if (reader != null)
            {
                reader.owner = this;
            }
            lastSend = DateTime.Now;
            Port.Write(packet.ToArray(), 0, packet.Count);
        }

        /// <summary>
        /// Sends the packet, with the checksum of Protocol when addChecksum is set, and waits at
        /// most PacketTimeout for the reply, which is left in packetBuffer[0]. Without a reply the
        /// request is sent again, up to tries times in all, while repReq allows it.
        /// </summary>
        public bool sendReq(List<byte> packet, bool addChecksum, int tries = 2)
        {
            List<byte> frame = new List<byte>(packet);
            if (addChecksum)
            {
                addProtocolChecksum(frame);
            }
            for (int attempt = 0; attempt < tries; attempt++)
            {
                List<byte> answer;
                lock (sync)
                {
                    reply = new List<byte>();
                    waiting = true;
                }
                try
                {
                    writeHex(frame, 1);
                    sendPacket(frame);
                    answer = waitReply(PacketTimeout);
                }
                finally
                {
                    waiting = false;
                }
                if (answer.Count > 0)
                {
                    packetBuffer = new List<List<byte>>() { answer };
                    writeHex(answer, 2);
                    raiseUpdateUI();
                    return true;
                }
                if (!repReq)
                {
                    break;
                }
            }
            packetBuffer = new List<List<byte>>() { new List<byte>() };
            writeLine("No response", 0);
            return false;
        }

        private void addProtocolChecksum(List<byte> frame)
        {
            switch (Protocol)
            {
                case packetType.ascii:
                    frame.Add(0x0D);
                    frame.Add(0x0A);
                    break;
                case packetType.kSeries:
                case packetType.modBus:
                    addCRC(ref frame);
                    break;
                case packetType.AQ:
                    // The byte-wrapped sum of the bytes between the checksum slot and the end
                    // marker goes into slot 1.
                    byte chk = 0;
                    for (int i = 2; i < frame.Count - 1; i++)
                    {
                        chk += frame[i];
                    }
                    frame[1] = chk;
                    break;
                case packetType.cmsBP:
                case packetType.cmos7:
                    // One trailing byte: the byte-wrapped sum of the frame.
                    byte sum = 0;
                    foreach (byte b in frame)
                    {
                        sum += b;
                    }
                    frame.Add(sum);
                    break;
            }
        }

        /// <summary>
        /// Waits until the reply forms a whole frame, or until no byte has come for a while once
        /// some have; returns what came.
        /// </summary>
        private List<byte> waitReply(int timeout)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            lock (sync)
            {
                int seen = 0;
                while (true)
                {
                    if (reply.Count > 0 && frameComplete(reply))
                    {
                        break;
                    }
                    int left = (int)(end - DateTime.Now).TotalMilliseconds;
                    if (left <= 0)
                    {
                        break;
                    }
                    seen = reply.Count;
                    Monitor.Wait(sync, seen > 0 ? Math.Min(left, 100) : left);
                    if (seen > 0 && reply.Count == seen)
                    {
                        break;
                    }
                }
                return new List<byte>(reply);
            }
        }

        /// <summary>
        /// Whether a reply is complete by its own framing: a line for ascii, and the length that a
        /// Modbus or K-series reply gives for itself. Other frames end after a pause.
        /// </summary>
        private bool frameComplete(List<byte> r)
        {
            if (Protocol == packetType.ascii)
            {
                return r[r.Count - 1] == 0x0A;
            }
            if (Protocol == packetType.AQ || Protocol == packetType.ir || r.Count < 3)
            {
                return false;
            }
            int fn = r[1];
            if ((fn & 0x80) != 0)
            {
                return r.Count >= 5;
            }
            switch (fn)
            {
                case 0x03:
                case 0x04:
                case 0x44:
                case 0x46:
                    return r.Count >= r[2] + 5;
                case 0x06:
                case 0x10:
                    return r.Count >= 8;
            }
            return false;
        }

        /// <summary>
        /// Reads count registers (INPUT: Modbus 0x04, HOLDING: 0x03) or count bytes (RAM: K-series
        /// 0x44, EEPROM: 0x46) from start at Address. Returns only the data, high byte first, or
        /// null when no valid reply came. logHex also writes the data to the terminal.
        /// </summary>
        public List<byte> readMEM(mem area, int start, int count, bool logHex, bool reserved)
        {
            List<byte> req;
            switch (area)
            {
                case mem.INPUT:
                case mem.HOLDING:
                    req = new List<byte> { (byte)Address, (byte)(area == mem.INPUT ? 0x04 : 0x03), (byte)(start >> 8), (byte)start, (byte)(count >> 8), (byte)count };
                    break;
                case mem.RAM:
                case mem.EEPROM:
                    req = new List<byte> { (byte)Address, (byte)(area == mem.RAM ? 0x44 : 0x46), (byte)(start >> 8), (byte)start, (byte)count };
                    break;
                default:
                    return null;
            }
            addCRC(ref req);
            if (!sendReq(req, false))
            {
                return null;
            }
            List<byte> r = packetBuffer[0];
            if (r.Count < 5 || r[1] != req[1] || r.Count < r[2] + 5 || !validateCRC(r))
            {
                return null;
            }
            List<byte> data = r.GetRange(3, r[2]);
            if (logHex)
            {
                writeHex(data, 2, "data");
            }
            return data;
        }

        /// <summary>
        /// Discards what has come in and not been read.
        /// </summary>
        public void clearPort()
        {
            lock (sync)
            {
                lineBuffer.Clear();
            }
            try
            {
                if (Port != null && Port.IsOpen)
                {
                    Port.DiscardInBuffer();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Reads one text line from what has come in, waiting at most PacketTimeout for its end;
        /// without a line end it gives whatever came.
        /// </summary>
        public string readln()
        {
            DateTime end = DateTime.Now.AddMilliseconds(PacketTimeout);
            lock (sync)
            {
                int nl;
                while ((nl = lineBuffer.IndexOf(0x0A)) < 0 && DateTime.Now < end)
                {
                    Monitor.Wait(sync, Math.Max(1, (int)(end - DateTime.Now).TotalMilliseconds));
                }
                int take = nl < 0 ? lineBuffer.Count : nl + 1;
                string line = Encoding.ASCII.GetString(lineBuffer.GetRange(0, take).ToArray());
                lineBuffer.RemoveRange(0, take);
                return line.TrimEnd('\r', '\n');
            }
        }

        /// <summary>
        /// The packet as ASCII text, line ends included.
        /// </summary>
        public string asText(List<byte> packet)
        {
            return Encoding.ASCII.GetString(packet.ToArray());
        }

        // ------------------------------------------------------------------ checksums and values

        /// <summary>
        /// Appends the Modbus RTU CRC16, low byte first.
        /// </summary>
        public void addCRC(ref List<byte> packet)
        {
            ushort crc = crc16(packet, packet.Count);
            packet.Add((byte)(crc & 0xFF));
            packet.Add((byte)(crc >> 8));
        }

        /// <summary>
        /// True when the last two bytes, or the two after a reply's data (count at [2]) when more
        /// bytes follow, are the Modbus CRC16 of what precedes them.
        /// </summary>
        public bool validateCRC(List<byte> packet)
        {
            if (packet.Count < 3)
            {
                return false;
            }
            if (crcAt(packet, packet.Count - 2))
            {
                return true;
            }
            int end = packet[2] + 3;
            return end + 2 < packet.Count && crcAt(packet, end);
        }

        private bool crcAt(List<byte> packet, int pos)
        {
            ushort crc = crc16(packet, pos);
            return packet[pos] == (byte)(crc & 0xFF) && packet[pos + 1] == (byte)(crc >> 8);
        }

        private static ushort crc16(List<byte> packet, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= packet[i];
                for (int b = 0; b < 8; b++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return crc;
        }

        /// <summary>
        /// The first number in the text, or -255 when it holds none. A leading minus counts only
        /// when signed is set.
        /// </summary>
        public double getDigits(string s, bool signed)
        {
            int i = 0;
            while (i < s.Length && !char.IsDigit(s[i]))
            {
                i++;
            }
            if (i == s.Length)
            {
                return -255;
            }
            int start = (signed && i > 0 && s[i - 1] == '-') ? i - 1 : i;
            while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.'))
            {
                i++;
            }
            double val;
            if (!double.TryParse(s.Substring(start, i - start), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out val))
            {
                return -255;
            }
            return val;
        }

        /// <summary>
        /// How many of Data.Types are of that type.
        /// </summary>
        public int has(dType type, bool any = false)
        {
            return Data.Types.Count(t => t.Type == type);
        }

        public cmDataType Type(dType type, int ind = 0)
        {
            return Data.Type(type, ind);
        }

        /// <summary>
        /// len bytes from start as one number, high byte first unless lowFirst.
        /// </summary>
        public int getInt(List<byte> a, int start, int len, bool signed, bool lowFirst)
        {
            long val = 0;
            for (int i = 0; i < len; i++)
            {
                val = (val << 8) | a[lowFirst ? start + len - 1 - i : start + i];
            }
            if (signed && (val & (1L << (len * 8 - 1))) != 0)
            {
                val -= 1L << (len * 8);
            }
            return (int)val;
        }

        /// <summary>
        /// The bytes as characters, NULs kept.
        /// </summary>
        public string getString(List<byte> a, int start, int len)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = start; i < start + len && i < a.Count; i++)
            {
                sb.Append((char)a[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Appends v as two bytes, high byte first, the order getInt reads.
        /// </summary>
        public void addVal(ref List<byte> a, int v)
        {
            a.Add((byte)(v >> 8));
            a.Add((byte)v);
        }

        /// <summary>
        /// Appends s cut or padded to width bytes; the padding is NUL, or spaces when nulPad is
        /// false.
        /// </summary>
        public void addString(ref List<byte> a, string s, int width, bool nulPad)
        {
            s = s ?? "";
            for (int i = 0; i < width; i++)
            {
                a.Add(i < s.Length ? (byte)s[i] : (byte)(nulPad ? 0 : ' '));
            }
        }

        // ------------------------------------------------------------------ terminal

        public void setTerm(ref RichTextBox term)
        {
            this.term = term;
        }

        public void writeValueForDataType(cmDataType t, int value)
        {
            writeLine("\t\t" + t.String + " = " + t.getString((int)(value * t.Mult)), 1);
        }

        /// <summary>
        /// Bytes in hex without zero padding: {0x0A, 0xFF} gives "0xA 0xFF".
        /// </summary>
        public void writeHex(List<byte> packet, int dir = 1, string note = "")
        {
            string line = "";
            foreach (byte k in packet)
            {
                line += "0x" + k.ToString("X") + " ";
            }
            line += "            " + note + " ";
            writeLine(line, dir);
        }

        /// <summary>
        /// dir 0 is System, 1 Host and 2 Sensor. Writes to the terminal given by setTerm, on its
        /// own thread, and raises OnLogEvent.
        /// </summary>
        public void writeLine(string line, int dir)
        {
            string linestart = "";
            switch (dir)
            {
                case 0:
                    linestart = " System>>>  ";
                    break;
                case 1:
                    linestart = "     Host>>>  ";
                    break;
                case 2:
                    linestart = " Sensor>>>  ";
                    break;
            }
            string text = linestart + line + "\n" + (dir != 1 ? "\n" : "");
            RichTextBox box = term;
            if (box != null && !box.IsDisposed)
            {
                MethodInvoker append = () =>
                {
                    box.AppendText(text);
                    box.SelectionStart = box.Text.Length;
                    box.ScrollToCaret();
                };
                if (box.InvokeRequired)
                {
                    box.BeginInvoke(append);
                }
                else
                {
                    append();
                }
            }
            LogEvent log = OnLogEvent;
            if (log != null)
            {
                raise(() => log(line, dir));
            }
        }

        private void raiseUpdateUI()
        {
            UpdateUI update = OnUpdateUIEvent;
            if (update != null)
            {
                raise(() => update());
            }
        }

        /// <summary>
        /// Runs the call on CallerContext: at once when there is none or this is its thread, else
        /// posted, since that thread may itself be waiting on this sensor.
        /// </summary>
        private void raise(Action call)
        {
            SynchronizationContext context = CallerContext;
            if (context == null || context == SynchronizationContext.Current)
            {
                call();
            }
            else
            {
                context.Post(o => call(), null);
            }
        }

        // ------------------------------------------------------------------ reader

        /// <summary>
        /// One reader thread per open SerialPort, shared by the sensors on it. Each chunk goes to
        /// the sensor that last wrote to the port, since that is the one waiting for a reply.
        /// </summary>
        private class PortReader
        {
            private static readonly Dictionary<SerialPort, PortReader> readers = new Dictionary<SerialPort, PortReader>();
            private readonly SerialPort port;
            private readonly List<cmSensor> users = new List<cmSensor>();
            private volatile bool stop;
            public volatile cmSensor owner;

            private PortReader(SerialPort port)
            {
                this.port = port;
            }

            public static PortReader Join(SerialPort port, cmSensor sensor)
            {
                lock (readers)
                {
                    PortReader r;
                    if (!readers.TryGetValue(port, out r))
                    {
                        r = new PortReader(port);
                        readers[port] = r;
                        Thread t = new Thread(r.run);
                        t.IsBackground = true;
                        t.Name = "reader " + port.PortName;
                        t.Start();
                    }
                    if (!r.users.Contains(sensor))
                    {
                        r.users.Add(sensor);
                    }
                    if (r.owner == null)
                    {
                        r.owner = sensor;
                    }
                    return r;
                }
            }

            public void Leave(cmSensor sensor)
            {
                lock (readers)
                {
                    users.Remove(sensor);
                    if (owner == sensor)
                    {
                        owner = users.FirstOrDefault();
                    }
                    if (users.Count == 0)
                    {
                        stop = true;
                        readers.Remove(port);
                        try { port.Close(); } catch (Exception) { }
                    }
                }
            }

            private void run()
            {
                while (!stop)
                {
                    try
                    {
                        if (!port.IsOpen)
                        {
                            break;
                        }
                        int n = port.BytesToRead;
                        if (n <= 0)
                        {
                            Thread.Sleep(5);
                            continue;
                        }
                        byte[] buf = new byte[n];
                        int got = port.Read(buf, 0, n);
                        cmSensor to = owner;
                        if (got > 0 && to != null && !stop)
                        {
                            to.received(buf.Take(got).ToList());
                        }
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(20);
                    }
                }
            }
        }
    }
}
