/*
 * Talks to a CO2 sensor either with MODBUS RTU frames on a serial port or, when the i2c flag is
 * set, through an Arduino that the constructor flashes with a passthrough sketch. Read sends a CO2
 * request and installs a reply handler that pushes the decoded value into Data. The other public
 * methods each read or write one register and report the result through a callback. Every request
 * follows one pattern: build the frame, add the CRC, clear the port, send and log it, start a
 * one-second timer that resends twice before giving up, and point the shared receiveDataPacket
 * field at a handler that gathers chunks until validatePacket accepts them. That field holds one
 * handler at a time, so a request should end by callback or give-up before the next starts,
 * because a new call replaces the pending handler.
 */
using ArduinoUploader;
using ArduinoUploader.Hardware;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Timers;

namespace solvaRia
{
    /// <summary>
    /// Relies on cmSensor for sendPacket, addCRC, clearPort, writeHex, writeLine, Data and the
    /// receiveDataPacket field. Each request method in this class points that field at its own
    /// reply handler and sets it back to null when the request ends.
    /// </summary>
    public class cm_ZG09 : cmSensor
    {
        /// <summary>
        /// Starts empty. retryRead removes a command from this list once the command has used up
        /// its tries.
        /// </summary>
        private List<ReadCommand> readCommands;

        /// <summary>
        /// Set once in the constructor from the i2c argument. Read and its reply handler use it to
        /// choose between the short unframed I2C request and reply and the full MODBUS frame.
        /// </summary>
        public bool i2cProtocol;

        //CONSTRUCTOR
        public cm_ZG09(string port, string name, int address, bool i2c = false, int kit = 0)
            : base(port, name)
        {
            //port is the serial port.
            //name is the sensor's name as specified during add.
            //address is the sensor's MODBUS address
        
            Baud = 9600;                         //May change depending on model
            // MODBUS is the default here; the i2c branch below overrides it with I2C.
            Protocol = packetType.MODBUS; ;
            config = true;                      //this device can be configured
            PAR = Parity.None;
            Address = address;
            // No reply handler is installed until a request method sets one, so bytes that arrive
            // before the first request are not handled by this class.
            receiveDataPacket = null;
            readCommands = new List<ReadCommand>();
            i2cProtocol = i2c;

            // With i2c, the board on the port is flashed before use. Construction therefore blocks
            // until the upload ends, and it throws if the hex file cannot be opened.
            if (i2c)
            {
                Protocol = packetType.I2C;

                List<string> hexcode = new List<string>();

                // The path is relative, so it resolves against the process's working directory.
                // Each line of the HEX file becomes one entry in hexcode.
                using (System.IO.StreamReader file = new System.IO.StreamReader(@"Radiant\ZG9_I2C_Passthru.ino.eightanaloginputs.hex"))
                {
                    // Peek returns -1 at the end of the stream, which ends the loop after the last
                    // line.
                    while (file.Peek() >= 0)
                    {
                        hexcode.Add(file.ReadLine());
                    }
                }

                // 1.) Create the options for the upload.
                ArduinoModel model;

                // In this branch kit 0 is also mapped, and it falls to the UnoR3 default.
                model = kitToModel(kit);

                var uploaderOptions = new ArduinoSketchUploaderOptions()
                {
                    FileName = "I2C_Passthru.ino.standard.hex",
                    PortName = port,
                    ArduinoModel = model
                };

                // 2.) Perform the upload synchronously.
                var uploader = new ArduinoSketchUploader(uploaderOptions);
                // The upload is synchronous: the constructor does not continue until the uploader
                // has finished with the lines read above, or until an exception from it propagates
                // out of the constructor.
                uploader.UploadSketch(hexcode);
            }
            else
            {
                // With kit 0 no sketch is uploaded. Any other kit value flashes the sketch read
                // below to the board on the port, and the protocol stays MODBUS.
                if (kit == 0)
                {
                    Protocol = packetType.MODBUS;
                }
                else
                {
                    Protocol = packetType.MODBUS;

                    List<string> hexcode = new List<string>();

                    using (System.IO.StreamReader file = new System.IO.StreamReader(@"Radiant\ZG9_all_comm.ino.eightanaloginputs.hex"))
                    {
                        while (file.Peek() >= 0)
                        {
                            hexcode.Add(file.ReadLine());
                        }
                    }

                    // 1.) Create the options for the upload.
                    ArduinoModel model;

                    // kitToModel picks the board model for the uploader, so the kit number must
                    // match the board that is attached.
                    model = kitToModel(kit);

                    var uploaderOptions = new ArduinoSketchUploaderOptions()
                    {
                        FileName = "UART_Passthru.ino.standard.hex",
                        PortName = port,
                        ArduinoModel = model
                    };

                    // 2.) Perform the upload synchronously.
                    var uploader = new ArduinoSketchUploader(uploaderOptions);
                    uploader.UploadSketch(hexcode);
                }
                
            }
        }

