/*
 * Checks the core data and protocol helpers without any serial port. These cover a CSV round trip
 * under a day-first culture, spike filtering and scaling in cmDataSet.Push, the Modbus CRC, number
 * parsing and the sensor type table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace solvaRia.Tests
{
    public class CoreTests
    {
        [Fact]
        public void MergeToCSVThenImportCSVGivesTheSameSets()
        {
            cmSensor sensor = new dummySensor();
            sensor.Name = "k30";
            sensor.Model = "K30";
            sensor.Data.Name = "k30";
            sensor.Data.AddType(new cmDataType(dType.CO2));
            sensor.Data.AddType(new cmDataType(dType.TEMP));
            DateTime t = new DateTime(2026, 1, 2, 3, 4, 5);
            sensor.Data.Push(dType.CO2, 812, t);
            sensor.Data.Push(dType.TEMP, 2150, t);
            sensor.Data.Push(dType.CO2, 820, t.AddSeconds(1));
            sensor.Data.Push(dType.TEMP, 2160, t.AddSeconds(1));

            string file = Path.GetTempFileName();
            // GetTempFileName creates the file, so it is deleted to let mergeToCSV start with no
            // file.
            File.Delete(file);
            // DateTime.MinValue as the last time lets every reading through; 2 rows are expected.
            DateTime last = DateTime.MinValue;
            // Where the day comes before the month, the rows still read back as written.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // en-GB reads dates day first, so a date written month first would not read back the
            // same.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            List<cmSensor> back;
            try
            {
                Assert.Equal(2, cmDataHelper.mergeToCSV(new List<cmDataSet> { sensor.Data }, file, ref last));
                back = cmDataHelper.importCSV(file);
            }
            finally
            {
                // The culture is restored even if the merge or import throws, so later tests on
                // this thread are unaffected.
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // A last time equal to the first reading keeps that reading.
            last = t;
            Assert.Equal(2, cmDataHelper.mergeToCSV(new List<cmDataSet> { sensor.Data }, file, ref last));
            File.Delete(file);
            cmSensor s = Assert.Single(back);
            Assert.Equal("k30 [K30]", s.Name);
            Assert.Equal(new[] { dType.CO2, dType.TEMP }, s.Data.Types.Select(x => x.Type).ToArray());
            Assert.Equal(new[] { 812, 820 }, s.Data.Type(dType.CO2).Values);
            Assert.Equal(new[] { 2150, 2160 }, s.Data.Type(dType.TEMP).Values);
            // Sub-second ticks are cut before comparing, so 03:04:05.300 compares as 03:04:05.
            Assert.Equal(new[] { t, t.AddSeconds(1) }, s.Data.Time.Select(x => x.AddTicks(-(x.Ticks % TimeSpan.TicksPerSecond))));
        }

        [Fact]
        public void PushMarksASpikeInvalidAndKeepsSubZeroReadingsAndTheirMinAndMax()
        {
            cmDataSet set = new cmDataSet("s");
            set.AddType(new cmDataType(dType.CO2));
            set.AddType(new cmDataType(dType.TEMP));
            DateTime t = new DateTime(2026, 1, 2, 3, 4, 5);
            int[] co2 = { 400, 2000, 410 };
            int[] temp = { -150, -250, -200 };
            for (int i = 0; i < 3; i++)
            {
                set.Push(dType.CO2, co2[i], t.AddSeconds(i));
                set.Push(dType.TEMP, temp[i], t.AddSeconds(i));
            }
            // 2000 between 400 and 410 is treated as a spike and dropped from getData.
            Assert.Equal(new double[] { 400, 410 }, set.getData(dType.CO2));
            // Temperatures are pushed in hundredths and read back scaled: -150 gives -1.5.
            Assert.Equal(new[] { -1.5, -2.5, -2.0 }, set.getData(dType.TEMP));
            // Min and Max stay in raw hundredths and include every sub-zero reading.
            Assert.Equal(-250, set.Type(dType.TEMP).Min);
            Assert.Equal(-150, set.Type(dType.TEMP).Max);
        }

        [Fact]
        public void ValidateCRCAcceptsAddCRCAndRefusesAChangedByte()
        {
            cmSensor sensor = new dummySensor();
            List<byte> frame = new List<byte> { 0xFE, 0x04, 0x00, 0x03, 0x00, 0x01 };
            sensor.addCRC(ref frame);
            // The two CRC bytes are appended after the six frame bytes.
            Assert.Equal(new byte[] { 0xD5, 0xC5 }, frame.Skip(6));
            Assert.True(sensor.validateCRC(frame));
            // Flipping bit 4 turns byte 3 from 0x03 into 0x13, which the CRC must catch.
            frame[3] ^= 0x10;
            Assert.False(sensor.validateCRC(frame));
        }

        [Fact]
        public void GetDigitsFindsTheNumberOrGivesMinus255()
        {
            cmSensor sensor = new dummySensor();
            // Leading zeros are skipped, so "C 00412" gives 412.
            Assert.Equal(412, sensor.getDigits("C 00412", false));
            Assert.Equal(21.5, sensor.getDigits("T 21.5", false));
            // A string with no digits, or an empty one, gives -255 rather than throwing.
            Assert.Equal(-255, sensor.getDigits("$ ", false));
            Assert.Equal(-255, sensor.getDigits("", false));
        }

        [Fact]
        public void SensorDataLooksUpTheRowOfItsType()
        {
            Assert.Equal("K33-ICB 0-30% CO2 Sensor", SensorData.getName(SensorType.K33ICB));
            Assert.Equal("%", SensorData.getUnits(SensorType.K33ICB));
            Assert.Equal(0.001, SensorData.getScaling(SensorType.K33ICB));
            Assert.Equal("Flow CO2", SensorData.getMeasure(SensorType.K33ICB));
        }
    }
}
