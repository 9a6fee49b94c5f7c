namespace solvaRia
{
    /// <summary>
    /// Driver for the iAQ-2000 VOC sensor (SensorType.IAQ2000). Its public datasheet gives only an
    /// I2C interface, no serial protocol, so it reads the VOC level, in ppm CO2 equivalent and
    /// hence as CO2 (as cmAQ500 files its iAQ slot), from the project's own Modbus input register
    /// at 0xFE (cmInputRegSensor), synchronously.
    /// </summary>
    public class cm_iAQ2000 : cmInputRegSensor
    {
        public cm_iAQ2000(string port, string name)
            : base(port, name, 0xFE, dType.CO2)
        {
        }
    }
}
