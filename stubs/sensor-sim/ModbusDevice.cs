// Stands in for: the Modbus RTU slave inside a sensor. Holding and input registers keep what
// is written; answers 0x03, 0x04, 0x06 and 0x10 at Address, exception code 2 for a register it
// does not hold. Derived devices fill the registers in Init and may add functions in Other.
using System.Collections.Generic;

namespace SensorSim
{
    public abstract class ModbusDevice : Device
    {
        public Dictionary<int, ushort> Holding = new Dictionary<int, ushort>();
        public Dictionary<int, ushort> Input = new Dictionary<int, ushort>();

        /// <summary>Whether a frame with this address byte is for this device.</summary>
        protected virtual bool IsMine(byte address) { return address == Address; }

        /// <summary>Called after a holding register is written.</summary>
        protected virtual void Written(int reg, ushort value) { }

        /// <summary>
        /// For function codes other than 0x03/0x04/0x06/0x10: returns the frame length (with CRC)
        /// once enough bytes are there, 0 if more are needed, -1 for an unknown function.
        /// </summary>
        protected virtual int OtherLength(List<byte> input) { return -1; }

        /// <summary>Answers a checked frame of another function into reply, begun as [address, fn];
        /// the CRC is added afterwards. Leave reply empty for no answer.</summary>
        protected virtual void Other(List<byte> frame, List<byte> reply) { }

        public override int Answer(List<byte> input, List<byte> output)
        {
            if (!IsMine(input[0])) return 1;           // not for us, or noise: skip a byte
            if (input.Count < 2) return 0;
            byte fn = input[1];
            int len;
            if (fn == 0x03 || fn == 0x04 || fn == 0x06) len = 8;
            else if (fn == 0x10) { if (input.Count < 7) return 0; len = 9 + input[6]; }
            else len = OtherLength(input);
            if (len < 0) return 1;
            if (len == 0 || input.Count < len) return 0;
            if (!CrcOk(input, 0, len)) { System.Console.WriteLine("!! bad CRC"); return len; }

            List<byte> frame = input.GetRange(0, len);
            var reply = new List<byte> { frame[0], fn };
            int start = (frame[2] << 8) | frame[3];
            if (fn == 0x03 || fn == 0x04)
            {
                int count = (frame[4] << 8) | frame[5];
                var regs = fn == 0x03 ? Holding : Input;
                reply.Add((byte)(2 * count));
                for (int r = start; r < start + count; r++)
                {
                    if (!regs.ContainsKey(r)) { Exception(reply); break; }
                    reply.Add((byte)(regs[r] >> 8));
                    reply.Add((byte)regs[r]);
                }
            }
            else if (fn == 0x06)
            {
                if (!Holding.ContainsKey(start)) Exception(reply);
                else { reply = frame.GetRange(0, 6); Write(start, (ushort)((frame[4] << 8) | frame[5])); }
            }
            else if (fn == 0x10)
            {
                int count = (frame[4] << 8) | frame[5];
                bool ok = true;
                for (int r = start; r < start + count; r++) ok &= Holding.ContainsKey(r);
                if (!ok) Exception(reply);
                else
                {
                    for (int i = 0; i < count; i++) Write(start + i, (ushort)((frame[7 + 2 * i] << 8) | frame[8 + 2 * i]));
                    reply = frame.GetRange(0, 6);
                }
            }
            else Other(frame, reply);
            if (reply.Count == 0) return len;          // Other chose not to answer
            AddCrc(reply);
            output.AddRange(reply);
            return len;
        }

        void Write(int reg, ushort value)
        {
            Holding[reg] = value;
            Written(reg, value);
        }

        /// <summary>Turns a reply begun as [address, fn, ...] into exception 0x80|fn, code 2.</summary>
        protected static void Exception(List<byte> reply)
        {
            reply.RemoveRange(2, reply.Count - 2);
            reply[1] |= 0x80;
            reply.Add(0x02);
        }
    }
}
