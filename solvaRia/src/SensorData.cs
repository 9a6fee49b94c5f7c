/*
 * Builds, on first use, one shared table with a row per sensor type holding a scaling factor, a
 * units string, a display name and a measure label. The public getters pass a SensorType to
 * getRow, which makes sure the table exists, scans it for that type and returns the row. Each
 * getter then reads one column. The table is filled once and is not changed after that.
 */
using System.Linq;
using System.Threading;

namespace solvaRia
{
    /// <summary>
    /// Static lookup of display scaling, units, names and measure labels for each SensorType.
    /// </summary>
    public class SensorData
    {
        /// <summary>
        /// Lazily built once and shared. The null check is unsynchronised, so two threads that call
        /// it first at the same time may each build a table.
        /// </summary>
        static SensorParameters sp;
        /// <summary>
        /// Each object array is matched to the table's columns by position. In these rows the
        /// values run type, scaling factor, units, display name, measure label, so a new row must
        /// keep that order.
        /// </summary>
        private static SensorParameters getSensorParameters()
        {
            if (sp == null)
            {
                sp = new SensorParameters();
                // ADD new sensors here
                sp.SensorData.Rows.Add(new object[] { SensorType.K30, 1, "ppm", "K30 0-1% CO2 Sensor", "Atmospheric CO2" });
                // The scaling factor multiplies a raw reading. For example, a raw 2150 times 0.01
                // gives 21.5 °C.
                sp.SensorData.Rows.Add(new object[] { SensorType.Sht11Temp, 0.01, "°C", "SHT11 Temperature Sensor", "Ambient Temp" });
                sp.SensorData.Rows.Add(new object[] { SensorType.Sht11Rh, 0.01, "%", "SHT11 RH Sensor", "Ambient Rh" });
                sp.SensorData.Rows.Add(new object[] { SensorType.K33Temp, 0.01, "°C", "K33 Temperature Sensor", "Ambient Temp" });
                sp.SensorData.Rows.Add(new object[] { SensorType.K33Rh, 0.01, "%", "K33 RH Sensor", "Ambient Rh" });
                // With 0.001 and "%", a raw 2500 reads as 2.5 %.
                sp.SensorData.Rows.Add(new object[] { SensorType.K33ICB, 0.001, "%", "K33-ICB 0-30% CO2 Sensor", "Flow CO2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.K33BLG, 0.001, "%", "K33-BLG 0-30% CO2 Sensor", "Flow CO2" });
                // A factor of 1 passes ppm readings through unchanged.
                sp.SensorData.Rows.Add(new object[] { SensorType.K33ELG, 1, "ppm", "K33-ELG 0-1% CO2 Sensor", "Atmospheric CO2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.GSS100, 0.01, "%", "GSS 100% Sensor", "Atmospheric CO2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.Gss65, 0.001, "%", "GSS WR Sensor", "Atmospheric CO2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.GSS2, 1, "ppm", "GSS COZIR 2% Sensor", "Atmospheric CO2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.O2, 0.001, "%", "ZR O2 Sensor", "Atmospheric O2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.O2EC, 0.001, "%", "EC O2 Sensor", "Atmospheric O2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.C2H4EC, 0.01, "ppm", "EC C2H4 Sensor", "Atmospheric C2H4" });
                // Here a raw 123 times 0.1 reads as 12.3 ppm.
                sp.SensorData.Rows.Add(new object[] { SensorType.COEC, 0.1, "ppm", "EC CO Sensor", "Atmospheric CO" });
                sp.SensorData.Rows.Add(new object[] { SensorType.TEMPEC, 0.01, "°C", "Sensor Temperture", "Ambient Temp" });
                // The scaling factor converts ADC counts to volts. For example, 10000 counts gives
                // about 0.78 V.
                sp.SensorData.Rows.Add(new object[] { SensorType.RAWSENSORADC, 0.00007808210822, "V", "Raw Sensor ADC", "Sensor" });
                // A scaling of 0 makes every value of this type read 0 V.
                sp.SensorData.Rows.Add(new object[] { SensorType.RAWTEMPADC, 0, "V", "Raw Sensor Temp ADC", "Temperture" });
                // The timer value is shown as plain ticks, so a factor of 1 leaves the count as it
                // is.
                sp.SensorData.Rows.Add(new object[] { SensorType.RAWVALVETIMER, 1, "Ticks", "Raw Valve Timer", "Valve Timer" });
                sp.SensorData.Rows.Add(new object[] { SensorType.REMOTETEMP, 0.01, "°C", "Remote Temperature Sensor", "Ambient Temp" });
                sp.SensorData.Rows.Add(new object[] { SensorType.REMOTERH, 0.01, "%", "Remote RH Sensor", "Ambient Rh" });
                // A measure label is not unique to one type. For example, several rows share
                // "Atmospheric O2" or "Flow CO", so a measure cannot be mapped back to a single
                // sensor.
                sp.SensorData.Rows.Add(new object[] { SensorType.O2_95, 0.01, "%", "ZR O2 95% Sensor", "Atmospheric O2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.MHZ95CO2 , 0.01, "%", "Dual Gas MH-Z95 CO2", "Flow CO2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.MHZ95CH4 , 0.01, "%", "Dual Gas MH-Z95 CH4", "Flow CH4" });
                sp.SensorData.Rows.Add(new object[] { SensorType.O2_L25 , 0.001, "%", "Luminox 25% O2", "Flow O2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.CONDIRG5000 , 1, "ppm", "GSeries 5000ppm CO", "Flow CO" });
                sp.SensorData.Rows.Add(new object[] { SensorType.CONDIRG1 , 0.01, "%", "GSeries 1% CO", "Flow CO" });
                sp.SensorData.Rows.Add(new object[] { SensorType.CONDIRG5 , 0.01, "%", "GSeries 5% CO", "Flow CO" });
                sp.SensorData.Rows.Add(new object[] { SensorType.CONDIRG10 , 0.01, "%", "GSeries 10% CO", "Flow CO" });
                sp.SensorData.Rows.Add(new object[] { SensorType.CONDIRG20 , 0.01, "%", "GSeries 20% CO", "Flow CO" });
                sp.SensorData.Rows.Add(new object[] { SensorType.IAQ2000 , 1, "ppm", "IAQ-2000 VOC", "Atmospheric VOC" });
                sp.SensorData.Rows.Add(new object[] { SensorType.O2_L25_RXTX , 0.001, "%", "LOX RXTX 25% O2", "Flow O2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.O2_MX25_RXTX , 0.001, "%", "MX25 RXTX 25% O2", "Flow O2" });
                // This display name is the same as the row above. Only the units and measure tell
                // the two types apart.
                sp.SensorData.Rows.Add(new object[] { SensorType.PPO2_MX25_RXTX , 0.01, "mbar", "MX25 RXTX 25% O2", "Flow ppO2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.TEMPMXEC_RXTX , 0.01, "°C", "Temperature Sensor", "Ambient Temp" });
                // This label is spelled "Ambient RH", while the other rows use "Ambient Rh". An
                // exact string comparison of measures treats them as different labels.
                sp.SensorData.Rows.Add(new object[] { SensorType.RHMXEC_RXTX , 0.01, "%", "RH Sensor", "Ambient RH" });
                // Pressure is stored in hundredths of a millibar. For example, a raw 101325 reads
                // as 1013.25 mbar.
                sp.SensorData.Rows.Add(new object[] { SensorType.BAROMXEC_RXTX , 0.01, "mbar", "Pressure Sensor", "Ambient Pres" });
                sp.SensorData.Rows.Add(new object[] { SensorType.CO_5_MX_RXTX , 0.01, "%", "5% CO", "Flow CO" });
                sp.SensorData.Rows.Add(new object[] { SensorType.CO_100_MX_RXTX , 0.01, "%", "100% CO", "Flow CO" });
                sp.SensorData.Rows.Add(new object[] { SensorType.GAS_EC_RXTX , 0.01, "ppm", "1% GAS", "Flow Gas" });
                sp.SensorData.Rows.Add(new object[] { SensorType.CO_EC_RXTX , 1, "ppm", "1% CO", "Flow CO" });
                sp.SensorData.Rows.Add(new object[] { SensorType.O2_EC_RXTX , 0.001, "%", "25% O2", "Flow O2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.H2S_EC_RXTX , 1, "ppm", "1% H2S", "Flow H2S" });
                sp.SensorData.Rows.Add(new object[] { SensorType.NO2_EC_RXTX , 1, "ppm", "1% NO2", "Flow NO2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.ET_EC_RXTX , 1, "ppm", "1% ET", "Flow ET" });
                sp.SensorData.Rows.Add(new object[] { SensorType.CL2_EC_RXTX , 1, "ppm", "1% CL2", "Flow CL2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.N2O_EC_RXTX , 1, "ppm", "1% N2O", "Flow N2O" });
                sp.SensorData.Rows.Add(new object[] { SensorType.SOH_EC_RXTX , 1, "ppm", "1% SOH", "Flow SOH" });
                // These rows repeat the scaling and units of the matching GSS rows above, with
                // their own types and names.
                sp.SensorData.Rows.Add(new object[] { SensorType.GSS100_SPR , 0.01, "%", "GSS 100% Sprinter", "Atmospheric CO2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.Gss65_SPR , 0.001, "%", "GSS WR Sprinter", "Atmospheric CO2" });
                sp.SensorData.Rows.Add(new object[] { SensorType.GSS2_SPR , 1, "ppm", "GSS COZIR 2% Sprinter", "Atmospheric CO2" });
            }

            // Every call after the first returns this same instance without adding rows again.
            return sp;
        }

        /// <summary>
        /// Returns the first matching row, or null when the type has no row.
        /// </summary>
        private static SensorParameters.SensorDataRow getRow(SensorType s)
        {
            // This call is made only for its side effect of building the table. Its return value
            // is ignored and sp is read directly.
            getSensorParameters();
            // Each lookup walks the rows in the order they were added, with no index. If a type
            // were added twice, the earlier row would win.
            return sp.SensorData.
                Where(r => r.SensorType == s).
                FirstOrDefault();
        }

        /// <summary>
        /// A type missing from the table makes getRow return null, so this and the other getters
        /// throw NullReferenceException.
        /// </summary>
        public static double getScaling(SensorType s)
        {
            return getRow(s).Scaling;
        }
        /// <summary>
        /// For example, K30 gives "K30 0-1% CO2 Sensor".
        /// </summary>
        public static string getName(SensorType s)
        {
            return getRow(s).Name;
        }

        /// <summary>
        /// For example, Sht11Temp gives "Ambient Temp", the same label as K33Temp and REMOTETEMP.
        /// </summary>
        public static string getMeasure(SensorType s)
        {
            return getRow(s).Measure;
        }

        /// <summary>
        /// For example, RAWVALVETIMER gives "Ticks", and RAWSENSORADC gives "V".
        /// </summary>
        public static string getUnits(SensorType s)
        {
            return getRow(s).Units;
        }
    }
}
