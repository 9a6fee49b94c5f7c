using ArduinoUploader.Hardware;
using System;
using System.Collections.Generic;
using System.Linq;

namespace solvaRia
{
    /// <summary>
    /// K-series CO2 sensors (K30, K22, K45, the K33 family). Values are read from the sensor's RAM:
    /// over UART with the K-series RAM read (function 0x44) at Address, or over I2C through a
    /// microcontroller loaded with passthrough firmware. Reads are synchronous, and one Read
    /// fetches every type. intModel is the index into the series' model list; 4 and 5 are the
    /// K33 ELG and BLG, which also measure temperature and humidity.
    /// </summary>
    public class kSeries : cmSensor
    {
        /// <summary>
        /// Picks the passthrough frame in readRAM. It is set once in the constructor and must match
        /// the firmware that was uploaded there.
        /// </summary>
        public bool i2cProtocol;

        // RAM addresses of the K-series memory map. CO2 is in ppm, temperature and humidity in
        // hundredths, all signed and high byte first. The sensor ID takes four bytes.
        private const int RAM_CO2 = 0x08;
        private const int RAM_TEMP = 0x12;
        private const int RAM_RH = 0x14;
        private const int RAM_ID = 0x28;

        /// <summary>
        /// x has no known meaning; K30WC passes 0xEE, all others 0.
        /// </summary>
        public kSeries(int model, string port, string name, bool i2c, int kit, int address, int x) : base(port, name)
        {
            Baud = 9600;
            Protocol = packetType.kSeries;
            Address = address;
            intModel = model;
            i2cProtocol = i2c;

            // As cm_ZG09: I2C always needs the board's I2C passthrough firmware, and a nonzero kit
            // over UART gets the UART passthrough. No K-series firmware is known, so the S11
            // files serve. A missing hex file throws here.
            if (i2c)
            {
                Protocol = packetType.I2C;
                upload(@"Senseair\S11_I2C_Passthru.ino.eightanaloginputs.hex", "I2C_Passthru.ino.standard.hex", port, kit);
            }
            else if (kit != 0)
            {
                upload(@"Radiant\ZG9_all_comm.ino.eightanaloginputs.hex", "UART_Passthru.ino.standard.hex", port, kit);
            }
        }

        public kSeries(int model, string port, string name, int address, int x) : this(model, port, name, false, 0, address, x)
        {
        }

        public kSeries(string port, int address, int x) : this(0, port, "auto-detect", false, 0, address, x)
        {
        }

        /// <summary>
        /// Flashes the hex file to the board on port and blocks until it is done. Kit 1 is the
        /// Nano, as for cm_S11; kits outside 1 to 6 also fall back to the Nano.
        /// </summary>
        private void upload(string hexFile, string fileName, string port, int kit)
        {
            ArduinoModel[] boards = { ArduinoModel.NanoR3, ArduinoModel.NanoR3, ArduinoModel.UnoR3, ArduinoModel.Micro,
                ArduinoModel.Leonardo, ArduinoModel.Mega1284, ArduinoModel.Mega2560 };
            PassthroughFirmware.upload(hexFile, fileName, port, kit > 0 && kit < boards.Length ? boards[kit] : ArduinoModel.NanoR3);
        }

        public override void Configure(bool setLogPage = false)
        {
        }

        public override bool HasLogging()
        {
            return false;
        }

        /// <summary>
        /// Asks for CO2 at Address on the opened port. On a valid reply the port stays open, the
        /// types are set and Serial holds the sensor ID as hex pairs, e.g. "12-34-56-78";
        /// otherwise the port is closed again.
        /// </summary>
        public override DetectStatus Detect(string port)
        {
            portName = port;
            if (Connect(false) && readRAM(RAM_CO2, 2) != null)
            {
                Model = getSensorTypes()[0].Title;
                List<byte> id = readRAM(RAM_ID, 4);
                if (id != null)
                {
                    Serial = BitConverter.ToString(id.ToArray());
                }
                return DetectStatus.Ok;
            }
            disconnect();
            return DetectStatus.FAILED;
        }

        /// <summary>
        /// Reads one type from RAM and pushes it. Without a valid reply nothing is pushed. ind is
        /// not used.
        /// </summary>
        public override void Read(dType type, DateTime time, int ind = 0)
        {
            List<byte> data = readRAM(type == dType.TEMP ? RAM_TEMP : type == dType.RH ? RAM_RH : RAM_CO2, 2);
            if (data == null)
            {
                return;
            }
            cmDataType t = Type(type);
            int value = getInt(data, 0, 2, true, false);
            Data.Push(t, value, time);
            writeValueForDataType(t, value);
        }

        /// <summary>
        /// Reads every type, whichever type is passed: frmMain gives these sensors one button.
        /// </summary>
        public override void Read(cmDataType type, DateTime time)
        {
            ReadALL(time);
        }

        public override void ReadALL(DateTime time)
        {
            foreach (cmDataType t in Data.Types)
            {
                Read(t.Type, time);
            }
        }

        /// <summary>
        /// count bytes of RAM from start, or null without a valid reply. The I2C passthrough frame
        /// is the I2C address followed by the K-series I2C write: command RR with the byte count in
        /// its low nibble, the RAM address high byte first, and the byte-wrapped sum of those
        /// three. The board answers with the I2C read: a status byte whose bit 0 marks the
        /// command complete, the data, and the byte-wrapped sum of both.
        /// </summary>
        private List<byte> readRAM(int start, int count)
        {
            if (!i2cProtocol)
            {
                return readMEM(mem.RAM, start, count, false, false);
            }
            List<byte> req = new List<byte> { (byte)Address, (byte)((byte)I2cCommandBytes.RR | count), (byte)(start >> 8), (byte)start };
            req.Add((byte)req.Skip(1).Sum(b => b));
            if (!sendReq(req, false))
            {
                return null;
            }
            List<byte> r = packetBuffer[0];
            if (r.Count < count + 2 || (r[0] & 0x01) == 0 || (byte)r.Take(count + 1).Sum(b => b) != r[count + 1])
            {
                return null;
            }
            return r.GetRange(1, count);
        }

        public override void setValues()
        {
            Data.AddType(new cmDataType(dType.CO2, 1));
            if (intModel == 4 || intModel == 5)
            {
                Data.AddType(new cmDataType(dType.TEMP, 1));
                Data.AddType(new cmDataType(dType.RH, 1));
            }
        }
    }
}
