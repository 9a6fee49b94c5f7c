namespace solvaRia {

    /// <summary>
    /// Figaro supported models.
    /// </summary>
    public enum FigaroModels {
        /// <summary>
        /// CDM7160 is the only member, so it has the value zero.
        /// </summary>
        CDM7160
    }
}
