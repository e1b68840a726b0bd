using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core.Contracts;
using update.Crm.Schema;
using System;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.InfoAreaServices
{
    /// <summary>
    /// Class that represents reading the reference string of a record from a selected info area.
    /// This method doesn't read the complete record; it only reads the reference string.
    /// It can be used to perform a record existance check.
    /// </summary>
    [Export(typeof(IReadReferenceStringCommand))]
    internal class ReadReferenceStringCommand : IReadReferenceStringCommand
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
        /// Gets or sets the record id of the record to read.
        /// </summary>
        /// <value>The record id.</value>
        public RecordId RecordId { get; set; }

        /// <summary>
        /// Stores the reference string of the record.
        /// </summary>
        public string RecordReference { get; set; }

        /// <summary>
        /// Executes this command and returns the record reference string.
        /// </summary>
        /// <returns>The record reference string.</returns>
        string IReadReferenceStringCommand.Execute()
        {
            Execute();
            return RecordReference;
        }

        /// <summary>
        /// Occurs before the action of this command.
        /// </summary>
        public event EventHandler PreExecute;

        /// <summary>
        /// Occurs after the action of this command.
        /// </summary>
        public event EventHandler PostExecute;

        /// <summary>
        /// Initializes this command.
        /// </summary>
        /// <param name="infoArea">The info area.</param>
        public virtual void Init(IInfoAreaService infoArea)
        {
            if (infoArea == null)
                throw new ArgumentNullException("infoArea");
            // A command is bound to one info area for its lifetime, so a second Init call is
            // rejected.
            if (_infoArea != null)
                throw new InvalidOperationException("This command has already been initialized.");

            _infoArea = infoArea;
        }

        /// <summary>
        /// Performs exclusive tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Reads the record reference string of the selected record.
        /// </summary>
        public virtual void Execute()
        {
            OnPreExecute();

            // The session addresses info areas by base index, so the ID string is converted first.
            var cursorType = SchemaTools.ToBaseInfoAreaIndex(InfoArea.InfoAreaId);
            var session = InfoArea.Services.Get<ISession>();
            // Throws if Init was not called or the command was disposed, because InfoArea is null
            // in both cases.
            RecordReference = session.GetRecordReferenceString(cursorType, RecordId.ToInt64());

            OnPostExecute();
        }

        /// <summary>
        /// Performs exclusive tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="isDisposing"><see langword="true" /> if called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Repeated calls do nothing. Only the managed reference is released, since there is no
            // finalizer work.
            if (_isDisposed || !isDisposing)
                return;

            _infoArea = null;

            _isDisposed = true;
        }

        /// <summary>
        /// Called when it is time to raise the <see cref="PreExecute"/> event.
        /// </summary>
        protected virtual void OnPreExecute()
        {
            // The handler is read twice without a local copy, so unsubscribing on another thread
            // between the check and the call can raise a NullReferenceException.
            if (PreExecute != null)
                PreExecute(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called when it is time to raise the <see cref="PostExecute"/> event.
        /// </summary>
        protected virtual void OnPostExecute()
        {
            if (PostExecute != null)
                PostExecute(this, EventArgs.Empty);
        }
    }
}
