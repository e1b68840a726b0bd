/*
 * Runs a named trigger against the record of a business object, either through a trigger object
 * supplied by the database schema or through a write cursor. A caller calls Init once with the
 * info area service, sets the properties, then calls Execute, which raises PreExecute, runs the
 * trigger, raises PostExecute and returns Results. When the schema supplies a trigger, this
 * command is passed to it as the IExecuteTriggerContext, so that trigger reads BusinessObject,
 * Links, FieldIds, TriggerName and AccessMode from this instance. Without a schema trigger, a
 * write cursor is built from the business object's fields and links and asked to execute the
 * trigger.
 */
namespace update.Crm.InfoAreaServices
{
    using System;
    using System.Globalization;

    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Contracts.Links;
    using update.Crm.Contracts.Schema;
    using update.Crm.Core.Contracts;
    using update.Crm.Data;
    using update.Crm.Data.Triggers;
    using update.Crm.Extensions;
    using update.Crm.Links;
    using update.Lib;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using ISession = update.Crm.Core.Contracts.ISession;

    [Export(typeof(IExecuteTriggerCommand))]
    sealed class ExecuteTriggerCommand : IExecuteTriggerCommand, IExecuteTriggerContext
    {
        private IInfoAreaService _infoArea;

        private bool _isDisposed;

        public TriggerResult Results { get; set; }

        public event EventHandler PreExecute;

        public event EventHandler PostExecute;

        public IInfoAreaService InfoArea
        {
            get { return _infoArea; }
        }

        public IBusinessObject BusinessObject { get; set; }

        public System.Collections.Generic.IList<IBusinessObjectLink> Links { get; set; }

        public int[] FieldIds { get; set; }

        public string TriggerName { get; set; }

        public AccessMode AccessMode { get; set; }

        public void Init(IInfoAreaService infoArea)
        {
            if (infoArea == null)
            {
                throw new ArgumentNullException("infoArea");
            }

            // Init accepts a service only while none is held, so a second call throws
            // InvalidOperationException.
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

        public TriggerResult Execute()
        {
            OnPreExecute();
            ExecuteInternal();
            OnPostExecute();

            return Results;
        }

        void update.Lib.Contracts.ICommand.Execute()
        {
            Execute();
        }

        private void Dispose(bool isDisposing)
        {
            // Repeated calls and calls with false do nothing; the first real disposal only drops
            // the service reference and sets the flag.
            if (_isDisposed || !isDisposing)
            {
                return;
            }

            _infoArea = null;
            _isDisposed = true;
        }

        private void OnPreExecute()
        {
            // The handler is copied to a local first so that an unsubscribe on another thread
            // between the null check and the call cannot leave a null delegate to invoke.
            EventHandler preExecute = PreExecute;
            if (preExecute != null)
            {
                preExecute(this, EventArgs.Empty);
            }
        }

        private void OnPostExecute()
        {
            EventHandler postExecute = PostExecute;
            if (postExecute != null)
            {
                postExecute(this, EventArgs.Empty);
            }
        }

        private LinkRecordReference[] BuildLinks()
        {
            return LinkTools.BuildWriteLinks(BusinessObject, this.Links);
        }

        private void ExecuteInternal()
        {
            ITrigger trigger;
            // The schema service is asked for the trigger by name; when the schema is not an
            // ITriggerSource, or has no trigger of that name, the cursor path below is used
            // instead.
            var triggerSource = InfoArea.Services.Get<IDatabaseSchema>() as ITriggerSource;
            if ((triggerSource != null) && (triggerSource.TryGet(TriggerName, out trigger)))
            {
                // The trigger receives this command as its context, and its result becomes Results
                // directly.
                Results = trigger.Execute(this);
                return;
            }

            Results = ExecuteTrigger();
        }

        private TriggerResult ExecuteTrigger()
        {
            try
            {
                TriggerResult result;
                using (IWriteCursor cursor = CreateCursor())
                {
                    CursorTools.LogCursor("ExecuteTrigger", BusinessObject.Uid, cursor);
                    cursor.Open();

                    int[] fieldIds = FieldIds;
                    // An empty field list reaches the cursor as null, so new int[0] and null
                    // behave alike; a list such as {5, 7} is passed unchanged.
                    if ((fieldIds != null) && (fieldIds.Length == 0))
                    {
                        fieldIds = null;
                    }

                    result = cursor.ExecuteTrigger(AccessMode, TriggerName, fieldIds);
                    // Close runs only on success; if ExecuteTrigger throws, the using block still
                    // disposes the cursor.
                    cursor.Close();
                }

                return result;
            }
            catch (Exception exception)
            {
                string message = string.Format(CultureInfo.CurrentCulture, "Failed to execute trigger '{0}' for info area '{1}'.", this.TriggerName, this.InfoArea);
                // If ThrowIfTransformed returns without throwing, throw; rethrows the original
                // exception with its stack trace intact.
                ExceptionTools.ThrowIfTransformed(exception, message, this);

                throw;
            }
        }

        private IWriteCursor CreateCursor()
        {
            // The cursor targets the base info area index and the business object's record id
            // converted to a 64-bit number.
            IWriteCursor cursor = InfoArea.Services.Get<ISession>().CreateWriteCursor(InfoArea.Schema.BaseInfoAreaIndex(), BusinessObject.Uid.RecordId.ToInt64());

            cursor.LinkRecordReferences = BuildLinks();
            cursor.Fields = BusinessObject.ToWriteCursorFields();
            // Assigning rather than OR-ing replaces whatever flags the new cursor had; the
            // encoding flags below are added on top of InitiateTrigger.
            cursor.Flags = CursorFlags.InitiateTrigger;

            // Only the Unencoded and MatchUnique encodings add a flag; any other encoding leaves
            // InitiateTrigger alone.
            if (BusinessObject.CatalogValueEncoding == CatalogValueEncoding.Unencoded)
            {
                cursor.Flags |= CursorFlags.TreatCatalogValuesAsUnencoded;
            }
            else if (BusinessObject.CatalogValueEncoding == CatalogValueEncoding.MatchUnique)
            {
                cursor.Flags |= CursorFlags.TreatCatalogValuesAsMatchunique;
            }

            // SecureFlags is applied last so it sees the complete combination, for example
            // InitiateTrigger | TreatCatalogValuesAsUnencoded.
            cursor.Flags = CursorTools.SecureFlags(cursor.Flags);

            return cursor;
        }
    }
}
