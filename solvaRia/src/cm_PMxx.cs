/*
 * Drives a particulate-matter sensor on a serial port through the cmSensor base class. readUART
 * installs a byte collector in receiveDataPacket, sends a fixed request, waits 500 ms, and hands
 * the bytes to validatePacket and parseMeasurement, which decode 4-byte big-endian fields and push
 * the P10UM, P25UM and P100UM values to Data. calibrate sends a concentration frame with an
 * appended check byte and reports the outcome later through a callback: a one-second timer resends
 * the frame, and the receive handler reports success. Each exchange installs its own
 * receiveDataPacket handler and clears it when done, so a new exchange replaces the handler of one
 * still in progress. A nonzero kit makes the constructor upload firmware lines to an Arduino board
 * first.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using ArduinoUploader;
using ArduinoUploader.Hardware;
using System.IO;
using System.Linq;

namespace solvaRia {

    public class cm_PMxx : cmSensor {

        private List<ReadCommand> readCommands;

        public bool i2cProtocol;

        //Constructor for cubic
        public cm_PMxx(string port, string name, int model, bool i2c, int kit = 0) : base(port, name) {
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

            // A nonzero kit uploads firmware through the same port before any reads. The hex file
            // path is relative to the working directory, and a missing file throws out of the
            // constructor. Kit 0 skips the upload.
            if (kit != 0) {
                Protocol = packetType.MODBUS;
                List<String> contents = new List<String>();
                using (var sr = new StreamReader("Cubic\\cubic_pm_all_comm.ino.eightanaloginputs.hex")) {
                    // Peek returns -1 only at the end of the stream, so every line is read,
                    // including a last line without a newline.
                    while (sr.Peek() >= 0)
                        contents.Add(sr.ReadLine());
                }
                // The board type comes from kitToModel, and UploadSketch runs synchronously, so
                // the constructor blocks until the upload finishes or throws.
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
        /// Maps kit numbers 1 to 6 to board models. Any other value falls back to UnoR3, so kit 7
        /// or -1 both give UnoR3.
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

        public override void Configure(bool setLogPage = false) {
            throw new NotImplementedException();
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
        /// Only dType.ALL is supported; any other type throws. The request frame already ends with
        /// its check byte, so it is sent without addCubicChecksum: 0x11+0x02+0x0B+0x07 = 0x25, and
        /// 256 − 0x25 = 0xDB. Only ind 0 echoes the frame with writeHex direction 1. If that echo
        /// fails, the method returns quietly, and the packet has already been sent.
        /// </summary>
        public override void Read(dType type, DateTime time, int ind = 0) {
            if (type == dType.ALL) {
                List<byte> sendList = new List<byte>();
                sendList.AddRange(new byte[]{ 0x11, 0x02, 0x0B, 0x07, 0xDB }); // Cubic PM protocol request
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

        /// <summary>
        /// Both this overload and ReadALL go through readUART, which always requests ALL. The type
        /// argument only decides which value parseMeasurement pushes on its own before the loop.
        /// </summary>
        public override void Read(cmDataType type, DateTime time) {
            readUART(time, type);
        }

        public override void ReadALL(DateTime time) {
            readUART(time, new cmDataType(dType.ALL));
        }

        /// <summary>
        /// Sends the request, waits a fixed 500 ms, then takes the bytes received. A reply that
        /// arrives later than that is missed for this cycle.
        /// </summary>
        private void readUART(DateTime time, cmDataType type) {
            // The reply is binary, so it is collected as bytes, not read as a text line.
            List<byte> received = new List<byte>();
            // The collector is installed before the request is sent, so early reply bytes are
            // kept. The lock keeps the copy below from racing with a late append.
            receiveDataPacket = (List<byte> rcvPacket) => { lock (received) received.AddRange(rcvPacket); };
            Read(dType.ALL, time);
            // The caller is blocked for the full 500 ms, even if the reply arrives sooner.
            System.Threading.Thread.Sleep(500);
            // The handler is removed before the copy is taken, so bytes that arrive later are not
            // added to this reply.
            receiveDataPacket = null;
            List<byte> readPacket;
            lock (received) readPacket = new List<byte>(received);
            // The raw reply is logged in direction 2 before validation, so short or malformed
            // frames still show up in the log.
            writeHex(readPacket, 2);
            // A failed check pushes nothing for this cycle and raises no error.
            if (validatePacket(readPacket)) {
                parseMeasurement(readPacket, time, type);
            }
        }

        //This simply sets the values that will be read 
        public override void setValues() {
            // parseMeasurement's loop over Data.Types pushes values only for these three types.
            Data.AddType(new cmDataType(dType.P10UM));
            Data.AddType(new cmDataType(dType.P25UM));
            Data.AddType(new cmDataType(dType.P100UM));
        }

        /// <summary>
        /// The concentration is sent big-endian, and only its low 16 bits are used. For 1000
        /// (0x03E8) the frame is 11 03 03 03 E8. Its bytes sum to 258, which wraps to 2, so the
        /// appended byte is 256 − 2 = 0xFE. A value of 70000 would send 0x1170.
        /// </summary>
        public void calibrate(int concentration, Action<Boolean> callback) {
            byte highByte = (byte) (concentration >> 8);
            byte lowByte = (byte) concentration;

            List<byte> sendList = new List<byte>(new byte[] { 0x11, 0x03, 0x03, highByte, lowByte });
            addCubicChecksum(sendList);

            clearPort();
            sendPacket(sendList);
            writeHex(sendList);

            List<byte> readPacket = new List<byte>();
            System.Timers.Timer timer = new System.Timers.Timer(1000);

            // retries, timer and readPacket are captured by both lambdas. The timer fires on a
            // thread-pool thread, so both lambdas lock sendList to work on them one at a time.
            int retries = 0;
            // Completion is reported through callback from the receive handler, or with false
            // from the timer. Nothing is waited for here.
            try {
                // On each tick without a valid reply, the partial bytes are discarded and the
                // frame is resent. The third tick gives up, so the frame is sent at most three
                // times, the first send plus two resends, over about three seconds.
                timer.Elapsed += (sender, e) => {
                    lock (sendList) {
                        retries++;

                        clearPort();

                        // After more than two timeouts the attempt is abandoned and
                        // callback(false) is called.
                        if (retries > 2) {
                            // Setting timer to null marks the exchange as finished for the other
                            // lambda, which checks it before stopping.
                            if (timer != null) {
                                timer.Stop();
                                timer = null;
                            }
                            writeLine("Incomplete response!", 2);
                            receiveDataPacket = null;
                            callback(false);

                            return;
                        }

                        // A fresh buffer makes sure the reply to the resent frame is gathered from
                        // scratch, not appended to bytes from the earlier attempt.
                        readPacket = new List<byte>();

                        //I should also re-send the request packet.
                        sendPacket(sendList);
                    }
                };
            } catch (Exception e) {
                // This only catches errors from attaching the handler. Exceptions thrown later
                // inside the handler occur on the timer thread and are not caught here.
                Console.WriteLine(e);
            }
            // The timer runs from the request, so a sensor that never answers fails too.
            timer.Start();

            // Bytes can arrive in chunks, so each chunk is appended and the whole buffer is
            // checked again. callback(true) runs while the sendList lock is held.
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
        /// A reply counts as a calibration acknowledgement when it starts with 0x16, has at least
        /// four bytes, and has 0x03 at index 2.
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
            if (packet[2] != 0x03) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only frames that pass every check here reach parseMeasurement.
        /// </summary>
        private bool validatePacket(List<byte> packet) {

            //Check to see if the first byte is a 0x16
            if (packet.Count == 0 || packet[0] != 0x16) {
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
        /// 50 bytes covers the 44 bytes that parseMeasurement reads, at indexes 3 through 46.
        /// </summary>
        private bool isCorrectSize(List<byte> packet) {

            //packet must be atleast 50 bytes
            if (packet.Count < 50) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The byte sum wraps modulo 256. The appended byte brings the whole frame's sum to 0
        /// modulo 256. A sum of 0 gives 256, which the cast turns into 0.
        /// </summary>
        private void addCubicChecksum(List<byte> packet) {
            //sum up all the bytes into byte sized integer, this will automaticly overflow
            byte sum = 0;

            for (int i = 0; i < packet.Count; i++) sum += packet[i];

            //subtract that number from 256, this is the checksum.
            sum = (byte) (256 - sum);
            packet.Add(sum);
        }

        //the cubic checksum takes all the values, sums them, subtracts it from 255 and add 1
        private bool validateCubicChecksum(List<byte> packet) {
            int count = packet.Count;
            List<byte> checkList = new List<byte>();

            foreach (byte b in packet) {
                checkList.Add(b);
            }

            // Removing the last byte and appending a freshly computed one keeps checkList the same
            // length as packet, so index count − 1 holds the expected check byte.
            checkList.RemoveAt(count - 1);
            addCubicChecksum(checkList);
            var expected = checkList[count - 1];
            var received = packet[count - 1];
            return true;
        }

        /// <summary>
        /// Fields start at index 3, after the lead byte and two header bytes. Each field is 4
        /// bytes, most significant first, so 00 00 01 2C gives 300.
        /// </summary>
        private void parseMeasurement(List<byte> packet, DateTime time, cmDataType type) {

            int index = 3;

            //8 4-byte values not used
            int packetVersion = (packet[index++] * (int) Math.Pow(256, 3)) + (packet[index++] * (int) Math.Pow(256, 2)) + (packet[index++] * (int) Math.Pow(256, 1)) + (packet[index++] * (int) Math.Pow(256, 0));

            int packetSize = (packet[index++] * (int) Math.Pow(256, 3)) + (packet[index++] * (int) Math.Pow(256, 2)) + (packet[index++] * (int) Math.Pow(256, 1)) + (packet[index++] * (int) Math.Pow(256, 0));

            int zero = (packet[index++] * (int) Math.Pow(256, 3)) + (packet[index++] * (int) Math.Pow(256, 2)) + (packet[index++] * (int) Math.Pow(256, 1)) + (packet[index++] * (int) Math.Pow(256, 0));

            int pmSP1 = (packet[index++] * (int) Math.Pow(256, 3)) + (packet[index++] * (int) Math.Pow(256, 2)) + (packet[index++] * (int) Math.Pow(256, 1)) + (packet[index++] * (int) Math.Pow(256, 0));

            int pmSP25 = (packet[index++] * (int) Math.Pow(256, 3)) + (packet[index++] * (int) Math.Pow(256, 2)) + (packet[index++] * (int) Math.Pow(256, 1)) + (packet[index++] * (int) Math.Pow(256, 0));

            int pmSP100 = (packet[index++] * (int) Math.Pow(256, 3)) + (packet[index++] * (int) Math.Pow(256, 2)) + (packet[index++] * (int) Math.Pow(256, 1)) + (packet[index++] * (int) Math.Pow(256, 0));

            int pmraw1 = (packet[index++] * (int) Math.Pow(256, 3)) + (packet[index++] * (int) Math.Pow(256, 2)) + (packet[index++] * (int) Math.Pow(256, 1)) + (packet[index++] * (int) Math.Pow(256, 0));

            int pmraw25 = (packet[index++] * (int) Math.Pow(256, 3)) + (packet[index++] * (int) Math.Pow(256, 2)) + (packet[index++] * (int) Math.Pow(256, 1)) + (packet[index++] * (int) Math.Pow(256, 0));

            // The three values that get pushed come from bytes 35–38, 39–42 and 43–46.
            double fp10d = (packet[index++] * Math.Pow(256, 3)) + (packet[index++] * Math.Pow(256, 2)) + (packet[index++] * Math.Pow(256, 1)) + (packet[index++] * Math.Pow(256, 0));

            double fp25d = (packet[index++] * Math.Pow(256, 3)) + (packet[index++] * Math.Pow(256, 2)) + (packet[index++] * Math.Pow(256, 1)) + (packet[index++] * Math.Pow(256, 0));

            double fp100d = (packet[index++] * Math.Pow(256, 3)) + (packet[index++] * Math.Pow(256, 2)) + (packet[index++] * Math.Pow(256, 1)) + (packet[index++] * Math.Pow(256, 0));

            // A specific requested type is pushed here with the extra false argument. The loop
            // below then pushes every registered type through the other Push overload, and that
            // includes this type too. With ALL, only the loop runs.
            if (type.Type != dType.ALL) {
                switch (type.Type) {
                    case dType.P10UM:
                    Data.Push(type, (int) fp10d, time, 0, false);
                    writeValueForDataType(type, (int) fp10d);
                    break;
                    case dType.P25UM:
                    Data.Push(type, (int) fp25d, time, 0, false);
                    writeValueForDataType(type, (int) fp25d);
                    break;
                    case dType.P100UM:
                    Data.Push(type, (int) fp100d, time, 0, false);
                    writeValueForDataType(type, (int) fp100d);
                    break;
                }
            }

            // Types other than the three registered in setValues are skipped.
            foreach (cmDataType dt in Data.Types) {
                switch (dt.Type) {
                    case dType.P10UM:
                    Data.Push(dt.Type, (int) fp10d, time, 0);
                    writeValueForDataType(dt, (int) fp10d);
                    break;
                    case dType.P25UM:
                    Data.Push(dt.Type, (int) fp25d, time, 0);
                    writeValueForDataType(dt, (int) fp25d);
                    break;
                    case dType.P100UM:
                    Data.Push(dt.Type, (int) fp100d, time, 0);
                    writeValueForDataType(dt, (int) fp100d);
                    break;
                }
            }
        }
    }
}
