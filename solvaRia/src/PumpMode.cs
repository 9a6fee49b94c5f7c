using System.ComponentModel;

namespace solvaRia {

    /// <summary>
    /// idexOS 1.3.3 supported pump modes.
    /// </summary>
    public enum PumpMode {
        /// <summary>
        /// Pump disabled.
        /// </summary>
        [Description("Disabled")]
        Disabled = 0,

        /// <summary>
        /// During datalogging sessions, pump is on at specified power
        /// during sample intervals. Pump is off during warm-up.
        /// </summary>
        [Description("Datalogging Coupled, Run during Sample")]
        Mode1,

        /// <summary>
        /// During datalogging sessions, pump is on at specified power
        /// during warm-up period intervals prior to sample, then off
        /// during sample.
        /// </summary>
        [Description("Datalogging Couples, Run before Sample")]
        Mode2,

        /// <summary>
        /// Pump is on at specific power at all times, regardless of
        /// datalogging.
        /// </summary>
        [Description("Continuously on")]
        Mode3
    }
}
