namespace solvaRia
{
    /// <summary>
    /// One entry of cmSensor.getSensorTypes: the series title and its models, in cmbMod order.
    /// </summary>
    public class Series
    {
        public string Title;
        public string[] Models;
        public bool I2CCapable;

        public Series(string title, bool i2cCapable, params string[] models)
        {
            Title = title;
            I2CCapable = i2cCapable;
            Models = models;
        }
    }
}
