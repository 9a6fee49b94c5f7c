namespace solvaRia {

    /// <summary>
    /// CEM T6XXX supported models.
    /// </summary>
    public enum T6XXXModels {
        /// <summary>
        /// Members take values zero through three in this order.
        /// </summary>
        T6613,
        T6713,
        T6615,
        T6715
    }
}
