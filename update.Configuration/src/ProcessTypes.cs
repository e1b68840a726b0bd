/*
 * Holds integer codes for two additional process types, Process and Role, as compile-time
 * constants.
 */
namespace update.Configuration
{
    /// <summary>
    /// Additional process types
    /// </summary>
    internal static class ProcessTypes
    {
        #region Constants

        public const int Process = 5;

        #endregion

        #region Constants

        public const int Role = 4;

        #endregion
    }
}
