namespace solvaRia
{
    /// <summary>
    /// Kinds of reading. The value indexes cmDataType.typeStrings, typeColors and typeStringsShort,
    /// and the graph axis of the same number. The aliases are the names that the forms use.
    /// </summary>
    public enum dType
    {
        CO2, CH4, OX, TEMP, RH, CO, DEW, WET, PRESS, V1, V2, PPO2, TC_TEMP, TC_HUM, TC_PRESS,
        P10UM, P25UM, P100UM, ALL,
        intCO2 = CO2, intTemp = TEMP, intMoist = RH, intPressure = PRESS, intBaroPressure = TC_PRESS,
        intSignal = V1, intReference = V2,
        eUnknown = CO2, eTemperature = TEMP, eHumidity = RH, ePressure = PRESS, eCO2Press = TC_PRESS
    }
}
