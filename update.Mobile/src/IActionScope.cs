using System;
using System.Linq;

namespace update.Mobile
{
    /// <summary>
    /// Values set here can be read back with TryGet; disposing the scope ends it, so callers should
    /// wrap it in a using block.
    /// </summary>
    public interface IActionScope : IDisposable
    {
        /// <summary>
        /// Sets a named value to the current scope.
        /// </summary>
        IActionScope Set(string name, object value);

        /// <summary>
        /// Tries to get a named value from the current scope.
        /// </summary>
        bool TryGet<T>(string name, out T value);
    }
}
