using System;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Lib
{
    /// <summary>
    /// Hands exceptions to the registered <see cref="IExceptionTransformerService"/> (the CRM base registers one
    /// that turns core exceptions into business exceptions).
    /// </summary>
    public static class ExceptionTools
    {
        /// <summary>
        /// Throws the transformed exception when the transformer gives another one; otherwise returns, so the
        /// caller rethrows the original.
        /// </summary>
        public static void ThrowIfTransformed(this Exception exception, string message = null, object context = null)
        {
            var services = ServiceManager.BestLocator;
            var transformer = services == null ? null : services.TryGet<IExceptionTransformerService>();
            if (transformer == null)
            {
                return;
            }

            var transformed = transformer.TransformException(services, exception, message, context);
            if (transformed != null && transformed != exception)
            {
                throw transformed;
            }
        }

        /// <summary>
        /// Runs the function; an exception it throws is thrown transformed, or else as it is.
        /// </summary>
        public static T Try<T>(Func<T> function)
        {
            try
            {
                return function();
            }
            catch (Exception exception)
            {
                exception.ThrowIfTransformed();
                throw;
            }
        }

        /// <summary>
        /// Runs the action; an exception it throws is thrown transformed, or else as it is.
        /// </summary>
        public static void Try(Action action)
        {
            Try<object>(() => { action(); return null; });
        }
    }
}
