/*
 * Resolves the current operation's context, never returning null.
 */
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.ComponentModel;
using update.Lib.Extensions;

namespace update.Mobile
{
    internal static class MobileContext
    {
        /// <summary>
        /// Shared read-only fallback context.
        /// </summary>
        private static readonly IOperationContext _dummyContext = new OperationContext { IsReadOnly = true };
        
        [NotNull]
        public static IOperationContext Current
        {
            get
            {
                var serviceContainer = Operation.Current;
                // With no current operation, callers get the read-only fallback.
                if (serviceContainer == null)
                    return _dummyContext;

                // The fallback is also used when the operation provides no context.
                return serviceContainer.TryGet<IOperationContext>() ?? _dummyContext;
            }
        }        
    }
}
