namespace update.Mobile.Services
{
    /// <summary>
    /// Provides values for placeholders.
    /// </summary>
    public interface IPlaceholderValueProvider
    {
        /// <summary>
        /// Returns false when the placeholder is unknown; the value is not to be used then.
        /// </summary>
        bool TryGetValue(string placeholder, out string value);
    }
}
