using System.Collections.Generic;

namespace solvaRia
{
    /// <summary>
    /// Handler for the bytes of one received chunk; see cmSensor.receiveDataPacket.
    /// </summary>
    public delegate void ReceiveDataPacket(List<byte> packet);
}
