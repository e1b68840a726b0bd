using System;
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Crm.Data;
using update.Crm.Schema;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Exceptions;
using update.Crm.BusinessObjects;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using EventArgs=System.EventArgs;

namespace update.Crm.InfoAreaServices {
    /// <summary>
    /// Implements <see cref="IUpdateCommand"/>.
    /// Export attribute ensures that executed by managed extensibility framework.
    /// </summary>
    [Export(typeof(IUpdateCommand))]
    internal class UpdateCommand : IUpdateCommand {
        /// <summary>
        /// Cache for disposed indicator.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// <c>SystemInfoArea</c> observer to keep track of <c>SystemInfoArea</c> changes.
        /// </summary>
        private IInfoAreaChangesObserver _infoAreaChangesObserver;

        /// <summary>
        /// <c>LyrisInfoAreaObserver</c>.
        /// </summary>
        private ILyrisInfoAreaObserver _lyrisInfoAreaObserver;

        /// <summary>
        /// Mandant observer service for save mandant information areas once.
        /// </summary>
        private IConfigurationAssignmentService _configurationAssignmentService;

        /// <summary>
        /// Kpi calculation service to update kpi definitions.
        /// </summary>
        private IKpiCalculationService _kpiCalculationService;

        /// <summary>
        /// Gets the attached info area.
        /// </summary>
        /// <remarks>Is only used for breaking the association of this instance of
        /// <see cref="UpdateCommand"/> if subscribed to an event.</remarks>
        public IInfoAreaService InfoArea { get; private set; }

        /// <inheritdoc/>
        public event EventHandler PreExecute;

        /// <inheritdoc/>
        public event EventHandler PostExecute;

        #region Implementation of IUpdateCommand

        /// <summary>
        /// Gets or sets the business object.
        /// </summary>
        /// <value>The business object.</value>
        public IBusinessObject BusinessObject { get; set; }

        /// <summary>
        /// Gets or sets the business object before update.
        /// </summary>
        ///  <value>The output BusinessObject before update.</value>
        public IBusinessObject BusinessObjectBeforeUpdate { get; set; }

        /// <summary>
        /// Gets or sets the links to be written.
        /// </summary>
        public IList<IBusinessObjectLink> Links { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it is allowed to create new catalog values.
        /// </summary>
        public bool CreateNewCatalogValues { get; set; }

        /// <summary>
        /// Gets or sets the flags.
        /// </summary>
        public WriteFlags Flags { get; set; }

        /// <summary>
        /// Initializes the command.
        /// </summary>
        /// <exception cref="ArgumentNullException">If <paramref name="infoArea"/> is null.</exception>
        /// <exception cref="InvalidOperationException">If this method is executed more than once.</exception>
        /// <param name="infoArea">The CRM info area service.</param>
        public virtual void Init(IInfoAreaService infoArea) {
            if(infoArea == null) {
                throw new ArgumentNullException("infoArea");
            }

            if(this.InfoArea != null) {
                throw new InvalidOperationException("This command has already been initialized.");
            }

            this.InfoArea = infoArea;

            // Outside the enterprise version, no observers or handlers are attached.
            if(Application.IsEnterpriseVersion == false) {
                //// early exit
                return;
            }

            // DoNotCreate uses only an existing observer, while the lookups below use TryGet's
            // default policy.
            _infoAreaChangesObserver = infoArea.Services.TryGet<IInfoAreaChangesObserver>(ServiceCreationPolicy.DoNotCreate);
            if(_infoAreaChangesObserver != null) {
                this.PostExecute += this.UpdateCommand_PostExecute;
                this.PreExecute += this.UpdateCommand_PreExecute;
            }

            _lyrisInfoAreaObserver = infoArea.Services.TryGet<ILyrisInfoAreaObserver>();
            // The update handler is attached only when the observer reports this info area as
            // observed.
            if(_lyrisInfoAreaObserver != null && _lyrisInfoAreaObserver.BelongsToObservedInfoAreasForUpdateCommand(infoArea.InfoAreaId)) {
                this.PostExecute += this.UpdateCommandPostExecuteLyris;
            }

            // KPI handlers are attached around the write: before it with the pending object and
            // after it with the object as stored.
            if(infoArea.InfoAreaId == "K1") {
                _kpiCalculationService = infoArea.Services.TryGet<IKpiCalculationService>();
                if(_kpiCalculationService != null) {
                    this.PreExecute += this.PreExecuteUpdateKpiDefinition;
                    this.PostExecute += this.PostExecuteUpdateKpiDefinition;
                }
            }

            // For this area only a pre-save handler is attached, and it runs before the write.
            if(infoArea.InfoAreaId == "K2") {
                _kpiCalculationService = infoArea.Services.TryGet<IKpiCalculationService>();
                if(_kpiCalculationService != null)
                    this.PreExecute += this.PreExecuteUpdateKpiDefinitionCondition;
            }
            
            // The configuration assignment service is hooked only for this area, and only before
            // the write, unlike ReadCommand, which hooks it after the read.
            if(infoArea.InfoAreaId != "ID") {
                return;//// early exit
            }

            _configurationAssignmentService = infoArea.Services.TryGet<IConfigurationAssignmentService>(ServiceCreationPolicy.DoNotCreate);
            if(_configurationAssignmentService != null) {
                this.PreExecute += this.ConfigurationAssigmentObserverPreExecute;
            }            
        }

        /// <summary>
        /// Executes the command before updating KPIs.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PreExecuteUpdateKpiDefinition(object sender, System.EventArgs e) {
            _kpiCalculationService.KpiDefinitionBeforeUpdate(this.BusinessObject);
        }

