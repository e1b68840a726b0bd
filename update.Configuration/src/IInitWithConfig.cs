/*
 * Contract for objects initialized from a Configuration, such as XmlCache.
 */
namespace update.Configuration
{
    internal interface IInitWithConfig
    {
        #region Public methods

        void Init(Configuration config);

        #endregion
    }
}
