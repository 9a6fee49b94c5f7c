/*
 * Drives a multi-sensor device on a serial port. Measurements come from MODBUS input-register
 * reads, while identification, EEPROM configuration, calibration and log download use AQ frames
 * that start with 0xCC and end with 0xDD. Detect must run first: it loads the EEPROM image into
 * CONF through getConfig, then setValues and getSensors build SensorTypes and Data.Types from the
 * device's sensor table, and the Read methods and aqCal index into those lists. Protocol and
 * packetBuffer[0] are shared state, so each method sets the framing it needs and takes the reply
 * it needs right after each sendReq. AQsenType holds one sensor's code, slot, kind and scale
 * factors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;


namespace solvaRia
{
    /// <summary>
    /// Every AQ command here is a byte list that starts with 0xCC and ends with 0xDD, and its
    /// second byte is the slot that addChecksum fills.
    /// </summary>
    public class cmAQ500 : cmSensor
    {
        /// <summary>
        /// Holds the decoded EEPROM image. getConfig replaces it on every call, and FlattenConfig
        /// serializes it back in the same field order.
        /// </summary>
        public eep_map CONF;
        /// <summary>
        /// Holds one entry per non-zero slot in the device's sensor table, in slot order. aqCal's
        /// ind argument indexes this list, not the slot number.
        /// </summary>
        public List<AQsenType> SensorTypes;
        /// <summary>
        /// The address defaults to 254. Protocol starts as MODBUS, the framing that the register
        /// reads use; the AQ methods set their own framing when they run.
        /// </summary>
        public cmAQ500(string port, string name,int address=254) : base(port, name)
        {
            Address = address;
            Baud = 115200;
            PacketTimeout = 500;
            Protocol = packetType.MODBUS;
            config = true;
            bConnectWait = true;
        }


        /// <summary>
        /// Detect does not set Protocol, so it sends in whatever framing is current, which is
        /// MODBUS right after construction.
        /// </summary>
        public override DetectStatus Detect(string port)
        {
            Connect(false);
          if (sendReq(new List<byte>() { 0xCC,0x10,0x10,0x00,0xDD},true))
            {
                // Any non-empty reply counts as a device being present. The reply's content is not
                // checked here.
                List<byte> packet = packetBuffer[0];
                if (packet != null && packet.Count > 0)
                {
                    // The EEPROM read has to come before setValues, because Serial and Model come
                    // from CONF and not from the sensor table.
                    getConfig();
                    // The serial is the four EEPROM serial bytes as hex pairs, for example
                    // "0A-1B-2C-3D". A failed EEPROM read leaves Serial and Model as they were.
                    if (CONF.name != null)
                    {
                        Serial = CONF.serial[0].ToString("X2") + "-" + CONF.serial[1].ToString("X2") + "-" + CONF.serial[2].ToString("X2") + "-" + CONF.serial[3].ToString("X2");
                        Model = CONF.name.Replace("\0", "");
                    }
                    // setValues rebuilds SensorTypes and Data.Types, so the Read methods only work
                    // after a successful Detect.
                    setValues();
                    return DetectStatus.SUCCESS;
                }
            }
         //If we get to here then we have not returned SUCCESS
         disconnect();
            return DetectStatus.FAILED;
        }
        public override bool HasLogging()
        {
            return true;
        }
        /// <summary>
        /// Reads eight input registers starting at register 1. Each value is two bytes, high byte
        /// first, so slot ind sits at bytes ind*2 and ind*2+1. Each type of that kind is read from
        /// its own slot, which is its position in Data.Types, as in the other overloads.
        /// </summary>
        public override void Read(dType type,DateTime time,int ind = 0)
        {
            Protocol = packetType.MODBUS;
            // One MODBUS read fetches all eight registers. The code then decodes the values it
            // needs from those 16 bytes.
            List<byte> inp = readMEM(mem.INPUT, 1, 8, false,false);
            if (inp == null)
            {
                MessageBox.Show("Sensor is not responding");
                return;
            }

            // has counts how many registered types are of this kind, and Type(type, i) returns the
            // i-th one, so several sensors of one kind are all read.
            int c = has(type);
            for(int i=0;i<c;i++)
            {
                cmDataType dt = Type(type,i);
                ind = Data.Types.IndexOf(dt);
                // Raw bytes 0x01, 0xF4 give (1 << 8) + 244 = 500. The raw value is pushed, and
                // only the log line is scaled: with Mult 10 it shows 5000.
                ushort val = (ushort)((inp[ind * 2] << 8) + inp[(ind * 2) + 1]);
                Data.Push(dt,val,time,0);
                writeLine("\t\t" + dt.String + " = " + (val * dt.Mult).ToString(), 1);
            }
                
        }

        public override void Read(cmDataType type,DateTime time)
        {
            Protocol = packetType.MODBUS;
            List<byte> inp = readMEM(mem.INPUT, 1, 8, false, false);
            if (inp == null)
            {
                MessageBox.Show("Sensor is not responding");
                return;
            }
            // type must already be in Data.Types. Otherwise IndexOf returns -1 and indexing inp at
            // -2 throws ArgumentOutOfRangeException.
            int ind = Data.Types.IndexOf(type);
            ushort val = (ushort)((inp[ind * 2] << 8) + inp[(ind * 2) + 1]);
            Data.Push(type, val, time, 0,false);
            writeLine("\t\t" + type.String + " = " + (val * type.Mult).ToString(), 1);
        }
        public override void ReadALL(DateTime time)
        {
            Protocol = packetType.MODBUS;
            List<byte> inp = readMEM(mem.INPUT, 1, 8, false,false);
            if (inp == null)
            {
                MessageBox.Show("Sensor is not responding");
                return;
            }
            // Each type reads the register at its own position in Data.Types. getSensors adds at
            // most eight types, which matches the eight registers fetched.
            foreach(cmDataType dt in Data.Types)
            {
                int ind = Data.Types.IndexOf(dt);
                ushort val = (ushort)((inp[ind * 2] << 8) + inp[(ind * 2) + 1]);
                Data.Push(dt, val, time, 0,false);
                writeLine("\t\t" + dt.String + " = " + (val*dt.Mult).ToString(), 1);
            }

        }

        public override bool Calibrate(dType type,int val,int ind = 0)
        {
            return true;
        }
        public override void Configure(bool setLogPage=false)
        {
            // Reloads CONF from the device so the dialog starts from current EEPROM contents. If
            // the read fails, CONF stays freshly allocated but empty.
            getConfig();
            cm_frmAQ500Config frm = new cm_frmAQ500Config(this);
            if(setLogPage)
            {
                // Opens the dialog on its second tab instead of the first.
                frm.tabControl1.SelectedIndex = 1;
            }
            frm.ShowDialog();

        }

        public override void setValues()
        {
            // If getSensors gets no reply, or a reply shorter than 26 bytes, Data.Types stays
            // empty and SensorTypes keeps its previous list.
            Data.Types.Clear();
            getSensors();
        }

        public override void packetReceived(List<byte> packet)
        {
        }

        public bool aqCal_Cozir(int ind,int val)
        {
            Protocol = packetType.AQ;
            // The target value is divided by PPMMulti before it is sent. Example: 2000 with
            // PPMMulti 10 becomes 200.
            double mult = SensorTypes[ind].PPMMulti;
            List<byte> cmd = new List<byte>();
            if(val==0)
            {
                cmd = new List<byte>() { 0xCC, 0x00, 0x95, 0x00, 0xDD };
            }
            else if(val==400)
            {
                cmd = new List<byte>() { 0xCC, 0x00, 0x96, 0x00, 0xDD };
            }
            else
            {
                // The cast truncates, so 2005 / 10 = 200.5 is sent as 200.
                val = (int)(val / mult);
                cmd = new List<byte>() { 0xCC, 0x00, 0x9F };
                string str = val.ToString();
                // The value travels as ASCII decimal digits after two length bytes. For 200 the
                // bytes are 0x04, 0x03, '2', '0', '0'.
                cmd.Add((byte)(str.Length + 1));
                cmd.Add((byte)str.Length);
                foreach(char c in str)
                {
                    cmd.Add((byte)c);
                }
                cmd.Add(0xDD);
            }
            if (!sendReq(cmd, true))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Encodes the value like aqCal_Cozir, except that only 0 has a fixed frame; 400 is sent as
        /// digits.
        /// </summary>
        public bool aqCal_ECMX(int ind,int val)
        {
            Protocol = packetType.AQ;
            double mult = SensorTypes[ind].PPMMulti;
            List<byte> cmd = new List<byte>();
            if(val==0)
            {
                cmd = new List<byte>() { 0xCC, 0x00, 0x95, 0x00, 0xDD };
            }
            else
            {
                val = (int)(val / mult);
                cmd = new List<byte>() { 0xCC, 0x00, 0x9F };
                string str = val.ToString();
                cmd.Add((byte)(str.Length + 1));
                cmd.Add((byte)str.Length);
                foreach (char c in str)
                {
                    cmd.Add((byte)c);
                }
                cmd.Add(0xDD);
            }
            if (!sendReq(cmd, true))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Protocol is not set here. Through aqCal it is already AQ, because aqCal and
        /// aqSetCommandByte both set it first.
        /// </summary>
        public bool aqCal_K(int ind,int val,byte pos = 0x67)
        {
            // pos goes into byte 6 of a fixed ten-byte frame. aqCal passes 103 (equal to the 0x67
            // default), 50 or 66.
            List<byte> cmd = new List<byte>() { 0xCC, 0x00, 0xD0, 0x05, 0x02, 0x00, pos, 0x7C, 0x00, 0xDD };
            if(val==0)
            {
                // Byte 8 selects the operation: 0x07 for a zero target and 0x06 for any other
                // value.
                cmd[8] = 0x07;
            }
            else
            {
                cmd[8] = 0x06;
            }
            return sendReq(cmd, true);
        }
        /// <summary>
        /// Like aqCal_K, this relies on the caller to have set Protocol. Only a CO2 type picks the
        /// first pair of opcodes; every other type gets the second pair.
        /// </summary>
        public bool aqCal_MH(dType typ,int ind,int val)
        {
            List<byte> cmd = new List<byte>() { 0xCC, 0x00 };
            // Integer division by 1000: 2500 becomes 2, and 999 becomes 0, which then takes the
            // zero-point branch.
            val /= 1000;
            if (val == 0)
            {
                if (typ == dType.CO2)
                {
                    cmd.Add(0xF2);
                }
                else
                {
                    cmd.Add(0xF4);
                }
                cmd.Add(0x00);
                cmd.Add(0xDD);
            }
            else
            {
                if (typ == dType.CO2)
                {
                    cmd.Add(0xF1);
                }
                else
                {
                    cmd.Add(0xF3);
                }
                // The digits are encoded as in aqCal_Cozir: "2" gives 0x02, 0x01, '2'.
                String str = val.ToString();
                cmd.Add((byte)(str.Length + 1));
                cmd.Add((byte)str.Length);
                foreach (char c in str)
                {
                    cmd.Add((byte)c);
                }
                cmd.Add(0xDD);
            }
            return sendReq(cmd, true);
        }
        public bool aqSetCommandByte(int val)
        {
            Protocol = packetType.AQ;
            List<byte> cmd = new List<byte> { 0xCC, 0x00, 0x30, 0x02, 0x00, 0x06, 0xDD };
            // val is sent big-endian in bytes 4 and 5: 6 gives 0x00, 0x06. Bits above 16 are lost
            // in the byte casts.
            cmd[4] = (byte)(val >> 8);
            cmd[5] = (byte)(val & 0xFF);
            return sendReq(cmd, true);
        }
        /// <summary>
        /// Command word 6 is sent before any sensor-specific calibration. If it fails, nothing else
        /// is sent. If the sensor-specific call fails, calibration fails too.
        /// </summary>
        public bool aqCal(int ind,int val)
        {
            Protocol = packetType.AQ;
            // The command word goes out before the sensor-specific frame.
            if(!aqSetCommandByte(6))
            {
                MessageBox.Show("calibration failed!");
                return false;
            }
            bool done = true;
            // Codes that match no case leave done true, so only command word 6 is sent, and the
            // method still reports success. Table entries 0x31 to 0x33 carry codes 5 to 7, so they
            // are calibrated through the Cozir cases.
            switch(SensorTypes[ind].Code)
            {
                case 0x01:
                    done = aqCal_K(ind, val, 103);        //K30 co2
                    break;
                case 0x04:
                    done = aqCal_K(ind, val, 50);        //k33 above 1% scale
                    break;
                case 0x05:                      //k33 unknown
                    done = aqCal_Cozir(ind, val);
                    break;
                case 0x06:                      //k33 500
                    done = aqCal_Cozir(ind, val);
                    break;
                case 0x07:                      //k33 1500
                    done = aqCal_Cozir(ind, val);
                    break;
                case 0x08:                      //ox100
                    if(val==0)
                    {
                        done = aqSetCommandByte(1);
                    }
                    else
                    {
                        done = aqSetCommandByte(2);
                    }
                    break;
                case 0x0C: //k33 1%
                    done = aqCal_K(ind, val, 66);
                    break;
                case 0x17:  //MH-Z25
                    done = aqCal_MH(dType.CO2,ind,val);
                    break;
                case 0x18:  //MH-Z25
                    done = aqCal_MH(dType.CH4, ind, val);
                    break;
                case 0x21:  //ECM2
                    done = aqCal_ECMX(ind, val);
                    break;
            }
            if (!done)
            {
                MessageBox.Show("calibration failed!");
                return false;
            }
            MessageBox.Show("Calibration Complete!");
            return true;
        }

        /// <summary>
        /// Wraps the read in comm mode 1 and switches back to mode 0 afterwards. Each switch is
        /// tried twice, 500 ms apart, and null is returned if both tries fail.
        /// </summary>
        public List<byte> readEEPROM_AQ(byte address, byte length)
        {
            if (!setCommMode(1))
            {
                Thread.Sleep(500);
                if (!setCommMode(1))
                {
                    return null;
                }
            }
            
            List<byte> toReturn = new List<byte>();
            Protocol = packetType.AQ;
            List<byte> packet = new List<byte>() { 0xCC, 0x00, 0x60, 0x02, 0x32, 0x00, 0xDD };
            byte thislength = 0;
            // Reads in blocks of at most 32 bytes. A 255-byte request makes seven 32-byte reads at
            // addresses 0, 32, …, 192, then one 31-byte read at 224.
            while (length > 0)
            {
                thislength = length;
                if (thislength > 32)
                {
                    thislength = 32;
                }
                // Byte 4 carries the block length and byte 5 the start address. The frame is
                // reused, so both are overwritten on each pass.
                packet[4] = thislength;
                packet[5] = address;
                // The payload starts at offset 3 of the reply. Any reply shorter than 16 bytes, or
                // too short to hold the block, counts as no response.
                if(sendReq(packet,true)&&packetBuffer[0].Count>=16&&packetBuffer[0].Count>=thislength+3)
                {

                    // Only the payload is kept. Bytes 0 to 2 of the reply are header.
                    toReturn.AddRange(packetBuffer[0].GetRange(3, thislength));
                }
                else
                {
                    MessageBox.Show("no response");
                    setCommMode(0);
                    return null;
                }
                // address is a byte, so reads that run past 255 wrap back to 0.
                length -= thislength;
                address += thislength;
            }
            // A failed switch back to mode 0 discards the data that was read, even though every
            // block arrived.
            if (!setCommMode(0))
            {
                Thread.Sleep(500);
                if (!setCommMode(0))
                {
                    return null;
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Consumes the caller's list: each block sent is removed from data, so the list is empty
        /// after a successful write.
        /// </summary>
        public bool writeEEPROM_AQ(byte address, List<byte> data)
        {
            Protocol = packetType.AQ;
            if (!setCommMode(1))
            {
                return false;
            }
            // Writes in blocks of eight bytes. A 216-byte image takes 27 writes at addresses 0, 8,
            // …, 208.
            byte maxln = 0x08;
            byte thislength = 0x00;
            List<byte> packet = new List<byte>();
            while (data.Count > 0)
            {
                if (data.Count > maxln)
                {
                    thislength = maxln;
                }
                else
                {
                    thislength = (byte)data.Count;
                }
                //CC, chk, 50, ln(+2), 08, addr, dat[], DD
                packet = new List<byte>() { 0xCC, 0x00, 0x50 };
                // The length field is the payload size plus 2, counting the length and address
                // bytes themselves.
                packet.Add((byte)(thislength + 2));
                packet.Add(thislength);
                packet.Add(address);
                packet.AddRange(data.GetRange(0, thislength));
                packet.Add(0xDD);
                if (!sendReq(packet, true))
                {
                    MessageBox.Show("write error");
                    setCommMode(0);
                    return false;
                }
                // Removing the sent bytes keeps data.GetRange(0, thislength) pointing at the next
                // block on the following pass.
                data.RemoveRange(0, thislength);
                address += thislength;
            }
            setCommMode(0);
            return true;

        }
        /// <summary>
        /// With arrConf given, the device is not read and the buffer is parsed instead. keepSN
        /// keeps the previous serial rather than taking bytes 4 to 7.
        /// </summary>
        public void getConfig(List<byte> arrConf = null,bool keepSN = false)
        {
            // old keeps the previous serial for keepSN, because CONF is replaced on the next line.
            eep_map old = CONF;
            CONF = new eep_map();
            int ind = 0;
            // The arrays are allocated before the read, so CONF has them even when the read fails
            // and the method returns early.
            CONF.sensor_def = new sensor_definition[8];
            CONF.displayOrder = new byte[4];
            CONF.drives = new drive_output[10];
            CONF.param = new uint[4];


            // Reads 255 bytes from address 0, and retries once after 500 ms.
            if (arrConf == null)
            {
                arrConf = readEEPROM_AQ(0, 0xFF);

            }
            if (arrConf == null)
            {
                Thread.Sleep(500);

                arrConf = readEEPROM_AQ(0, 0xFF);
                if (arrConf == null)
                {
                    return;
                }
            }
            CONF.version = arrConf[0];
            CONF.hardwareID = arrConf[1];
            CONF.buildID = getInt(arrConf, 2, 2, true,false);
            if (!keepSN)
            {
                // With keepSN set and no previous serial, serial stays unassigned.
                CONF.serial = arrConf.GetRange(4, 4).ToArray();
            }
            else
            {
                if (old.serial != null)
                {
                    CONF.serial = old.serial;
                }
            }
            CONF.name = getString(arrConf, 8, 21);
            CONF.displayLine1 = getString(arrConf, 29, 40);
            CONF.displayLine2 = getString(arrConf, 69, 40);
            CONF.sensor_def = new sensor_definition[8];
            // Eight type/address pairs fill bytes 109–124, and the log interval follows at
            // 125–126.
            ind = 109;
            for (int i = 0; i < 8; i++)
            {
                CONF.sensor_def[i].type = arrConf[ind++];
                CONF.sensor_def[i].addr = arrConf[ind++];
            }
            // Seven single-byte settings take 127–133, and the display order takes 134–137.
            CONF.log_interval = (uint)getInt(arrConf, 125, 2, false, false);
            ind = 127;
            CONF.pump_period = arrConf[ind++];
            CONF.pump_mode = arrConf[ind++];
            CONF.pump_pwm = arrConf[ind++];
            CONF.log_mode = arrConf[ind++];
            CONF.initialized = arrConf[ind++];
            CONF.displayMode = arrConf[ind++];
            CONF.alwaysGreen = arrConf[ind++];
            CONF.displayOrder = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                CONF.displayOrder[i] = arrConf[ind++];
            }
            // Ten drive records of six bytes fill 138–197: low level, high level, sensor and one
            // packed byte.
            CONF.drives = new drive_output[10];
            for (int i = 0; i < 10; i++)
            {
                CONF.drives[i].l_level = getInt(arrConf, ind, 2, true, false);
                ind += 2;
                CONF.drives[i].h_level = getInt(arrConf, ind, 2, true, false);
                ind += 2;
                CONF.drives[i].sensor = arrConf[ind++];
                // The low three bits hold mode and the upper five hold outputID. Example: 0x1B
                // gives mode 3, outputID 3.
                int packed = arrConf[ind++];
                CONF.drives[i].mode = (byte)(packed & 0x07);
                CONF.drives[i].outputID = (byte)(packed >> 3);
            }
            // The mute period takes 198–199 and eight single-byte settings take 200–207.
            CONF.mute_period = (uint)getInt(arrConf, ind, 2, false, false);
            ind += 2;
            CONF.buzzerMode = arrConf[ind++];
            CONF.displayPeriod = arrConf[ind++];
            CONF.displayLength = arrConf[ind++];
            CONF.batteryMode = arrConf[ind++];
            CONF.waitPeriod = arrConf[ind++];
            CONF.integrationPeriod = arrConf[ind++];
            CONF.commMode = arrConf[ind++];
            CONF.modbusAddress = arrConf[ind++];
            CONF.param = new uint[4];

            // Four parameters take 208–215, so the parse uses 216 of the 255 bytes read.
            for (int i = 0; i < 4; i++)
            {
                CONF.param[i] = (uint)getInt(arrConf, ind, 2, false, false);
                ind += 2;
            }

        }

        /// <summary>
        /// Must write the fields in the same order and widths that getConfig parses, because
        /// pushConfig writes the result back from EEPROM address 0.
        /// </summary>
        public List<byte> FlattenConfig()
        {
            List<byte> toReturn = new List<byte>();
            toReturn.Add(CONF.version);
            toReturn.Add(CONF.hardwareID);
            // serial is written as stored. getConfig sets it from four bytes unless keepSN is set.
            addVal(ref toReturn, CONF.buildID);
            foreach (byte B in CONF.serial)
            {
                toReturn.Add(B);
            }
            // The three strings are written at the same widths getConfig reads them at: 21, 40 and
            // 40 bytes.
            addString(ref toReturn, CONF.name,21,true);
            addString(ref toReturn, CONF.displayLine1, 40, true);
            addString(ref toReturn, CONF.displayLine2, 40, true);
            for (int i=0;i<8;i++)
            {
                toReturn.Add(CONF.sensor_def[i].type);
                toReturn.Add(CONF.sensor_def[i].addr);
            }

            addVal(ref toReturn, (int)CONF.log_interval);

            toReturn.Add(CONF.pump_period);
            toReturn.Add(CONF.pump_mode);
            toReturn.Add(CONF.pump_pwm);
            toReturn.Add(CONF.log_mode);
            toReturn.Add(CONF.initialized);
            toReturn.Add(CONF.displayMode);
            toReturn.Add(CONF.alwaysGreen);
            foreach (byte B in CONF.displayOrder)
            {
                toReturn.Add(B);
            }
            for (int i = 0; i < 10; i++)
            {
                addVal(ref toReturn, CONF.drives[i].l_level);
                addVal(ref toReturn, CONF.drives[i].h_level);
                toReturn.Add(CONF.drives[i].sensor);
                // Packs mode into the low three bits and outputID into the upper five. mode 3 and
                // outputID 3 give 0x1B. An outputID above 31 loses its high bits in the byte cast.
                toReturn.Add((byte)((CONF.drives[i].mode & 0x7) | (CONF.drives[i].outputID << 3)));
            }
            addVal(ref toReturn, (int)CONF.mute_period);

            toReturn.Add(CONF.buzzerMode);
            toReturn.Add(CONF.displayPeriod);
            toReturn.Add(CONF.displayLength);
            toReturn.Add(CONF.batteryMode);
            toReturn.Add(CONF.waitPeriod);
            toReturn.Add(CONF.integrationPeriod);
            toReturn.Add(CONF.commMode);
            toReturn.Add(CONF.modbusAddress);
            foreach (uint B in CONF.param)
            {
                addVal(ref toReturn, (int)B);
            }

            return toReturn;
        }

        public bool pushConfig()
        {
            // Writes the whole flattened image from address 0. The result is whatever
            // writeEEPROM_AQ returns.
            List<byte> toWrite = FlattenConfig();
            if(writeEEPROM_AQ(0,toWrite))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads BCD time bytes from ind onward. The byte at ind+3 is skipped; date, month and year
        /// come from ind+4 to ind+6.
        /// </summary>
        public DateTime getDS1307Time(ref List<byte> packet,int ind)
        {
            int sec, min, hour, date, month, year;
            try
            {
                // Printing the byte in hex and parsing it as decimal converts BCD: 0x59 prints as
                // "59" and becomes 59.
                sec = Convert.ToInt32(Convert.ToString(packet[ind], 16));
                min = Convert.ToInt32(Convert.ToString(packet[ind + 1], 16));
                hour = Convert.ToInt32(Convert.ToString(packet[ind + 2], 16));
                date = Convert.ToInt32(Convert.ToString(packet[ind + 4], 16));
                month = Convert.ToInt32(Convert.ToString(packet[ind + 5], 16));
                // Year is stored as two digits and offset from 2000, so 0x24 gives 2024.
                year = Convert.ToInt32(Convert.ToString(packet[ind + 6], 16)) + 2000;
            }
            catch
            {
                // A byte with a digit above 9, such as 0x1A, makes the parse throw. The date then
                // falls back to 2000-01-01 00:00:00 after the zero checks below.
                sec = 0;
                min = 0;
                hour = 0;
                date = 0;
                month = 0;
                year = 2000;
            }

            // An out-of-range second carries into the minute, and that carry can push the minute
            // to 60. The minute check then carries into the hour.
            if (sec >= 60)
            {
                min += 1;
                sec -= 60;
            }
            if (min >= 60)
            {
                hour += 1;
                min -= 60;
            }
            // Zero month and zero date are raised to 1, because DateTime rejects 0 for both.
            if (month == 0)
            {
                month += 1;
            }
            if (date == 0)
            {
                date += 1;
            }
            if (month > 12)
            {
                month = 12;
            }
            if (date > 31)
            {
                date = 31;
            }
            // An hour past 23, including one reached through the minute carry, wraps to 0.
            if (hour > 23)
            {
                hour = 0;
            }
            return new DateTime(year, month, date, hour, min, sec);
        }
        public DateTime convertRTC(ref List<byte> packet)
        {
            // Subtracting 6 per high nibble turns BCD into binary: 0x59 is 89, and 89 − 6×5 = 59.
            // Bytes 4–6 hold the time and 8–10 the date; byte 7 is not read.
            int sec = packet[4] - (6 * (packet[4] >> 4));
            int min = packet[5] - (6 * (packet[5] >> 4));
            int hour = packet[6] - (6 * (packet[6] >> 4));
            int day = packet[8] - (6 * (packet[8] >> 4));
            int month = packet[9] - (6 * (packet[9] >> 4));
            int year = packet[10] - (6 * (packet[10] >> 4)) + 2000;

            return new DateTime(year, month, day, hour, min, sec);
        }

        public bool setCommMode(byte mode)
        {
            Protocol = packetType.AQ;
            List<byte> packet = new List<byte> { 0xCC, 0x00, 0x20, 0x01, 0x01, 0xDD };
            packet[4] = mode;
            if (!sendReq(packet, true))
            {
                Thread.Sleep(500);
                if (!sendReq(packet, true))
                {
                    return false;
                }
            }
            return true;
        }
        
        public void addChecksum(ref List<byte> packet)
        {
            byte chk = 0;
            // Sums every byte between the checksum slot and the trailing 0xDD, wrapping at 256.
            // For CC 00 20 01 01 DD, that is 0x20 + 0x01 + 0x01 = 0x22, which is stored at index
            // 1.
            for (int i = 2; i < (packet.Count - 1); i++)
            {
                chk += packet[i];
            }
            packet[1] = chk;
        }
        /// <summary>
        /// back must have WorkerReportsProgress set; otherwise ReportProgress throws
        /// InvalidOperationException. Any failure before the loop returns an empty list.
        /// </summary>
        public List<byte> DownloadData(ref BackgroundWorker back,bool recover=false)
        {
            List<byte> packet;
            List<byte> dwnld = new List<byte>();
            Protocol = packetType.AQ;
            // The first reply must arrive before any other step is attempted.
            if (sendReq(new List<byte>() { 0xCC, 0x00, 0x11, 0x00, 0xDD }, true))
            {
                packet = packetBuffer[0];
            }
            else
            {
                return dwnld;
            }
            // These are the same bytes setCommMode(1) sends, but they are sent here without its
            // retry.
            List<byte> cmd = new List<byte>() { 0xCC, 0x00, 0x20, 0x01, 0x01, 0xDD };
            if (!sendReq(cmd, true))
            {
                MessageBox.Show("Device did not respond");
                return dwnld;
            }

            cmd = new List<byte>() { 0xCC, 0x00, 0x90, 0x00, 0xDD };
            if (!sendReq(cmd, true))
            {
                MessageBox.Show("Device did not respond");
                return dwnld;
            }
            // This request is sent over and over, and each reply is one frame of the log.
            cmd = new List<byte>() { 0xCC, 0x00, 0x91, 0x00, 0xDD };
            List<byte> frm = new List<byte>();
            writeHex(frm, 1);
            List<byte> erase = new List<byte>();
            int progress = 0;

            // The loop ends when a request fails or when a frame has 0xFE at offset 3.
            while (true)
            {
                progress++;
                back.ReportProgress(progress);
                // Progress counts 1 to 90 and then restarts, so the value is a running cycle and
                // not a share of the total.
                if (progress % 90 == 0)
                {
                    progress = 0;
                }
                if (!sendReq(cmd, true))
                {
                    break;
                }
                frm = packetBuffer[0];
                // A reply shorter than four bytes can't hold the marker. The request is repeated
                // without advancing progress.
                if(frm.Count < 4)
                {
                    progress -= 1;
                    continue;
                }

                if(frm[3]!=0x00)
                {
                    erase.Add(frm[2]);
                }
                // The end marker is checked before the payload copy, so the final frame adds no
                // data.
                if (frm[3] == 0xFE)
                {
                    break;
                }
                // Each data frame contributes 16 payload bytes starting at offset 3. A frame too
                // short to hold them is dropped.
                if (frm.Count >= 19)
                {
                    dwnld.AddRange(frm.GetRange(3, 16));
                }

            }

            
            return dwnld;
        }
        /// <summary>
        /// Builds the table of known sensors, where the list index is the sensor code: code 4 is
        /// K-33 CO2 with multiplier 10.
        /// </summary>
        List<AQsenType> getCodes()
        {
            List<AQsenType> toReturn = new List<AQsenType>();
            // The four arrays are parallel and indexed by code, so they must keep the same length.
            // The loop uses mult.Length for all of them.
            double[] mult = { 0, 1, 1, 1, 10, 100, 10, 10, 10, 0.01, 1, 1,.01 };
            double[] ppmMult = { 0, 1, 1, 1, 10, 100, 10, 10, 10, 0.01, 1, 1,.01 };
            string[] text = { "", "Co2 [K-30]", "Temperature [SHT11]", "Humidity [SHT11]", "Co2 [K-33]", "Co2 [Gss]", "Co2 [Gss]", "Co2 [Gss]", "Oxygen [OX100]","","Temperature [K-33]","Humidity [K-33]","Co2 [K-33]" };
            dType[] type = { dType.CO2, dType.CO2, dType.TEMP, dType.RH, dType.CO2,dType.CO2, dType.CO2, dType.CO2, dType.OX, dType.CO2,dType.TEMP,dType.RH,dType.CO2 };
            for (int i = 0; i < mult.Length; i++)
            {
                toReturn.Add(new AQsenType(i, type[i], mult[i], text[i], ppmMult[i]));
            }
            return toReturn;
        }
        void getSensors()
        {
            Protocol = packetType.AQ;
            List<byte> reply;
            // Sends the identify frame up to 29 times, 5 seconds apart, and pumps the message loop
            // between tries.
            int attempts = 30;
            reply = new List<byte> { 0x00 };
            while (attempts > 1)
            {
                if (sendReq(new List<byte>() { 0xCC, 0x10, 0x10, 0x00, 0xDD }, true))
                {
                    reply = packetBuffer[0];
                    break;
                }
                else
                {
                    attempts--;
                    Application.DoEvents();
                    Thread.Sleep(5000);
                    writeLine("AQ500 did not respond!", 2);
                    if(attempts==0)
                    {
                        return;
                    }
                }
            }

            // Slot codes sit at odd offsets 11, 13, …, 25 (for i = 7, 11 + 14 = 25), so 26 bytes
            // is the shortest reply that holds all eight.
            if (reply.Count < 26)
            {
                return;
            }

            SensorTypes = new List<AQsenType>();
            List<AQsenType> codeTable = getCodes();
            AQsenType at = new AQsenType(0, dType.CO2,0,"");
            for (int i = 0; i < 8; i++)
            {
                // A code of 0 marks an empty slot, which is skipped.
                int sensor = reply[(11 + (i * 2))];
                // Codes 0x16 to 0x25 are defined inline. Their 4-argument constructor copies the
                // multiplier into PPMMulti as well.
                if (sensor == 0x16)
                {
                    at = new AQsenType(sensor, dType.OX, 100, "Oxygen [ZR]");
                }
                else if (sensor == 0x17)
                {
                    at = new AQsenType(sensor, dType.CO2, 100, "CO2 [MHZ]");
                }
                else if (sensor == 0x18)
                {
                    at = new AQsenType(sensor, dType.CH4, 100, "CH4 [MHZ]");
                } 
                else if (sensor == 0x19)
                {
                    at = new AQsenType(sensor, dType.OX, 10, "Oxygen [UV]");
                }
                else if(sensor==0x1F)
                {
                    at = new AQsenType(sensor, dType.CO2, 1, "VOC [iAQ]");
                }
                else if (sensor == 0x20)
                {
                    at = new AQsenType(32, dType.OX, 100, "Oxygen [UV]");
                }
                else if (sensor == 0x21)
                {
                    at = new AQsenType(33, dType.OX, 10, "Oxygen [UVMX]");
                }
                else if (sensor == 0x22)
                {
                    at = new AQsenType(34, dType.PPO2, 1, "ppOxygen [UVMX]");
                }
                else if (sensor == 0x23)
                {
                    at = new AQsenType(35, dType.TEMP, 10, "Temp [UVMX]");
                }
                else if (sensor == 0x24)
                {
                    at = new AQsenType(36, dType.RH, 10, "RH [UVMX]");
                }
                else if (sensor == 0x25)
                {
                    at = new AQsenType(37, dType.PRESS, 1, "Baro [UVMX]");
                }
                else if (sensor == 0x31)
                {
                    // Codes 0x31 to 0x33 reuse table entries 5 to 7, so the stored Code becomes 5
                    // to 7, not the slot code.
                    at = codeTable[5];
                }
                else if (sensor == 0x32)
                {
                    at = codeTable[6];
                }
                else if (sensor == 0x33)
                {
                    at = codeTable[7];
                }
                else if (sensor != 0)
                {
                    // A code beyond the table keeps its slot, unnamed and unscaled.
                    at = sensor < codeTable.Count ? codeTable[sensor] : new AQsenType(sensor, dType.CO2, 1, "");
                }

                // Only populated slots are added, so SensorTypes and Data.Types both follow slot
                // order with the gaps removed. Pos records the original slot number.
                if (sensor != 0)
                {
                    at.Pos = i;
                    SensorTypes.Add(at);
                    cmDataType dt = new cmDataType(at.Type, at.Mult);
                    dt.String = at.Text;
                    // Each sensor is registered as a data type with its multiplier and display
                    // text, which the Read methods later look up by position.
                    Data.AddType(dt);
                }
            }

        }
        public void RESET() //for the bootloader avrdude programmer
        {
            // Drives DTR low, then high, then low again, giving one pulse on the line.
            Port.DtrEnable=false;
            Port.DtrEnable = true;
            Port.DtrEnable = false;
        }

    }
    /// <summary>
    /// Describes one slot of the device's sensor table: Code identifies the sensor, Pos is its slot
    /// from 0 to 7, Mult scales readings for display, and PPMMulti divides calibration targets
    /// before they are sent.
    /// </summary>
    public class AQsenType
    {
        public int Code { get; set; }
        public int Pos { get; set; }
        public dType Type { get; set; }
        public string Text { get; set; }
        public double Mult { get; set; }
        public double PPMMulti { get; set; }
        /// <summary>
        /// Without a separate PPM factor, the display multiplier is used for calibration as well.
        /// </summary>
        public AQsenType(int code, dType type, double mult, string text)
        {
            Code = code;
            Type = type;
            Mult = mult;
            Text = text;
            PPMMulti = mult;
        }
        public AQsenType(int code,dType type,double mult,string text,double ppmMulti)
        {
            Code = code;
            Type = type;
            Mult = mult;
            Text = text;
            PPMMulti = ppmMulti;
        }
    }

}