        /// <summary>
        /// Maps kit values 1 to 6 onto the uploader's board models. 0, negative numbers and
        /// anything above 6 all fall through to UnoR3; for example, kit 4 gives Leonardo and kit 9
        /// gives UnoR3.
        /// </summary>
        ArduinoModel kitToModel(int kit)
        {
            switch (kit)
            {
                case 1:
                    return ArduinoModel.UnoR3;  
                case 2:
                    return ArduinoModel.Due;
                case 3:
                    return ArduinoModel.Micro;
                case 4:
                    return ArduinoModel.Leonardo;
                case 5:
                    return ArduinoModel.Mega1284;
                case 6:
                    return ArduinoModel.Mega2560;
            }

            return ArduinoModel.UnoR3;
        }

        /// <summary>
        /// Opens the configuration form for this sensor as a modal dialog, passing this instance to
        /// it so the form can call the get and set methods below.
        /// </summary>
        public override void Configure(bool setLogPage = false)
        {
            cm_frmConfigZG9 frmConfigZG9 = new cm_frmConfigZG9(this);

            // The settings group starts disabled each time the form is opened.
            frmConfigZG9.grpSettings.Enabled = false;

            if (setLogPage)
            {
                // setLogPage makes the form open on the tab at index 2 instead of its default tab.
                frmConfigZG9.tabConfig.SelectedIndex = 2;
            }

            // ShowDialog blocks the caller until the form is closed.
            frmConfigZG9.ShowDialog();
        }

        /// <summary>
        /// This sensor reports no logging support, so HasLogging returns false for every instance.
        /// </summary>
        public override bool HasLogging()
        {
            return false;
        }        


        public override void Read(dType type, DateTime time, int ind = 0)   //<= This function is called upon making a reading request -- sends the communication for reading, not reading the response.
        {
            // Only CO2 is handled; a request for any other data type sends nothing.
            if (type == dType.CO2)
            {
                if (i2cProtocol)
                {
                    // The I2C request is only the address and 0x03, with no CRC. The reply handler
                    // in the other Read overload accepts any two raw bytes as the answer.
                    List<byte> i2c = new List<byte> { (byte)Address, 0x03 };

                    sendPacket(i2c);

                    // ind is 0 for the first send and equals the retry count on resends, so only
                    // the first request of a read is written to the log.
                    if (ind == 0)
                    {
                        //log the request to the line.
                        try
                        {
                            // Exceptions from logging are swallowed, so a failed log write never
                            // stops the request.
                            writeHex(i2c, 1);
                        }
                        catch { }
                    }
                }
                else
                {
                    // Function 4 reads input registers: the frame asks for one register starting
                    // at 0x0003. addCRC completes the frame before it is sent.
                    List<byte> modbus = new List<byte> { (byte)Address, 0x04, 0x00, 0x03, 0x00, 0x01 };

                    addCRC(ref modbus);

                    sendPacket(modbus);

                    if (ind == 0)
                    {
                        //log the request to the line.
                        try
                        {
                            writeHex(modbus, 1);
                        }
                        catch {}
                    }
                }
            }
        }

