namespace update.Lib.Web.Pipes.Shared
{
    using System;

    /// <summary>
    /// Extensions class for event handlers.
    /// </summary>
    public static class EventHandlerExtensions
    {
        /// <summary>
        /// Safely invokes specified event handler.
        /// </summary>
        /// <typeparam name="T">
        /// Type of event args that invoke
        /// </typeparam>
        /// <param name="event">
        /// The event to invoke
        /// </param>
        /// <param name="sender">
        /// The object that fires event
        /// </param>
        /// <param name="eventArgs">
        /// Event arguments.
        /// </param>
        public static void SafeInvoke<T>(this EventHandler<T> @event, object sender, T eventArgs) where T : EventArgs
        {
            // The delegate is passed in as a parameter, so the null check and the call use the
            // same snapshot, even if a handler unsubscribes in between.
            if (@event != null)
            {
                @event(sender, eventArgs);
            }
        }
    }
}
