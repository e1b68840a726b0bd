using System;
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using ISession = update.Crm.Core.Contracts.ISession;


namespace update.Crm.InfoAreaServices
{
    /// <summary>
    /// Represents a command that deletes a record in a specific 
    /// info area.
    /// </summary>
    /// <remarks>
    /// <para>
    /// DeleteCommand implements the following command flow:
    /// </para>
    /// <list type="number">
    ///   <item>Raise pre-execute event.</item>
    ///   <item>
    ///     Call data manager to delete the record.
    ///   </item>
    ///   <item>
    ///     Raise post-execute event.
    ///   </item>
    /// </list>
    /// </remarks>
    [update.Lib.Contracts.Export(typeof(IDeleteCommand))]
    internal class DeleteCommand : IDeleteCommand 
    {
        #region Fields
        private IInfoAreaService _infoArea;
        private bool _isDisposed;
        private ILyrisInfoAreaObserver _lyrisInfoAreaObserver;

        private IKpiCalculationService _kpiCalculationService;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the info area that will be targeted by this command.
        /// </summary>
        /// <value>
        /// The info area that will be targeted by this command.
        /// </value>
        public IInfoAreaService InfoArea
        {
            get { return _infoArea; }
        }

        /// <summary>
        /// Occurs before the actual delete operation, 
        /// i.e. the physical update of record content is invoked.
        /// </summary>
        /// <seealso cref="PostExecute"/>
        public event EventHandler PreExecute;

        /// <summary>
        /// Occurs after the actual delete operation, 
        /// i.e. the physical update of record content is invoked.
        /// </summary>
        /// <seealso cref="PreExecute"/>
        public event EventHandler PostExecute;
        #endregion

        #region IDeleteCommand Members
        /// <summary>
        /// Gets or sets the record id of the record that will be
        /// deleted by this operation.
        /// </summary>
        public RecordId RecordId { get; set; }

        /// <summary>
        /// Gets or sets optional processing flags.
        /// </summary>
        /// <value>The processing flags.</value>
        public int Flags { get; set; }
        #endregion

        #region IInfoAreaCommand Members
        /// <summary>
        /// Called to initialize the info area command instance.
        /// </summary>
        public virtual void Init(IInfoAreaService infoArea)
        {
            // Init may run only once per instance; a second call throws, so the Lyris and KPI
            // handlers are never subscribed twice.
            if (infoArea == null) throw new ArgumentNullException("infoArea");
            if (_infoArea != null)
            {
                throw new InvalidOperationException("This command has already been initialized.");
            }

            _infoArea = infoArea;

            // The Lyris observer and the KPI handler are wired up only in the enterprise edition;
            // in other editions both stay null and neither handler is subscribed.
            if (Application.IsEnterpriseVersion)
            {
                _lyrisInfoAreaObserver = infoArea.Services.TryGet<ILyrisInfoAreaObserver>();
                // The Lyris handler is attached only when the observer exists and reports this
                // info area as observed for deletes, so other info areas raise no Lyris
                // notification.
                if (_lyrisInfoAreaObserver != null && _lyrisInfoAreaObserver.BelongsToObservedInfoAreasForDeleteCommand(infoArea.InfoAreaId))
                {
                    PreExecute += DeleteCommandPreExecuteLyris;
                }

                // Only info area "K1" gets the KPI handler, which runs after the delete has
                // succeeded.
                if (infoArea.InfoAreaId == "K1")
                {
                    _kpiCalculationService = infoArea.Services.TryGet<IKpiCalculationService>();
                    // The handler is subscribed only when TryGet found a KPI service.
                    if (_kpiCalculationService != null)
                    {
                        PostExecute += PostExecuteDeleteKpiDefinition;
                    }
                }
            }
        }

        private void PostExecuteDeleteKpiDefinition(object sender, EventArgs e)
        {
            _kpiCalculationService.KpiDefinitionDeleted(RecordUid.From(InfoArea.InfoAreaId, RecordId));
        }

