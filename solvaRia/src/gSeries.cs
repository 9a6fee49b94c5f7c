namespace solvaRia
{
    /// <summary>
    /// Driver for the G-Series CO sensors (G100; the CONDIRG types of SensorType). Neither the
    /// code nor a public datasheet gives their protocol, so it reads CO (ppm) from the project's
    /// own Modbus input register at 0xFE (cmInputRegSensor), synchronously.
    /// </summary>
    public class gSeries : cmInputRegSensor
    {
        public gSeries(string port, string name)
            : base(port, name, 0xFE, dType.CO)
        {
        }
    }
}
