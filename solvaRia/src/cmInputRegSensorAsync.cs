using System;
using System.Collections.Generic;
using System.Timers;

namespace solvaRia
{
    /// <summary>
    /// A cmInputRegSensor that reads asynchronously, as cm_ZG09 does: Read sends the 0x04 request
    /// and installs a receiveDataPacket handler that gathers the reply, which may come in pieces,
    /// until it is a whole frame from Address with a valid CRC; then it stores the value
    /// (Data.Push updates the tree node, which redraws through the type's updateGraph) and clears
    /// itself. A 1 s timer, armed by the first reply bytes, resends twice, then gives up with
    /// "Incomplete response!". Requests must not overlap: one handler is active at a time.
    /// </summary>
    public abstract class cmInputRegSensorAsync : cmInputRegSensor
    {
        protected cmInputRegSensorAsync(string port, string name, int address, params dType[] types)
            : base(port, name, address, types)
        {
        }

        /// <summary>
        /// Only sends the request; ind is the retry count, and retries are not logged.
        /// </summary>
        public override void Read(dType type, DateTime time, int ind = 0)
        {
            List<byte> request = new List<byte> { (byte)Address, 0x04, 0x00, (byte)register(type), 0x00, 0x01 };
            addCRC(ref request);
            sendPacket(request);
            if (ind == 0)
            {
                writeHex(request, 1);
            }
        }

        public override void Read(cmDataType type, DateTime time)
        {
            List<byte> reply = new List<byte>();
            int retries = 0;
            Timer retry = new Timer(1000);
            retry.Elapsed += (sender, e) =>
            {
                reply = new List<byte>();
                clearPort();
                if (++retries > 2)
                {
                    retry.Stop();
                    receiveDataPacket = null;
                    writeLine("Incomplete response!", 2);
                }
                else
                {
                    Read(type.Type, time, retries);
                }
            };

            // The handler is in place before the request goes out.
            receiveDataPacket = (chunk) =>
            {
                retry.Enabled = true;
                reply.AddRange(chunk);
                if (reply.Count >= 5 && reply[0] == Address && reply[1] == 0x04 && reply.Count >= reply[2] + 5 && validateCRC(reply))
                {
                    retry.Stop();
                    receiveDataPacket = null;
                    writeHex(reply, 2);
                    store(type.Type, reply, 3, time);
                }
            };
            Read(type.Type, time);
        }
    }
}
