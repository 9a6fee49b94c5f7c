/*
 * Builds kSeries objects, connects them to a SimDevice's port and checks their readings against
 * the values the SimDevice was started with. Detection is checked twice: through
 * DetectSensor.QueryPort on a K30, and through kSeries.Detect on a port where no K-series device
 * answers.
 */
using System;
using System.IO;
using Xunit;

namespace solvaRia.Tests
{
    /// <summary>
    /// kSeries against the stand-in K30 (stubs/sensor-sim), built and connected as GasLab does.
    /// </summary>
    public class KSeriesTests
    {
        [Fact]
        public void ELGReadsCO2TemperatureAndHumidityInOneRead()
        {
            using (var sim = new SimDevice("k30", "--co2", "812", "--temp", "21.5", "--rh", "40.5"))
            {
                var k = new kSeries(4, sim.PortName, "elg", false, 0, 254, 0);
                k.Model = "K33 ELG";
                Assert.Equal(812, sim.Read(sim.Connect(k), dType.CO2));
                // The ELG model fills TEMP and RH during the CO2 read, so 21.5 and 40.5 are there
                // without another Read.
                Assert.Equal(21.5, k.Data.Type(dType.TEMP).getVal(), 2);
                Assert.Equal(40.5, k.Data.Type(dType.RH).getVal(), 2);
            }
        }

        [Fact]
        public void K30ReadsCO2ThroughTheI2CPassthrough()
        {
            using (var sim = new SimDevice("k30", "--address", "104", "--co2", "812", "--i2c"))
            {
                // Address 104 matches the --address the SimDevice was started with.
                var k = SimDevice.WithFirmware(@"Senseair\S11_I2C_Passthru.ino.eightanaloginputs.hex", () => new kSeries(0, sim.PortName, "k30", true, 0, 104, 0));
                Assert.Equal(812, sim.Read(sim.Connect(k), dType.CO2));
            }
        }

        [Fact]
        public void DetectionFindsTheK30AndClosesAPortWhereNoneAnswers()
        {
            using (var sim = new SimDevice("k30", "--co2", "812", "--serial", "305419896"))
            {
                SensorInfo info = new DetectSensor().QueryPort(sim.PortName);
                Assert.Equal(DetectStatus.Ok, info.Status);
                var k = Assert.IsType<kSeries>(info.Sensor);
                // Serial 305419896 is 0x12345678, shown as hex byte pairs joined by dashes.
                Assert.Equal("12-34-56-78", k.Serial);
                Assert.Equal(812, sim.Read(k, dType.CO2));
                // Disconnecting releases the port before the SimDevice is disposed.
                k.disconnect();
            }
            // Where nothing answers, the port is closed again for the AQ500 probe. (QueryPort
            // would wait minutes here for the AQ500's own retries.)
            using (var sim = new SimDevice("zg09", "--address", "1"))
            {
                var k = new kSeries(sim.PortName, 254, 0);
                Assert.Equal(DetectStatus.FAILED, k.Detect(sim.PortName));
                // A null Port shows that the port was closed after the failed probe.
                Assert.Null(k.Port);
            }
        }
    }
}
