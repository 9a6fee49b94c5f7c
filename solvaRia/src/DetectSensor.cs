using System;
using System.IO.Ports;

namespace solvaRia {
    public class DetectSensor {

        public DetectSensor() {

        }

        /// <summary>
        /// Probes the port as a K-Series first, then as an AQ500. Returns null when neither answers
        /// Ok, so callers must check for null.
        /// </summary>
        public SensorInfo QueryPort(string pPort) {

            //Test KSeries first
            SensorInfo info = TryKSeries(pPort);

            if (info.Status == DetectStatus.Ok) {
                info.PortName = pPort;
                return info;
            }

            //Test AQ500 second
            info = TryAQ500(pPort);

            if (info.Status == DetectStatus.Ok) {
                info.PortName = pPort;
                return info;
            }

            return null;
        }

        protected SensorInfo TryKSeries(string pPort) {

            //Try to see if this port has a K-Series
            kSeries sensor = new kSeries(pPort, 254, 0);
            DetectStatus status = sensor.Detect(pPort);
            SensorInfo info = new SensorInfo();
            info.Status = status;
            info.Sensor = null;

            //If we are ok, then that is the KSeries we want
            if (status == DetectStatus.Ok) {
                info.Sensor = sensor;
            }

            return info; //Sensor stays null if no K-Series was found
        }

        protected SensorInfo TryAQ500(string pPort) {
            cmAQ500 sensor = new cmAQ500(pPort, "auto-detect", 254);
            DetectStatus status = sensor.Detect(pPort);
            SensorInfo info = new SensorInfo();
            info.Status = status;
            info.Sensor = null;

            if (status == DetectStatus.Ok) {
                info.Sensor = sensor;
            }

            return info; //Sensor stays null if no AQ500 was found
        }

        //Test connecting the port and return the port.
        protected SerialPort ConnectPort(string pPort, int pBaud = 9600, Parity pParity = Parity.None, int pDataBits = 8, StopBits pStopBits = StopBits.One) {
            SerialPort port;

            try {
                port = new SerialPort(pPort, pBaud, pParity, pDataBits, pStopBits);

                // Open is repeated until the port is open. Errors like access denied end in the
                // catch and give null.
                while (!port.IsOpen) {
                    port.Open();
                }

                port.DiscardInBuffer();
                port.DiscardOutBuffer();
                while (port.BytesToRead > 0) {
                    port.ReadByte();
                }
            } catch (Exception) {
                return null;
            }

            return port;
        }
    }
}
