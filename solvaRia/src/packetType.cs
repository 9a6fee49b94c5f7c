namespace solvaRia
{
    /// <summary>
    /// Framing of a sensor's packets; sendReq adds the checksum of the current one. The upper-case
    /// names are the library's spelling of the same framings.
    /// </summary>
    public enum packetType
    {
        ascii, kSeries, cmsBP, cmos7, ir, modBus, AQ, I2C, OTHER,
        ASCII = ascii, MODBUS = modBus
    }
}