        //This one is made to be called e.g. Logging in one format.
        public override void Read(cmDataType type, DateTime time)
        {
            // Sends the first request through the overload above with ind 0, so it is logged. The
            // timer and the reply handler are set up only after this send.
            Read(type.Type, time);

            // Serial data can arrive in several pieces, so the handler appends each chunk here and
            // checks the whole buffer again.
            List<byte> readPacket = new List<byte>();

            // Retry interval is one second. The timer starts with the request, so a sensor that
            // never answers is asked again and then given up.
            Timer readTimer = new Timer(1000);
            // Counts timer ticks, not received chunks.
            int retries = 0;

            // Each tick drops buffered input and the partial reply, then resends with ind set to
            // retries. Trace: at 1 s retry 1 is sent, at 2 s retry 2 is sent, and at 3 s retries
            // becomes 3 and the read is abandoned.
            readTimer.Elapsed += (sender, e) =>
            {
                retries++;
                clearPort();

                if (retries > 2)
                {
                    if (readTimer != null)
                    {
                        readTimer.Stop();
                        // The Elapsed callback and the reply handler share the captured readTimer;
                        // setting it to null after Stop marks the request as finished for both.
                        readTimer = null;
                    }
                    writeLine("Incomplete response!", 2);

                    // Removing the handler stops late bytes from being added to a read that has
                    // already been given up.
                    receiveDataPacket = null;

                    return;
                }
                else
                {
                    // A new list is assigned instead of clearing the old one. This works because
                    // the handler captures the variable, so its next AddRange goes into the new
                    // list.
                    readPacket = new List<byte>();
                    Read(type.Type, time, retries);
                }
            };

            // With AutoReset true the timer ticks every second until Stop is called.
            readTimer.AutoReset = true;
            readTimer.Enabled = true;

            ReceiveDataPacket readByteArray = (rcvPacket) =>
            {
                readPacket.AddRange(rcvPacket);

                // A MODBUS reply counts as complete only when validatePacket passes. A valid reply
                // of a function other than 4 is kept without action, and the timer keeps running.
                if (validatePacket(readPacket))
                {
                    if (isCo2(readPacket))
                    {
                        if (readTimer != null)
                        {
                            readTimer.Stop();
                            readTimer = null;
                        }

                        // Bytes 3 and 4 are the register's high and low byte; for example, 0x01
                        // then 0x90 gives 400.
                        int value = evaluateCO2(readPacket);

                        writeHex(readPacket, 2);

                        // Stores the reading under its data type and the request time, then shows
                        // the value.
                        Data.Push(type, value, time);
                        writeValueForDataType(type, value);

                        // Clears the port so that trailing bytes do not start the next reply.
                        clearPort();

                        receiveDataPacket = null;
                    }
                }
                else if (i2cProtocol && readPacket.Count >= 2)
                {
                    if (readTimer != null)
                    {
                        readTimer.Stop();
                        readTimer = null;
                    }

                    // This branch is reached only when validatePacket did not pass. With I2C, any
                    // two bytes are then taken as the value, low byte first: 0x90 then 0x01 gives
                    // 0x0190, which is 400.
                    int value = (readPacket[1] << 8) + readPacket[0];

                    writeHex(readPacket, 2);

                    Data.Push(type, value, time);
                    writeValueForDataType(type, value);

                    clearPort();

                    receiveDataPacket = null;
                }
            };

            // From here on, each incoming chunk goes to this handler until the handler or the
            // timer sets receiveDataPacket back to null.
            receiveDataPacket = readByteArray;
        }


        /// <summary>
        /// Registers CO2 as the data type this sensor records; Read pushes its values under that
        /// type.
        /// </summary>
        public override void setValues()
        {
            //this sets the createDictionary
            Data.AddType(new cmDataType(dType.CO2, 1));
        }

