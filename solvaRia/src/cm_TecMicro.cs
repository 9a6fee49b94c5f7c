namespace solvaRia
{
    /// <summary>
    /// Driver for the TecMicro CO2 sensor. Neither the code nor a public datasheet gives its
    /// protocol, so it reads CO2 (ppm) from the project's own Modbus input register at address,
    /// asynchronously (cmInputRegSensorAsync): frmMain prints nothing after Read and redraws
    /// through updateGraph when the value arrives.
    /// </summary>
    public class cm_TecMicro : cmInputRegSensorAsync
    {
        public cm_TecMicro(string port, string name, int address)
            : base(port, name, address, dType.CO2)
        {
        }
    }
}
