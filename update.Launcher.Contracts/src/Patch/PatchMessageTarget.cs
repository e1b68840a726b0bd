namespace update.Launcher.Contracts.Patch
{
    /// <summary>
    /// Summary messages are always shown; Success messages only when the run succeeds.
    /// </summary>
    public enum PatchMessageTarget
    {
        /// <summary>
        /// Mostrar el mensaje siempre en el resumen.
        /// </summary>
        Summary,

        /// <summary>
        /// Mostrar el mensaje sólo en caso de éxito.
        /// </summary>
        Success
    }
}
