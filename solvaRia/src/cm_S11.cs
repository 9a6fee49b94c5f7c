/*
 * Drives a CO2 sensor over a serial port, either as Modbus RTU frames or as short two-byte bridge
 * frames when the I2C path is chosen. When the I2C path or a non-zero kit is chosen, the
 * constructor can first flash a hex sketch onto an attached Arduino board. Each request method
 * sends a frame, starts a one-second repeating timer that resends it, and assigns a closure to the
 * inherited receiveDataPacket delegate. That closure gathers incoming chunks until a complete,
 * valid reply arrives, then reports the result through Data.Push or a callback. Because only one
 * handler is installed at a time, starting a new request replaces the handler of any request still
 * pending.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Timers;
using ArduinoUploader;
using ArduinoUploader.Hardware;

namespace solvaRia
{
    /// <summary>
    /// Sensor driver that builds Modbus RTU frames, or bridge frames when I2C is selected. Each
    /// request arms a 1-second retry timer and installs a receiveDataPacket handler that collects
    /// reply bytes. After the third timeout it logs "Incomplete response!" and gives up.
    /// </summary>
    public class cm_S11 : cmSensor
    {
        /// <summary>
        /// Pending reads consumed by receivePacket and retryRead, oldest first. It starts empty and
        /// is changed only by Remove in the code here.
        /// </summary>
        private List<ReadCommand> readCommands;
        /// <summary>
        /// Chooses the two-byte bridge framing in Read(dType, ...) and routes Read(cmDataType, ...)
        /// to readI2C instead of readUART.
        /// </summary>
        public bool i2cProtocol;

        /// <summary>
        /// The base constructor runs first with port and name, then serial settings are fixed at
        /// 9600 baud with no parity. Any exception from reading the hex file or from the upload
        /// leaves the constructor and reaches the caller.
        /// </summary>
        public cm_S11(string port, string name, int address, Boolean i2c = false, int kit = 0)
            : base(port, name)
        {
            // These settings are assigned before any upload, so they hold whichever branch runs.
            Baud = 9600;
            Protocol = packetType.MODBUS;
            config = true;
            PAR = System.IO.Ports.Parity.None;
            Address = address;
            readCommands = new List<ReadCommand>();
            i2cProtocol = i2c;

            // With i2c set, the sketch is flashed whatever kit is; kit 0 then falls to the default
            // case of kitToModel and gives NanoR3.
            if (i2c == true)
            {
                Protocol = packetType.I2C;
                // Hex lines go to UploadSketch in memory. The path is relative, so it resolves
                // against the process working directory, and a missing file throws before any
                // upload starts.
                var lines = new List<string>();
                // The using statement automatically closes the stream and calls
                // IDisposable.Dispose on the stream object.
                using (StreamReader sr = new StreamReader("Senseair\\S11_I2C_Passthru.ino.eightanaloginputs.hex"))
                {
                    // Peek returns -1 at end of stream, so every line, including a final one
                    // without a newline, is read.
                    while (sr.Peek() >= 0)
                        lines.Add(sr.ReadLine());
                }
                ArduinoModel model = kitToModel(kit);
                var options = new ArduinoSketchUploaderOptions()
                {
                    FileName = "I2C_Passthru.ino.standard.hex",
                    PortName = port,
                    ArduinoModel = model
                };
                var uploader = new ArduinoSketchUploader(options);
                // Runs synchronously on the constructing thread, so creating the sensor blocks
                // until the upload finishes or throws.
                uploader.UploadSketch(lines);
            }
            else
            {
                // In UART mode kit 0 means no board to flash; the protocol stays Modbus either
                // way.
                if (kit == 0)
                {
                    Protocol = packetType.MODBUS;
                }
                else
                {
                    Protocol = packetType.MODBUS;
                    // A non-zero kit flashes a different hex file onto the board before Modbus is
                    // used through it.
                    var lines = new List<string>();
                    // The using statement automatically closes the stream and calls
                    // IDisposable.Dispose on the stream object.
                    using (StreamReader sr = new StreamReader("Radiant\\ZG9_all_comm.ino.eightanaloginputs.hex"))
                    {
                        while (sr.Peek() >= 0)
                            lines.Add(sr.ReadLine());
                    }
                    ArduinoModel model = kitToModel(kit);
                    var options = new ArduinoSketchUploaderOptions()
                    {
                        FileName = "UART_Passthru.ino.standard.hex",
                        PortName = port,
                        ArduinoModel = model
                    };
                    var uploader = new ArduinoSketchUploader(options);
                    uploader.UploadSketch(lines);
                }
                       
            }
        }

        /// <summary>
        /// Maps the kit number to a board model: 1 NanoR3, 2 UnoR3, 3 Micro, 4 Leonardo, 5
        /// Mega1284, 6 Mega2560. Any other value, including 0 and negatives, gives NanoR3.
        /// </summary>
        private ArduinoModel kitToModel(int kit)
        {
            switch (kit)
            {
                case 1:
                    return ArduinoModel.NanoR3;

                case 2:
                    return ArduinoModel.UnoR3;

                case 3:
                    return ArduinoModel.Micro;

                case 4:
                    return ArduinoModel.Leonardo;

                case 5:
                    return ArduinoModel.Mega1284;

                case 6:
                    return ArduinoModel.Mega2560;

                default:
                    return ArduinoModel.NanoR3;
            }
        }

        /// <summary>
        /// Opens the configuration dialog modally with its settings group disabled. When setLogPage
        /// is true, the dialog opens on the tab at index 2. The form is disposed only after
        /// ShowDialog returns.
        /// </summary>
        public override void Configure(bool setLogPage = false)
        {
            cm_frmConfigS11 config = new cm_frmConfigS11(this);
            config.grpSettings.Enabled = false;
            if (setLogPage == true)
            {
                config.tabConfig.SelectedIndex = 2;
            }
            config.ShowDialog();
            config.Dispose();
        }

        /// <summary>
        /// Reports no logging support for this sensor.
        /// </summary>
        public override bool HasLogging() { return false; }

        /// <summary>
        /// Builds and sends one CO2 request frame without waiting for a reply; any dType other than
        /// CO2 sends nothing. The ind argument is the retry count from the callers, so only the
        /// first attempt (ind 0) is written to the hex log.
        /// </summary>
        public override void Read(dType type, DateTime time, int ind = 0)
        {
            if (type == dType.CO2)
            {
                var readCO2Command = new List<byte>();
                if (i2cProtocol == true)
                {
                    // Bridge frame is just the address and 0x30, with no CRC.
                    readCO2Command.AddRange(new byte[] { (byte) Address, 0x30 });
                }
                else
                {
                    // Modbus function 0x04 (read input registers) for one register at 0x0003. With
                    // address 0x68 the frame is 68 04 00 03 00 01 before addCRC appends the
                    // checksum.
                    readCO2Command.AddRange(new byte[] { (byte) Address, 0x04, 0x00, 0x03, 0x00, 0x01 });
                    addCRC(ref readCO2Command);
                }
                sendPacket(readCO2Command);
                if (ind == 0)
                {
                    // Failures in hex logging are swallowed, so a logging problem cannot stop a
                    // read that has already been sent.
                    try
                    {
                        writeHex(readCO2Command, 1);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on i2cProtocol. Both paths send the first request through Read(dType, ...)
        /// and collect the reply asynchronously, so the value arrives after this method returns.
        /// </summary>
        public override void Read(cmDataType type, DateTime time)
        {
            if (i2cProtocol == true)
            {
                readI2C(type, time);
            }
            else
            {
                readUART(type, time);
            }
        }

        /// <summary>
        /// Second stage of an I2C read, started by readI2C once the board has answered the first
        /// request. It sends the address and 0x06, then treats the first two bytes received as a
        /// big-endian concentration.
        /// </summary>
        private void readCO2I2C(cmDataType type, DateTime time)
        {
            var readCO2Command = new List<byte>();
            readCO2Command.AddRange(new byte[] {
                (byte)Address, 0x06 });
            sendPacket(readCO2Command);
                // Unlike the Modbus path, this send is always logged, and logging errors are
                // ignored.
                try
                {
                    writeHex(readCO2Command, 1);
                }
                catch (Exception)
                {
                }

            var readPacket = new List<byte>();
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so this closure can run
            // alongside the receive handler below.
            var trigger = new Timer(1000);
            int retries = 0;
            trigger.Elapsed += (sender, e) =>
            {
                // Counts timer ticks. Ticks 1 and 2 resend, and tick 3 gives up, so there are at
                // most three sends and the attempt ends about three seconds after it starts.
                retries += 1;
                clearPort();
                if (retries > 2)
                {
                    // trigger is a captured local, so setting it to null here is seen by both
                    // closures, and the null check stops either one from stopping the timer twice.
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    writeLine("Incomplete response!", 2);
                    // Clearing the delegate stops late bytes from this request from being added to
                    // a buffer nobody reads.
                    receiveDataPacket = null;
                }
                else
                {
                    // A new list drops any partial bytes from the failed attempt before the
                    // resend.
                    readPacket = new List<byte>();
                    sendPacket(readCO2Command);
                }

            };
            trigger.AutoReset = true;
            trigger.Enabled = true;
            receiveDataPacket = rcvPacket =>
            {
                readPacket.AddRange(rcvPacket);

                // No CRC or address check here. The first two bytes are decoded as soon as they
                // arrive, even if they come in separate chunks.
                if (readPacket.Count >= 2)
                {
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    // Big-endian: bytes 0x01 then 0x90 give (1 << 8) + 144 = 400.
                    Int32 concent = (readPacket[0] << 8) + readPacket[1];
                    writeHex(readPacket, 2);
                    Data.Push(type, concent, time, 0x00);
                    writeValueForDataType(type, concent);
                    clearPort();
                    receiveDataPacket = null;
                }
            };
        }

        /// <summary>
        /// First stage of an I2C read. It sends the address with 0x30 and waits for any reply, then
        /// hands over to readCO2I2C.
        /// </summary>
        private void readI2C(cmDataType type, DateTime time)
        {
            Read(type.Type, time, 0);
            var readPacket = new List<byte>();
            var trigger = new Timer(1000);
            int retries = 0;
            trigger.Elapsed += (sender, e) =>
            {
                retries += 1;
                clearPort();
                if (retries > 2)
                {
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    writeLine("Incomplete response!", 2);
                    receiveDataPacket = null;
                }
                else
                {
                    readPacket = new List<byte>();
                    // Passing retries as ind stops the resend from being hex-logged inside Read.
                    Read(type.Type, time, retries);
                }

            };
            trigger.AutoReset = true;
            trigger.Enabled = true;
            receiveDataPacket = rcvPacket =>
            {
                readPacket.AddRange(rcvPacket);

                // Any byte at all counts as an answer; its content is only logged, not checked.
                if (readPacket.Count > 0)
                {
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    writeHex(readPacket, 2);
                    // readCO2I2C assigns its own receiveDataPacket handler, which replaces this
                    // one, so no explicit clear is needed here.
                    readCO2I2C(type, time);
                }
            };
        }

        /// <summary>
        /// Modbus CO2 read. Bytes from each chunk are added to readPacket until the buffer holds a
        /// full, valid input-register reply.
        /// </summary>
        private void readUART(cmDataType type, DateTime time)
        {
            Read(type.Type, time, 0);
            var readPacket = new List<byte>();
            var trigger = new Timer(1000);
            int retries = 0;
            trigger.Elapsed += (sender, e) =>
            {
                retries += 1;
                clearPort();
                if (retries > 2)
                {
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    writeLine("Incomplete response!", 2);
                    receiveDataPacket = null;
                }
                else
                {
                    readPacket = new List<byte>();
                    Read(type.Type, time, retries);
                }
                
            };
            trigger.AutoReset = true;
            trigger.Enabled = true;
            receiveDataPacket = rcvPacket =>
            {
                readPacket.AddRange(rcvPacket);
                
                // validatePacket checks address, length, exception bit and CRC. isCo2 also
                // requires function 0x04, so a stray reply to another command does not finish the
                // read.
                if (validatePacket(readPacket) && isCo2(readPacket))
                {
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    // Register value from bytes 3 and 4 of the reply: address, function, byte
                    // count, then the data word.
                    Int32 concent = evaluateCO2(readPacket);
                    writeHex(readPacket, 2);
                    Data.Push(type, concent, time, 0x00);
                    writeValueForDataType(type, concent);
                    clearPort();
                    receiveDataPacket = null;
                }
            };
        }

        /// <summary>
        /// Registers the single CO2 channel this sensor supplies, tagged 0x01.
        /// </summary>
        public override void setValues()
        {
            Data.AddType(new cmDataType(dType.CO2, 0x01)); // CO2
        }

        /// <summary>
        /// Reads the sensor address with function 0x44 and passes it to the callback, or -1 after
        /// three unanswered attempts. The request is addressed to the current Address, so it only
        /// gets an answer when Address already matches the sensor.
        /// </summary>
        public void GetAddress(Action<int> callback)
        {
            var getAddressCommand = new List<byte> { (byte)Address, 0x44, 0x00, 0x20, 0x01 };
            addCRC(ref getAddressCommand);
            clearPort();
            sendPacket(getAddressCommand);
            writeHex(getAddressCommand, 1);

            var readPacket = new List<byte>();
            var trigger = new Timer(1000);
            int retries = 0;
            // The try only guards the handler subscription; exceptions thrown later inside the
            // timer closure are not caught here.
            try
            {
                trigger.Elapsed += (sender, e) =>
                {
                    retries += 1;                        
                    clearPort();
                    if (retries > 2)
                    {
                        if (trigger != null)
                        {
                            trigger.Stop();
                            trigger = null;
                        }
                        writeLine("Incomplete response!", 2);
                        receiveDataPacket = null;
                        callback(-1);
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(getAddressCommand);
                    }

                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            trigger.AutoReset = true;
            trigger.Enabled = true;
            receiveDataPacket = rcvPacket =>
            {
                readPacket.AddRange(rcvPacket);
                // No function-code check: any reply from this address with a valid size, no
                // exception bit and a good CRC is accepted.
                if (validatePacket(readPacket))
                {
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    clearPort();
                    writeHex(rcvPacket, 2);
                    receiveDataPacket = null;
                    // The callback runs on whatever thread delivered the bytes, after the handler
                    // has been cleared.
                    callback(evaluateAddress(readPacket));
                }
            };
        }

        /// <summary>
        /// This is the second step of setAddress. Function 0x41 writes the new address to 0x0020,
        /// and it is sent to the old Address, because Address is never updated. Success here means
        /// a whole reply, by its CRC, without the exception bit.
        /// </summary>
        private void copyAddressToRAM(byte address, Action<bool> callback)
        {
            // The address appended at the end is the parameter, not Address. With Address 0x68 and
            // a new address 0x10 the frame is 68 41 00 20 01 10 before the CRC.
            var copyRAMCommand = new List<byte>() { (byte)Address, 0x41, 0x00, 0x20, 0x01, address };
            addCRC(ref copyRAMCommand);
            clearPort();
            sendPacket(copyRAMCommand);
            writeHex(copyRAMCommand, 1);

            var readPacket = new List<byte>();
            var trigger = new Timer(1000);
            int retries = 0;
            try
            {
                trigger.Elapsed += (sender, e) =>
                {
                    retries += 1;
                    clearPort();
                    if (retries > 2)
                    {
                        if (trigger != null)
                        {
                            trigger.Stop();
                            trigger = null;
                        }
                        writeLine("Incomplete response!", 2);
                        receiveDataPacket = null;
                        callback(false);
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(copyRAMCommand);
                    }

                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            trigger.AutoReset = true;
            trigger.Enabled = true;
            receiveDataPacket = rcvPacket =>
            {
                readPacket.AddRange(rcvPacket);
                writeHex(readPacket, 2);

                // There is no size check here; a reply is accepted as soon as the bytes gathered
                // so far have no exception bit and pass validateCRC.
                if (!hasError(readPacket) && validateCRC(readPacket))
                {
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    clearPort();
                    writeHex(readPacket, 2);
                    receiveDataPacket = null;
                    callback(true);
                }
            };
        }

        /// <summary>
        /// Writes the new address with function 0x43 to 0x0000, then chains copyAddressToRAM. The
        /// callback fires only from the end of that chain or from a timeout. Address is not
        /// changed, so later commands still go to the old address. A value above 255 is truncated
        /// by the byte cast.
        /// </summary>
        public void setAddress(int address, Action<bool> callback)
        {
            // Example: 300 becomes 0x2C after the byte cast, since only the low eight bits are
            // kept.
            byte addr = (byte)address;
            var setAddressCommand = new List<byte>() { (byte)Address, 0x43, 0x00, 0x00, 0x01, addr };
            addCRC(ref setAddressCommand);
            clearPort();
            sendPacket(setAddressCommand);
            writeHex(setAddressCommand, 1);

            var readPacket = new List<byte>();
            var trigger = new Timer(1000);
            int retries = 0;
            try
            {
                trigger.Elapsed += (sender, e) =>
                {
                    retries += 1;
                    clearPort();
                    if (retries > 2)
                    {
                        if (trigger != null)
                        {
                            trigger.Stop();
                            trigger = null;
                        }
                        writeLine("Incomplete response!", 2);
                        receiveDataPacket = null;
                        callback(false);
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(setAddressCommand);
                    }

                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            trigger.AutoReset = true;
            trigger.Enabled = true;
            receiveDataPacket = rcvPacket =>
            {
                readPacket.AddRange(rcvPacket);
                writeHex(readPacket, 2);

                if (!hasError(readPacket) && validateCRC(readPacket))
                {
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    clearPort();
                    writeHex(readPacket, 2);
                    receiveDataPacket = null;
                    // The callback is handed on unchanged, so the caller hears the result of the
                    // second step, or false from either step's timeout.
                    copyAddressToRAM(addr, callback);
                }
            };
        }

        /// <summary>
        /// Reads holding register 0x000D with function 0x03 and passes the 16-bit value to the
        /// callback, or -1 after three unanswered attempts.
        /// </summary>
        public void GetABC(Action<int> callback)
        {
            var getABCCommand = new List<byte> { (byte)Address, 0x03, 0x00, 0x0D, 0x00, 0x01 };
            addCRC(ref getABCCommand);
            clearPort();
            sendPacket(getABCCommand);
            writeHex(getABCCommand, 1);

            var readPacket = new List<byte>();
            var trigger = new Timer(1000);
            int retries = 0;
            try
            {
                trigger.Elapsed += (sender, e) =>
                {
                    retries += 1;
                    clearPort();
                    if (retries > 2)
                    {
                        if (trigger != null)
                        {
                            trigger.Stop();
                            trigger = null;
                        }
                        writeLine("Incomplete response!", 2);
                        receiveDataPacket = null;
                        callback(-1);
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(getABCCommand);
                    }

                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            trigger.AutoReset = true;
            trigger.Enabled = true;
            receiveDataPacket = rcvPacket =>
            {
                readPacket.AddRange(rcvPacket);
                if (validatePacket(readPacket))
                {
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    clearPort();
                    writeHex(readPacket, 2);
                    receiveDataPacket = null;
                    callback(evaluateWord(readPacket));
                }
            };
        }

        /// <summary>
        /// Same pattern as GetABC but for holding register 0x000B.
        /// </summary>
        public void GetMeasurementPeriod(Action<int> callback)
        {
            var getPeriodCommand = new List<byte> { (byte)Address, 0x03, 0x00, 0x0B, 0x00, 0x01 };
            addCRC(ref getPeriodCommand);
            clearPort();
            sendPacket(getPeriodCommand);
            writeHex(getPeriodCommand, 1);

            var readPacket = new List<byte>();
            var trigger = new Timer(1000);
            int retries = 0;
            try
            {
                trigger.Elapsed += (sender, e) =>
                {
                    retries += 1;
                    clearPort();
                    if (retries > 2)
                    {
                        if (trigger != null)
                        {
                            trigger.Stop();
                            trigger = null;
                        }
                        writeLine("Incomplete response!", 2);
                        receiveDataPacket = null;
                        callback(-1);
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(getPeriodCommand);
                    }

                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            trigger.AutoReset = true;
            trigger.Enabled = true;
            receiveDataPacket = rcvPacket =>
            {
                readPacket.AddRange(rcvPacket);
                if (validatePacket(readPacket))
                {
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    clearPort();
                    writeHex(readPacket, 2);
                    receiveDataPacket = null;
                    callback(evaluateWord(readPacket));
                }
            };
        }

        /// <summary>
        /// Writes 0x00FF to register 0x0001 with function 0x10 and reports success at once. No
        /// timer or handler is set up, so a lost frame still yields true.
        /// </summary>
        private void resetSystem(Action<bool> callback)
        {
            // Modbus write-multiple-registers layout: address, 0x10, start 0x0001, count 0x0001,
            // byte count 0x02, then the data word high byte first.
            var resetCommand = new List<byte>() { (byte)Address, 0x10, 0x00, 0x01, 0x00, 0x01, 0x02, 0x00, 0xFF };
            addCRC(ref resetCommand);
            clearPort();
            sendPacket(resetCommand);
            writeHex(resetCommand, 1);
            callback(true);
        }

        /// <summary>
        /// Writes hours to register 0x000D. On a valid reply it chains into resetSystem, which then
        /// reports true, so the callback is false only when this write times out.
        /// </summary>
        public void setABC(int hours, Action<bool> callback)
        {
            // Big-endian split: 720 gives 0x02 and 0xD0. Values above 65535 lose their upper bits.
            byte highByte = (byte)(hours >> 8);
            byte lowByte = (byte)hours;
            var setABCCommand = new List<byte>() { (byte)Address, 0x10, 0x00, 0x0D, 0x00, 0x01, 0x02, highByte, lowByte };
            addCRC(ref setABCCommand);
            clearPort();
            sendPacket(setABCCommand);
            writeHex(setABCCommand, 1);

            var readPacket = new List<byte>();
            var trigger = new Timer(1000);
            int retries = 0;
            try
            {
                trigger.Elapsed += (sender, e) =>
                {
                    retries += 1;
                    clearPort();
                    if (retries > 2)
                    {
                        if (trigger != null)
                        {
                            trigger.Stop();
                            trigger = null;
                        }
                        writeLine("Incomplete response!", 2);
                        receiveDataPacket = null;
                        callback(false);
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(setABCCommand);
                    }
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            trigger.AutoReset = true;
            trigger.Enabled = true;
            receiveDataPacket = rcvPacket =>
            {
                readPacket.AddRange(rcvPacket);
                // A 0x10 reply echoes the start address, so byte 2 is 0x00 here and isCorrectSize
                // needs only five bytes.
                if (validatePacket(readPacket))
                {
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    clearPort();
                    writeHex(readPacket, 2);
                    receiveDataPacket = null;
                    resetSystem(callback);
                    
                }
            };
        }

        /// <summary>
        /// Writes seconds to register 0x000B and reports true on a valid reply, with no follow-up
        /// command, unlike setABC.
        /// </summary>
        public void setMeasurementPeriod(int seconds, Action<bool> callback)
        {
            // Example: 16 seconds gives 0x00 and 0x10; values above 65535 are truncated.
            byte highByte = (byte)(seconds >> 8);
            byte lowByte = (byte)seconds;
            var setPeriodCommand = new List<byte>() { (byte)Address, 0x10, 0x00, 0x0B, 0x00, 0x01, 0x02, highByte, lowByte };
            addCRC(ref setPeriodCommand);
            clearPort();
            sendPacket(setPeriodCommand);
            writeHex(setPeriodCommand, 1);

            var readPacket = new List<byte>();
            var trigger = new Timer(1000);
            int retries = 0;
            try
            {
                trigger.Elapsed += (sender, e) =>
                {
                    retries += 1;
                    clearPort();
                    if (retries > 2)
                    {
                        if (trigger != null)
                        {
                            trigger.Stop();
                            trigger = null;
                        }
                        writeLine("Incomplete response!", 2);
                        receiveDataPacket = null;
                        callback(false);
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(setPeriodCommand);
                    }

                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            trigger.AutoReset = true;
            trigger.Enabled = true;
            receiveDataPacket = rcvPacket =>
            {
                readPacket.AddRange(rcvPacket);
                if (validatePacket(readPacket))
                {
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    clearPort();
                    writeHex(readPacket, 2);
                    receiveDataPacket = null;
                    callback(true);
                }
            };
        }

        /// <summary>
        /// Second step of calibrateAmbient: writes 0x7C05 to register 0x0001 and reports the final
        /// result.
        /// </summary>
        private void calibrateToAmbient(Action<bool> callback)
        {
            var calibrateCommand = new List<byte>() { (byte)Address, 0x10, 0x00, 0x01, 0x00, 0x01, 0x02, 0x7C, 0x05 };
            addCRC(ref calibrateCommand);
            clearPort();
            sendPacket(calibrateCommand);
            writeHex(calibrateCommand, 1);

            var readPacket = new List<byte>();
            var trigger = new Timer(1000);
            int retries = 0;
            try
            {
                trigger.Elapsed += (sender, e) =>
                {
                    retries += 1;
                    clearPort();
                    if (retries > 2)
                    {
                        if (trigger != null)
                        {
                            trigger.Stop();
                            trigger = null;
                        }
                        writeLine("Incomplete response!", 2);
                        receiveDataPacket = null;
                        callback(false);
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(calibrateCommand);
                    }

                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            trigger.AutoReset = true;
            trigger.Enabled = true;
            receiveDataPacket = rcvPacket =>
            {
                readPacket.AddRange(rcvPacket);
                if (validatePacket(readPacket))
                {
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    clearPort();
                    writeHex(readPacket, 2);
                    receiveDataPacket = null;
                    callback(true);
                }
            };
        }

        /// <summary>
        /// Two-step calibration. It first writes the target to register 0x0002, then, only after a
        /// valid reply, calls calibrateToAmbient with the same callback.
        /// </summary>
        public void calibrateAmbient(Action<bool> callback)
        {
            // 400 splits into high byte 0x01 and low byte 0x90.
            int target = 400;
            byte highByte = (byte)(target >> 8);
            byte lowByte = (byte)target;
            var calibrateCommand = new List<byte>() { (byte)Address, 0x10, 0x00, 0x02, 0x00, 0x01, 0x02, highByte, lowByte };
            addCRC(ref calibrateCommand);
            clearPort();
            sendPacket(calibrateCommand);
            writeHex(calibrateCommand, 1);

            var readPacket = new List<byte>();
            var trigger = new Timer(1000);
            int retries = 0;
            try
            {
                trigger.Elapsed += (sender, e) =>
                {
                    retries += 1;
                    clearPort();
                    if (retries > 2)
                    {
                        if (trigger != null)
                        {
                            trigger.Stop();
                            trigger = null;
                        }
                        writeLine("Incomplete response!", 2);
                        receiveDataPacket = null;
                        callback(false);
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(calibrateCommand);
                    }

                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            trigger.AutoReset = true;
            trigger.Enabled = true;
            receiveDataPacket = rcvPacket =>
            {
                readPacket.AddRange(rcvPacket);
                if (validatePacket(readPacket))
                {
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    clearPort();
                    writeHex(readPacket, 2);
                    receiveDataPacket = null;
                    calibrateToAmbient(callback);
                }
            };
        }

        /// <summary>
        /// Single-step calibration writing 0x7C07 to register 0x0001. Unlike the other commands, it
        /// also ends early with false when the sensor answers with an exception frame.
        /// </summary>
        public void calibrateZero(Action<bool> callback)
        {
            var calibrateCommand = new List<byte>() { (byte)Address, 0x10, 0x00, 0x01, 0x00, 0x01, 0x02, 0x7C, 0x07 };
            addCRC(ref calibrateCommand);
            clearPort();
            sendPacket(calibrateCommand);
            writeHex(calibrateCommand, 1);

            var readPacket = new List<byte>();
            var trigger = new Timer(1000);
            int retries = 0;
            try
            {
                trigger.Elapsed += (sender, e) =>
                {
                    retries += 1;
                    clearPort();
                    if (retries > 2)
                    {
                        if (trigger != null)
                        {
                            trigger.Stop();
                            trigger = null;
                        }
                        writeLine("Incomplete response!", 2);
                        receiveDataPacket = null;
                        callback(false);
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(calibrateCommand);
                    }

                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            trigger.AutoReset = true;
            trigger.Enabled = true;
            receiveDataPacket = rcvPacket =>
            {
                readPacket.AddRange(rcvPacket);
                if (validatePacket(readPacket))
                {
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    clearPort();
                    writeHex(readPacket, 2);
                    receiveDataPacket = null;
                    callback(true);
                }
                else if (readPacket.Count > 1 && hasError(readPacket))
                {
                    if (trigger != null)
                    {
                        trigger.Stop();
                        trigger = null;
                    }
                    clearPort();
                    receiveDataPacket = null;
                    writeHex(readPacket, 2);
                    writeLine("Error in Packet Sent", 1);
                    callback(false);
                }
            };
        }

        /// <summary>
        /// Checks run in order: address, length, exception bit, CRC, and the first failure returns
        /// false. It reads packet[0] directly, so an empty list throws here; receivePacket screens
        /// out empty packets before calling it.
        /// </summary>
        private bool validatePacket(List<byte> packet)
        {
            if (packet[0] != Address)
            {
                return false;
            }
            else if (!isCorrectSize(packet))
            {
                return false;
            }
            else if  (hasError(packet))
            {
                return false;
            }
            else if (!validateCRC(packet))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Expects address, function, byte count, the data bytes, then two CRC bytes, so the
        /// minimum is byte count + 5. Example: a count of 2 needs at least 7 bytes. Extra trailing
        /// bytes still pass.
        /// </summary>
        private bool isCorrectSize(List<byte> packet)
        {
            if (packet.Count < 3)
            {
                return false;
            }

            Int32 numBytes = packet[2];
            if (packet.Count < numBytes + 5)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A buffer shorter than two bytes counts as an error, since there is no function byte to
        /// inspect yet. Bit 0x80 in the function byte marks a Modbus exception reply.
        /// </summary>
        private bool hasError(List<byte> packet)
        {
            if (packet.Count < 2)
            {
                return true;
            }
            if ((packet[1] & 0x80) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Six bytes is enough to reach both data bytes read by evaluateCO2; CRC and length are
        /// left to validatePacket.
        /// </summary>
        private bool isCo2(List<byte> packet)
        {
            if (packet.Count < 6)
            {
                return false;
            }
            else if (packet[1] != 0x04)
            {
                return false;
            }
            return true;
        }

         /// <summary>
         /// Counts one more attempt for a queued read. On the third failure (tries 3) the command
         /// is dropped and logged; otherwise the CO2 request is resent with tries as ind, so the
         /// resend is not hex-logged.
         /// </summary>
         public void retryRead(ReadCommand command)
        {
            command.tries += 1;
            if (command.tries > 2)
            {
                readCommands.Remove(command);
                writeLine("Incomplete response!", 2);
                return;
            }
            Read(command.type.Type, command.time, command.tries);
        }

        /// <summary>
        /// Queue-based receive path: a reply is always matched to the oldest pending command. An
        /// empty or invalid packet uses up one try of that command. With nothing queued, the bytes
        /// are only logged.
        /// </summary>
        public void receivePacket(List<byte> rcvPacket)
        {
            if (readCommands.Count > 0)
            {
                ReadCommand command = readCommands.First();
                if (rcvPacket.Count <= 0)
                {
                    retryRead(command);
                    return;
                }
                if (validatePacket(rcvPacket))
                {
                    if (isCo2(rcvPacket))
                    {
                        Int32 concent = evaluateCO2(rcvPacket);
                        if (readCommands.Count <= 0)
                        {
                            return;
                        }
                        Data.Push(command.type, concent, command.time, 0x00);
                        writeValueForDataType(command.type, concent);
                    }
                    // A valid reply removes the command even when it is not a CO2 reply; in that
                    // case no data is pushed.
                    readCommands.Remove(command);
                    writeHex(rcvPacket, 2);
                    return;
                }
                retryRead(command);
            }
            else
            {
                writeHex(rcvPacket, 2);
            }
        }

        /// <summary>
        /// Takes the single data byte after address, function and byte count, so address values are
        /// limited to 0–255.
        /// </summary>
        private int evaluateAddress(List<byte> packet)
        {
            return packet[3];
        }

        /// <summary>
        /// This is the same big-endian decode of bytes 3 and 4. GetABC and GetMeasurementPeriod
        /// both use it, so both registers are read as one 16-bit word.
        /// </summary>
        private int evaluateWord(List<byte> packet)
        {
            return (packet[3] << 8) + packet[4];
        }

        /// <summary>
        /// Big-endian word from the two data bytes: 0x03 and 0xE8 give 1000. Callers check the
        /// length first through isCo2 or validatePacket.
        /// </summary>
        private Int32 evaluateCO2(List<byte> packet)
        {
            return (packet[3] << 8) + packet[4];
        }
    }
}
