/*
 * Drives a CO2 sensor over a serial port with short byte frames: a request goes out, incoming
 * bytes gather in a buffer through the receiveDataPacket handler, and a reply is accepted once its
 * header, length and content checks pass. Reads and calibration each start a one-second repeating
 * timer. It resends the request on its first two ticks and gives up on the third. The timer
 * handler and the receive handler share the buffer and the timer variable, and whichever finishes
 * first stops the timer and detaches the handler. A nonzero kit makes the constructor first flash
 * a hex image to an Arduino on the same port.
 */
using ArduinoUploader;
using ArduinoUploader.Hardware;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Timers;

namespace solvaRia
{
  public class cm_CU11xx : cmSensor
  {
    private List<ReadCommand> readCommands;
    public bool i2cProtocol;

    /// <summary>
    /// With kit 0 the constructor returns before any upload. Otherwise it reads the hex image line
    /// by line and passes those lines to the uploader for the board model chosen by kitToModel.
    /// </summary>
    public cm_CU11xx(string port, string name, int model, bool i2c, int kit = 0) : base(port, name)
    {
      Baud = 9600;
      Protocol = packetType.MODBUS;
      config = true;
      intModel = model;
      PAR = Parity.None;
      i2cProtocol = i2c;
      readCommands = new List<ReadCommand>();
      if (kit == 0)
      {
        Protocol = packetType.MODBUS;
        return;
      }
      Protocol = packetType.MODBUS;
      List<string> hexcode = new List<string>();
      // The relative path resolves against the process working directory. A missing file makes
      // StreamReader throw out of the constructor.
      using (StreamReader streamReader = new StreamReader("Radiant\\ZG9_all_comm.ino.eightanaloginputs.hex"))
      {
        while (streamReader.Peek() >= 0)
          hexcode.Add(streamReader.ReadLine());
      }
      ArduinoModel ardModel = this.kitToModel(kit);
      new ArduinoSketchUploader(new ArduinoSketchUploaderOptions()
      {
        FileName = "UART_Passthru.ino.standard.hex",
        PortName = port,
        ArduinoModel = ardModel
      }).UploadSketch(hexcode);
    }

    /// <summary>
    /// Kit numbers 1 to 6 select a board, and any other value falls back to NanoR3.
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

    public override bool Calibrate(dType type, int val, int ind = 0)
    {
      throw new NotImplementedException();
    }

    public override void Configure(bool setLogPage = false)
    {
      cm_frmConfigCU11xx frmConfigCu11xx = new cm_frmConfigCU11xx(this);
      // Index 2 selects the third tab of the dialog.
      if (setLogPage)
        frmConfigCu11xx.tabConfig.SelectedIndex = 2;
      frmConfigCu11xx.ShowDialog();
      // A form shown with ShowDialog is not disposed on close, so it is disposed here.
      frmConfigCu11xx.Dispose();
    }

    public override DetectStatus Detect(string port)
    {
      throw new NotImplementedException();
    }

    public override bool HasLogging()
    {
      return false;
    }

    public override void packetReceived(List<byte> packet)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// The request's last byte is its checksum: 17+1+1 = 19, and 256-19 = 237. The hex log is
    /// written only when ind is 0, so resends, which pass the retry count, are not logged. Logging
    /// errors are swallowed.
    /// </summary>
    public override void Read(dType type, DateTime time, int ind = 0)
    {
      if (type != dType.CO2)
        throw new NotImplementedException();
      List<byte> packet = new List<byte>()
      {
        17,
        1,
        1,
        237
      };
      this.sendPacket(packet);
      if (ind != 0)
        return;
      try
      {
        this.writeHex(packet, 1);
      }
      catch
      {
      }
    }

    public override void Read(cmDataType type, DateTime time)
    {
      this.readUART(type, time);
    }

