/*
 * Creates one new record of an info area from a business object. Execute runs OnPreExecute, which
 * calls local PreExecute handlers and then the hub's "PreNew" event for the info area, and stops
 * without writing if the control flow asks for it. Otherwise it writes the object and its links
 * through a WriteCursor, after which OnPostExecute raises the hub's "PostNew" events and then
 * local PostExecute handlers. Init must run once before Execute; it records the info area and
 * attaches service hooks chosen by info area ID. The hook for "ID" blanks three fields before the
 * write and restores the kept values afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Links;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.InfoAreaServices
{
    [Export(typeof(INewCommand))]
    internal class NewCommand : INewCommand
    {
        private IInfoAreaService _infoArea;
        private bool _isDisposed;

        private ILyrisInfoAreaObserver _lyrisInfoAreaObserver;

        private IConfigurationAssignmentService _configurationAssignmentService;
        /// <summary>
        /// Values taken off the object by the "ID" pre hook, keyed by field ID, so the post hook
        /// can write them back.
        /// </summary>
        private Dictionary<int, string> _configurationFieldsToSave;

        #region snpm

        private IKpiCalculationService _kpiCalculationService;

        #endregion

        #region INewCommand Members

        public IInfoAreaService InfoArea
        {
            get { return _infoArea; }
        }

        public event EventHandler PreExecute;

        public event EventHandler PostExecute;

        public IBusinessObject BusinessObject { get; set; }

        public IList<IBusinessObjectLink> Links { get; set; }

        /// <summary>
        /// Copied unchanged onto the WriteCursor in Execute, together with Flags.
        /// </summary>
        public bool CreateNewCatalogValues { get; set; }

        public WriteFlags Flags { get; set; }

        #endregion

        /// <summary>
        /// Throws if called twice, so one instance serves one info area. All hooks below are
        /// attached only in the enterprise version. K1 gets KPI pre and post hooks and K2 gets only a
        /// pre hook when the KPI service is available, and ID gets the configuration assignment hook
        /// when that service is available.
        /// </summary>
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

            // Before this return only _infoArea has been set, so otherwise every hook field stays
            // null.
            if (!Application.IsEnterpriseVersion) return;

            _lyrisInfoAreaObserver = _infoArea.Services.TryGet<ILyrisInfoAreaObserver>();

            // The observer hook is attached only for info areas that the observer reports as
            // observed for new records.
            if (_lyrisInfoAreaObserver != null && _lyrisInfoAreaObserver.BelongsToObservedInfoAreasForNewCommand(_infoArea.InfoAreaId))
            {
                PostExecute += NewCommandPostExecuteLyris;
            }

            #region snpm
            if (_infoArea.InfoAreaId == "K1")
            {
                _kpiCalculationService = _infoArea.Services.TryGet<IKpiCalculationService>();

                if (_kpiCalculationService != null)
                {
                    PreExecute += PreExecuteNewKpiDefinition;
                    PostExecute += PostExecuteNewKpiDefinition;
                }
            }

            if (_infoArea.InfoAreaId == "K2")
            {
                _kpiCalculationService = _infoArea.Services.TryGet<IKpiCalculationService>();
                if (_kpiCalculationService != null)
                {
                    PreExecute += PreExecuteNewKpiDefinitionCondition;
                }
            }

            #endregion

            // Returning here limits the configuration assignment lookup to the "ID" info area;
            // that service is requested with one instance per session.
            if (_infoArea.InfoAreaId != "ID") return;

            _configurationAssignmentService = _infoArea.Services.TryGet<IConfigurationAssignmentService>(ServiceCreationPolicy.OneInstancePerSession);

            if (_configurationAssignmentService != null)
            {
                PreExecute += ConfigurationAssigmentServicePreExecute;
            }
        }

        #region snpm

        private void PreExecuteNewKpiDefinition(object sender, EventArgs e)
        {
            _kpiCalculationService.NewDefinitionBeforeSave(BusinessObject);
        }

        private void PostExecuteNewKpiDefinition(object sender, EventArgs e)
        {
            _kpiCalculationService.NewDefinitionAfterSave(BusinessObject);
        }

        private void PreExecuteNewKpiDefinitionCondition(object sender, EventArgs e)
        {
            _kpiCalculationService.KpiDefinitionConditionBeforeSave(BusinessObject);
        }

        #endregion

        /// <summary>
        /// Runs before the write. Example: with 125 = "abc", 126 = "*" and 127 empty, fields 125
        /// and 126 are blanked, only 125 → "abc" is kept, and the post hook is attached. When
        /// nothing is kept, no post hook is added. The dictionary is replaced on each run, so
        /// earlier values never carry over.
        /// </summary>
        private void ConfigurationAssigmentServicePreExecute(object sender, EventArgs e)
        {
            _configurationFieldsToSave = new Dictionary<int, string>();

            #region constant values pulled from ID.def

            var configurationFieldsIds = new[] { 125, 126, 127 };

            #endregion

            // Only the listed IDs that the business object actually carries are examined.
            var existingFields = BusinessObject.FieldIds.Where(fid => configurationFieldsIds.Contains(fid)).ToList();

            if (existingFields.Count == 0) return;

            foreach (var fid in existingFields)
            {
                var value = BusinessObject.Get(fid);

                if (!String.IsNullOrEmpty(value))
                {
                    // reset the value because they are calculated fields
                    BusinessObject.Set(fid, String.Empty);
                }

                // Empty values and "*" are not restored after the write, although a "*" value is
                // still blanked above.
                if (String.IsNullOrEmpty(value) || value == "*") continue;

                _configurationFieldsToSave.Add(fid, value);
            }

            if (_configurationFieldsToSave.Count == 0) return;

            PostExecute += ConfigurationAssignmentServicePostExecute;
        }

        /// <summary>
        /// After the write, puts the kept values back on the object and then hands it to the
        /// configuration assignment service.
        /// </summary>
        private void ConfigurationAssignmentServicePostExecute(object sender, EventArgs e)
        {
            if (_configurationAssignmentService == null || _configurationFieldsToSave.Count == 0) return;

            _configurationFieldsToSave.ForEach(kv => BusinessObject.Set(kv.Key, kv.Value));

            _configurationAssignmentService.OnSave(BusinessObject);
        }

        private void NewCommandPostExecuteLyris(object sender, EventArgs e)
        {
            if (_lyrisInfoAreaObserver == null) return;

            _lyrisInfoAreaObserver.InfoAreaItemAdded(BusinessObject);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region ICommand Members

        void ICommand.Execute()
        {
            Execute();
        }

        #endregion

        /// <summary>
        /// Pre hooks run before the null and validity checks, so hook code sees BusinessObject as
        /// the caller set it. Any control flow other than None after OnPreExecute returns the
        /// unchanged object and the pre-event messages without writing.
        /// </summary>
        public virtual NewResult Execute()
        {
            var eventArgs = OnPreExecute();

            if (eventArgs.ControlFlow != EventControlFlow.None)
            {
                return new NewResult { BusinessObject = BusinessObject, Messages = eventArgs.Messages };
            }

            // Read after OnPreExecute because a PreNew handler may have replaced BusinessObject.
            IBusinessObject businessObject = BusinessObject;

            if (businessObject == null)
            {
                throw new InvalidOperationException(
                    "Property 'BusinessObject' must be set before executing an 'new' command.");
            }

            if (businessObject.Uid.IsValid)
            {
                throw new InvalidOperationException(
                    "The business object already has a valid record id and therefore cannot be created.");
            }

            // The record ID is taken from the not-yet-valid Uid and passed to the cursor as given,
            // along with the write links built from BusinessObject and Links.
            var writeCursor = new WriteCursor(_infoArea.Services)
            {
                Links = BuildLinks(),
                RecordId = businessObject.Uid.RecordId,
                CreateNewCatalogValues = CreateNewCatalogValues,
                Flags = Flags
            };

            writeCursor.Execute(businessObject);

            // The cursor's messages replace any pre-event messages before the post events see the
            // args.
            eventArgs.Messages = writeCursor.Messages;

            OnPostExecute(eventArgs);

            // Uses the BusinessObject property, which post handlers may have replaced, and passes
            // on the cursor's FieldIdsThatAreDeniedByFieldRights.
            return new NewResult { BusinessObject = BusinessObject, Messages = eventArgs.Messages, FieldIdsThatAreDeniedByFieldRights = writeCursor.FieldIdsThatAreDeniedByFieldRights};
        }

        /// <summary>
        /// Repeated calls and calls with false do nothing; after disposal the command no longer
        /// holds an info area, so it cannot execute.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (_isDisposed || !isDisposing) return;

            _infoArea = null;
            _isDisposed = true;
        }

        [NotNull]
        protected virtual NewEventArgs OnPreExecute()
        {
            // The args carry the current BusinessObject, and local handlers receive the same
            // instance that the hub event sees afterwards.
            var eventArgs = new NewEventArgs(_infoArea.Services) { BusinessObject = BusinessObject };

            if (PreExecute != null)
            {
                PreExecute(this, eventArgs);
            }

            var eventHub = _infoArea.Services.Get<IEventHub>();
            String eventName = String.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/PreNew", InfoArea.InfoAreaId);
            IEvent<NewEventArgs> eventHandler = eventHub.TryGetEvent<NewEventArgs>(eventName);

            // Without a hub event, the args are returned as the local handlers left them, and
            // BusinessObject is not reread.
            if (eventHandler == null) return eventArgs;

            eventHandler.Raise(this, eventArgs);

            BusinessObject = eventArgs.BusinessObject;

            // None and Cancel return normally and leave the decision to Execute; Abort becomes an
            // OperationAbortedException and any other value a NotSupportedException.
            switch (eventArgs.ControlFlow)
            {
                case EventControlFlow.None:
                case EventControlFlow.Cancel:
                    break;

                case EventControlFlow.Abort:
                    throw new OperationAbortedException(String.Format(CultureInfo.CurrentCulture, "Command '{0}' was aborted by event handler of event '{1}'.", GetType().Name, eventName));

                default:
                    throw new NotSupportedException(String.Format(CultureInfo.CurrentCulture, "Control flow '{0}' is not supported by event '{1}' of command '{2}'.", eventArgs.ControlFlow, eventName, GetType().Name));
            }

            return eventArgs;
        }

        /// <summary>
        /// The info-area-specific "PostNew" event runs before the global "/InfoAreas/PostNew", and
        /// each gets the current BusinessObject copied into the shared args. Control flow is
        /// checked only if at least one of them was raised. Local PostExecute handlers, including
        /// the hooks from Init, run last, so an Abort skips them.
        /// </summary>
        protected virtual void OnPostExecute(NewEventArgs args)
        {
            var eventHub = _infoArea.Services.Get<IEventHub>();
            String eventName = String.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/PostNew", InfoArea.InfoAreaId);
            bool eventOccurred = false;

            IEvent<NewEventArgs> eventHandler = eventHub.TryGetEvent<NewEventArgs>(eventName);

            if (eventHandler != null)
            {
                args.BusinessObject = BusinessObject;
                eventHandler.Raise(this, args);
                eventOccurred = true;
            }

            eventHandler = eventHub.TryGetEvent<NewEventArgs>("/InfoAreas/PostNew");

            if (eventHandler != null)
            {
                args.BusinessObject = BusinessObject;
                eventHandler.Raise(this, args);
                eventOccurred = true;
            }

            if (eventOccurred)
            {
                BusinessObject = args.BusinessObject;

                switch (args.ControlFlow)
                {
                    case EventControlFlow.None:
                    case EventControlFlow.Cancel:
                        break;

                    case EventControlFlow.Abort:
                        throw new OperationAbortedException(String.Format(CultureInfo.CurrentCulture, "Command '{0}' was aborted by event handler of event '{1}'.", GetType().Name, eventName));

                    default:
                        throw new NotSupportedException(String.Format(CultureInfo.CurrentCulture, "Control flow '{0}' is not supported by event '{1}' of command '{2}'.", args.ControlFlow, eventName, GetType().Name));
                }
            }

            if (PostExecute != null)
            {
                PostExecute(this, args);
            }
        }

        /// <summary>
        /// Converts BusinessObject and Links into the link references the WriteCursor stores;
        /// override it to supply other links.
        /// </summary>
        protected virtual LinkRecordReference[] BuildLinks()
        {
            return LinkTools.BuildWriteLinks(BusinessObject, Links);
        }
    }
}
