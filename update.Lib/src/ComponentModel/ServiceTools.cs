using System;
using update.Lib.Contracts.Services;

namespace update.Lib.ComponentModel
{
    public static class ServiceTools
    {
        /// <summary>
        /// Converts a property <c>object</c> value to a
        /// <see cref="update.Lib.Contracts.Services.ServiceScope">ServiceScope</see>”.
        /// </summary>
        /// <param name="scope">The property scope.</param>
        public static ServiceScope ToServiceScope(object scope)
        {
            // A Type converts to a type-based scope, any other object converts through its string
            // form, and null converts to ServiceScope.None.
            var type = scope as Type;
            if (type != null)
                return type;
            return scope == null ? ServiceScope.None : scope.ToString();
        }
    }
}