    private void readUART(cmDataType type, DateTime time)
    {
      this.Read(type.Type, time, 0);
      List<byte> readPacket = new List<byte>();
      System.Timers.Timer timer = new System.Timers.Timer(1000.0);
      int retries = 0;
      // Each tick throws away any partial reply before resending, so a fresh reply starts with an
      // empty buffer.
      timer.Elapsed += (sender, e) =>
      {
        ++retries;
        this.clearPort();
        if (retries > 2)
        {
          if (timer != null)
          {
            timer.Stop();
            timer = null;
          }
          this.writeLine("Incomplete response!", 2);
          this.receiveDataPacket = null;
        }
        else
        {
          readPacket = new List<byte>();
          this.Read(type.Type, time, retries);
        }
      };
      timer.AutoReset = true;
      timer.Enabled = true;
      // Bytes may arrive in pieces, so they are appended until the buffer has header 22, at least
      // 8 bytes, a matching last-byte checksum and byte 1 equal to 5.
      this.receiveDataPacket = rcvPacket =>
      {
        readPacket.AddRange(rcvPacket);
        if (this.validatePacket(readPacket) && this.isCo2(readPacket))
        {
          if (timer != null)
          {
            timer.Stop();
            timer = null;
          }
          // For example, bytes 3 and 4 of 0x01 and 0xF4 give 256+244 = 500.
          int val = this.evaluateCO2(readPacket);
          this.writeHex(readPacket, 2);
          this.Data.Push(type, val, time, 0, false);
          this.writeValueForDataType(type, val);
          this.clearPort();
          this.receiveDataPacket = null;
        }
      };
    }

    public override void setValues()
    {
      this.Data.AddType(new cmDataType(dType.CO2, 1.0));
    }

    public void calibrate(int concentration, Action<bool> callback)
    {
      // The concentration is sent big-endian. For example, 400 gives a high byte of 1 and a low
      // byte of 144, and the checksum is then 256-(17+3+3+1+144) = 88.
      byte highByte = (byte) (concentration >> 8);
      byte lowByte = (byte) concentration;
      List<byte> sendList = new List<byte>()
      {
        17,
        3,
        3,
        highByte,
        lowByte
      };
      this.addCubicChecksum(sendList);
      this.clearPort();
      this.sendPacket(sendList);
      this.writeHex(sendList, 1);
      List<byte> readPacket = new List<byte>();
      System.Timers.Timer timer = new System.Timers.Timer(1000.0);
      int retries = 0;
      try
      {
        // Up to two resends are made, and the callback gets false on the third tick.
        timer.Elapsed += (sender, e) =>
        {
          ++retries;
          this.clearPort();
          if (retries > 2)
          {
            if (timer != null)
            {
              timer.Stop();
              timer = null;
            }
            this.writeLine("Incomplete response!", 2);
            this.receiveDataPacket = null;
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so a false result
            // reaches the callback on that thread.
            callback(false);
          }
          else
          {
            readPacket = new List<byte>();
            this.sendPacket(sendList);
          }
        };
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex);
      }
      timer.AutoReset = true;
      timer.Enabled = true;
      this.receiveDataPacket = rcvPacket =>
      {
        readPacket.AddRange(rcvPacket);
        if (!this.validateCalibrationPacket(readPacket))
          return;
        if (timer != null)
        {
          timer.Stop();
          timer = null;
        }
        this.clearPort();
        this.writeHex(readPacket, 2);
        this.receiveDataPacket = null;
        callback(true);
      };
    }

    /// <summary>
    /// A calibration reply is accepted on header 22, a length of at least 4 and byte 2 equal to 3.
    /// No checksum is checked.
    /// </summary>
    private bool validateCalibrationPacket(List<byte> packet)
    {
      return packet[0] == 22 && packet.Count >= 4 && packet[2] == 3;
    }

    private bool validatePacket(List<byte> packet)
    {
      return packet[0] == 22 && this.isCorrectSize(packet) && this.validateCubicChecksum(packet);
    }

    private bool isCorrectSize(List<byte> packet)
    {
      return packet.Count >= 8;
    }

    private bool isCo2(List<byte> packet)
    {
      return packet.Count >= 6 && packet[1] == 5;
    }

    /// <summary>
    /// The checksum makes all bytes of the frame, checksum included, sum to zero modulo 256.
    /// </summary>
    private void addCubicChecksum(List<byte> packet)
    {
      byte sum = 0;
      for (int index = 0; index < packet.Count; ++index)
        sum += packet[index];
      // The byte cast keeps the arithmetic mod 256, so a sum of zero gives a checksum of zero
      // rather than 256.
      packet.Add((byte) (256 - sum));
    }

    /// <summary>
    /// The last byte is treated as the checksum whatever the frame length. The check recomputes it
    /// on a copy, so the caller's list is not changed.
    /// </summary>
    private bool validateCubicChecksum(List<byte> packet)
    {
      int count = packet.Count;
      List<byte> copy = new List<byte>();
      foreach (byte b in packet)
        copy.Add(b);
      copy.RemoveAt(count - 1);
      this.addCubicChecksum(copy);
      return copy[count - 1] == packet[count - 1];
    }

    private int evaluateCO2(List<byte> packet)
    {
      // The result ranges from 0 to 65535.
      return (packet[3] << 8 & 0xFF00) + (packet[4] & byte.MaxValue);
    }
  }
}
