using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Crm.Schema.Virtual;
using update.Crm.Services;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Crm.BusinessObjects;

using update.Lib.Contracts.Events;
using update.Lib.Extensions;
using update.Lib.Logging;
using EventArgs=System.EventArgs;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.InfoAreaServices {
    /// <summary>
    /// Implements <see cref="IReadCommand"/>.
    /// Export attribute ensures that executed by managed extensibility framework.
    /// </summary>
    [Export(typeof(IReadCommand))]
    internal class ReadCommand : IReadCommand {
        /// <summary>
        /// Cache for disposed indicator.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Memory value for Property <see cref="OutputFields" />.
        /// </summary>
        private IOutputFieldsCollection _outputFields;

        /// <summary>
        /// Mandant observer service for read mandant information areas once.
        /// </summary>
        private IConfigurationAssignmentService _configurationAssignmentService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadCommand"/> class.
        /// </summary>
        public ReadCommand() {
            // These defaults must match the CatalogValueEncoding of any business object the caller
            // supplies, or Execute throws.
            this.CatalogValueEncoding = CatalogValueEncoding.RepresentationWithInterpretation;
            this.VirtualInfoAreaReadMode = VirtualInfoAreaReadMode.Recursive;
        }

        /// <summary>
        /// Gets the attached info area.
        /// </summary>
        public IInfoAreaService InfoArea { get; set; }

        /// <inheritdoc/>
        public event EventHandler PreExecute;

        /// <inheritdoc/>
        public event EventHandler PostExecute;

        #region IReadCommand members

        /// <summary>
        /// Gets or sets a value indicating whether in record values, the encoding of catalog
        /// values should be id's or representations.
        /// </summary>
        public CatalogValueEncoding CatalogValueEncoding { get; set; }

        /// <summary>
        /// Gets or sets the flags.
        /// </summary>
        public ReadFlags Flags { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether virtual info areas should be determined automatically and all subordinate
        /// info areas be included into the result set or whether virtual info areas should be explicitly handled by the caller.
        /// </summary>
        /// <value>
        /// <see cref="update.Crm.Contracts.VirtualInfoAreaReadMode.Recursive"/>, if virtual info areas should be evaluated automatically.
        /// </value>
        public VirtualInfoAreaReadMode VirtualInfoAreaReadMode { get; set; }

        /// <summary>
        /// Gets the output fields collection.
        /// </summary>
        /// <value>The output fields.</value>
        public IOutputFieldsCollection OutputFields {
            get {
                // The collection is created on first access and bound to the InfoArea at that
                // moment. Read it only after Init. A value set earlier through the setter is kept
                // as it is.
                return _outputFields ?? (_outputFields = new OutputFieldsCollection(InfoArea));
            }

            set {
                _outputFields = value;
            }
        }

        /// <summary>
        /// Record to be read.
        /// </summary>
        public RecordId RecordId { get; set; }

        /// <summary>
        /// The business object to copy values in.
        /// </summary>
        /// <value>The business object.</value>
        /// <remarks>If no business object is supplied, a new business object will be
        /// created and instance and the newly read values will be loaded into the object.</remarks>
        public IBusinessObject BusinessObject { get; set; }

        /// <summary>
        /// Initializes the command.
        /// </summary>
        /// <param name="infoArea">The CRM info area service.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="infoArea"/> is null.</exception>
        /// <exception cref="InvalidOperationException">If this method is executed more than once.</exception>
        public virtual void Init(IInfoAreaService infoArea) {
            if(infoArea == null) {
                throw new ArgumentNullException("infoArea");
            }

            // Init may run only once per instance. A second call throws even when it passes the
            // same service.
            if(this.InfoArea != null) {
                throw new InvalidOperationException("This command has already been initialized.");
            }

            this.InfoArea = infoArea;

            // The configuration assignment observer is hooked only in the enterprise version and
            // only for this one info area. It then runs after every Execute through PostExecute.
            if(Application.IsEnterpriseVersion && infoArea.InfoAreaId == "ID") { //// MANDANT
                // DoNotCreate means only an already existing service is used. If none exists, no
                // handler is attached.
                _configurationAssignmentService = infoArea.Services.TryGet<IConfigurationAssignmentService>(ServiceCreationPolicy.DoNotCreate);
                if(_configurationAssignmentService != null) {
                    PostExecute += this.ConfigurationAssigmentObserverPostExecute;
                }
            }
        }

        /// <summary>
        /// Disposes the resources of this instance of the class <see cref="ReadCommand"/>.
        /// </summary>
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs the read command.
        /// </summary>
        /// <returns>
        /// The loaded record, or null if the record could not be loaded (does not exist or
        /// no access).
        /// </returns>
        public virtual IBusinessObject Execute() {
            // A business object is created only when none was supplied. In that case RecordId must
            // be valid, and the new object takes this command's encoding and info area.
            if(this.BusinessObject == null) {
                if(this.RecordId.IsInvalid) {
                    throw new InvalidOperationException("You need to specify a valid record in order to read a record.");
                }

                this.BusinessObject = new BusinessObject(this.InfoArea) {
                                                                               CatalogValueEncoding = this.CatalogValueEncoding,
                                                                               Uid = RecordUid.From(this.InfoArea.InfoAreaId, this.RecordId)
                                                                           };
            }

            // A business object from a different info area is still accepted if its base info area
            // is this one, as happens with virtual info areas.
            if(this.BusinessObject.Uid.InfoAreaId != this.InfoArea.InfoAreaId) {
                if(this.BusinessObject.Uid.InfoAreaId.ToBaseInfoAreaId() != this.InfoArea.InfoAreaId) {
                    throw new InvalidOperationException("The info area id of the specified business object does not match the info area of the service issuing the read command.");
                }
            }

            if(!this.BusinessObject.Uid.IsValid) {
                throw new InvalidOperationException("A valid record id must be specified in order to read a record.");
            }

            // Values are copied into the object in the command's encoding, so both encodings must
            // agree before anything is read.
            if(this.CatalogValueEncoding != this.BusinessObject.CatalogValueEncoding) {
                throw new InvalidOperationException("Mismatch of property 'CatalogsAreNumeric' between IReadCommand and IBusinessObject.");
            }

            ReadEventArgs eventArgs = this.OnPreExecute();
            // A null result means no PreRead event is registered. Any control flow other than
            // ExecuteDefault skips the database read and returns the current object. That object
            // is null after CancelSave, and PostExecute is not raised on this path.
            if(eventArgs != null && eventArgs.ControlFlow != EventControlFlow.ExecuteDefault) {
                return this.BusinessObject;
            }

            // If the record is not found, the result is null. The post events still run, with a
            // null business object.
            if(!this.ExecuteInternal(ref eventArgs)) {
                this.BusinessObject = null;
            }

            this.OnPostExecute(eventArgs);
            return this.BusinessObject;
        }

        #endregion

        #region Overrides of ICommand

        /// <summary>
        /// Performs the read command.
        /// </summary>
        void ICommand.Execute() {
            this.Execute();
        }

        #endregion

        /// <summary>
        /// Disposes unmanaged and if <param name="isDisposing"/> optionally managed resources in this
        /// instance of the class <see cref="ReadCommand"/>.
        /// </summary>
        /// <param name="isDisposing">If true, managed resources are disposed.</param>
        protected virtual void Dispose(bool isDisposing) {
            if(_isDisposed) {
                return;
            }

            if(!isDisposing) {
                return;
            }

            this.InfoArea = null;

            this._isDisposed = true;
        }

        /// <summary>
        /// Calls the event handler(s).
        /// </summary>
        /// <returns>The event arguments if any event handlers were called, otherwise null.</returns>
        protected virtual ReadEventArgs OnPreExecute() {
            // Plain .NET handlers run first, even when the event hub has no PreRead event.
            if(this.PreExecute != null) {
                this.PreExecute(this, EventArgs.Empty);
            }

            ReadEventArgs eventArgs = null;
            IEvent<ReadEventArgs> readEvent = this.InfoArea.Services.Get<IEventHub>().TryGetEvent<ReadEventArgs>("/InfoAreas/{0}/PreRead".FormatWithCurrentCulture(this.InfoArea.InfoAreaId));
            if(readEvent == null) {
                return null;
            }

            eventArgs = new ReadEventArgs(this.InfoArea.Services) { BusinessObject = this.BusinessObject };
            readEvent.Raise(this, eventArgs);

            // A handler may replace the business object. The replacement is taken over before the
            // control flow is evaluated.
            this.BusinessObject = eventArgs.BusinessObject;
            switch(eventArgs.ControlFlow) {
                case EventControlFlow.CancelSave:
                    this.BusinessObject = null;
                    break;

                case EventControlFlow.Abort:
                    throw new OperationAbortedException("Command '{0}' was aborted by event handler 'OnPreRead'.".FormatWithCurrentCulture(this.GetType().Name));

                case EventControlFlow.SkipSave:
                    break;

                case EventControlFlow.ExecuteDefault:
                    break;

                default:
                    // Unknown control flow values throw instead of being ignored.
                    throw new NotSupportedException("Control flow '{0}' is not supported by command '{1}'.".FormatWithCurrentCulture(eventArgs.ControlFlow, this.GetType().Name));
            }

            return eventArgs;
        }

        /// <summary>
        /// Calls <see cref="PostExecute"/> event handlers and event "PostRead".
        /// </summary>
        /// <param name="args">The arguments of the already called event <c>OnPreRead</c>.</param>
        protected virtual void OnPostExecute(ReadEventArgs args) {
            IEvent<ReadEventArgs> postReadEvent = this.InfoArea.Services.Get<IEventHub>().TryGetEvent<ReadEventArgs>("/InfoAreas/{0}/PostRead".FormatWithCurrentCulture(this.InfoArea.InfoAreaId));
            if(postReadEvent != null) {
                // Args are null when no PreRead event was registered, so they are created here.
                if(args == null) {
                    args = new ReadEventArgs(this.InfoArea.Services) { BusinessObject = this.BusinessObject };
                }

                // Refreshed because the read may have replaced the business object or set it to
                // null.
                args.BusinessObject = this.BusinessObject;
                postReadEvent.Raise(this, args);

                this.BusinessObject = args.BusinessObject;
                switch(args.ControlFlow) {
                    case EventControlFlow.ExecuteDefault:
                        break;

                    case EventControlFlow.SkipSave:
                        break;

                    case EventControlFlow.CancelSave:
                        this.BusinessObject = null;
                        break;

                    case EventControlFlow.Abort:
                        throw new OperationAbortedException("Command '{0}' was aborted by event handler 'OnPostRead'.".FormatWithCurrentCulture(this.GetType().Name));

                    default:
                        throw new NotSupportedException("Control flow '{0}' is not supported by command '{1}'.".FormatWithCurrentCulture(args.ControlFlow, this.GetType().Name));
                }
            }

            // PostExecute handlers run last, after the PostRead hub event, and also when no
            // PostRead event exists.
            if(this.PostExecute != null) {
                this.PostExecute(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Performs the internal execution of the command.
        /// </summary>
        /// <param name="args">The eventArgs created in <see cref="OnPreExecute"/>.</param>
        /// <exception cref="OperationAbortedException">An event handler handling the "Read"
        /// event aborted the command.</exception>
        /// <exception cref="NotSupportedException">Control flow not supported.</exception>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
        private bool ExecuteInternal(ref ReadEventArgs args) {
            try {
                // The using block disposes the cursor on every path, including when an exception
                // is thrown.
                using(IReadCursor cursor = this.CreateCursor()) {
                    IBusinessObject bo = this.BusinessObject;

                    Log log = Log.Current;

                    // The log text is built only when database info logging is enabled.
                    if(log.IsLogged(LogFacilities.Database, LogLevel.Info)) {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("ReadCommand(");
                        sb.Append("Uid='");
                        sb.Append(bo.Uid);
                        sb.Append("'");
                        if(cursor.FieldIds != null && cursor.FieldIds.Length > 0) {
                            sb.Append(",FieldIds=");
                            sb.Append(cursor.FieldIds.Join(','));
                        }

                        sb.Append(')');

                        log.Info(LogFacilities.Database, sb.ToString());
                    }

                    cursor.Open();
                    ICursorResultRow row = cursor.CreateResultRow();

                    // The cursor is closed right after the single read; the row is used afterwards
                    // for the values.
                    bool found = cursor.Read(bo.Uid.RecordId.ToInt64(), row);
                    cursor.Close();
                    if(!found) {
                        return false;
                    }

                    bo.CatalogValueEncoding = this.CatalogValueEncoding;

                    // The virtual info area is resolved before any values are copied into the
                    // business object. This happens only in Recursive mode, matching the ident
                    // fields added in CreateCursor.
                    if(this.VirtualInfoAreaReadMode == VirtualInfoAreaReadMode.Recursive) {
                        this.DetermineVirtualInfoArea(cursor, row);
                    }

                    int[] fids = cursor.FieldIds;
                    if(fids != null) {
                        // row.Values is positionally aligned with cursor.FieldIds. For example,
                        // with FieldIds {3, 7}, Values[0] goes to field 3 and Values[1] to field
                        // 7.
                        for(int i = 0; i < fids.Length; ++i) {
                            bo.Set(fids[i], row.Values[i]);
                        }
                    }

                    // The third event, "Read", is raised inside the read and only when the record
                    // was found. It runs before PostRead.
                    IEvent<ReadEventArgs> postReadEvent = this.InfoArea.Services.Get<IEventHub>().TryGetEvent<ReadEventArgs>("/InfoAreas/{0}/Read".FormatWithCurrentCulture(this.InfoArea.InfoAreaId));
                    if(postReadEvent == null) {
                        return true;
                    }

                    if(args == null) {
                        args = new ReadEventArgs(this.InfoArea.Services) { BusinessObject = this.BusinessObject };
                    }

                    args.BusinessObject = this.BusinessObject;

                    postReadEvent.Raise(this, args);

                    this.BusinessObject = args.BusinessObject;
                    switch(args.ControlFlow) {
                        case EventControlFlow.CancelSave:
                            this.BusinessObject = null;
                            break;

                        case EventControlFlow.Abort:
                            throw new OperationAbortedException("Command '{0}' was aborted by event handler 'Read'.".FormatWithCurrentCulture(this.GetType().Name));

                        case EventControlFlow.SkipSave:
                            break;

                        case EventControlFlow.ExecuteDefault:
                            break;

                        default:
                            throw new NotSupportedException("Control flow '{0}' is not supported by command '{1}'.".FormatWithCurrentCulture(args.ControlFlow, this.GetType().Name));
                    }

                    return true;
                }
            }
            catch(Exception exception) {
                // ThrowIfTransformed may throw a different exception carrying this message.
                // Otherwise the original exception is rethrown with its stack intact.
                string message = "Failed to read record from info area '{0}'.".FormatWithCurrentCulture(this.InfoArea.InfoAreaId);
                ExceptionTools.ThrowIfTransformed(exception, message, this.BusinessObject);
                throw;
            }
        }

        /// <summary>
        /// Examines the specified row and info area to determine if a virtual info area is involved for the result row.
        /// </summary>
        /// <param name="cursor">The cursor containing the fields for which data is to be read.</param>
        /// <param name="row">The row read from the database.</param>
        private void DetermineVirtualInfoArea(IReadCursor cursor, ICursorResultRow row) {
            // Without a virtual schema or a base info area, the business object's info area stays
            // unchanged.
            VirtualDatabaseSchema virtualSchema = DatabaseService.CurrentVirtualDatabaseSchema;
            if(virtualSchema == null) {
                return;
            }

            BaseInfoArea baseInfoArea = virtualSchema.GetBaseInfoAreaOrDefault(this.InfoArea.InfoAreaId);
            if(baseInfoArea == null) {
                return;
            }

            var mapper = new VirtualInfoAreaMapper(baseInfoArea, cursor.FieldIds, this.CatalogValueEncoding, this.InfoArea.Services);
            VirtualInfoArea matchingInfoArea = mapper.MatchVirtualInfoArea(row.Values);
            // With no matching virtual area, the object is reset to the base info area. This
            // replaces any virtual area it carried before. The cast requires the object to derive
            // from BusinessObjectBase.
            if(matchingInfoArea == null) {
                ((BusinessObjectBase)this.BusinessObject).InfoArea = this.InfoArea.Services.GetInfoAreaService(baseInfoArea.InfoAreaId);
                return;
            }

            IInfoAreaService infoArea = this.InfoArea.Services.GetInfoAreaService(matchingInfoArea.InfoAreaId);
            ((BusinessObjectBase)this.BusinessObject).InfoArea = infoArea;
        }

        /// <summary>
        /// Retrieves a new data cursor from the current CRM session.
        /// </summary>
        /// <returns>
        /// A data cursor set up to read a single data record.
        /// </returns>
        private IReadCursor CreateCursor() {
            IReadCursor cursor = this.InfoArea.Services.Get<ISession>().CreateReadCursor(this.InfoArea.Schema.BaseInfoAreaIndex());

            // The cursor's initial flags (the view-rights check) are kept.
            if (this.CatalogValueEncoding == CatalogValueEncoding.RepresentationWithInterpretation)  {
                cursor.Flags |= CursorFlags.ExtendedCatalogs;
            } else if (this.CatalogValueEncoding == CatalogValueEncoding.Id) {
                cursor.Flags |= CursorFlags.NoCatalogs;
            }

            cursor.Flags |= CursorFlags.WriteMode;

            if ((this.Flags & ReadFlags.IsNewReplicationRead) != 0) {
                cursor.Flags |= CursorFlags.IsNewReplicationRead;
            }

            if ((this.Flags & ReadFlags.IncludeDeletedConfigurableRecords) != 0) {
                cursor.Flags |= CursorFlags.IncludeDeletedRecords;
            }

            if ((this.Flags & ReadFlags.RetainInlineAttachments) != 0) {
                cursor.Flags |= CursorFlags.RetainInlineAttachments;
            }

            if ((this.Flags & ReadFlags.IncludeCommunications) != 0) {
                cursor.Flags |= CursorFlags.NoCatalogs;
            }

            // Fields of the virtual category are never requested from the database.
            var actualOutputFields = from fid in this.OutputFields where fid.ToFieldCategory() != FieldCategory.Virtual select fid;

            if(this.VirtualInfoAreaReadMode == VirtualInfoAreaReadMode.Recursive) {
                VirtualDatabaseSchema virtualSchema = DatabaseService.CurrentVirtualDatabaseSchema;
                if(virtualSchema != null) {
                    BaseInfoArea baseInfoArea = virtualSchema.GetBaseInfoAreaOrDefault(this.InfoArea.InfoAreaId);
                    if(baseInfoArea != null) {
                        // Ident fields are added so the mapper can later match the row to a
                        // virtual info area.
                        actualOutputFields = baseInfoArea.GetOutputFieldIdsIncludingIdentFields(actualOutputFields);
                    }
                }
            }

            cursor.FieldIds = actualOutputFields.ToArray();
            // Exactly one record is read.
            cursor.MaxRecords = 1;

            // SecureReadFlags is applied last, so it sees every flag set above. A flag added after
            // this line would bypass it.
            cursor.Flags = cursor.Flags.SecureReadFlags();

            return cursor;
        }

        /// <summary>
        /// Handles the PostExecute event of Read Command to
        /// notify mandant handler for observed mandant database info area columns
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments.</param>
        private void ConfigurationAssigmentObserverPostExecute(object sender, EventArgs e) {
            if(_configurationAssignmentService == null) {
                return;
            }

            // The notification is skipped when the sending read command retained inline
            // attachments.
            var command = sender as ReadCommand;
            if(command != null && command.Flags.HasFlag(ReadFlags.RetainInlineAttachments)) {
                return;
            }

            _configurationAssignmentService.OnRead(this.BusinessObject);
        }
    }
}
