/*
 * Starts an ActiveMQ-backed Lyris events listener when the plug-in loads, and disposes that
 * listener when the plug-in is disposed.
 */
using Apache.NMS.ActiveMQ;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services;

namespace update.PlugIns.Lyris.SyncMiddleware.Consumer
{
    public class PlugIn : PlugInBase
    {
        private ILyrisEventsListenerInitializer _initializer;

        protected override void Load()
        {
            _initializer = Services.Get<ILyrisEventsListenerInitializer>();
            _initializer.Initialize(new ConnectionFactory());
        }

        protected override void Dispose(bool isDisposing)
        {
            // The field is still null if Load never ran, so disposal then skips straight to the
            // base class.
            _initializer?.Dispose();
            base.Dispose(isDisposing);
        }
    }
}
