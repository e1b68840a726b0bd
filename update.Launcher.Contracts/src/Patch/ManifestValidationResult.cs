namespace update.Launcher.Contracts.Patch
{
    /// <summary>
    /// None means validation has not run yet; this is different from Ok.
    /// </summary>
    public enum ManifestValidationResult
    {
                /// <summary>
        /// No se ha ejecutado ninguna validación aún.
        /// </summary>
        None,

        /// <summary>
        /// Validación realizada y sin errores.
        /// </summary>
        Ok,

        /// <summary>
        /// No se han encontrado los manifiesto suficientes.
        /// </summary>
        MissingComFiles
    }
}
