namespace solvaRia
{
    /// <summary>
    /// Driver for the DM72 CO2 sensor. Neither the code nor a public datasheet gives its
    /// protocol, so it reads CO2 (ppm) from the project's own Modbus input register at address
    /// (cmInputRegSensor), synchronously. With a nonzero kit the passthrough firmware is flashed
    /// first; i2c is unused (frmMain passes false).
    /// </summary>
    public class cm_DM72 : cmInputRegSensor
    {
        public cm_DM72(string port, string name, int address, bool i2c = false, int kit = 0)
            : base(port, name, address, dType.CO2)
        {
            if (kit != 0)
            {
                PassthroughFirmware.upload(false, port, kit);
            }
        }
    }
}
