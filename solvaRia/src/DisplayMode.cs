using System.ComponentModel;


namespace solvaRia {

    /// <summary>
    /// SenseAir K33 transceiver based sensor support modes.
    /// </summary>
    public enum DisplayMode {

        /// <summary>
        /// Standard mode, displays selected sensor telemtry.
        /// </summary>
        [Description("Standard Mode")] Default = 0,

        /// <summary>
        /// datalogging display w/ K33 ELG/BLG support.
        /// </summary>
        [Description("K33ELG/BLG Datalogging Display")] K33ElgDatalogging = 1,

        /// <summary>
        /// Alternating datalogging display w/ K33 ELG/BLG support.
        /// </summary>
        [Description("K33ELG/BLG Datalogging w/ Alternating Display")] K33ElgDataloggingAlternating = 2,

        /// <summary>
        /// Datalogging display w/o K33 transceiver sensor support.
        /// </summary>
        [Description("Self Datalogging")] SelfDatalogging = 3,

        /// <summary>
        /// Datalogging alternating display w/o K33 transceiver sensor
        /// support.
        /// </summary>
        [Description("Self Datalogging w/ Alternating Display")] SelfDataloggingAlternating = 4,

        /// <summary>
        /// Datalogging display w/o K33 transceiver sensor support.
        /// Log sessions are started via mode button.
        /// </summary>
        [Description("Self Datalogging mode-button based")] SelfDataloggingMode = 5,
    }
}