        /// <summary>
        /// Reads holding register 6 with function 3 and passes its low byte to callback, or -1
        /// after three seconds without a valid reply. The method returns at once; callback runs
        /// later from the reply handler or from the timer's Elapsed event, which System.Timers
        /// raises on a thread-pool thread.
        /// </summary>
        public void GetI2CAddress(Action<int> callback)
        {
            List<byte> sendList = new List<byte>() { (byte)Address, 3, 0, 6, 0, 1 };
            addCRC(ref sendList);

            // Clearing the port before the send drops stale bytes, so the first chunk received
            // begins the new reply.
            clearPort();

            sendPacket(sendList);
            writeHex(sendList, 1);

            List<byte> readPacket = new List<byte>();

            // The retry flow here and in the methods below matches Read: a one-second timer
            // started with the request, up to two resends of the same frame, then
            // callback(-1) or callback(false).
            Timer readTimer = new Timer(1000);
            int retries = 0;

            // This try covers only the attachment of the Elapsed handler. Exceptions thrown later,
            // when the handler runs, are not caught here.
            try
            {
                readTimer.Elapsed += (sender, e) =>
                {
                    retries++;
                    clearPort();

                    if (retries > 2)
                    {
                        if (readTimer != null)
                        {
                            readTimer.Stop();
                            readTimer = null;
                        }
                        writeLine("Incomplete response!", 2);

                        receiveDataPacket = null;

                        callback(-1);
                        return;
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        // Resends the same frame, CRC included. Resends are not logged.
                        sendPacket(sendList);
                    }
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            readTimer.AutoReset = true;
            readTimer.Enabled = true;

            ReceiveDataPacket readByteArray = (rcvPacket) =>
            {
                readPacket.AddRange(rcvPacket);
                if (validatePacket(readPacket))
                {
                    if (readTimer != null)
                    {
                        readTimer.Stop();
                        readTimer = null;
                    }

                    clearPort();

                    writeHex(rcvPacket, 2);

                    receiveDataPacket = null;

                    // evaluateAddress takes byte 4 of the reply, the low byte of the register.
                    callback(evaluateAddress(readPacket));
                }
            };

            receiveDataPacket = readByteArray;
        }

        /// <summary>
        /// Writes the low byte of address into register 6 with function 6, so values above 255 keep
        /// only their low 8 bits; for example, 300 becomes 44. callback gets true once the echo
        /// validates, or false after the give-up.
        /// </summary>
        public void setI2CAddress(int address, Action<bool> callback)
        {
            byte addressByte = (byte)address;

            List<byte> sendList = new List<byte>() { (byte)Address, 6, 0, 6, 0, addressByte};
            addCRC(ref sendList);

            clearPort();

            sendPacket(sendList);
            writeHex(sendList, 1);

            List<byte> readPacket = new List<byte>();

            Timer readTimer = new Timer(1000);
            int retries = 0;

            try
            {
                readTimer.Elapsed += (sender, e) =>
                {
                    retries++;
                    clearPort();

                    if (retries > 2)
                    {
                        if (readTimer != null)
                        {
                            readTimer.Stop();
                            readTimer = null;
                        }
                        writeLine("Incomplete response!", 2);

                        receiveDataPacket = null;

                        callback(false);
                        return;
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(sendList);
                    }
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            readTimer.AutoReset = true;
            readTimer.Enabled = true;

            ReceiveDataPacket readByteArray = (rcvPacket) =>
            {
                readPacket.AddRange(rcvPacket);

                // The whole buffer is logged on every chunk, so partial replies appear in the log
                // too.
                writeHex(readPacket, 2);
                // A write reply is accepted once the whole echo has come and its CRC matches.
                if (validatePacket(readPacket))
                {
                    if (readTimer != null)
                    {
                        readTimer.Stop();
                        readTimer = null;
                    }

                    clearPort();

                    writeHex(readPacket, 2);

                    receiveDataPacket = null;

                    callback(true);
                }
            };

            receiveDataPacket = readByteArray;
        }


        /// <summary>
        /// Reads holding register 0 with function 3 and passes its low byte to callback, or -1
        /// after the give-up.
        /// </summary>
        public void GetAddress(Action<int> callback)
        {
            List<byte> sendList = new List<byte>() { (byte)Address, 3, 0, 0, 0, 1 };
            addCRC(ref sendList);

            clearPort();

            sendPacket(sendList);
            writeHex(sendList, 1);

            List<byte> readPacket = new List<byte>();

            Timer readTimer = new Timer(1000);
            int retries = 0;

            try
            {
                readTimer.Elapsed += (sender, e) =>
                {
                    retries++;
                    clearPort();

                    if (retries > 2)
                    {
                        if (readTimer != null)
                        {
                            readTimer.Stop();
                            readTimer = null;
                        }
                        writeLine("Incomplete response!", 2);

                        receiveDataPacket = null;

                        callback(-1);
                        return;
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(sendList);
                    }
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            readTimer.AutoReset = true;
            readTimer.Enabled = true;

            ReceiveDataPacket readByteArray = (rcvPacket) =>
            {
                readPacket.AddRange(rcvPacket);
                if (validatePacket(readPacket))
                {
                    if (readTimer != null)
                    {
                        readTimer.Stop();
                        readTimer = null;
                    }

                    clearPort();

                    writeHex(rcvPacket, 2);

                    receiveDataPacket = null;

                    callback(evaluateAddress(readPacket));
                }
            };

            receiveDataPacket = readByteArray;
        }

        /// <summary>
        /// Writes the new value into register 0 with function 6. The frame is addressed to the
        /// current Address, and this method does not change the Address field, so later requests
        /// from this object still use the old value.
        /// </summary>
        public void setAddress(int address, Action<bool> callback)
        {
            byte addressByte = (byte)address;

            List<byte> sendList = new List<byte>() { (byte)Address, 6, 0, 0, 0, addressByte };
            addCRC(ref sendList);

            clearPort();

            sendPacket(sendList);
            writeHex(sendList, 1);

            List<byte> readPacket = new List<byte>();

            Timer readTimer = new Timer(1000);
            int retries = 0;

            try
            {
                readTimer.Elapsed += (sender, e) =>
                {
                    retries++;
                    clearPort();

                    if (retries > 2)
                    {
                        if (readTimer != null)
                        {
                            readTimer.Stop();
                            readTimer = null;
                        }
                        writeLine("Incomplete response!", 2);

                        receiveDataPacket = null;

                        callback(false);
                        return;
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(sendList);
                    }
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            readTimer.AutoReset = true;
            readTimer.Enabled = true;

            ReceiveDataPacket readByteArray = (rcvPacket) =>
            {
                readPacket.AddRange(rcvPacket);

                // Like setI2CAddress, this logs the growing buffer on every chunk and again on
                // success.
                writeHex(readPacket, 2);
                if (validatePacket(readPacket))
                {
                    if (readTimer != null)
                    {
                        readTimer.Stop();
                        readTimer = null;
                    }

                    clearPort();

                    writeHex(readPacket, 2);

                    receiveDataPacket = null;

                    callback(true);
                }
            };

            receiveDataPacket = readByteArray;
        }


        /// <summary>
        /// Reads register 31 with function 3; callback gets the full 16-bit value, or -1 after the
        /// give-up.
        /// </summary>
        public void GetABC(Action<int> callback)
        {
            List<byte> sendList = new List<byte>() { (byte)Address, 3, 0, 31, 0, 1 };
            addCRC(ref sendList);

            clearPort();

            sendPacket(sendList);
            writeHex(sendList, 1);

            List<byte> readPacket = new List<byte>();

            Timer readTimer = new Timer(1000);
            int retries = 0;

            try
            {
                readTimer.Elapsed += (sender, e) =>
                {
                    retries++;
                    clearPort();

                    if (retries > 2)
                    {
                        if (readTimer != null)
                        {
                            readTimer.Stop();
                            readTimer = null;
                        }
                        writeLine("Incomplete response!", 2);

                        receiveDataPacket = null;

                        callback(-1);
                        return;
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(sendList);
                    }
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            readTimer.AutoReset = true;
            readTimer.Enabled = true;

            ReceiveDataPacket readByteArray = (rcvPacket) =>
            {
                readPacket.AddRange(rcvPacket);
                if (validatePacket(readPacket))
                {
                    if (readTimer != null)
                    {
                        readTimer.Stop();
                        readTimer = null;
                    }

                    clearPort();

                    writeHex(readPacket, 2);

                    receiveDataPacket = null;

                    // evaluateABC joins bytes 3 and 4 big-endian, so the whole register reaches
                    // callback.
                    callback(evaluateABC(readPacket));
                }
            };

            receiveDataPacket = readByteArray;
        }

        /// <summary>
        /// Writes hours into register 31 with function 6; GetABC reads the same register back.
        /// </summary>
        public void setABC(int hours, Action<bool> callback)
        {
            // The value is split big-endian into two bytes. Example: 180 hours gives highByte = 0x00
            // and lowByte = 0xB4. Values above 65535 lose their upper bits.
            byte highByte = (byte)(hours >> 8);

            byte lowByte = (byte)hours;

            List<byte> sendList = new List<byte>() { (byte)Address, 6, 0, 31, highByte, lowByte };
            addCRC(ref sendList);

            clearPort();

            sendPacket(sendList);
            writeHex(sendList, 1);

            List<byte> readPacket = new List<byte>();

            Timer readTimer = new Timer(1000);
            int retries = 0;

            try
            {
                readTimer.Elapsed += (sender, e) =>
                {
                    retries++;
                    clearPort();

                    if (retries > 2)
                    {
                        if (readTimer != null)
                        {
                            readTimer.Stop();
                            readTimer = null;
                        }
                        writeLine("Incomplete response!", 2);

                        receiveDataPacket = null;

                        callback(false);
                        return;
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(sendList);
                    }
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            readTimer.AutoReset = true;
            readTimer.Enabled = true;

            ReceiveDataPacket readByteArray = (rcvPacket) =>
            {
                readPacket.AddRange(rcvPacket);
                if (validatePacket(readPacket))
                {
                    if (readTimer != null)
                    {
                        readTimer.Stop();
                        readTimer = null;
                    }

                    clearPort();

                    writeHex(readPacket, 2);

                    receiveDataPacket = null;

                    callback(true);
                }
            };

            receiveDataPacket = readByteArray;
        }


        /// <summary>
        /// Reads register 16 with function 3 and passes its 16-bit value to callback, or -1 after
        /// the give-up.
        /// </summary>
        public void GetBaro(Action<int> callback)
        {
            List<byte> sendList = new List<byte>() { (byte)Address, 3, 0, 16, 0, 1 };
            addCRC(ref sendList);

            clearPort();

            sendPacket(sendList);
            writeHex(sendList, 1);

            List<byte> readPacket = new List<byte>();

            Timer readTimer = new Timer(1000);
            int retries = 0;

            try
            {
                readTimer.Elapsed += (sender, e) =>
                {
                    retries++;
                    clearPort();

                    if (retries > 2)
                    {
                        if (readTimer != null)
                        {
                            readTimer.Stop();
                            readTimer = null;
                        }
                        writeLine("Incomplete response!", 2);

                        receiveDataPacket = null;

                        callback(-1);
                        return;
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(sendList);
                    }
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            readTimer.AutoReset = true;
            readTimer.Enabled = true;

            ReceiveDataPacket readByteArray = (rcvPacket) =>
            {
                readPacket.AddRange(rcvPacket);
                if (validatePacket(readPacket))
                {
                    if (readTimer != null)
                    {
                        readTimer.Stop();
                        readTimer = null;
                    }

                    clearPort();

                    writeHex(readPacket, 2);

                    receiveDataPacket = null;

                    callback(evaluateBaro(readPacket));
                }
            };

            receiveDataPacket = readByteArray;
        }

        /// <summary>
        /// Writes metersAltitude into register 16, big-endian. For example, 1000 gives 0x03 and
        /// 0xE8. Negative values are sent as 16-bit two's complement: -10 gives 0xFF and 0xF6.
        /// </summary>
        public void setBaro(int metersAltitude, Action<bool> callback)
        {
            byte highByte = (byte)(metersAltitude >> 8);

            byte lowByte = (byte)metersAltitude;

            List<byte> sendList = new List<byte>() { (byte)Address, 6, 0, 16, highByte, lowByte };
            addCRC(ref sendList);

            clearPort();

            sendPacket(sendList);
            writeHex(sendList, 1);

            List<byte> readPacket = new List<byte>();

            Timer readTimer = new Timer(1000);
            int retries = 0;

            try
            {
                readTimer.Elapsed += (sender, e) =>
                {
                    retries++;
                    clearPort();

                    if (retries > 2)
                    {
                        if (readTimer != null)
                        {
                            readTimer.Stop();
                            readTimer = null;
                        }
                        writeLine("Incomplete response!", 2);

                        receiveDataPacket = null;

                        callback(false);
                        return;
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(sendList);
                    }
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            readTimer.AutoReset = true;
            readTimer.Enabled = true;

            ReceiveDataPacket readByteArray = (rcvPacket) =>
            {
                readPacket.AddRange(rcvPacket);
                if (validatePacket(readPacket))
                {
                    if (readTimer != null)
                    {
                        readTimer.Stop();
                        readTimer = null;
                    }

                    clearPort();

                    writeHex(readPacket, 2);

                    receiveDataPacket = null;

                    callback(true);
                }
            };

            receiveDataPacket = readByteArray;
        }


        /// <summary>
        /// Reads register 7 with function 3 and passes its low byte to callback, or -1 after the
        /// give-up.
        /// </summary>
        public void GetPCEnable(Action<int> callback)
        {
            List<byte> sendList = new List<byte>() { (byte)Address, 3, 0, 7, 0, 1 };
            addCRC(ref sendList);

            clearPort();

            sendPacket(sendList);
            writeHex(sendList, 1);

            List<byte> readPacket = new List<byte>();

            Timer readTimer = new Timer(1000);
            int retries = 0;

            try
            {
                readTimer.Elapsed += (sender, e) =>
                {
                    retries++;
                    clearPort();

                    if (retries > 2)
                    {
                        if (readTimer != null)
                        {
                            readTimer.Stop();
                            readTimer = null;
                        }
                        writeLine("Incomplete response!", 2);

                        receiveDataPacket = null;

                        callback(-1);
                        return;
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(sendList);
                    }
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            readTimer.AutoReset = true;
            readTimer.Enabled = true;

            ReceiveDataPacket readByteArray = (rcvPacket) =>
            {
                readPacket.AddRange(rcvPacket);
                if (validatePacket(readPacket))
                {
                    if (readTimer != null)
                    {
                        readTimer.Stop();
                        readTimer = null;
                    }

                    clearPort();

                    writeHex(readPacket, 2);

                    receiveDataPacket = null;

                    callback(evaluatePCEnable(readPacket));
                }
            };

            receiveDataPacket = readByteArray;
        }

        /// <summary>
        /// Writes 1 for true or 0 for false into the low byte of register 7; the high byte is
        /// always 0.
        /// </summary>
        public void setPCEnable(bool enabled, Action<bool> callback)
        {
            byte value = (enabled ? (byte)1 : (byte)0);

            List<byte> sendList = new List<byte>() { (byte)Address, 6, 0, 7, 0, value };
            addCRC(ref sendList);

            clearPort();

            sendPacket(sendList);
            writeHex(sendList, 1);

            List<byte> readPacket = new List<byte>();

            Timer readTimer = new Timer(1000);
            int retries = 0;

            try
            {
                readTimer.Elapsed += (sender, e) =>
                {
                    retries++;
                    clearPort();

                    if (retries > 2)
                    {
                        if (readTimer != null)
                        {
                            readTimer.Stop();
                            readTimer = null;
                        }
                        writeLine("Incomplete response!", 2);

                        receiveDataPacket = null;

                        callback(false);
                        return;
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(sendList);
                    }
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            readTimer.AutoReset = true;
            readTimer.Enabled = true;

            ReceiveDataPacket readByteArray = (rcvPacket) =>
            {
                readPacket.AddRange(rcvPacket);
                if (validatePacket(readPacket))
                {
                    if (readTimer != null)
                    {
                        readTimer.Stop();
                        readTimer = null;
                    }

                    clearPort();

                    writeHex(readPacket, 2);

                    receiveDataPacket = null;

                    callback(true);
                }
            };

            receiveDataPacket = readByteArray;
        }


        // Asks the sensor to calibrate against fresh air at 400 ppm.
        private void calibrateToAmbient(Action<bool> callback)
        {
            // 0x01 and 144 are the high and low bytes of 400 (256 + 144), the same frame that
            // calibrateAmbient builds.
            List<byte> sendList = new List<byte>() { (byte)Address, 6, 0, 40, 0x01, 144 };
            addCRC(ref sendList);

            clearPort();

            sendPacket(sendList);
            writeHex(sendList, 1);

            List<byte> readPacket = new List<byte>();

            Timer readTimer = new Timer(1000);
            int retries = 0;

            try
            {
                readTimer.Elapsed += (sender, e) =>
                {
                    retries++;
                    clearPort();

                    if (retries > 2)
                    {
                        if (readTimer != null)
                        {
                            readTimer.Stop();
                            readTimer = null;
                        }
                        writeLine("Incomplete response!", 2);

                        receiveDataPacket = null;

                        callback(false);
                        return;
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(sendList);
                    }
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            readTimer.AutoReset = true;
            readTimer.Enabled = true;

            ReceiveDataPacket readByteArray = (rcvPacket) =>
            {
                readPacket.AddRange(rcvPacket);
                if (validatePacket(readPacket))
                {
                    if (readTimer != null)
                    {
                        readTimer.Stop();
                        readTimer = null;
                    }

                    clearPort();

                    writeHex(readPacket, 2);

                    receiveDataPacket = null;

                    callback(true);
                }
            };

            receiveDataPacket = readByteArray;
        }


        public void calibrateAmbient(Action<bool> callback) //this is set to 400 ppm for the atmospheric co2.
        {
            int ambient = 400;

            // 400 shifted right by 8 gives 0x01, and the cast to byte keeps 0x90 for lowByte.
            byte highByte = (byte)(ambient >> 8);

            byte lowByte = (byte)ambient;

            // Register 40 is also written by calibrateToAmbient with the same value and by
            // calibrateZero with 0.
            List<byte> sendList = new List<byte>() { (byte)Address, 6, 0, 40, highByte, lowByte };
            addCRC(ref sendList);

            clearPort();

            sendPacket(sendList);
            writeHex(sendList, 1);

            List<byte> readPacket = new List<byte>();

            Timer readTimer = new Timer(1000);
            int retries = 0;

            try
            {
                readTimer.Elapsed += (sender, e) =>
                {
                    retries++;
                    clearPort();

                    if (retries > 2)
                    {
                        if (readTimer != null)
                        {
                            readTimer.Stop();
                            readTimer = null;
                        }
                        writeLine("Incomplete response!", 2);

                        receiveDataPacket = null;

                        callback(false);
                        return;
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(sendList);
                    }
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            readTimer.AutoReset = true;
            readTimer.Enabled = true;

            ReceiveDataPacket readByteArray = (rcvPacket) =>
            {
                readPacket.AddRange(rcvPacket);
                if (validatePacket(readPacket))
                {
                    if (readTimer != null)
                    {
                        readTimer.Stop();
                        readTimer = null;
                    }

                    clearPort();

                    writeHex(readPacket, 2);

                    receiveDataPacket = null;

                    callback(true);
                }
            };

            receiveDataPacket = readByteArray;
        }

        /// <summary>
        /// Writes 0 into register 40. Unlike the other writers, its handler also ends the request
        /// early when an exception reply comes in.
        /// </summary>
        public void calibrateZero(Action<bool> callback)
        {
            List<byte> sendList = new List<byte>() { (byte)Address, 6, 0, 40, 0x00, 0x00 };
            addCRC(ref sendList);

            clearPort();

            sendPacket(sendList);
            writeHex(sendList, 1);

            List<byte> readPacket = new List<byte>();

            Timer readTimer = new Timer(1000);
            int retries = 0;

            try
            {
                readTimer.Elapsed += (sender, e) =>
                {
                    retries++;
                    clearPort();

                    if (retries > 2)
                    {
                        if (readTimer != null)
                        {
                            readTimer.Stop();
                            readTimer = null;
                        }
                        writeLine("Incomplete response!", 2);

                        receiveDataPacket = null;

                        callback(false);
                        return;
                    }
                    else
                    {
                        readPacket = new List<byte>();
                        sendPacket(sendList);
                    }
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            readTimer.AutoReset = true;
            readTimer.Enabled = true;

            ReceiveDataPacket readByteArray = (rcvPacket) =>
            {
                readPacket.AddRange(rcvPacket);

                if (validatePacket(readPacket))
                {
                    if (readTimer != null)
                    {
                        readTimer.Stop();
                        readTimer = null;
                    }

                    clearPort();

                    writeHex(readPacket, 2);

                    receiveDataPacket = null;

                    callback(true);
                    return;
                }

                // A reply with the 0x80 bit set in its function byte is a MODBUS exception. It
                // ends the request at once with callback(false) instead of waiting for retries.
                // A first chunk of one byte does not show the function yet, so more are awaited.
                if (readPacket.Count >= 2 && hasError(readPacket))
                {
                    if (readTimer != null)
                    {
                        readTimer.Stop();
                        readTimer = null;
                    }

                    clearPort();

                    receiveDataPacket = null;

                    // The exception frame is logged before the failure is reported to callback.
                    writeHex(readPacket, 2);
                    writeLine("Error in Packet Sent", 1);
                    callback(false);
                }
            };

            receiveDataPacket = readByteArray;
        }





        /// <summary>
        /// Checks in this order: address echo, enough bytes for the declared length, no exception
        /// bit, then CRC. Because of this order, validateCRC only sees buffers that have reached
        /// the expected size. packet[0] is read first, so at least one byte must have arrived.
        /// </summary>
        private bool validatePacket(List<byte> packet)
        {        
            if (packet[0] != Address)
            {
                return false;
            }

            if (!isCorrectSize(packet))
            {
                return false;
            }

            if (hasError(packet))
            {
                return false;
            }

            if (!validateCRC(packet))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Expects an address byte, a function byte, a count byte, count data bytes and two CRC
        /// bytes, so the minimum total is count + 5; a one-register read reply with count 2 needs 7
        /// bytes. For a function 6 echo, the third byte is the register's high byte, which is 0 for
        /// every register written in this class, so five bytes pass this check.
        /// </summary>
        private bool isCorrectSize(List<byte> packet)
        {
            if (packet.Count < 3)
            {
                return false;
            }

            // In read replies, byte 2 is the number of data bytes that follow.
            int length = packet[2];

            if (packet.Count < length + 5)
            {
                return false;
            }

            return true;
        }

        private bool hasError(List<byte> packet)
        {
            // A packet too short to show a function byte counts as an error here, so
            // validatePacket rejects it. calibrateZero checks the length itself before calling
            // this, to tell a short packet apart from a real exception.
            if (packet.Count < 2)
            {
                return true;
            }

            // A function code with bit 7 set marks a MODBUS exception reply; for example, a failed
            // function 6 comes back as 0x86.
            if ((byte)(packet[1] & 0x80) != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True for a function 4 reply of at least 6 bytes. Read uses this so that a valid reply of
        /// another function is not taken as a CO2 value.
        /// </summary>
        private bool isCo2(List<byte> packet)
        {
            if (packet.Count < 6)
            {
                return false;
            }

            if (packet[1] == 0x04)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True for a function 3 reply of at least 6 bytes whose byte 3, the high data byte of a
        /// read reply, is 0x14.
        /// </summary>
        private bool isMode(List<byte> packet)
        {
            if (packet.Count < 6)
            {
                return false;
            }

            byte mFunction = packet[1];
            byte sFunction = packet[3];
            if (mFunction == 0x03 && sFunction == 0x14)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Counts one more try on the command, then either resends or drops it. Trace: tries 0
        /// becomes 1 and is resent, 1 becomes 2 and is resent, and 2 becomes 3, after which the
        /// command is removed and the failure is logged. Resends pass tries as ind, so they are not
        /// logged.
        /// </summary>
        public void retryRead(ReadCommand command)
        {
            command.tries++;

            if (command.tries > 2)
            {
                readCommands.Remove(command);
                writeLine("Incomplete response!", 2);
                return;
            }

            Read(command.type.Type, command.time, command.tries);
        }

        /// <summary>
        /// Byte 4 is the low byte of the single register in a function 3 reply; the high byte at
        /// index 3 is ignored.
        /// </summary>
        private int evaluateAddress(List<byte> packet)
        {
            return packet[4];
        }

        /// <summary>
        /// Returns the low byte of the register, where setPCEnable writes 1 or 0.
        /// </summary>
        private int evaluatePCEnable(List<byte> packet)
        {
            return packet[4];
        }

        /// <summary>
        /// Joins bytes 3 and 4 big-endian into a value from 0 to 65535. A negative altitude written
        /// by setBaro therefore reads back in unsigned form; for example, -10 reads as 65526.
        /// </summary>
        private int evaluateBaro(List<byte> packet)
        {
            int value = (packet[3] << 8) & 0xFF00;
            value += (packet[4] & 0xFF);

            return value;
        }

        /// <summary>
        /// Uses the same 16-bit decoding as evaluateBaro; for example, 0x00 then 0xB4 reads back as
        /// 180 hours.
        /// </summary>
        private int evaluateABC(List<byte> packet)
        {
            int value = (packet[3] << 8) & 0xFF00;
            value += (packet[4] & 0xFF);

            return value;
        }

        /// <summary>
        /// Decodes the function 4 CO2 reply the same way; for example, 0x03 then 0xE8 gives 1000.
        /// </summary>
        private int evaluateCO2(List<byte> packet)
        {
            int value = (packet[3] << 8) & 0xFF00;
            value += (packet[4] & 0xFF);

            return value;
        }
    }
}
