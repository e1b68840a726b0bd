using System;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Schema;

using CoreRecordReference = update.Crm.Core.Contracts.RecordReference;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.InfoAreaServices
{
    /// <summary>
    /// Performs the copy action for copy-command-like methods.
    /// </summary>
    [Export(typeof(ICopyCommand))]
    internal sealed class CopyCommand : ICopyCommand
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
        /// Gets or sets the ID of the record to copy.
        /// </summary>
        /// <value>The ID of the record to copy.</value>
        public RecordId RecordId { get; set; }

        /// <summary>
        /// Gets or sets the copy options.
        /// </summary>
        /// <value>The copy options.</value>
        public CopyRecordOptions Options { get; set; }

        /// <summary>
        /// Gets or sets the destination info area id.
        /// </summary>
        /// <value>The destination info area id.</value>
        public string DestinationInfoAreaId { get; set; }

        /// <summary>
        /// Gets the uid of the copied record.
        /// </summary>
        /// <value>The copied record uid.</value>
        public RecordUid CopiedRecordUid { get; set; }

        /// <summary>
        /// Executes this command and returns the record id of the copied record.
        /// </summary>
        /// <returns>The record id of the copied record.</returns>
        RecordUid ICopyCommand.Execute()
        {
            Execute();
            return CopiedRecordUid;
        }

        /// <summary>
        /// Occurs before the action of this command.
        /// </summary>
        public event System.EventHandler PreExecute;

        /// <summary>
        /// Occurs after the action of this command.
        /// </summary>
        public event System.EventHandler PostExecute;

        /// <summary>
        /// Initializes this command.
        /// </summary>
        /// <param name="infoArea">The info area.</param>
        public void Init(IInfoAreaService infoArea)
        {
            if (infoArea == null)
                throw new ArgumentNullException("infoArea");
            // Init may succeed only once per instance.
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
        /// Executes the Copy action for the record.
        /// </summary>
        public void Execute()
        {
            OnPreExecute();

            var session = _infoArea.Services.Get<ISession>();
            // The source record is always in this command's own info area. Only the destination
            // can differ.
            CoreRecordReference source = RecordUid.From(InfoArea.InfoAreaId, RecordId).ToBaseRecordReference();

            // DestinationInfoAreaId must be set before Execute, because it is converted to a base
            // index here.
            int destinationInfoArea = SchemaTools.ToBaseInfoAreaIndex(DestinationInfoAreaId);


            // A null Options value falls back to default copy options rather than being passed on
            // to the session.
            CopyRecordOptions options = Options ?? new CopyRecordOptions();

            var result = session.CopyRecord(source, destinationInfoArea, options);

            // CopiedRecordUid is only valid after Execute has finished. PostExecute handlers can
            // already read it.
            CopiedRecordUid = result.ToRecordUid();

            OnPostExecute();
        }

        /// <summary>
        /// Performs exclusive tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="isDisposing"><see langword="true" /> if called from <see cref="Dispose()"/>.</param>
        private void Dispose(bool isDisposing)
        {
            if (_isDisposed || !isDisposing)
                return;

            _infoArea = null;

            _isDisposed = true;
        }

        /// <summary>
        /// Called when it is time to raise the <see cref="PreExecute"/> event.
        /// </summary>
        private void OnPreExecute()
        {
            if (PreExecute != null)
                PreExecute(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called when it is time to raise the <see cref="PostExecute"/> event.
        /// </summary>
        private void OnPostExecute()
        {
            if (PostExecute != null)
                PostExecute(this, EventArgs.Empty);
        }
    }
}
