namespace solvaRia {

    /// <summary>
    /// SenseAir LP8 supported models.
    /// </summary>
    public enum LP8Models {
        /// <summary>
        /// LP8 is the only member, so it has the value zero.
        /// </summary>
        LP8
    }
}
