/*
 * Writes a blob into one existing record of an info area from either a stream or an XML reader,
 * with event hooks around the write. Execution runs through the explicit ICommand.Execute, which
 * validates the input, raises the PreExecute CLR event and an optional PreWriteBlob hub event,
 * opens a write cursor without fields and writes the blob, then raises optional WriteBlob and
 * PostWriteBlob hub events and finally the PostExecute CLR event. One WriteBlobEventArgs instance,
 * created by the first hub event that exists, is carried by reference through all three hub
 * events, so handlers can replace the input or set the control flow seen later. Init must be
 * called once before execution.
 */
namespace update.Crm.InfoAreaServices
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    using update.Crm.Contracts;
    using update.Crm.Contracts.Events;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Core.Contracts;
    using update.Crm.Data;
    using update.Crm.Extensions;
    using update.Lib;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Events;
    using update.Lib.Contracts.Exceptions;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using ISession = update.Crm.Core.Contracts.ISession;

    [Export(typeof(IWriteBlobCommand))]
    class WriteBlobCommand : IWriteBlobCommand
    {
        private IInfoAreaService _infoArea;

        private bool _isDisposed;

        public event EventHandler PreExecute;

        public event EventHandler PostExecute;

        public IInfoAreaService InfoArea
        {
            get { return _infoArea; }
        }

        public RecordId RecordId { get; set; }

        public Stream InputStream { get; set; }

        public XmlReader InputReader { get; set; }

        public virtual void Init(IInfoAreaService infoArea)
        {
            if (infoArea == null)
            {
                throw new ArgumentNullException("infoArea");
            }

            if (_infoArea != null)
            {
                throw new InvalidOperationException("This command has already been initialized.");
            }

            _infoArea = infoArea;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void update.Lib.Contracts.ICommand.Execute()
        {
            // A valid record id is required, and the check runs before any event is raised.
            if (RecordId.IsInvalid)
            {
                throw new InvalidOperationException("You need to specify a valid record in order to write a blob into a record.");
            }

            // Setting both inputs is rejected; setting neither is allowed and writes nothing,
            // though the cursor is still opened and closed.
            if (InputReader != null && InputStream != null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Both 'InputStream' and 'InputReader' was specified when executing command {0}.", this));
            }

            WriteBlobEventArgs args = OnPreExecute();
            // args is null when no PreWriteBlob event exists; otherwise CancelOperation stops
            // here, skipping the write and all post events, while AbortWithException and unknown
            // values have already thrown.
            if ((args != null) && (args.ControlFlow != EventControlFlow.Continue))
            {
                return;
            }

            // args is passed by reference so that args created inside ExecuteInternal reaches
            // OnPostExecute.
            ExecuteInternal(ref args);
            OnPostExecute(args);
        }

        /// <summary>
        /// Protected and virtual so a subclass can release its own state; only the first call with
        /// true clears the service.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (_isDisposed || !isDisposing)
            {
                return;
            }

            _infoArea = null;
            _isDisposed = true;
        }

        protected virtual WriteBlobEventArgs OnPreExecute()
        {
            // The CLR PreExecute event is raised before the hub event, so its handlers neither see
            // nor influence the args.
            EventHandler preExecute = PreExecute;
            if (preExecute != null)
            {
                preExecute(this, EventArgs.Empty);
            }

            WriteBlobEventArgs args = null;
            // The event name embeds the info area id: for an id X the name is
            // /InfoAreas/X/PreWriteBlob.
            IEvent<WriteBlobEventArgs> @event = _infoArea.Services.Get<IEventHub>().TryGetEvent<WriteBlobEventArgs>(string.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/PreWriteBlob", InfoArea.InfoAreaId));
            if (@event != null)
            {
                // The args start from the command's inputs, which handlers may replace before the
                // write uses them.
                args = new WriteBlobEventArgs(_infoArea.Services)
                           {
                               InputStream = InputStream,
                               InputReader = InputReader
                           };

                @event.Raise(this, args);
                switch (args.ControlFlow)
                {
                    case EventControlFlow.Continue:
                        break;
                    // CancelOperation is not acted on here; the caller checks ControlFlow and
                    // returns before writing.
                    case EventControlFlow.CancelOperation:
                        break;
                    case EventControlFlow.AbortWithException:
                        throw new OperationAbortedException(string.Format(CultureInfo.CurrentCulture, "Command '{0}' was aborted by event handler 'PreWriteBlob'.", GetType().Name));
                    default:
                        throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Control flow '{0}' is not supported by command '{1}'.", args.ControlFlow, GetType().Name));
                }
            }

            return args;
        }

        protected virtual void OnPostExecute(WriteBlobEventArgs args)
        {
            // The hub event is raised before the PostExecute CLR event, the reverse of the
            // pre-execute order.
            IEvent<WriteBlobEventArgs> @event = _infoArea.Services.Get<IEventHub>().TryGetEvent<WriteBlobEventArgs>(string.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/PostWriteBlob", InfoArea.InfoAreaId));
            if (@event != null)
            {
                // args is created here only when neither PreWriteBlob nor WriteBlob existed, so it
                // then carries no input.
                if (args == null)
                {
                    args = new WriteBlobEventArgs(_infoArea.Services);
                }

                @event.Raise(this, args);
                switch (args.ControlFlow)
                {
                    case EventControlFlow.Continue:
                        break;
                    // After the write, CancelOperation has the same effect as Continue.
                    case EventControlFlow.CancelOperation:
                        break;
                    case EventControlFlow.AbortWithException:
                        throw new OperationAbortedException(string.Format(CultureInfo.CurrentCulture, "Command '{0}' was aborted by event handler 'PostWriteBlob'.", GetType().Name));
                    default:
                        throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Control flow '{0}' is not supported by command '{1}'.", args.ControlFlow, GetType().Name));
                }
            }

            EventHandler postExecute = PostExecute;
            if (postExecute != null)
            {
                postExecute(this, EventArgs.Empty);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
        private void ExecuteInternal(ref WriteBlobEventArgs args)
        {
            try
            {
                using (IWriteCursor cursor = CreateCursor())
                {
                    CursorTools.LogCursor("WriteBlobCommand", RecordUid.From(InfoArea.InfoAreaId, RecordId), cursor);
                    cursor.Open();

                    // When args exists its inputs replace the command's, even if a handler set
                    // them to null; a stream is preferred over a reader if a handler set both.
                    Stream inputStream = (args != null) ? args.InputStream : InputStream;
                    XmlReader inputReader = (args != null) ? args.InputReader : InputReader;
                    if (inputStream != null)
                    {
                        cursor.WriteBlob(inputStream);
                    }
                    else if (inputReader != null)
                    {
                        cursor.WriteBlob(inputReader);
                    }

                    // Close precedes the WriteBlob event, so its handlers run after the cursor has
                    // been closed.
                    cursor.Close();

                    IEvent<WriteBlobEventArgs> @event = _infoArea.Services.Get<IEventHub>().TryGetEvent<WriteBlobEventArgs>(string.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/WriteBlob", InfoArea.InfoAreaId));
                    if (@event == null)
                    {
                        // Without a WriteBlob event the method returns here and the using block
                        // disposes the cursor.
                        return;
                    }

                    if (args == null)
                    {
                        args = new WriteBlobEventArgs(_infoArea.Services);
                    }
                    // The inputs actually used are stored back into args so the WriteBlob and
                    // PostWriteBlob handlers see them.
                    args.InputStream = inputStream;
                    args.InputReader = inputReader;

                    @event.Raise(this, args);
                    // An abort here is thrown inside the try, so it also passes through the catch
                    // below with the blob message.
                    switch (args.ControlFlow)
                    {
                        case EventControlFlow.Continue:
                            break;
                        case EventControlFlow.CancelOperation:
                            break;
                        case EventControlFlow.AbortWithException:
                            throw new OperationAbortedException(string.Format(CultureInfo.CurrentCulture, "Command '{0}' was aborted by event handler 'WriteBlob'.", GetType().Name));
                        default:
                            throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Control flow '{0}' is not supported by command '{1}'.", args.ControlFlow, GetType().Name));
                    }
                }
            }
            catch (Exception exception)
            {
                string message = string.Format(CultureInfo.CurrentCulture, "Failed to write the blob for a record from info area '{0}'.", InfoArea.InfoAreaId);

                // If ThrowIfTransformed returns without throwing, throw; rethrows the original
                // exception with its stack trace intact.
                ExceptionTools.ThrowIfTransformed(exception, message, this);
                throw;
            }
        }

        private IWriteCursor CreateCursor()
        {
            IWriteCursor cursor = InfoArea.Services.Get<ISession>().CreateWriteCursor(InfoArea.Schema.BaseInfoAreaIndex(), RecordId.ToInt64());
            // An empty field array means no field values are given to the cursor alongside the
            // blob.
            cursor.Fields = new WriteCursorField[0];
            // SecureFlags adjusts whatever flags the session gave the new cursor, as no other flag
            // is set here.
            cursor.Flags = CursorTools.SecureFlags(cursor.Flags);

            return cursor;
        }
    }
}
