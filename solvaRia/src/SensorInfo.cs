namespace solvaRia {
    /// <summary>
    /// Result of port detection. Only PortName, Status and Sensor are filled by DetectSensor.
    /// </summary>
    public class SensorInfo {

        public string PortName;

        public string SerialNumber;

        public int Model;

        public string Manufacturer;

        public string Name;

        public cmSensor Sensor;

        public DetectStatus Status;

        /// <summary>
        /// The dir of cmSensor.LogEvent: 1 is a line the host sent.
        /// </summary>
        public enum DataDirection { Transmit = 1 }
    }
}
