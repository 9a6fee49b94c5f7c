namespace solvaRia
{
    /// <summary>
    /// Driver for the DM72 CO2 sensor. Neither the code nor a public datasheet gives its
    /// protocol, so it reads CO2 (ppm) from the project's own Modbus input register at address
    /// (cmInputRegSensor), synchronously. i2c and kit are unused (frmMain passes false and 0).
    /// </summary>
    public class cm_DM72 : cmInputRegSensor
    {
        public cm_DM72(string port, string name, int address, bool i2c = false, int kit = 0)
            : base(port, name, address, dType.CO2)
        {
        }
    }
}
