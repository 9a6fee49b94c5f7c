namespace solvaRia
{
    /// <summary>
    /// Driver for the Backplane platform. Neither the code nor a public datasheet gives its
    /// protocol, so it reads CO2 (ppm), temperature and humidity from the project's own Modbus
    /// input registers at address (cmInputRegSensor), synchronously. Its Protocol is cmsBP, so
    /// custom packets sent with the checksum box get one trailing byte, the byte-wrapped sum.
    /// </summary>
    public class bpPlatform : cmInputRegSensor
    {
        public bpPlatform(string port, string name, int address)
            : base(port, name, address, dType.CO2, dType.TEMP, dType.RH)
        {
            Protocol = packetType.cmsBP;
        }
    }
}
