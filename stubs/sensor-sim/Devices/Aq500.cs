// Stands in for: the AQ500 monitor driven by cmAQ500, at Modbus address 254 by default.
// Modbus: input registers 1..8 hold the slot readings (fn 0x04). AQ frames: request
// [0xCC, chk, cmd, len, data (len bytes), 0xDD], reply [0xCC, chk, len, payload..., 0xDD]
// (payload at offset 3, as cmAQ500 reads it); chk is the byte sum of bytes 2..n-2.
//   0x10 sensor list: EEPROM bytes 0..7 then the 8 (code, addr) slot pairs, so slot i's code
//        is reply byte 11+2i;   0x11 log status: [0, records];   0x20 comm mode, 0x30 command
//        word, 0x90 log start, anything else: acknowledged with payload [0];
//   0x60 [len, addr] EEPROM read (payload padded to 12 bytes at least, frames >= 16 bytes);
//   0x50 [count, addr, bytes] EEPROM write, kept;   0x91 next 16-byte log record (BCD
//        DS1307 time, CO2, temperature, humidity), then a frame whose payload starts 0xFE.
// The 216-byte EEPROM image (layout of cmAQ500.getConfig) holds name "AQ500", serial
// 12-34-56-78 and the slot codes. Slots, in this order, for the readings given: --co2 (always,
// code 0x01), --temp (0x02, °C), --rh (0x03, %), --o2 (0x08, register = o2/10), --ch4 (0x18,
// register = ch4/100), --k33 (a second CO2, 0x04, register = k33/10); temperature and humidity
// registers are in hundredths.
// --ignore 60,D0 leaves the AQ commands listed (hex) unanswered; --short-record N cuts log
// record N (from 0) to its first 8 bytes.
using System;
using System.Collections.Generic;
using System.Text;

namespace SensorSim
{
    [Device("aq500")]
    public class Aq500 : ModbusDevice
    {
        byte[] eeprom = new byte[256];
        int records = 3, next;
        readonly List<byte> ignored = new List<byte>();

        public Aq500() { Address = 254; }

        public override void Init()
        {
            byte[] head = { 1, 2, 0x00, 0x07, 0x12, 0x34, 0x56, 0x78 };
            head.CopyTo(eeprom, 0);
            Encoding.ASCII.GetBytes("AQ500").CopyTo(eeprom, 8);
            Encoding.ASCII.GetBytes("CO2 Monitor").CopyTo(eeprom, 29);
            eeprom[126] = 60;               // log interval 60 s
            eeprom[207] = (byte)Address;    // Modbus address
            string ignore;
            if (Readings.TryGetValue("ignore", out ignore))
                foreach (string cmd in ignore.Split(',')) ignored.Add(Convert.ToByte(cmd, 16));
            string[] keys = { "co2", "temp", "rh", "o2", "ch4", "k33" };
            byte[] codes = { 0x01, 0x02, 0x03, 0x08, 0x18, 0x04 };
            double[] scale = { 1, 100, 100, 0.1, 0.01, 0.1 };
            for (int r = 1; r <= 8; r++) Input[r] = 0;
            int slot = 0;
            for (int k = 0; k < keys.Length; k++)
            {
                if (k > 0 && !Has(keys[k])) continue;
                eeprom[109 + 2 * slot] = codes[k];
                eeprom[110 + 2 * slot] = (byte)(slot + 1);
                Input[1 + slot] = (ushort)Math.Round(Get(keys[k], 400) * scale[k]);
                slot++;
            }
        }

        public override int Answer(List<byte> input, List<byte> output)
        {
            if (input[0] != 0xCC) return base.Answer(input, output);
            if (input.Count < 4) return 0;
            int len = input[3] + 5;
            if (input.Count < len) return 0;
            byte chk = 0;
            for (int i = 2; i < len - 1; i++) chk += input[i];
            if (input[len - 1] != 0xDD || input[1] != chk) { Console.WriteLine("!! bad AQ frame"); return len; }
            if (ignored.Contains(input[2])) return len;
            var payload = new List<byte>();
            Command(input[2], input.GetRange(4, len - 5), payload);
            var reply = new List<byte> { 0xCC, 0, (byte)payload.Count };
            reply.AddRange(payload);
            reply.Add(0xDD);
            for (int i = 2; i < reply.Count - 1; i++) reply[1] += reply[i];
            output.AddRange(reply);
            return len;
        }

        void Command(byte cmd, List<byte> data, List<byte> payload)
        {
            switch (cmd)
            {
                case 0x10:
                    for (int i = 0; i < 8; i++) payload.Add(eeprom[i]);
                    for (int i = 109; i < 125; i++) payload.Add(eeprom[i]);
                    break;
                case 0x11:
                    payload.AddRange(new byte[] { 0, (byte)records });
                    break;
                case 0x60:
                    for (int i = 0; i < data[0]; i++) payload.Add(eeprom[(data[1] + i) & 0xFF]);
                    while (payload.Count < 12) payload.Add(0);
                    break;
                case 0x50:
                    for (int i = 0; i < data[0] && 2 + i < data.Count; i++) eeprom[(data[1] + i) & 0xFF] = data[2 + i];
                    payload.Add(0);
                    break;
                case 0x90:
                    next = 0;
                    payload.Add(0);
                    break;
                case 0x91:
                    if (next < records) Record(next++, payload);
                    else { payload.Add(0xFE); while (payload.Count < 16) payload.Add(0); }
                    break;
                default:
                    payload.Add(0);
                    break;
            }
        }

        void Record(int n, List<byte> payload)
        {
            // 2024-03-05 14:0n:30, BCD: sec, min, hour, weekday, date, month, year
            payload.AddRange(new byte[] { 0x30, (byte)n, 0x14, 0x02, 0x05, 0x03, 0x24 });
            foreach (int r in new[] { 1, 2, 3 })
            {
                payload.Add((byte)(Input[r] >> 8));
                payload.Add((byte)Input[r]);
            }
            payload.AddRange(new byte[] { 0, 0, 0 });
            if (n == GetInt("short-record", -1)) payload.RemoveRange(8, payload.Count - 8);
        }
    }
}
