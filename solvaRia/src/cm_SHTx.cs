/*
 * Drives a serial-port sensor that reports dType.CH4. Reads and calibrations all work
 * asynchronously through the shared receiveDataPacket handler. readUART sends the request and
 * returns at once. Its handler collects bytes until a frame passes validatePacket and isCH4, then
 * decodes the value, multiplies it by 100, and pushes it to Data. A one-second timer resends the
 * request up to two times. calibrate and zeroCalibrate send span and zero frames in the same way
 * and report the result through a callback. A new exchange replaces the handler of one still
 * pending. A nonzero kit makes the constructor upload firmware to an Arduino board, and Configure
 * opens a modal settings form.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using ArduinoUploader;
using ArduinoUploader.Hardware;
using System.IO;
using System.Linq;

namespace solvaRia {

    public class cm_SHTx : cmSensor {

        private List<ReadCommand> readCommands;

        public bool i2cProtocol;

        //Constructor for cubic
        public cm_SHTx(string port, string name, int model, bool i2c, int kit = 0) : base(port, name) {
            // The link settings are the same for every model; the model number is only stored in
            // intModel.
            Baud = 9600;
            Protocol = packetType.MODBUS;
            config = true;
            intModel = model;

            PAR = Parity.None;
            i2cProtocol = i2c;

            //commands are used for modbus calibration packet requests.
            readCommands = new List<ReadCommand>();

            // A nonzero kit uploads firmware through the same port first. The hex file path is
            // relative to the working directory, and a missing file throws out of the constructor.
            if (kit != 0) {
                Protocol = packetType.MODBUS;
                List<String> contents = new List<String>();
                using (var sr = new StreamReader("Radiant\\ZG9_all_comm.ino.eightanaloginputs.hex")) {
                    while (sr.Peek() >= 0)
                        contents.Add(sr.ReadLine());
                }
                var options = new ArduinoSketchUploaderOptions {
                    FileName = "UART_Passthru.ino.standard.hex",
                    PortName = port,
                    ArduinoModel = kitToModel(kit)
                };

                var uploader = new ArduinoSketchUploader(options);
                uploader.UploadSketch(contents);
            } else {
                Protocol = packetType.MODBUS;
            }
        }

        /// <summary>
        /// Kit numbers 1 to 6 select a board. Any other value falls back to UnoR3.
        /// </summary>
        ArduinoModel kitToModel(int kit) {
            switch (kit) {
                case 1:
                return ArduinoUploader.Hardware.ArduinoModel.UnoR3;
                case 2:
                return ArduinoUploader.Hardware.ArduinoModel.UnoSmd;
                case 3:
                return ArduinoUploader.Hardware.ArduinoModel.Micro;
                case 4:
                return ArduinoUploader.Hardware.ArduinoModel.Leonardo;
                case 5:
                return ArduinoUploader.Hardware.ArduinoModel.Mega1284;
                case 6:
                return ArduinoUploader.Hardware.ArduinoModel.Mega2560;
                default:
                return ArduinoUploader.Hardware.ArduinoModel.UnoR3;
            }
        }

        public override bool Calibrate(dType type, int val, int ind = 0) {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The form takes this sensor. setLogPage selects tab index 2 before showing it, and
        /// ShowDialog blocks until the form closes.
        /// </summary>
        public override void Configure(bool setLogPage = false) {
            cm_frmConfigSHTx config = new cm_frmConfigSHTx(this);
            if (setLogPage) config.tabConfig.SelectedIndex = 2;

            config.ShowDialog();
        }

        public override DetectStatus Detect(string port) {
            throw new NotImplementedException();
        }

        public override bool HasLogging() {
            return false;
        }

        public override void packetReceived(List<byte> packet) {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only dType.CH4 is supported; any other type throws. The fixed frame already ends with
        /// its check byte: 0x11+0x01+0x01 = 19, and 255 − 19 + 1 = 0xED. Resends from readUART pass
        /// the retry count as ind, so only the first send is echoed to the log.
        /// </summary>
        public override void Read(dType type, DateTime time, int ind = 0) {
            if (type == dType.CH4) {
                List<byte> sendList = new List<byte>();
                sendList.AddRange(new byte[]{ 0x11, 0x01, 0x01, 0xED }); // Cubic CH4 protocol request
                sendPacket(sendList);
                if (ind == 0) {
                    try {
                        writeHex(sendList, 1);
                    } catch (Exception) {
                        return;
                    }
                }
            } else {
                throw new NotImplementedException();
            }
        }

        public override void Read(cmDataType type, DateTime time) {
            readUART(type, time);
        }

        /// <summary>
        /// Returns as soon as the handler is installed. The value reaches Data later, from the
        /// receive handler, so it is not there yet when this returns. Both lambdas lock the
        /// caller's cmDataType instance.
        /// </summary>
        private void readUART(cmDataType type, DateTime time) {
            Read(type.Type, time, 0);
            List<byte> readPacket = new List<byte>();
            System.Timers.Timer timer = new System.Timers.Timer(1000);

            int retries = 0;
            timer.Elapsed += (sender, e) => {
                lock (type) {
                    retries++;

                    clearPort();

                    // The third tick gives up after two resends. There is no callback here, so a
                    // failed read only shows as the log line and no data is pushed.
                    if (retries > 2) {
                        if (timer != null) {
                            timer.Stop();
                            timer = null;
                        }
                        writeLine("Incomplete response!", 2);
                        receiveDataPacket = null;
                        return;
                    }

                    // Partial bytes from the earlier attempt are dropped before the request is
                    // resent.
                    readPacket = new List<byte>();

                    //I should also re-send the request packet.
                    Read(type.Type, time, retries);
                }
            };
            // The timer runs from the request, so a sensor that never answers is retried too.
            timer.Start();

            receiveDataPacket = (List<byte> rcvPacket) => {
                lock (type) {
                    readPacket.AddRange(rcvPacket);

                    // The buffer is checked again after every chunk. It must be at least 8 bytes,
                    // start with 0x16, pass the checksum, and have 0x05 as its second byte.
                    if (validatePacket(readPacket) && isCH4(readPacket)) {
                        if (timer != null) {
                            timer.Stop();
                            timer = null;
                        }

                        // Bytes 3 and 4 form a big-endian value, which is then multiplied by 100.
                        // For example, 01 2C gives 300, which is stored as 30000.
                        int ch4 = evaluateCH4(readPacket) * 100;
                        writeHex(readPacket, 2);
                        Data.Push(type, ch4, time, 0, false);
                        writeValueForDataType(type, ch4);
                        clearPort();
                        receiveDataPacket = null;
                    }
                }
            };
        }

        //This simply sets the values that will be read off 
        public override void setValues() {
            Data.AddType(new cmDataType(dType.CH4));
        }

        /// <summary>
        /// Only the low 16 bits of the concentration are sent, big-endian. For 1000 the frame is 11
        /// 04 4C 00 03 E8. Its bytes sum to 332, which wraps to 76, so the appended byte is 255 −
        /// 76 + 1 = 0xB4.
        /// </summary>
        public void calibrate(int concentration, Action<Boolean> callback) {
            byte highByte = (byte) (concentration >> 8);
            byte lowByte = (byte) concentration;

            List<byte> sendList = new List<byte>(new byte[] { 0x11, 0x04, 0x4C, 0x00, highByte, lowByte });
            addCubicChecksum(sendList);
            //now follows the checksum, and so the packet should be good to go.
            clearPort();
            sendPacket(sendList);
            writeHex(sendList);

            List<byte> readPacket = new List<byte>();
            System.Timers.Timer timer = new System.Timers.Timer(1000);

            int retries = 0;
            try {
                // Each tick without an acknowledgement discards partial bytes and resends. The
                // third tick stops the timer and calls callback(false), so there are at most three
                // sends in about three seconds.
                timer.Elapsed += (sender, e) => {
                    lock (sendList) {
                        retries++;

                        clearPort();

                        if (retries > 2) {
                            if (timer != null) {
                                timer.Stop();
                                timer = null;
                            }
                            writeLine("Incomplete response!", 2);
                            receiveDataPacket = null;
                            callback(false);

                            return;
                        }

                        readPacket = new List<byte>();

                        //I should also re-send the request packet.
                        sendPacket(sendList);
                    }
                };
            } catch (Exception e) {
                Console.WriteLine(e);
            }
            // The timer runs from the request, so a sensor that never answers fails too.
            timer.Start();

            // Success needs only what validateCalibrationPacket checks. callback(true) runs while
            // the sendList lock is held, after the handler has been removed.
            receiveDataPacket = (List<byte> rcvPacket) => {
                lock (sendList) {
                    readPacket.AddRange(rcvPacket);

                    if (validateCalibrationPacket(readPacket)) {
                        if (timer != null) {
                            timer.Stop();
                            timer = null;
                        }
                        clearPort();
                        writeHex(readPacket, 2);
                        receiveDataPacket = null;
                        callback(true);
                    }
                }
            };
        }

        /// <summary>
        /// A fixed zero frame that already ends with its check byte: 0x11+0x04+0x4B = 96, and 256 −
        /// 96 = 0xA0. It uses the same resend and callback pattern as calibrate.
        /// </summary>
        public void zeroCalibrate(Action<Boolean> callback) {
            List<byte> sendList = new List<byte>(new byte[] { 0x11, 0x04, 0x4B, 0x00, 0x00, 0x00, 0xA0 });

            clearPort();
            sendPacket(sendList);
            writeHex(sendList);

            List<byte> readPacket = new List<byte>();
            System.Timers.Timer timer = new System.Timers.Timer(1000);

            int retries = 0;
            try {
                timer.Elapsed += (sender, e) => {
                    lock (sendList) {
                        retries++;

                        clearPort();

                        if (retries > 2) {
                            if (timer != null) {
                                timer.Stop();
                                timer = null;
                            }
                            writeLine("Incomplete response!", 2);
                            receiveDataPacket = null;
                            callback(false);

                            return;
                        }

                        readPacket = new List<byte>();

                        //I should also re-send the request packet.
                        sendPacket(sendList);
                    }
                };
            } catch (Exception e) {
                Console.WriteLine(e);
            }
            // The timer runs from the request, so a sensor that never answers fails too.
            timer.Start();

            receiveDataPacket = (List<byte> rcvPacket) => {
                lock (sendList) {
                    readPacket.AddRange(rcvPacket);

                    if (validateCalibrationPacket(readPacket)) {
                        if (timer != null) {
                            timer.Stop();
                            timer = null;
                        }
                        clearPort();
                        writeHex(readPacket, 2);
                        receiveDataPacket = null;
                        callback(true);
                    }
                }
            };
        }

        /// <summary>
        /// Any reply that starts with 0x16 and has at least four bytes counts as an
        /// acknowledgement. The command byte is not checked.
        /// </summary>
        private bool validateCalibrationPacket(List<byte> packet) {
            //Check to see if the first byte is a 0x16
            if (packet[0] != 0x16) {
                return false;
            }
            //packet must be atleast 4 bytes
            if (packet.Count < 4) {
                return false;
            }
            return true;
        }

        private bool validatePacket(List<byte> packet) {

            //Check to see if the first byte is a 0x16
            if (packet[0] != 0x16) {
                return false;
            }
            if (!isCorrectSize(packet)) {
                return false;
            }
            if (!validateCubicChecksum(packet)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Eight bytes is the minimum before the checksum is tested. evaluateCH4 reads only up to
        /// index 4.
        /// </summary>
        private bool isCorrectSize(List<byte> packet) {
            //packet must be atleast 8 bytes
            if (packet.Count < 8) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A CH4 reply is recognised by 0x05 as its second byte. The six-byte minimum is already
        /// met by the eight-byte check in validatePacket.
        /// </summary>
        private bool isCH4(List<byte> packet) {
            if (packet.Count < 6) {
                return false;
            }

            if (packet[1] == 0x05) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// In byte arithmetic, 255 − sum + 1 equals 256 − sum modulo 256. A sum of 0 gives 255, and
        /// the increment wraps it to 0.
        /// </summary>
        private void addCubicChecksum(List<byte> packet) {
            //sum up all the bytes into byte sized integer, this will automaticly overflow
            byte sum = 0;

            for (int i = 0; i < packet.Count; i++) sum += packet[i];

            //subtract that number from 255, this is the checksum.
            sum = (byte) (255 - sum);
            sum++;
            packet.Add(sum);
        }

        //the cubic checksum takes all the values, sums them, subtracts it from 255 and add 1
        private bool validateCubicChecksum(List<byte> packet) {
            int count = packet.Count;
            List<byte> checkList = new List<byte>();

            foreach (byte b in packet) {
                checkList.Add(b);
            }

            checkList.RemoveAt(count - 1);
            addCubicChecksum(checkList);
            if (checkList[count - 1] == packet[count - 1]) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The shift is done before the mask, so high keeps packet[3] as the upper byte. The result
        /// ranges from 0 to 65535.
        /// </summary>
        private int evaluateCH4(List<byte> packet) {
            int high = packet[3] << 8 & 0xFF00;
            int low = packet[4] & 0xFF;

            return high + low;
        }
    }
}
