namespace solvaRia {

    /// <summary>
    /// evvaRa I2C EEprom, Ram read/write command bytes.
    /// </summary>
    public enum I2cCommandBytes : byte {
        /// <summary>
        /// Each command byte differs only in the high nibble, from 0x10 to 0x40.
        /// </summary>
        ER = 0x40,
        EW = 0x30,
        RR = 0x20,
        RW = 0x10
    };
}
