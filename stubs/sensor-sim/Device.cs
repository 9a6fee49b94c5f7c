// Stands in for: the firmware of a sensor device. Each simulated device derives from Device,
// carries [Device("name")] and lives in its own file under Devices/; Program finds it by that name.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SensorSim
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DeviceAttribute : Attribute
    {
        public readonly string Name;
        public DeviceAttribute(string name) { Name = name; }
    }

    public abstract class Device
    {
        /// <summary>Every --key value from the command line (key without "--"; a bare flag has "true").</summary>
        public Dictionary<string, string> Readings = new Dictionary<string, string>();
        /// <summary>Bus address; a device sets its default in its constructor, --address overrides it.</summary>
        public int Address;
        /// <summary>True while Program offers the buffer once more after a quiet gap (~200 ms) on the line.</summary>
        public bool Idle;

        /// <summary>Called once, after Readings and Address are set.</summary>
        public virtual void Init() { }

        /// <summary>
        /// Looks at the bytes received so far and appends any reply to output. Returns how many
        /// input bytes were used (0 = need more). While Idle is true, a 0 makes Program drop the
        /// buffer, as a device resets its frame after a gap.
        /// </summary>
        public abstract int Answer(List<byte> input, List<byte> output);

        /// <summary>Called about every 200 ms; devices that stream unprompted append to output.</summary>
        public virtual void Tick(List<byte> output) { }

        public bool Has(string key) { return Readings.ContainsKey(key); }

        public double Get(string key, double dflt)
        {
            string s;
            double v;
            return Readings.TryGetValue(key, out s) && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : dflt;
        }

        public int GetInt(string key, int dflt) { return (int)Math.Round(Get(key, dflt)); }

        /// <summary>Modbus RTU CRC16 (poly 0xA001, init 0xFFFF) over count bytes from start.</summary>
        public static ushort Crc16(IList<byte> data, int start, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = start; i < start + count; i++)
            {
                crc ^= data[i];
                for (int b = 0; b < 8; b++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        /// <summary>Appends the CRC16 of the whole list, low byte first.</summary>
        public static void AddCrc(List<byte> frame)
        {
            ushort crc = Crc16(frame, 0, frame.Count);
            frame.Add((byte)crc);
            frame.Add((byte)(crc >> 8));
        }

        /// <summary>True if the len bytes from start end in a valid CRC16 (last two bytes).</summary>
        public static bool CrcOk(IList<byte> data, int start, int len)
        {
            if (len < 3 || start + len > data.Count) return false;
            ushort crc = Crc16(data, start, len - 2);
            return data[start + len - 2] == (byte)crc && data[start + len - 1] == (byte)(crc >> 8);
        }
    }
}
