/*
 * Sensor kinds as an int enum, each with a Description text for display. No values are written, so
 * each member's number is its position: None is 0 and the last member is 51, giving 52 members.
 * The Description strings are read by reflection on the member, not from the enum value itself.
 */
using System.ComponentModel;

namespace solvaRia {
    /// <summary>
    /// idexOS 1.3.3 supported sensor types.
    /// </summary>
    public enum SensorType: int {

        /// <summary>
        /// As the zero value, None is what a new or default SensorType holds.
        /// </summary>
        [Description("No sensor present")]
        None,

        [Description("K30 0-1% CO2")]
        K30,

        [Description("SHT11 Temperture")]
        Sht11Temp,

        [Description("SHT11 RH")]
        Sht11Rh,

        [Description("K33ICB 0-30% CO2")]
        K33ICB,

        [Description("GSS 0-100% CO2")]
        GSS100,

        [Description("GSS 0-1%/2% CO2")]
        GSS2,

        [Description("GSS 0-65% CO2")]
        Gss65,

        [Description("EvleRix 0-25% ZR O2")]
        O2,

        [Description("EvleRix 0-25% EC O2")]
        O2EC,

        [Description("K33 Temperture")]
        K33Temp,

        [Description("K33 RH")]
        K33Rh,

        /// <summary>
        /// Worked position: K33ELG is the thirteenth member, so its value is 12, and K33BLG below
        /// it is 13.
        /// </summary>
        [Description("K33 ELG Sensor")]
        K33ELG,

        [Description("K33 BLG Sensor")]
        K33BLG,

        [Description("EC 0-200ppm C2H4")]
        C2H4EC,

        [Description("EC 0-2000ppm CO")]
        COEC,

        [Description("Sensor Temperture")]
        TEMPEC,

        [Description("Raw Temp ADC")]
        RAWTEMPADC,

        [Description("Raw Sensor ADC")]
        RAWSENSORADC,

        [Description("Raw Valve Timer")]
        RAWVALVETIMER,

        [Description("Remote Temperature")]
        REMOTETEMP,

        [Description("Remote RH")]
        REMOTERH,

        /// <summary>
        /// Members are grouped only by where they were added, not by gas: O2_95 is 22 while the
        /// first O2 entry is 8.
        /// </summary>
        [Description("EvleRix 0-95% ZR O2")]
        O2_95,

        [Description("Dual Gas MH-Z95 CO2")]
        MHZ95CO2,

        [Description("Dual Gas MH-Z95 CH4")]
        MHZ95CH4,

        [Description("LuminOx 0-25% O2")]
        O2_L25,

        [Description("GSeries 0-5000ppm CO")]
        CONDIRG5000,

        [Description("GSeries 0-1% CO")]
        CONDIRG1,

        [Description("GSeries 0-5% CO")]
        CONDIRG5,

        [Description("GSeries 0-10% CO")]
        CONDIRG10,

        [Description("GSeries 0-20% CO")]
        CONDIRG20,

        [Description("IAQ-2000 VOC")]
        IAQ2000,

        [Description("LOX RXTX 0-25% O2")]
        O2_L25_RXTX,

        [Description("MX200 RXTX 0-25% O2")]
        O2_MX25_RXTX,

        [Description("MX200 RXTX 0-25% ppO2")]
        PPO2_MX25_RXTX,

        [Description("MX/EC RXTX TEMP")]
        TEMPMXEC_RXTX,

        [Description("MX/EC RXTX RH")]
        RHMXEC_RXTX,

        [Description("MX/EC RXTX BARO")]
        BAROMXEC_RXTX,

        [Description("MX200 RXTX 5% CO")]
        CO_5_MX_RXTX,

        [Description("MX200 RXTX 100% CO")]
        CO_100_MX_RXTX,

        [Description("EC200 RXTX GAS")]
        GAS_EC_RXTX,

        [Description("EC200 CO")]
        CO_EC_RXTX,

        [Description("EC200 O2")]
        O2_EC_RXTX,

        [Description("EC200 H2S")]
        H2S_EC_RXTX,

        [Description("EC200 NO2")]
        NO2_EC_RXTX,

        [Description("EC200 ET")]
        ET_EC_RXTX,

        [Description("EC200 CL2")]
        CL2_EC_RXTX,

        [Description("EC200 N2O")]
        N2O_EC_RXTX,

        [Description("EC200 SOH")]
        SOH_EC_RXTX,

        /// <summary>
        /// The sprinter variants are separate members with their own numbers, GSS100_SPR = 49
        /// against GSS100 = 5, so they never compare equal to the plain GSS entries.
        /// </summary>
        [Description("GSS SPRINTER 0-100% CO2")]
        GSS100_SPR,

        [Description("GSS SPRINTER 0-1%/2% CO2")]
        GSS2_SPR,

        /// <summary>
        /// Adding a member after this one keeps every existing number, but inserting one anywhere
        /// above shifts all later values by one.
        /// </summary>
        [Description("GSS SPRINTER 0-65% CO2")]
        Gss65_SPR
    }
}
