// Stand-in for the ArduinoUploader NuGet package. There is no board to program on this machine, so
// UploadSketch only checks every Intel HEX record it is given and throws on a bad one.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ArduinoUploader
{
    public class ArduinoSketchUploader
    {
        private readonly ArduinoSketchUploaderOptions options;

        public ArduinoSketchUploader(ArduinoSketchUploaderOptions options)
        {
            this.options = options;
        }

        /// <summary>
        /// Each line must be ":LLAAAATT" + LL data bytes + a checksum that makes the byte sum zero,
        /// with a record type from 00 to 05; the last record must be the end-of-file record 01.
        /// </summary>
        public void UploadSketch(IEnumerable<string> hexLines)
        {
            int lineNo = 0;
            int lastType = -1;
            foreach (string raw in hexLines)
            {
                lineNo++;
                string line = raw.Trim();
                if (line.Length == 0) continue;
                if (line[0] != ':' || line.Length < 11 || (line.Length - 1) % 2 != 0)
                    throw new FormatException(options.PortName + ": bad Intel HEX line " + lineNo);
                byte[] b = new byte[(line.Length - 1) / 2];
                for (int i = 0; i < b.Length; i++)
                {
                    if (!byte.TryParse(line.Substring(1 + i * 2, 2), NumberStyles.HexNumber, null, out b[i]))
                        throw new FormatException(options.PortName + ": bad hex digit on line " + lineNo);
                }
                if (b.Length != b[0] + 5)
                    throw new FormatException(options.PortName + ": wrong length on line " + lineNo);
                if (b[3] > 5)
                    throw new FormatException(options.PortName + ": unknown record type on line " + lineNo);
                byte sum = 0;
                foreach (byte x in b) sum += x;
                if (sum != 0)
                    throw new FormatException(options.PortName + ": bad checksum on line " + lineNo);
                lastType = b[3];
            }
            if (lastType != 1)
                throw new FormatException(options.PortName + ": no end-of-file record");
        }
    }
}
