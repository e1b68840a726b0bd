using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Exceptions;
using update.Lib.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.Events;
using update.Crm.Core.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Data;
using update.Crm.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.InfoAreaServices
{
    /// <summary>
    /// Supports clearing the blob of a record of a given info area using an existing cursor.
    /// </summary>
    [Export(typeof(IClearBlobCommand))]
    internal class ClearBlobCommand : IClearBlobCommand
    {
        private IInfoAreaService _infoArea;
        private bool _isDisposed;

        /// <summary>
        /// Gets the information area service assigned to this command.
        /// </summary>
        public IInfoAreaService InfoArea
        {
            get { return _infoArea; }
        }

        /// <summary>
        /// Gets or sets the record id of the record to work on.
        /// </summary>
        public RecordId RecordId { get; set; }

        #region Implementation of IInitializable
        
        /// <summary>
        /// Initializes this command.
        /// </summary>
        /// <param name="infoArea">The info area.</param>
        /// <exception cref="ArgumentNullException"><paramref name="infoArea"/> is <see langword="null" />.</exception>
        /// <exception cref="InvalidOperationException">This command is already initialized.</exception>
        public virtual void Init(IInfoAreaService infoArea)
        {
            if (infoArea == null)
                throw new ArgumentNullException("infoArea");

            // A command is bound to one info area and cannot be rebound.
            if (_infoArea != null)
                throw new InvalidOperationException("This command has already been initialized.");

            _infoArea = infoArea;
        }

        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// Performs exclusive tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Implementation of ICommand

        /// <summary>
        /// Occurs before the action of this command.
        /// </summary>
        /// <remarks>
        /// This event will be raised by method <see cref="ICommand.Execute" />.
        /// Event handlers can cancel the operation by using the event argument class
        /// <see cref="ClearBlobEventArgs" />.
        /// </remarks>
        public event EventHandler PreExecute;

        /// <summary>
        /// Occurs after the action of this command.
        /// </summary>
        public event EventHandler PostExecute;

        /// <summary>
        /// Clears the blob of a given record using an <see cref="IWriteCursor" />.
        /// </summary>
        void ICommand.Execute()
        {
            // Checked before any event fires, so handlers never see an invalid record.
            if (RecordId.IsInvalid)
                throw new InvalidOperationException("You need to specify a valid record in order to clear a blob of a record.");

            ClearBlobEventArgs args = OnPreExecute();

            // ProceedWithoutRaisingClosingEvent still clears the blob, but no post events are raised.
            bool raiseClosingEvent = args == null || args.ControlFlow == EventControlFlow.Proceed;

            // args is passed by reference so that a ClearBlob handler's args, created here if
            // needed, can reach the post event.
            ExecuteInternal(ref args);

            if (raiseClosingEvent)
                OnPostExecute(args);
        }

        #endregion

        /// <summary>
        /// Performs exclusive tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="isDisposing"><see langword="true" /> if called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool isDisposing)
        {
            if (_isDisposed || !isDisposing)
                return;

            _infoArea = null;

            _isDisposed = true;
        }

        /// <summary>
        /// Called when it is time to raise the <see cref="PreExecute"/> event.
        /// </summary>
        protected virtual ClearBlobEventArgs OnPreExecute()
        {
            if (PreExecute != null)
                PreExecute(this, EventArgs.Empty);

            ClearBlobEventArgs args = null;

            IEvent<ClearBlobEventArgs> clearBlobPreEvent =
                _infoArea.Services.Get<IEventHub>().TryGetEvent<ClearBlobEventArgs>(
                    string.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/PreClearBlob", InfoArea.InfoAreaId));
            // With no PreClearBlob event registered, the method returns null args, which lets the
            // command go ahead.
            if (clearBlobPreEvent == null)
                return null;
            args = new ClearBlobEventArgs(_infoArea.Services);
            clearBlobPreEvent.Raise(this, args);
            switch (args.ControlFlow)
            {
                case EventControlFlow.Proceed:
                case EventControlFlow.ProceedWithoutRaisingClosingEvent:
                    return args;
                case EventControlFlow.Abort:
                    // Abort throws instead of returning, so the caller sees an exception rather
                    // than a silent skip.
                    throw new OperationAbortedException(string.Format(CultureInfo.CurrentCulture, "Command '{0}' was aborted by event handler 'PreClearBlob'.", GetType().Name));
                default:
                    throw new NotSupportedException(string.Format(
                        CultureInfo.CurrentCulture, "Control flow '{0}' is not supported by command '{1}'.", args.ControlFlow, GetType().Name));
            }
        }

        /// <summary>
        /// Called when it is time to raise the <see cref="PostExecute"/> event.
        /// </summary>
        protected virtual void OnPostExecute(ClearBlobEventArgs args)
        {
            IEvent<ClearBlobEventArgs> clearBlobPostEvent = _infoArea.Services.Get<IEventHub>().TryGetEvent<ClearBlobEventArgs>(
                string.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/PostClearBlob", InfoArea.InfoAreaId));
            if (clearBlobPostEvent != null)
            {
                // Args are created here when no earlier event supplied them. The control flow they
                // carry may already be set by an earlier handler.
                if (args == null)
                    args = new ClearBlobEventArgs(_infoArea.Services);

                clearBlobPostEvent.Raise(this, args);

                switch (args.ControlFlow)
                {
                    case EventControlFlow.Proceed:
                    case EventControlFlow.ProceedWithoutRaisingClosingEvent:
                        break;
                    case EventControlFlow.Abort:
                        throw new OperationAbortedException(string.Format(CultureInfo.CurrentCulture, "Command '{0}' was aborted by event handler 'PostClearBlob'.", GetType().Name));
                    default:
                        throw new NotSupportedException(string.Format(
                            CultureInfo.CurrentCulture, "Control flow '{0}' is not supported by command '{1}'.", args.ControlFlow, GetType().Name));
                }
            }

            // The plain event fires only after the hub post event has finished without throwing.
            if (PostExecute != null)
                PostExecute(this, EventArgs.Empty);
        }

        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
        private void ExecuteInternal(ref ClearBlobEventArgs args)
        {
            try
            {
                using (IWriteCursor cursor = CreateCursor())
                {
                    CursorTools.LogCursor("ClearBlobCommand", RecordUid.From(InfoArea.InfoAreaId, RecordId), cursor);

                    // Open and clear run in sequence inside using, so the cursor is disposed even
                    // if clearing fails.
                    cursor.Open();

                    cursor.ClearBlob();

                    cursor.Close();

                    // The ClearBlob event is raised after the cursor has closed, so aborting here
                    // cannot undo the clear that already happened.
                    IEvent<ClearBlobEventArgs> clearBlobEvent = _infoArea.Services.Get<IEventHub>().TryGetEvent<ClearBlobEventArgs>(
                        string.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/ClearBlob", InfoArea.InfoAreaId));
                    if (clearBlobEvent == null)
                        return;
                    if (args == null)
                        args = new ClearBlobEventArgs(_infoArea.Services);
                    clearBlobEvent.Raise(this, args);
                    switch (args.ControlFlow)
                    {
                        case EventControlFlow.Proceed:
                        case EventControlFlow.ProceedWithoutRaisingClosingEvent:
                            break;
                        case EventControlFlow.Abort:
                            throw new OperationAbortedException(string.Format(CultureInfo.CurrentCulture, "Command '{0}' was aborted by event handler 'ClearBlob'.", GetType().Name));
                        default:
                            throw new NotSupportedException(string.Format(
                                CultureInfo.CurrentCulture, "Control flow '{0}' is not supported by command '{1}'.", args.ControlFlow, GetType().Name));
                    }
                }
            }
            catch (Exception ex)
            {
                string text = string.Format(
                    CultureInfo.CurrentCulture,
                    "Failed to clear the blob for a record from info area '{0}'.",
                    InfoArea.InfoAreaId);
                // Throws a transformed exception when one applies. Otherwise the original
                // exception is rethrown with its stack trace intact.
                ExceptionTools.ThrowIfTransformed(ex, text, this);

                throw;
            }
        }

        private IWriteCursor CreateCursor()
        {
            var writeCursor = _infoArea.Services.Get<ISession>().CreateWriteCursor(InfoArea.Schema.BaseInfoAreaIndex(), RecordId.ToInt64());
            // An empty field list means no field values are written through this cursor. Only the
            // blob is changed.
            writeCursor.Fields = new WriteCursorField[0];
            writeCursor.Flags = CursorTools.SecureFlags(writeCursor.Flags);

            return writeCursor;
        }
    }
}
