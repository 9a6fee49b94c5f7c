namespace solvaRia
{
    /// <summary>
    /// Driver for the MicroHybrid CO2 sensor. Neither the code nor a public datasheet gives its
    /// protocol, so it reads CO2 (ppm) from the project's own Modbus input register at address,
    /// asynchronously (cmInputRegSensorAsync): frmMain prints nothing after Read. With a nonzero
    /// kit the passthrough firmware is flashed first; i2c is unused (frmMain passes false).
    /// </summary>
    public class cm_MicroHybrid : cmInputRegSensorAsync
    {
        public cm_MicroHybrid(string port, string name, int address, bool i2c = false, int kit = 0)
            : base(port, name, address, dType.CO2)
        {
            if (kit != 0)
            {
                PassthroughFirmware.upload(false, port, kit);
            }
        }
    }
}
