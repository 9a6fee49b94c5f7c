/*
 * Plain value types with no behaviour of their own: eep_map nests arrays of sensor_definition and
 * drive_output, and mem lists memory areas. Nothing here fixes array lengths or string sizes, so
 * layout rules live with whatever code fills these structs.
 */
namespace solvaRia {
    /// <summary>
    /// idexOS 1.3.3+ drive output definition.
    /// </summary>
    public struct drive_output {
        /// <summary>
        /// Only the two level fields are int; the other drive_output fields are single bytes, so
        /// each holds 0 to 255.
        /// </summary>
        public int    l_level;
        public int    h_level;
        public byte   sensor;
        public byte   mode;
        public byte   outputID;
    };


    /// <summary>
    /// idexOS 1.3.3+ eeprom memory map structure.
    /// </summary>
    public struct eep_map {
        public byte             version;
        public byte             hardwareID;
        public int              buildID;
        /// <summary>
        /// serial, the strings and the arrays below are references, so a default eep_map leaves
        /// them null, and copying an eep_map shares these arrays instead of duplicating their
        /// contents.
        /// </summary>
        public byte[]           serial;
        public string           name;
        public string           displayLine1;
        public string           displayLine2;
        public sensor_definition[]
                                sensor_def;
        public uint             log_interval;
        public byte             pump_period;
        public byte             pump_mode;
        public byte             pump_pwm;
        public byte             log_mode;
        public byte             initialized;
        public byte             displayMode;
        public byte             alwaysGreen;
        public byte[]           displayOrder;
        public drive_output[]   drives;
        public uint             mute_period;
        public byte             buzzerMode;
        public byte             displayPeriod;
        public byte             displayLength;
        public byte             batteryMode;
        public byte             waitPeriod;
        public byte             integrationPeriod;
        public byte             commMode;
        public byte             modbusAddress;
        public uint[]           param;
    }


    /// <summary>
    /// Device memory areas.
    /// </summary>
    public enum mem {
        /// <summary>
        /// The members take implicit values, EEPROM = 0 through LOG = 4, so reordering them changes
        /// the number each name stands for.
        /// </summary>
        EEPROM,
        RAM,
        INPUT,
        HOLDING,
        LOG
    }


    /// <summary>
    /// idexOS 1.3.3+ sensor register defintion.
    /// </summary>
    public struct sensor_definition {
        public byte    type;
        public byte    addr;
    }
}
