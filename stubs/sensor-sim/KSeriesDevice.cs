// Stands in for: a SenseAir K-series sensor's memory interface, on top of its Modbus registers.
// 0x44 RAM read and 0x46 EEPROM read [addr, fn, memHi, memLo, count, CRC] are answered
// [addr, fn, count, data..., CRC]; 0x41 RAM write and 0x43 EEPROM write
// [addr, fn, memHi, memLo, count, data..., CRC] are answered [addr, fn, CRC]. RAM and EEPROM
// keep what is written. A K-series sensor also answers the any-sensor address 0xFE.
using System.Collections.Generic;

namespace SensorSim
{
    public abstract class KSeriesDevice : ModbusDevice
    {
        public byte[] Ram = new byte[256];
        public byte[] Eeprom = new byte[256];

        protected KSeriesDevice() { Address = 0xFE; }

        protected override bool IsMine(byte address) { return address == Address || address == 0xFE; }

        protected override int OtherLength(List<byte> input)
        {
            byte fn = input[1];
            if (fn == 0x44 || fn == 0x46) return 7;
            if (fn == 0x41 || fn == 0x43) return input.Count < 5 ? 0 : 7 + input[4];
            return -1;
        }

        protected override void Other(List<byte> frame, List<byte> reply)
        {
            byte fn = frame[1];
            int at = (frame[2] << 8) | frame[3], count = frame[4];
            byte[] mem = fn == 0x44 || fn == 0x41 ? Ram : Eeprom;
            if (at + count > mem.Length) { Exception(reply); return; }
            if (fn == 0x44 || fn == 0x46)
            {
                reply.Add((byte)count);
                for (int i = 0; i < count; i++) reply.Add(mem[at + i]);
            }
            else
            {
                for (int i = 0; i < count; i++) mem[at + i] = frame[5 + i];
            }
        }

        /// <summary>Stores a 16-bit value high byte first, as K-series memory holds it.</summary>
        protected static void Put16(byte[] mem, int at, int value)
        {
            mem[at] = (byte)(value >> 8);
            mem[at + 1] = (byte)value;
        }
    }
}