        private void DeleteCommandPreExecuteLyris(object sender, EventArgs e)
        {
            // The handler is only subscribed when the observer was found, so this check matters
            // only if the handler is called some other way.
            if (_lyrisInfoAreaObserver == null) return;

            // The uid is built from the current RecordId at event time, so RecordId must be set
            // before Execute raises PreExecute.
            var itemUid = RecordUid.From(InfoArea.InfoAreaId, RecordId);
            _lyrisInfoAreaObserver.InfoAreaItemDeleted(itemUid);
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Performs application-defined tasks associated with freeing, 
        /// releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(isDisposing: true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region ICommand Members
        void ICommand.Execute()
        {
            Execute();
        }

        /// <summary>
        /// Executes this command.
        /// </summary>
        /// <exception cref="ValidationException" />
        /// <exception cref="RecordIsLockedException" />
        /// <exception cref="RecordHasBeenDeletedException" />
        /// <exception cref="RecordNotFoundException" />
        /// <exception cref="OperationAbortedException">The operation was aborted by an event handler. This can happen if a script validation failed, for instance, or the operation was aborted by an event handler.</exception>
        /// <exception cref="AccessViolationException">The current user has lacked rights to perform the operation.</exception>
        /// <exception cref="ConfigurationErrorsException">The operation was not possible due to configuration errors.</exception>
        /// <exception cref="CoreException">An error occurred on a lower level in the application while processing this command. Consult the inner exception for details.</exception>
        /// <exception cref="Exception">An error occurred in the platform or application logic. Consult the the actual type and inner exception for details.</exception>
        public virtual DeleteResult Execute()
        {
            // Checked before any event is raised, so handlers never see an invalid id.
            if (RecordId.IsInvalid)
                throw new InvalidOperationException("Cannot delete a record without a valid record id!");

            DeleteEventArgs eventArgs = OnPreExecute();
            // Cancel and Abort both stop the delete here: Abort has already thrown inside
            // OnPreExecute, and Cancel ends up in this branch. An empty result is returned and no
            // post events are raised.
            if (eventArgs.ControlFlow != EventControlFlow.Continue)
            {
                return new DeleteResult();
            }

            var session = _infoArea.Services.Get<ISession>();
            
            try
            {
                // The cursor is opened on the base info area index, so a virtual info area deletes
                // through its base table.
                using (var cursor = session.CreateReadCursor(_infoArea.Schema.BaseInfoAreaIndex()))
                {
                    // Secure flags are added to the existing flags rather than replacing them.
                    cursor.Flags = cursor.Flags.SecureFlags();
                    cursor.Open();

                    Log log = Log.Current;
                    // The message is built only when command-level database logging is on, which
                    // avoids the formatting cost on every delete.
                    if (log.IsLogged(LogFacilities.Database, LogLevel.Commands))
                    {
                        log.Info(LogFacilities.Database,
                            String.Format(CultureInfo.CurrentCulture, "Delete({0},RecordId={1})",
                            _infoArea.InfoAreaId, RecordId));
                    }
                    
                    cursor.Delete(RecordId.ToInt64(), Flags);

                    // Cursor messages are copied into the event args before the cursor closes, so
                    // post handlers and the returned result can still read them.
                    eventArgs.Messages = cursor.Messages.BuildMessages();

                    cursor.Close();
                }
            }
            catch (CoreException cex)
            {
                var uid = RecordUid.From(_infoArea.InfoAreaId, RecordId);
                String operation = String.Format(CultureInfo.CurrentCulture, "Failed to delete record {0}.", uid);
                // Core error code -24 is turned into a RecordNotFoundException carrying the record
                // uid; all other core errors go through the generic transform below.
                if (cex.ErrorCode == -24)
                {
                    throw new RecordNotFoundException(cex.ErrorUid, 
                        RecordUid.From(_infoArea.InfoAreaId, RecordId), operation, cex);
                }

                // ThrowIfTransformed may throw a mapped exception; if it does not, the original
                // CoreException is rethrown with its stack intact.
                cex.ThrowIfTransformed(operation, this);

                throw;
            }
            catch (Exception e)
            {
                // This catch does not receive CoreException, which is handled above. The info area
                // is formatted through its own ToString here, not through its id.
                string operation = String.Format(CultureInfo.CurrentCulture,
                    "Failed to delete record {0} in info area '{1}'.", RecordId, _infoArea);
                e.ThrowIfTransformed(operation, this);

                throw;
            }

            // Post events run only after a successful delete. An Abort raised there throws after
            // the record is already gone.
            OnPostExecute(eventArgs);

            return new DeleteResult
                       {
                           Messages = eventArgs.Messages
                       };
        }
        #endregion

        #region Template Methods
        protected virtual void Dispose(bool isDisposing)
        {
            // Dispose is idempotent, and releasing resources only happens on an explicit Dispose
            // call, not from a finalizer.
            if ((_isDisposed) || (!isDisposing))
            { return; }

            // After Dispose the info area reference is null, so Execute or the event helpers would
            // fail on use.
            _infoArea = null;

            _isDisposed = true;
        }

        /// <summary>
        /// Raises the <see cref="PreExecute"/> event.
        /// </summary>
        /// <returns>
        /// The <see cref="DeleteEventArgs"/> instance that is observed for
        /// a possible control flow instruction.
        /// </returns>
        [NotNull]
        protected virtual DeleteEventArgs OnPreExecute()
        {
            // The args are created with Continue as the expected default; the local PreExecute
            // handlers and the hub event share this same instance.
            var args = new DeleteEventArgs(_infoArea.Services)
                           {RecordUid = RecordUid.From(InfoArea.InfoAreaId, RecordId)};

            if (PreExecute != null)
            {
                // Local subscribers, including the Lyris notification, run before the hub event.
                // They therefore fire even if a hub handler later cancels or aborts.
                PreExecute(this, args);
            }

            var eventHub = _infoArea.Services.Get<IEventHub>();
            string eventPath = String.Format(CultureInfo.CurrentCulture,
                "/InfoAreas/{0}/PreDelete", InfoArea.InfoAreaId);
            IEvent<DeleteEventArgs> @event = eventHub.TryGetEvent<DeleteEventArgs>(eventPath);
            // When no hub event is registered, the control flow set by local handlers is returned
            // unchecked; Execute then treats any value other than Continue as cancel.
            if (@event == null)
            {
                return args;
            }

            @event.Raise(this, args);

            switch (args.ControlFlow)
            {
                case EventControlFlow.Continue:
                // Cancel is not thrown here; Execute sees it on the returned args and skips the
                // delete.
                case EventControlFlow.Cancel:
                    break;
                case EventControlFlow.Abort:
                    throw new OperationAbortedException(String.Format(CultureInfo.CurrentCulture,
                        "Command '{0}' was aborted by event handler for event '{1}'.", GetType().Name, eventPath
                        ));
                default:
                    throw new NotSupportedException(String.Format(CultureInfo.CurrentCulture,
                        "Control flow '{0}' is not supported by event '{1}' of command '{2}'.",
                        args.ControlFlow, eventPath, GetType().Name));
            }

            return args;
        }

        /// <summary>
        /// Raises the <see cref="PostExecute"/> event.
        /// </summary>
        /// <param name="args">A <see cref="DeleteEventArgs"/> instance containing the event data.</param>
        /// <exception cref="OperationAbortedException">Abortion was triggered by the programmed event handler.</exception>
        protected virtual void OnPostExecute(DeleteEventArgs args)
        {
            var eventHub = _infoArea.Services.Get<IEventHub>();
            string postCommonEventPath = String.Format(CultureInfo.CurrentCulture,
                "/InfoAreas/{0}/PostDelete", InfoArea.InfoAreaId);
            // The control flow is checked only if at least one hub event ran, so a value left over
            // from PreExecute is not re-evaluated otherwise.
            bool isEventHandled = false;
            IEvent<DeleteEventArgs> postCommonEvent = eventHub.TryGetEvent<DeleteEventArgs>(postCommonEventPath);
            if (postCommonEvent != null)
            {
                // The info-area-specific event runs first, then the global
                // "/InfoAreas/PostDelete". Both share one args instance, so the second handler
                // sees changes made by the first.
                postCommonEvent.Raise(this, args);
                isEventHandled = true;
            }

            IEvent<DeleteEventArgs> postAnyEvent = eventHub.TryGetEvent<DeleteEventArgs>("/InfoAreas/PostDelete");
            if (postAnyEvent != null)
            {
                postAnyEvent.Raise(this, args);
                isEventHandled = true;
            }

            if (isEventHandled)
            {
                switch (args.ControlFlow)
                {
                    case EventControlFlow.Continue:
                        break;
                    case EventControlFlow.Cancel:
                        break;
                    case EventControlFlow.Abort:
                        // The message always names the specific event path, even when the abort
                        // came from the global event.
                        throw new OperationAbortedException(String.Format(CultureInfo.CurrentCulture,
                            "Command '{0}' was aborted by event handler of event '{1}'.", GetType().Name, postCommonEventPath
                            ));
                    default:
                        throw new NotSupportedException(String.Format(CultureInfo.CurrentCulture,
                            "Control flow '{0}' is not supported for event '{1}' of command '{2}'.",
                            args.ControlFlow, postCommonEventPath, GetType().Name));
                }
            }

            // Local PostExecute subscribers, such as the KPI handler, run last and only if no hub
            // handler aborted.
            if (PostExecute != null)
            {
                PostExecute(this, args);
            }
        }
        #endregion
    }
}
