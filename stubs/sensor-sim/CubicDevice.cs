// Stands in for: the serial protocol of Cubic sensors (CU11xx, PMxx, SHTx). A request is
// [0x11, len, cmd, data (len-1 bytes), cs], a reply [0x16, len, cmd, data..., cs]; cs makes the
// byte sum of the frame zero. Derived devices answer each cmd in Reply. --partial sends only the
// first half of each reply, as a reply cut short.
using System.Collections.Generic;

namespace SensorSim
{
    public abstract class CubicDevice : Device
    {
        /// <summary>Fills the reply data for cmd (without header and checksum); false = no answer.</summary>
        protected abstract bool Reply(byte cmd, List<byte> data, List<byte> reply);

        public override int Answer(List<byte> input, List<byte> output)
        {
            if (input[0] != 0x11) return 1;
            if (input.Count < 2) return 0;
            int len = input[1] + 3;
            if (input.Count < len) return 0;
            byte sum = 0;
            for (int i = 0; i < len; i++) sum += input[i];
            if (sum != 0 || len < 4) { System.Console.WriteLine("!! bad checksum"); return len; }
            byte cmd = input[2];
            var reply = new List<byte>();
            if (Reply(cmd, input.GetRange(3, len - 4), reply))
            {
                List<byte> frame = Frame(cmd, reply);
                output.AddRange(Has("partial") ? frame.GetRange(0, frame.Count / 2) : frame);
            }
            return len;
        }

        public static List<byte> Frame(byte cmd, List<byte> data)
        {
            var f = new List<byte> { 0x16, (byte)(data.Count + 1), cmd };
            f.AddRange(data);
            byte sum = 0;
            foreach (byte b in f) sum += b;
            f.Add((byte)(0 - sum));
            return f;
        }
    }
}
