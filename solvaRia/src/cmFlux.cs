namespace solvaRia
{
    /// <summary>
    /// Driver for the Flux CO2 sensor. Neither the code nor a public datasheet gives its
    /// protocol, so it reads CO2 (ppm) from the project's own Modbus input register at 0xFE
    /// (cmInputRegSensor), synchronously.
    /// </summary>
    public class cmFlux : cmInputRegSensor
    {
        public cmFlux(string port, string name)
            : base(port, name, 0xFE, dType.CO2)
        {
        }
    }
}