        /// <summary>
        /// Executes the command after updating KPIs.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PostExecuteUpdateKpiDefinition(object sender, System.EventArgs e) {
            _kpiCalculationService.KpiDefinitionUpdated(this.BusinessObject);
        }

        /// <summary>
        /// Executes the commands on the condition text before saving KPI conditions.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PreExecuteUpdateKpiDefinitionCondition(object sender, System.EventArgs e) {
            _kpiCalculationService.KpiDefinitionConditionBeforeSave(this.BusinessObject);
        }

        /// <summary>
        /// Handles the preExecute event of Update Command to Mandant service
        /// to initialize assignments that didn't exist before 
        /// and will be created later.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void ConfigurationAssigmentObserverPreExecute(object sender, EventArgs e) {
            if(_configurationAssignmentService == null) {
                return;
            }

            _configurationAssignmentService.OnSave(this.BusinessObject);
        }

        /// <summary>
        /// Handles the PostExecute event of Update Command to
        /// notify <c>SystemInfoArea</c> handler for observed info areas 
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments.</param>
        private void UpdateCommand_PostExecute(object sender, EventArgs e) {
            if(_infoAreaChangesObserver != null) {
                _infoAreaChangesObserver.InfoAreaChanged(this);
            }
        }

        /// <summary>
        /// Handles the pre execute event of Update Command to
        /// load old values and save it in <see cref="UpdateEventArgs"/>
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments.</param>       
        private void UpdateCommand_PreExecute(object sender, EventArgs e) {
            if(_infoAreaChangesObserver != null) {
                _infoAreaChangesObserver.LoadOldValues(this);
            }
        }

        /// <summary>
        /// Handles the PostExecute event of Update Command to
        /// notify <c>LyrisInfoArea</c> handler for observed info areas 
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments.</param>
        private void UpdateCommandPostExecuteLyris(object sender, EventArgs e) {
            if(_lyrisInfoAreaObserver == null) {
                return;
            }

            _lyrisInfoAreaObserver.InfoAreaItemUpdated(BusinessObject);
        }

        /// <summary>
        /// Disposes the resources of this instance of the class <see cref="UpdateCommand"/>.
        /// </summary>
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Overrides of ICommand

        /// <summary>
        /// Performs the update command.
        /// </summary>
        void ICommand.Execute() {
            this.Execute();
        }

        #endregion

        /// <summary>
        /// Performs the update command.
        /// </summary>
        /// <returns>An instance of <see cref="UpdateResult"/> containing the updated business object
        /// of the record.</returns>
        public virtual UpdateResult Execute() {
            // OnPreExecute never returns null. SkipSave returns without writing and without
            // raising PostExecute, and the result carries the object from the event args.
            var eventArgs = this.OnPreExecute();
            if(eventArgs.ControlFlow != EventControlFlow.ExecuteDefault) {
                return new UpdateResult { BusinessObject = eventArgs.BusinessObject, Messages = eventArgs.Messages };
            }

            IBusinessObject bo = this.BusinessObject;
            if(bo == null) {
                throw new InvalidOperationException("Property 'BusinessObject' must be set before executing an update command.");
            }

            // Only existing records can be updated, so the Uid must be valid.
            if(!bo.Uid.IsValid) {
                throw new InvalidOperationException("The business object already has no valid record id and therefore cannot be updated.");
            }

            // The record id comes from the business object, which pre handlers may have replaced.
            var cmd = new WriteCursor(this.InfoArea.Services) {
                Links = this.BuildLinks(),
                RecordId = this.BusinessObject.Uid.RecordId,
                CreateNewCatalogValues = this.CreateNewCatalogValues,
                Flags = this.Flags,
            };

            cmd.Execute(bo);
            // The write's messages replace any messages set during the pre events.
            eventArgs.Messages = cmd.Messages;

            this.OnPostExecute(eventArgs);
            return new UpdateResult {
                BusinessObject = this.BusinessObject,
                Messages = eventArgs.Messages,
                FieldIdsThatAreDeniedByFieldRights = cmd.FieldIdsThatAreDeniedByFieldRights,
            };
        }

        /// <summary>
        /// Disposes unmanaged and if <param name="isDisposing"/> optionally managed resources in this
        /// instance of the class <see cref="UpdateCommand"/>.
        /// </summary>
        /// <param name="isDisposing">If true, managed resources are disposed.</param>
        protected virtual void Dispose(bool isDisposing) {
            // A repeated Dispose does nothing; a call with isDisposing false also does nothing.
            if(_isDisposed) {
                return;
            }

            if(!isDisposing) {
                return;
            }

            this.InfoArea = null;

            // Only the handlers whose observer was found are removed, mirroring Init.
            if(_infoAreaChangesObserver != null) {
                if(this.PostExecute != null) {
                    this.PostExecute -= this.UpdateCommand_PostExecute;
                }

                if(this.PreExecute != null) {
                    this.PreExecute -= this.UpdateCommand_PreExecute;
                }

                _infoAreaChangesObserver = null;
            }

            if(_lyrisInfoAreaObserver != null) {
                this.PostExecute -= this.UpdateCommandPostExecuteLyris;
                _lyrisInfoAreaObserver = null;
            }

            if(_configurationAssignmentService != null) {
                this.PreExecute -= this.ConfigurationAssigmentObserverPreExecute;
                _configurationAssignmentService = null;
            }

            this._isDisposed = true;
        }

        /// <summary>
        /// Calls the event handler(s).
        /// </summary>
        /// <returns>The event arguments.</returns>
        [NotNull]
        protected virtual UpdateEventArgs OnPreExecute() {
            // Args are created first, so PreExecute handlers receive UpdateEventArgs. Old values
            // are loaded here, before the write.
            var eventArgs = new UpdateEventArgs(this.InfoArea.Services) { BusinessObject = this.BusinessObject };

            if(this.PreExecute != null) {
                this.PreExecute(this, eventArgs);
            }

            var eventHub = this.InfoArea.Services.Get<IEventHub>();
            var eventName = "/InfoAreas/{0}/PreUpdate".FormatWithCurrentCulture(this.InfoArea.InfoAreaId);
            var eventPre = eventHub.TryGetEvent<UpdateEventArgs>(eventName);

            if(eventPre == null) {
                return eventArgs;
            }

            eventPre.Raise(this, eventArgs);

            // A handler may replace the business object; this happens before the flow is checked.
            this.BusinessObject = eventArgs.BusinessObject;
            switch(eventArgs.ControlFlow) {
                case EventControlFlow.Abort:
                    throw new OperationAbortedException("Command '{0}' was aborted by event handler of event '{1}'.".FormatWithCurrentCulture(this.GetType().Name, eventName));

                case EventControlFlow.ExecuteDefault:
                // Unlike ReadCommand, CancelSave is not accepted here and ends in
                // NotSupportedException.
                case EventControlFlow.SkipSave:
                    //// nothing to do.
                    break;

                default:
                    throw new NotSupportedException("Control flow '{0}' is not supported by event '{1}' of command '{2}'.".FormatWithCurrentCulture(eventArgs.ControlFlow, eventName, this.GetType().Name));
            }

            return eventArgs;
        }

        /// <summary>
        /// Called after the record has been updated.
        /// </summary>
        /// <param name="args">The arguments of the already called event <c>OnPreUpdate</c>.</param>
        protected virtual void OnPostExecute(UpdateEventArgs args) {
            var eventHub = this.InfoArea.Services.Get<IEventHub>();
            var eventName = "/InfoAreas/{0}/PostUpdate".FormatWithCurrentCulture(this.InfoArea.InfoAreaId);
            var eventPost = eventHub.TryGetEvent<UpdateEventArgs>(eventName);
            if(eventPost != null) {
                // The post event receives the same args as the pre event, with the object as
                // written.
                args.BusinessObject = this.BusinessObject;
                eventPost.Raise(this, args);

                this.BusinessObject = args.BusinessObject;
                switch(args.ControlFlow) {
                    case EventControlFlow.ExecuteDefault:
                    case EventControlFlow.SkipSave:
                        //// nothing to do.
                        break;

                    case EventControlFlow.Abort:
                        throw new OperationAbortedException("Command '{0}' was aborted by event handler of event '{1}'.".FormatWithCurrentCulture(this.GetType().Name, eventName));

                    default:
                        throw new NotSupportedException("Control flow '{0}' is not supported by event '{1}' of command '{2}'.".FormatWithCurrentCulture(args.ControlFlow, eventName, this.GetType().Name));
                }
            }

            if(this.PostExecute != null) {
                // PostExecute handlers always run after the hub event, and they receive the
                // UpdateEventArgs.
                this.PostExecute(this, args);
            }
        }

        /// <summary>
        /// Builds the links array using the links given in the <see cref="Links"/>
        /// property.
        /// </summary>
        protected virtual LinkRecordReference[] BuildLinks() {
            return LinkTools.BuildWriteLinks(this.BusinessObject, this.Links);
        }
    }
}
