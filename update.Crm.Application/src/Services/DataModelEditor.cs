/*
 * Lets callers edit the CRM data model through the session's DataModel, mapping its core models to
 * the contract types callers use. Editor models for fields and info areas are built by the core
 * and translated, and an empty model stands in when the core has none. Lock methods acquire,
 * inspect and release the data-model lock. CreateUpdateCommand returns a command that applies its
 * updates to the core, refreshes the schema's info areas, and then runs the maintenance schema
 * update, under the maintenance special user when one is configured. The only state is the service
 * locator, and services are resolved from it on every call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Configuration.Contracts.Services;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Services.Commands;
using update.Crm.Core.Contracts;
using update.Crm.Core.Contracts.DataModel;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Schema;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using DataModelFieldEditorModel = update.Crm.Contracts.Services.DataModelFieldEditorModel;
using DataModelInfoAreaEditorModel = update.Crm.Contracts.Services.DataModelInfoAreaEditorModel;
using DataModelLock = update.Crm.Contracts.Services.DataModelLock;
using FindTextResponse = update.Crm.Contracts.Services.FindTextResponse;
using LocalizedText = update.Crm.Contracts.Services.LocalizedText;
using LocalizedTexts = update.Crm.Contracts.Services.LocalizedTexts;
using ISession = update.Crm.Core.Contracts.ISession;
using ErrorUids = update.Crm.Contracts.ErrorUids;
using IMaintenanceService = update.Configuration.Contracts.Services.IMaintenanceService;

namespace update.Crm.Services
{
	[Export(typeof (IDataModelEditor), Scope = "update/Session/CrmBase")]
	public class DataModelEditor : IDataModelEditor
	{
		/// <summary>
		/// Key looked up in SpecialUserNames and passed to CreateSpecialUserSession when running
		/// the designer update.
		/// </summary>
		private const string MaintenanceSpecialUser = "Maintenance";
	    private readonly IServiceLocator _services;

	    /// <summary>
	    /// Every service is resolved from this locator, so it must not be null.
	    /// </summary>
	    public DataModelEditor([NotNull] IServiceLocator services)
	    {
	        if (services == null)
	            throw new ArgumentNullException("services");

	        _services = services;
	    }

        #region Methods

		/// <summary>
		/// Converts the info area id to its base index before asking the core. If the core returns
		/// null, an empty model carrying the index and field id is used, so the result always
		/// identifies the requested field.
		/// </summary>
		public DataModelFieldEditorModel BuildEditorModel(FieldUid field)
		{
			Int32 infoAreaIndex = _services.Get<IDatabaseSchema>().ToBaseInfoAreaIndex(field.InfoAreaId);
			var editorModel = _services.Get<ISession>().DataModel.BuildEditorModel(infoAreaIndex, field.FieldId);

		    if (editorModel == null)
		    {
		        editorModel = new FieldEditorModel();
                editorModel.InfoAreaIndex = infoAreaIndex;
                editorModel.FieldId = field.FieldId;
		    }

			return FromCore(editorModel);
		}

		/// <summary>
		/// Builds the info area model, then one field model per visible field. Fields with category
		/// TLF or Hidden are skipped, and each remaining field makes its own core call through the
		/// field overload.
		/// </summary>
		public DataModelInfoAreaEditorModel BuildEditorModel(string infoAreaId)
		{
			var schema = _services.Get<IDatabaseSchema>();
			var infoArea = schema[infoAreaId];
			Int32 infoAreaIndex = schema.ToBaseInfoAreaIndex(infoAreaId);
			var editorModel = _services.Get<ISession>().DataModel.BuildEditorModel(infoAreaIndex);

		    if (editorModel == null)
		    {
		        editorModel = new InfoAreaEditorModel();
                editorModel.InfoAreaIndex = infoAreaIndex;
		    }

		    // InfoAreaId in the result is derived from the base index, not copied from infoAreaId.
		    DataModelInfoAreaEditorModel result = FromCore(editorModel);
			result.Fields = infoArea.Fields
				.Where(f => f.Category != FieldCategory.TLF && f.Category != FieldCategory.Hidden)
				.Select(f => BuildEditorModel(new FieldUid(infoAreaId, f.FieldId))).ToArray();

			return result;
		}

		/// <summary>
		/// Each call returns a new command sharing this locator; callers set Updates before calling
		/// Execute.
		/// </summary>
		public IDataModelUpdateCommand CreateUpdateCommand()
		{
			return new UpdateCommand { Services = _services };
		}

        /// <summary>
        /// Any exception from the core search is swallowed and treated like a null result, so
        /// callers get an empty list rather than an error.
        /// </summary>
        public IList<FindTextResponse> FindTexts(String text, Int32 languageNo)
        {
            var result = new List<FindTextResponse>();

            IList<Core.Contracts.DataModel.FindTextResponse> findTextResponses;
            try
            {
                findTextResponses = _services.Get<ISession>().DataModel.FindTexts(text, languageNo);
            }
            catch (Exception)
            {
                findTextResponses = null;
            }

            if (findTextResponses == null)
                return result;

            IDatabaseSchema schema = _services.Get<IDatabaseSchema>();

            foreach (Core.Contracts.DataModel.FindTextResponse findTextResponse in findTextResponses)
            {
                var response = new FindTextResponse { Text = findTextResponse.Text };

                // Usages hold info area indexes, which are turned back into info area ids. Null
                // usages leave response.Usages unset rather than empty.
                IList<CoreFieldUid> usages = findTextResponse.Usages;
                if (usages != null)
                {
                    response.Usages = usages.Select(usage => new FieldUid(schema.ToInfoAreaId(usage.InfoAreaIndex), usage.FieldId)).ToList();
                }
                result.Add(response);
            }

            return result;
        }

        /// <summary>
        /// A successful AcquireLock returns Success true and the lock record id. On any exception,
        /// the current holder is looked up instead. The result is null when no lock record exists,
        /// or holder details with Success false otherwise. Exceptions from that lookup are not
        /// caught.
        /// </summary>
        public DataModelLock GetLock()
        {
            ISession session = _services.Get<ISession>();

            try
            {
                Int64 recordId = session.DataModel.AcquireLock();
                return new DataModelLock { Success = true, RecordId = RecordId.FromInt64(recordId) };
            }
            catch
            {
                DataModelLock result = GetDetailedDataModelLock();
                if (result != null)
                    result.Success = false;
                return result;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        private DataModelLock GetDetailedDataModelLock()
        {
            ISession session = _services.Get<ISession>();

            // A record id of zero or below means no lock is held.
            Int64 recordId = session.DataModel.GetLock();
            if (recordId <= 0)
                return null;

            // Reads fields 20, 19 and 1 of the lock record in T3 and maps them to the computer
            // name, Windows user name and user name.
            var record = new BusinessObject(_services, "T3") { RecordId = RecordId.FromInt64(recordId) };
            record.Read(20, 19, 1);

            return new DataModelLock
            {
                UserName = record.Get(1),
                WinUserName = record.Get(19),
                WinComputerName = record.Get(20)
            };
        }

        public void ReleaseLock(RecordId recordId)
        {
            ISession session = _services.Get<ISession>();

            session.DataModel.ReleaseLock(recordId.ToInt64());
        }

        #region Mapping

		/// <summary>
		/// Only the id and text count are mapped; Fields is filled in by the caller.
		/// </summary>
		private static DataModelInfoAreaEditorModel FromCore(InfoAreaEditorModel core)
		{
			return new DataModelInfoAreaEditorModel
			{
				InfoAreaId = core.InfoAreaIndex.ToInfoAreaId(),
				NumberOfTexts = core.NumberOfTexts
			};
		}

		private static DataModelFieldEditorModel FromCore(FieldEditorModel core)
		{
			var fieldUid = FieldUid.From(core.InfoAreaIndex.ToInfoAreaId(), core.FieldId);
			return new DataModelFieldEditorModel
			{
				Field = fieldUid,
				Label = FromCore(core.Label, fieldUid),
			};
		}

		private static LocalizedTexts FromCore(Core.Contracts.LocalizedTexts label, FieldUid field)
		{
			if (label == null)
				return null;
			// BestLanguage is always cleared, and null core Texts stay null instead of becoming an
			// empty array.
			return new LocalizedTexts { Key = label.Key, Field = field, BestLanguage = null, Texts = label.Texts != null ? label.Texts.Select(FromCore).ToArray() : null };
		}

		private static LocalizedText FromCore(Core.Contracts.LocalizedText text)
		{ 
			// The core text's Int64 Key becomes the RecordId; ToCoreLabel does the reverse.
			return new LocalizedText { LanguageNo = text.LanguageNo, Text =  text.Text, DisplayText = text.DisplayText, RecordId = RecordId.FromInt64(text.Key)
				};
		}

		/// <summary>
		/// Not thread-shared state: Services and Updates are plain properties read once during
		/// Execute.
		/// </summary>
		private class UpdateCommand : IDataModelUpdateCommand
		{
		    public IServiceLocator Services { get; set; }

            public DataModelUpdateRequest Updates { get; set; }

            /// <summary>
            /// A missing locator is an error, but null Updates makes Execute a no-op. The core
            /// update and schema refresh run before the designer update, so the maintenance schema
            /// update sees the changed data model.
            /// </summary>
            public void Execute()
            {
                if (Services == null)
                    throw new InvalidOperationException("Failed to update the database schema! No service locator has been set in property 'Services'.");

                if (Updates != null)
                {
                    UpdateCore();

                    UpdateDesigner();
                }
            }

		    private void UpdateCore()
            {
                IServiceLocator services = Services;

                // ToCore always returns a new request, so the assertion holds even when InfoAreas
                // is null.
                UpdateRequest request = ToCore(Updates);
                Assumes.NotNull(request);

                services.Get<ISession>().DataModel.Update(request);

                // Refreshing the info areas lets later schema lookups in this session see added or
                // changed fields.
                services.Get<ICrmBaseSession>().DatabaseSchema.Refresh(DatabaseSchemaRefreshOptions.InfoAreas);
            }
            
            #region CoreMapping

            /// <summary>
            /// Only InfoAreas is carried over; a null list leaves request.InfoAreas unset.
            /// </summary>
            private static UpdateRequest ToCore(DataModelUpdateRequest updates)
            {
                var request = new UpdateRequest();

                if (updates.InfoAreas != null)
                    request.InfoAreas = updates.InfoAreas.Select(ToCore).ToListOrNull();

                return request;
            }

            private static InfoAreaUpdateRequest ToCore(DataModelInfoAreaUpdateRequest infoArea)
            {
                return new InfoAreaUpdateRequest
                {
                    InfoAreaId = infoArea.InfoAreaId,
                    Operation = infoArea.Operation,
                    Fields = ToCore(infoArea.Fields)
                };
            }

            /// <summary>
            /// Null field lists stay null, so an info area request without fields passes no field
            /// list to the core.
            /// </summary>
            private static IList<FieldUpdateRequest> ToCore(IEnumerable<DataModelFieldUpdateRequest> fields)
            {
                if (fields != null)
                {
                    return fields.Select(ToCore).ToList();
                }
                return null;
            }

            private static FieldUpdateRequest ToCore(DataModelFieldUpdateRequest field)
            {
                return new FieldUpdateRequest
                {
                    FieldId = field.FieldId,
                    Operation = field.Operation,
                    Label = ToCoreLabel(field.Label)
                };
            }

            /// <summary>
            /// Dereferences label and label.Texts without checks, so every field update must carry
            /// a label with a text list. RecordId goes back to the Int64 Key.
            /// </summary>
            private static Core.Contracts.LocalizedTexts ToCoreLabel(LocalizedTexts label)
            {
                return new Core.Contracts.LocalizedTexts
                {
                    Key = label.Key,
                    Texts = label.Texts.Select(p => new Core.Contracts.LocalizedText { LanguageNo = p.LanguageNo, Text = p.Text, DisplayText = p.DisplayText, Key = p.RecordId.ToInt64() }).ToList()
                };
            }

            #endregion

            #region Designer Update

            /// <summary>
            /// When a non-empty maintenance user name is configured, the schema update runs in a
            /// session of that user, which is disposed afterwards. A failed login is rethrown as a
            /// BusinessLogicException with the maintenance error id. A missing entry leaves
            /// userName null and uses the current session's services.
            /// </summary>
            private void UpdateDesigner()
            {
                ICrmBaseApplication application = Services.Get<ICrmBaseApplication>();

                application.SpecialUserNames.TryGetValue(MaintenanceSpecialUser, out String userName);

                if (!String.IsNullOrEmpty(userName))
                {
                    ICrmBaseSession session;
                    try
                    {
                        session = application.CreateSpecialUserSession(MaintenanceSpecialUser);
                    }
                    catch (InvalidLoginException ex)
                    {
                        throw new BusinessLogicException(ErrorUids.Maintenance.AuthenticationForMaintenanceUserFailed, "Failed to update CRM.designer data model using the maintenance user. Authentication for the maintenance user failed.", ex);
                    }

                    using (session)
                    {
                        UpdateDesigner(session.Services);
                    }
                }
                else
                {
                    UpdateDesigner(Services);
                }
            }


            /// <summary>
            /// OnlyTMPTables false asks the maintenance service for the full schema update.
            /// </summary>
            private static void UpdateDesigner(IServiceLocator services)
            {
                services.Get<IMaintenanceService>().UpdateDatabaseSchema(new DatabaseSchemaUpdateRequest { OnlyTMPTables = false });
            }

            #endregion
        }

		#endregion

		#endregion
	}
}
