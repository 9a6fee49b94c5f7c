namespace solvaRia {
    /// <summary>
    /// Status returned from port detection.
    /// </summary>
    public enum DetectStatus {
        /// <summary>
        /// SUCCESS is explicitly zero; the other statuses follow in declaration order.
        /// </summary>
        SUCCESS = 0,
        FAILED,
        PORT_IN_USE,
        Ok = SUCCESS,
        eDS_OK = SUCCESS,
        eDS_LOCKED = PORT_IN_USE,
        eDS_UNKOWN = FAILED
    }
}
