/*
 * Drives a SAN-11 CO2 sensor over a serial port by sending ASCII commands that begin with "SAN-11
 * " and collecting replies through the base class's receiveDataPacket hook. A device-information
 * request gathers reply bytes until they end in CR LF, then parses the comma-separated key=value
 * fields into the public serial-number, log-period, man-down and alarm-index fields. A log
 * download gathers bytes under a one-second timer that restarts on each chunk, and after three
 * ticks it detaches the handler. It then pushes each valid CO2 reading into Data and passes the
 * raw text to the caller's callback. Log text loaded from elsewhere goes through the same line
 * parser.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Timers;
using Timer = System.Timers.Timer;

namespace solvaRia
{
    public class cm_SAN11 : cmSensor
    {
        List<ReadCommand> readCommands;

        public bool i2cProtocol;
        public int serialNumber = 0;
        public int logPeriodIndex = 0;
        public int manDownOn = 0;
        public int hiAlarmIndex = 0;
        public int loAlarmIndex = 0;

        public cm_SAN11(String port, String name, int address, bool i2c = false, int kit = 0) :
            base(port, name)
        {
            // Serial settings are 57600 baud with no parity.
            Baud = 57600;
            Protocol = packetType.OTHER;
            config = true;
            PAR = Parity.None;
            Address = address;
        }

        public override bool Calibrate(dType type, int val, int ind = 0)
        {
            return false;
        }

        public override void Configure(bool setLogPage = false)
        {
            // The form is shown modally, so Configure returns only after it closes.
            cm_frmConfigSAN11 cf = new cm_frmConfigSAN11(this);
            if (setLogPage)
                cf.tabConfig.SelectedIndex = 2;
            cf.ShowDialog();
        }

        public override DetectStatus Detect(string port)
        {
            return default(DetectStatus);
        }

        public override bool HasLogging()
        {
            return true;
        }

        public override void packetReceived(List<byte> packet)
        {
        }

        public override void Read(dType type, DateTime time, int ind = 0)
        {
            // not implemented
        }
        public override void Read(cmDataType type, DateTime time)
        {
            // not implemented
        }

        public override void setValues()
        {
            // The request is only sent here and the reply is parsed later on a timer or receive
            // callback, so the public fields may still hold old values when setValues returns.
            getDeviceInformation();
            Data.AddType(new cmDataType(dType.CO2, 1));
        }

        void getDeviceInformation()
        {
            List<byte> packet = new List<byte>();
            packet.AddRange(new byte[] { (byte)'S', (byte)'A', (byte)'N', (byte)'-', (byte)'1', (byte)'1', (byte)' ', (byte)'I' });
            // The command is "SAN-11 I"; a reply arrives through receiveDataPacket.
            sendPacket(packet);

            List<byte> readPacket = new List<byte>();
            Timer timer = new Timer(1000);
            int retries = 0;
            // Each tick clears the port and counts; on the third tick the handler is removed and
            // whatever bytes arrived are parsed. The count is not reset when data arrives, so
            // three ticks in total end the wait.
            timer.Elapsed += delegate (object sender, ElapsedEventArgs e) {
                retries++;
                clearPort();
                if (retries > 2)
                {
                    if (timer != null)
                    {
                        timer.Stop();
                        timer = null;
                    }

                    receiveDataPacket = null;
                    parseDeviceInformationPacket(readPacket);
                }
            };

            receiveDataPacket = delegate (List<byte> rcvPacket) {
                // Stopping and starting again restarts the one-second interval, so a tick only
                // comes a full second after the latest chunk.
                if (timer != null)
                {
                    timer.Stop();
                    timer.Start();
                }
                readPacket.AddRange(rcvPacket);
                // Parsing happens here once the reply ends in CR LF. Then the timer stops and the
                // handler goes, so neither touches a request sent after this one.
                if (checkDeviceInformationPacket(readPacket))
                {
                    parseDeviceInformationPacket(readPacket);
                    timer?.Stop();
                    receiveDataPacket = null;
                }
            };
        }

        /// <summary>
        /// True only when the buffer ends in CR (13) then LF; a buffer of fewer than two bytes is
        /// never complete.
        /// </summary>
        bool checkDeviceInformationPacket(List<byte> packet)
        {
            int len = packet.Count;
            if (len < 2)
                return false;
            byte secondLast = packet[len - 2];
            char last = (char)packet[len - 1];
            if (secondLast == 13 && last == '\n')
            {
                return true;
            }
            return false;
        }

        void parseDeviceInformationPacket(List<byte> packet)
        {
            // The trailing CR LF is trimmed so the last field's value holds no line ending.
            string responseString = new ASCIIEncoding().GetString(packet.ToArray()).TrimEnd('\r', '\n');
            string[] fields = responseString.Split(',');

            // Fields are read by position: 0 is the serial number, 2 the log period, 3 man-down, 4
            // the high alarm and 5 the low alarm; field 1 is not read. Each value is the text
            // after the first '='.
            string[] keyValue = fields[0].Split('=');
            serialNumber = Convert.ToInt32(keyValue[1]);

            keyValue = fields[2].Split('=');
            string label = keyValue[1];
            // A value of "300s" gives index 3, which setLoggingPeriod(3) sends back as "P300". A
            // label not listed leaves the previous index as it was.
            switch (label)
            {
                case "30s":
                    logPeriodIndex = 0;
                    break;

                case "60s":
                    logPeriodIndex = 1;
                    break;

                case "120s":
                    logPeriodIndex = 2;
                    break;

                case "300s":
                    logPeriodIndex = 3;
                    break;

                case "600s":
                    logPeriodIndex = 4;
                    break;

                case "900s":
                    logPeriodIndex = 5;
                    break;
            }

            keyValue = fields[3].Split('=');
            manDownOn = Convert.ToInt32(keyValue[1]);

            keyValue = fields[4].Split('=');
            label = keyValue[1];
            // Both alarm fields map the same five labels to indices 0 to 4, the values that
            // setHiAlarmThreshold and setLoAlarmThreshold send.
            switch (label)
            {
                case "5000ppm":
                    hiAlarmIndex = 0;
                    break;

                case "5000ppm TWA":
                    hiAlarmIndex = 1;
                    break;

                case "10000ppm":
                    hiAlarmIndex = 2;
                    break;

                case "15000ppm":
                    hiAlarmIndex = 3;
                    break;

                case "30000ppm":
                    hiAlarmIndex = 4;
                    break;
            }

            keyValue = fields[5].Split('=');
            label = keyValue[1];
            switch (label)
            {
                case "5000ppm":
                    loAlarmIndex = 0;
                    break;

                case "5000ppm TWA":
                    loAlarmIndex = 1;
                    break;

                case "10000ppm":
                    loAlarmIndex = 2;
                    break;

                case "15000ppm":
                    loAlarmIndex = 3;
                    break;

                case "30000ppm":
                    loAlarmIndex = 4;
                    break;
            }
        }

        public void setSerialNumber(string serialNumber)
        {
        }

        public void resetMemory()
        {
            List<byte> packet = new List<byte>();
            packet.AddRange(new byte[] { (byte)'S', (byte)'A', (byte)'N', (byte)'-', (byte)'1', (byte)'1', (byte)' ', (byte)'R', (byte)'E', (byte)'S' });
            // No reply is awaited for this command, nor for the calibration commands below.
            sendPacket(packet);
        }

        public void ambientCalibrate()
        {
            List<byte> packet = new List<byte>();
            packet.AddRange(new byte[] { (byte)'S', (byte)'A', (byte)'N', (byte)'-', (byte)'1', (byte)'1', (byte)' ', (byte)'A', (byte)'I', (byte)'R' });
            sendPacket(packet);
        }

        public void zeroCalibrate()
        {
            List<byte> packet = new List<byte>();
            packet.AddRange(new byte[] { (byte)'S', (byte)'A', (byte)'N', (byte)'-', (byte)'1', (byte)'1', (byte)' ', (byte)'N', (byte)'2' });
            sendPacket(packet);
        }

        public void resetRTC()
        {
            // Twelve digits of the PC's local time, two each for year, month, day, hour, minute
            // and second, appended straight after "TC".
            string timestamp = DateTime.Now.ToString("yyMMddHHmmss");
            string instructionString = "SAN-11 TC" + timestamp;
            List<byte> packet = new List<byte>();
            packet.AddRange(Encoding.ASCII.GetBytes(instructionString));
            sendPacket(packet);
        }

        public void setLoggingPeriod(int index)
        {
            // Index 0 to 5 appends a three-digit period in seconds, for example index 1 sends
            // "SAN-11 P060". Any other index sends "SAN-11 P" with nothing after it.
            string instructionString = "SAN-11 P";
            switch (index)
            {
                case 0:
                    instructionString += "030";
                    break;

                case 1:
                    instructionString += "060";
                    break;

                case 2:
                    instructionString += "120";
                    break;

                case 3:
                    instructionString += "300";
                    break;

                case 4:
                    instructionString += "600";
                    break;

                case 5:
                    instructionString += "900";
                    break;

            }
            List<byte> packet = new List<byte>();
            packet.AddRange(Encoding.ASCII.GetBytes(instructionString));
            sendPacket(packet);
        }

        public void setManDown(int manDownOn)
        {
            // The integer is sent as decimal text, so 1 sends "SAN-11 M1".
            string instructionString = "SAN-11 M" + Convert.ToString(manDownOn);
            List<byte> packet = new List<byte>();
            packet.AddRange(Encoding.ASCII.GetBytes(instructionString));
            sendPacket(packet);
        }

        public void setHiAlarmThreshold(int index)
        {
            // The index is sent as decimal text, so index 2 sends "SAN-11 H2".
            string instructionString = "SAN-11 H" + Convert.ToString(index);
            List<byte> packet = new List<byte>();
            packet.AddRange(Encoding.ASCII.GetBytes(instructionString));
            sendPacket(packet);
        }

        public void setLoAlarmThreshold(int index)
        {
            string instructionString = "SAN-11 L" + Convert.ToString(index);
            List<byte> packet = new List<byte>();
            packet.AddRange(Encoding.ASCII.GetBytes(instructionString));
            sendPacket(packet);
        }

        public void downloadDatalog(Action<string> callback)
        {
            List<byte> packet = new List<byte>();
            // The command is "SAN-11 D"; the log arrives in chunks of unknown count, so the end is
            // found only by silence.
            packet.AddRange(new byte[] { (byte)'S', (byte)'A', (byte)'N', (byte)'-', (byte)'1', (byte)'1', (byte)' ', (byte)'D' });
            sendPacket(packet);

            List<byte> readPacket = new List<byte>();
            Timer timer = new Timer(1000);
            int retries = 0;
            timer.Elapsed += delegate (object sender, ElapsedEventArgs e) {
                retries++;
                clearPort();
                if (retries > 2)
                {
                    if (timer != null)
                    {
                        timer.Stop();
                        timer = null;
                    }

                    receiveDataPacket = null;
                    // On this path the callback runs on the timer's thread-pool thread, not the
                    // caller's thread.
                    parseLog(readPacket, callback);
                }
            };

            receiveDataPacket = delegate (List<byte> rcvPacket) {
                if (timer != null)
                {
                    timer.Stop();
                    timer.Start();
                }
                // Chunks are only appended here; parsing waits for the timer.
                readPacket.AddRange(rcvPacket);
            };
            // Started here, so a device that sends nothing, as with an empty log, also ends after
            // three ticks.
            timer.Start();
        }

        /// <summary>
        /// Column positions in one comma-separated log line, from 0 for Year up to 10 for Alarm.
        /// </summary>
        enum SAN11LogEnum
        {
            Year,
            Month,
            Day,
            Hour,
            Minute,
            Second,
            Gas,
            Temperature,
            Humidity,
            Pressure,
            Alarm
        };

        private void parseLogFileForGraph(string dataFile)
        {
            // Splitting on CR and LF each and removing empty entries turns CRLF line endings into
            // clean lines with no blanks between them.
            string[] lines = dataFile.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            foreach (string line in lines)
            {
                // Lines whose first field is "0" or "11", or that have fewer than ten fields, are
                // skipped by the check below.
                string[] csvData = line.Split(',');
                // Minimum of valid data
                if (csvData[0] != "0" && csvData[0] != "11" && csvData.Length >= 10)
                {
                    try
                    {
                        // Attempt to read a single line of data file.
                        int Year = Convert.ToInt32(csvData[(int)SAN11LogEnum.Year]);
                        int Month = Convert.ToInt32(csvData[(int)SAN11LogEnum.Month]);
                        int Day = Convert.ToInt32(csvData[(int)SAN11LogEnum.Day]);
                        int Hour = Convert.ToInt32(csvData[(int)SAN11LogEnum.Hour]);
                        int Minute = Convert.ToInt32(csvData[(int)SAN11LogEnum.Minute]);
                        int Second = Convert.ToInt32(csvData[(int)SAN11LogEnum.Second]);
                        // An out-of-range date or time component throws here, and the whole line
                        // is dropped by the catch.
                        DateTime time = new DateTime(Year, Month, Day, Hour, Minute, Second);

                        // Gas is read as an integer, so a value with a decimal point makes the
                        // line fail and be skipped.
                        int gas = Convert.ToInt32(csvData[(int)SAN11LogEnum.Gas]);
                        double temperature = Convert.ToDouble(csvData[(int)SAN11LogEnum.Temperature], CultureInfo.InvariantCulture);
                        double humidity = Convert.ToDouble(csvData[(int)SAN11LogEnum.Humidity], CultureInfo.InvariantCulture);
                        // The temperature, humidity and alarm values are parsed only as a check
                        // and then discarded.
                        short alarm = Convert.ToInt16(csvData[(int)SAN11LogEnum.Alarm]);

                        // Only the gas reading is stored, under the first registered data type
                        // with index 0.
                        Data.Push(Data.Types[0], gas, time, 0, false);
                    }
                    catch (Exception) { }
                }
            }
        }

        private void parseLog(List<byte> packet, Action<string> callback)
        {
            // ASCIIEncoding turns any byte above 127 into '?'.
            string responseString = new ASCIIEncoding().GetString(packet.ToArray());

            // Process data for the chart
            parseLogFileForGraph(responseString);

            // The callback gets the full decoded text, including lines the chart parse skipped,
            // and an empty string when nothing arrived.
            callback.Invoke(responseString);
        }

        public void loadDataFile(string file)
        {
            // The argument is treated as log text and parsed directly, not opened as a path.
            parseLogFileForGraph(file);
        }
    }
}
