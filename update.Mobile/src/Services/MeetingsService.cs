using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm;
using update.Crm.BusinessObjects;
using update.Crm.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Lib;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Configuration;
using update.Mobile.Extensions;
using update.Mobile.Models.Catalogs;
using update.Mobile.Models.Expand;
using update.Mobile.Models.Meetings;
using Filter = update.Crm.Filters.Filter;
using ErrorUids = update.Crm.Core.Contracts.ErrorUids;

namespace update.Mobile.Services
{
    /// <summary>
    /// Exported as the IMeetingsService implementation in the CRM session scope, so every
    /// dependency is resolved through the session's service locator on each use.
    /// </summary>
    [Export(typeof (IMeetingsService), Scope = "update/Session/CrmBase")]
    internal class MeetingsService : IMeetingsService
    {
        private readonly IServiceLocator _services;

        /// <summary>
        /// The {0} placeholder takes the participant's caption; it is also the fallback when no
        /// localized text is available, and it is the source of the unformatted message.
        /// </summary>
        private const string ParticipantAlreadyExistsMessageFormat = "Participant {0} already exists.";

        public MeetingsService([NotNull] IServiceLocator services)
        {
            _services = services;
        }

        /// <summary>
        /// Builds a view for a single participant that is about to be added: either a rep,
        /// identified by RepId, or a record, identified by Uid. The view's values come from the
        /// options first, then from the parent record, and finally from the builder's defaults in
        /// Complement.
        /// </summary>
        public MeetingParticipantView CreateParticipantView(CreateParticipantOptions options)
        {
            var uid = options.Uid;
            var repId = options.RepId;
            // Precondition: at least one way to identify the participant must be set. When both
            // are set, the rep branch wins.
            if (!uid.IsValid && !repId.HasValue)
                throw new ArgumentException("Failed to create participant! Either property 'Uid' has to be set to a valid record uid or property 'RepId' to be set to a rep id.", "options");

            var parentUid = options.ParentUid;
            var requirement = options.Requirement;
            var acceptance = options.Acceptance;

            string text;
            var repsService = _services.Get<IRepsService>();
            ParticipantBuilder builder;
            if (repId.HasValue)
            {
                // Rep participants use the builder that has no field group, so they get the fixed
                // participation catalogs and permissions tied to the mandatory rep.
                builder = new ParticipantBuilder(_services, options.MandatoryRepId);

                var rep = RepsService.Read(repId.Value);
                // If the rep cannot be read, the caption falls back to the formatted id, so a view
                // is still produced.
                text = (rep != null) ? repsService.GetRepText(rep) : RepTools.FormatId(repId.Value);

                if (parentUid.IsValid)
                {
                    if(!acceptance.IsValid)
                    {
                        // Only looked up when the caller gave no acceptance; the status stored on
                        // the parent for this rep fills it in.
                        var status = ParticipantTools.ReadParticipantStatus(_services, repId.Value, parentUid);
                        if (status.HasValue)
                            acceptance = CatalogValueUid.From(status.Value);
                    }

                    if(!requirement.IsValid)
                    {
                        var bo = new BusinessObject(_services, parentUid);
                        int participantIdFieldId;
                        // The requirement is taken from the first entry in the parent's
                        // ParticipantID list whose rep id matches. If the schema has no such field
                        // or the read fails, the value stays invalid and Complement later defaults
                        // it to code 0.
                        if (bo.Schema.TryGetFieldId("ParticipantID", out participantIdFieldId) && bo.Read(participantIdFieldId))
                        {
                            var participant = ParticipantTools.Parse(bo.Get(participantIdFieldId)).FirstOrDefault(p => p.RepId == repId);
                            if (participant != null)
                                requirement = CatalogValueUid.From(participant.Participation);
                        }
                    }
                }
            }
            else
            {
                // Record participants use the field group's builder. The parent uids let the
                // builder work out the record that must stay required and read-only.
                builder = new ParticipantBuilder(_services, options.FieldGroupName, options.ParentUid, options.ParentParentUid);

                var tableCaptionService = _services.Get<ITableCaptionService>().CreateBuilder(uid.InfoAreaId);
                var caption = tableCaptionService.Build(uid);
                text = caption.Text;

                var existingInfoAreaId = builder.FieldControl.InfoAreaId;
                // When the chosen record belongs to a different info area from the participant
                // records, for example a person rather than a link record, the code checks whether
                // a link record joining it to the parent already exists.
                if(!SchemaTools.EqualsInfoAreaIdOrBase(existingInfoAreaId, uid.InfoAreaId))
                {
                    var existingUid = GetExistingLinkParticipant(existingInfoAreaId, uid, parentUid);
                    if(existingUid.IsValid)
                    {
                        // A link record that the user removed earlier in this session is reused,
                        // so re-adding it does not count as a duplicate. Any other existing link
                        // record causes a duplicate-record error that carries a localized message
                        // with the caption.
                        if (options.RemovedParticipantUids != null && options.RemovedParticipantUids.Contains(existingUid))
                            uid = existingUid;
                        else
                        {
                            throw new BusinessLogicException(ErrorUids.Default.DuplicateRecord, ParticipantAlreadyExistsMessage)
                            {
                                LocalizedMessage = ParticipantAlreadyExistsLocalizedMessageFormat.FormatVar(text)
                            };
                        }
                        // A reused link record starts again from the catalog defaults, which
                        // replace any acceptance or requirement passed in.
                        acceptance = builder.DefaultAcceptanceCatalogValueUid;
                        requirement = builder.DefaultRequirementCatalogValueUid;
                    }
                }
            }

            return builder.Complement(new MeetingParticipantView
            {
                Uid = uid,
                Text = text,
                RepId = repId,
                Acceptance = acceptance,
                Requirement = requirement,
            });
        }

        /// <summary>
        /// Lazy iterator: the query runs only when the caller enumerates the result. It yields
        /// nothing for a new parent record or when no field group is given.
        /// </summary>
        public IEnumerable<MeetingParticipantView> CreateLinkParticipants(RecordUid uid, string fieldGroupName)
        {
            if (uid.IsNew || string.IsNullOrEmpty(fieldGroupName))
                yield break;

            var builder = new ParticipantBuilder(_services, fieldGroupName, uid);

            var infoAreaId = builder.FieldControl.InfoAreaId;
            var tableCaptionService = _services.Get<ITableCaptionService>();
            var tableCaptionBuilder = tableCaptionService.CreateBuilder(infoAreaId);
            // MaxRows set to int.MaxValue returns every linked row. Key encoding makes catalog
            // fields come back as codes, which is the form Complement and CatalogValueUid expect.
            var query = new QueryCommand
            {
                MaxRows = int.MaxValue,
                CatalogValueEncoding = CatalogValueEncoding.Key,
                Links = new IBusinessObjectLink[] { uid.AsLink() },
            };
            query.Statement.From(infoAreaId);

            // Both extensions add their fields to the same statement, so each row carries the
            // acceptance and requirement fields as well as the caption fields.
            builder.ExtendQuery(query);
            tableCaptionBuilder.ExtendQuery(query);

            var result = query.Execute(_services);
            if(result != null)
            {
                foreach(var row in result.Rows)
                {
                    // The first column of the row holds the root business object. It is passed to
                    // Complement, which then reads the missing values and the Uid from it without
                    // another read.
                    var businessObject = row[0];
                    var caption = tableCaptionBuilder.Build(result, row, null, false);
                    var item = new MeetingParticipantView
                    {
                        Text = caption.Text,
                    };
                    yield return builder.Complement(item, businessObject);
                }
            }
        }

        /// <summary>
        /// Turns the encoded participant list into views. The stored participation state is
        /// replaced by the status read from the parent when the parent uid is valid.
        /// </summary>
        public IEnumerable<MeetingParticipantView> CreateRepParticipants(RecordUid uid, string participantIds, int mandatoryRepId)
        {
            var participants = ParticipantTools.Parse(participantIds);
            if (uid.IsValid)
                participants = ParticipantTools.ReadParticipantStatus(participants, _services, uid);

            var builder = new ParticipantBuilder(_services, mandatoryRepId);
            var repsService = RepsService;
            var repService = _services.Get<IRepsService>();
            // Reps that cannot be read are skipped, so the output can have fewer items than the
            // encoded list.
            foreach (var participant in participants)
            {
                var repId = participant.RepId;
                var rep = repsService.Read(participant.RepId);
                if (rep == null)
                    continue;

                var item = new MeetingParticipantView
                {
                    RepId = repId,
                    Text = repService.GetRepText(rep),
                    Requirement = CatalogValueUid.From(participant.Participation),
                    Acceptance = CatalogValueUid.From(participant.ParticipationState),
                };
                yield return builder.Complement(item);
            }
        }

        /// <summary>
        /// Builds the edit model for one participant. Missing requirement or acceptance values are
        /// replaced by the first value of the matching catalog.
        /// </summary>
        public EditParticipant CreateParticipantEditor(EditParticipantOptions options)
        {
            var editor = new EditParticipant(options)
            {
                Participant = new MeetingParticipantView
                {
                    Uid = options.Uid,
                    RepId = options.RepId,
                },
                TopHeader = _services.Get<IHeaderService>().CreateHeader(options.Header),
            };

            var builder = new ParticipantBuilder(_services, options.FieldGroupName);
            editor.Requirement = options.Requirement.IsValid ? options.Requirement : builder.DefaultRequirementCatalogValueUid;
            editor.Acceptance = options.Acceptance.IsValid ? options.Acceptance : builder.DefaultAcceptanceCatalogValueUid;
            // When the value can be changed, a selection list is created and the participant takes
            // the list's selected value; its catalog value is cleared. If the catalog is invalid
            // the list is null and the participant's value is left unset.
            if(options.CanRequire)
            {
                editor.RequirementList = builder.CreateRequirementList(editor.Requirement);
                if(editor.RequirementList != null)
                {
                    editor.Participant.Requirement = editor.RequirementList.SelectedValue;
                    editor.Participant.RequirementCatalogValue = null;
                }
            }
            else
            {
                editor.Participant.Requirement = editor.Requirement;
            }
            if (options.CanAccept)
            {
                editor.AcceptanceList = builder.CreateAcceptanceList(editor.Acceptance);
                if(editor.AcceptanceList != null)
                {
                    editor.Participant.Acceptance = editor.AcceptanceList.SelectedValue;
                    editor.Participant.AcceptanceCatalogValue = null;
                }
            }
            else
            {
                editor.Participant.Acceptance = editor.Acceptance;
            }
            return editor;
        }

        /// <summary>
        /// Brings the link records of the parent in line with the saved items: deletes those that
        /// were removed, updates those that still exist, re-links participant records found
        /// elsewhere, and creates new link records for the rest.
        /// </summary>
        public void SaveLinkParticipants(RecordUid parentUid, ParticipantsSave participants)
        {
            var builder = new ParticipantBuilder(_services, participants.FieldGroupName);

            var infoAreaId = builder.FieldControl.InfoAreaId;
            var existingParticipants = GetExistingLinkParticipants(parentUid, builder.FieldControl);

            // Maps each existing link record to the record its parent link points to, so an item
            // that names that record (such as a person) can be matched to its existing link
            // record.
            var existingParticipantParentUids = new Dictionary<IBusinessObject, RecordUid>();

            var parentLink = ReadParentLink(parentUid);
            foreach(var existing in existingParticipants)
            {
                var existingParentLink = ReadParentLink(existing.Uid);
                existingParticipantParentUids.Add(existing, existingParentLink);
                // Link records whose parent link matches the parent's own parent link are never
                // deleted here. Any other record is deleted only when no saved item has its uid,
                // including when the item list is null.
                if(parentLink != existingParentLink)
                {
                    if (participants.Items == null || participants.Items.All(item => item.Uid != existing.Uid))
                        existing.Delete();
                }
            }

            foreach(var item in participants.Items.ToEmptyIfNull())
            {
                // Matches an item by the link record's own uid or by its parent-link uid,
                // whichever is equal to the item's uid.
                var businessObject = existingParticipants.FirstOrDefault(e => e.Uid == item.Uid || existingParticipantParentUids[e] == item.Uid);
                if(businessObject != null)
                {
                    builder.ItemToBusinessObject(item, businessObject);
                    businessObject.Update();
                    continue;
                }
                // An item that is already a participant record but is not linked to this parent is
                // updated and linked to the parent here, instead of being created again.
                if(SchemaTools.EqualsInfoAreaIdOrBase(infoAreaId, item.Uid.InfoAreaId))
                {
                    businessObject = new BusinessObject(_services, item.Uid)
                    {
                        CatalogValueEncoding = CatalogValueEncoding.Key,
                    };
                    builder.ItemToBusinessObject(item, businessObject);
                    businessObject.Update(parentUid.AsLink());
                    continue;
                }
                CreateLinkParticipant(infoAreaId, builder, item, parentUid);
            }
        }

        public void PrepareRepParticipants(IBusinessObject businessObject, ParticipantsSave participants)
        {
            if (participants.Items == null)
                return;

            SetRepParticipants(businessObject, participants);

            RequestAcceptanceTodos(businessObject, participants);
        }

        public void UpdateRepParticipants(RecordUid parentUid, ParticipantsSave participants)
        {
            if (participants.Items == null)
                return;

            var uids = ParticipantTools.FindTodos(_services, parentUid);
            if (uids == null || uids.Count == 0)
                return;

            foreach(var item in participants.Items)
            {
                if(item.RepId.HasValue)
                {
                    if(item.Acceptance.IsValid)
                    {
                        var repId = item.RepId.Value;
                        var todo = uids.Where(Filter.Equals(0, repId)).SingleOrDefault().As<Todo>();
                        if(todo != null)
                        {
                            // The status is stored as the catalog code in invariant-culture text,
                            // so it does not depend on the user's locale.
                            todo.PartStatus = item.Acceptance.Code.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            todo.Update();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the whole ParticipantID value with the encoded list of rep items; items without
        /// a rep are left out.
        /// </summary>
        static void SetRepParticipants(IBusinessObject businessObject, ParticipantsSave participants)
        {
            var fieldId = businessObject.InfoArea.Schema.ToFieldId("ParticipantID");

            businessObject.Set(fieldId, ParticipantTools.Format(participants.Items.SelectMany(CreateRepParticipant)));
        }

        /// <summary>
        /// Yields either one participant or none, which lets SelectMany drop items without a rep
        /// while flattening the rest.
        /// </summary>
        static IEnumerable<Participant> CreateRepParticipant(ParticipantSave item)
        {
            if (!item.RepId.HasValue)
                yield break;

            var repId = item.RepId.Value;
            yield return new Participant(repId, 0, (ParticipationType)item.Requirement.Code, (ParticipationState)item.Acceptance.Code);
        }

        static void RequestAcceptanceTodos(IBusinessObject businessObject, ParticipantsSave model)
        {
            var hasTodos = model.Items.Any((item) =>
            {
                if (item.RepId.HasValue)
                {
                    if (item.Acceptance.IsValid)
                        return item.Acceptance != CatalogValueUid.From(0);
                }
                return false;
            });
            if(!hasTodos)
                return;

            var fieldId = businessObject.InfoArea.Schema.ToFieldId("Todo");
            businessObject.Set(fieldId, true);
        }

        /// <summary>
        /// Creates a new link record attached to both the parent and the item's record. A
        /// duplicate-record error gets a localized message with the item's caption and is rethrown
        /// unchanged apart from that message.
        /// </summary>
        void CreateLinkParticipant(string infoAreaId, ParticipantBuilder builder, ParticipantSave item, RecordUid parent)
        {
            var businessObject = new BusinessObject(_services, infoAreaId, null)
            {
                CatalogValueEncoding = CatalogValueEncoding.Key,
            };

            builder.ItemToBusinessObject(item, businessObject);
            try
            {
                businessObject.New(parent.AsLink(), item.Uid.AsLink());
            }
            catch(BusinessLogicException ex)
            {
                if(ex.ErrorUid == ErrorUids.Default.DuplicateRecord)
                {
                    var text = TableCaptionTools.Build(_services, item.Uid);
                    ex.LocalizedMessage = ParticipantAlreadyExistsLocalizedMessageFormat.FormatVar(text);
                }
                throw;
            }
        }

        /// <summary>
        /// Uses the localized text from the session's texts when it is a string, and otherwise
        /// falls back to the English format.
        /// </summary>
        private string ParticipantAlreadyExistsLocalizedMessageFormat
        {
            get
            {
                return ((dynamic)Texts.For(_services))
                    .TXT_Collaboration_0 as string ?? ParticipantAlreadyExistsMessageFormat;
            }
        }

        private static string ParticipantAlreadyExistsMessage
        {
            get
            {
                // Strips the placeholder and its trailing space, so "Participant {0} already
                // exists." becomes "Participant already exists." for the language-neutral message.
                return ParticipantAlreadyExistsMessageFormat.Replace("{0} ", string.Empty);
            }
        }

        /// <summary>
        /// Returns the uid of the single record in the info area that is linked to both given
        /// records, or Invalid when either uid is invalid or nothing matches.
        /// </summary>
        private RecordUid GetExistingLinkParticipant(string infoAreaId, RecordUid parentUid, RecordUid uid)
        {
            if (!parentUid.IsValid || !uid.IsValid)
                return RecordUid.Invalid;

            var result = _services
                .FromInfoArea(infoAreaId)
                .LinkedTo(parentUid.AsLink(), uid.AsLink())
                .ExecuteSingle();

            return (result != null) ? result.Uid : RecordUid.Invalid;
        }

        private IFindResultsCollection GetExistingLinkParticipants(RecordUid parentUid, FieldControl fieldControl)
        {
            var infoAreaId = fieldControl.InfoAreaId;
            // Only fields on the root alias with a non-negative id are selected; the fields
            // Complement needs must be among them.
            var fieldIds = fieldControl.GetFieldIds(field => (field.Alias == "Root" && field.FieldId >= 0));
            return _services
                .FromInfoArea(infoAreaId)
                .Select(fieldIds)
                .LimitTo(int.MaxValue)
                .ReturnCatalogsAs(CatalogValueEncoding.Key)
                .LinkedTo(parentUid.AsLink())
                .Execute();
        }

        private RecordUid ReadParentLink(RecordUid uid)
        {
            return ReadParentLink(_services, uid);
        }

        /// <summary>
        /// Follows the fixed link expression from the record to its linked record. This is used
        /// both as the parent's parent and as the record behind a participant link.
        /// </summary>
        private static RecordUid ReadParentLink(IServiceLocator services, RecordUid uid)
        {
            var infoAreaService = services.GetInfoAreaService(uid.InfoAreaId);
            return infoAreaService.GetLinkedRecord(uid, "$Link[KP;FI;PE]");
        }

        private update.Crm.Contracts.Services.IRepsService RepsService
        {
            get
            {
                return _services.Get<update.Crm.Contracts.Services.IRepsService>();
            }
        }

        /// <summary>
        /// Holds the field and catalog setup for one participant context and applies it to views
        /// and business objects. One instance is shared by every view built in a single call, so
        /// each catalog and schema lookup is done once per call.
        /// </summary>
        class ParticipantBuilder
        {
            public ParticipantBuilder(IServiceLocator services, string fieldGroupName, RecordUid? parentUid = null, RecordUid? parentParentUid = null) : this(services, fieldGroupName, null, parentUid, parentParentUid)
            {
            }

            public ParticipantBuilder(IServiceLocator services, int? mandatoryRepId) : this(services, null, mandatoryRepId, RecordUid.Invalid, RecordUid.Invalid)
            {
            }

            private ParticipantBuilder(IServiceLocator services, string fieldGroupName, int? mandatoryRepId, RecordUid? parentUid, RecordUid? parentParentUid)
            {
                _services = services;
                _mandatoryRepId = mandatoryRepId;

                // An explicit valid parent-parent uid wins; otherwise it is read through the
                // parent's link. If neither uid is valid, it keeps its default value and matches
                // nothing in Complement.
                if (parentParentUid.HasValue && parentParentUid.Value.IsValid)
                    _parentParentUid = parentParentUid.Value;
                else
                if (parentUid.HasValue && parentUid.Value.IsValid)
                    _parentParentUid = ReadParentLink(parentUid.Value); // $Link[KP;FI;PE]
                
                var unitFactory = services.Get<IUnitFactory>();
                // A null field group, used by the rep constructor, is expected to give no field
                // control. In that case the else branch below applies, with no acceptance or
                // requirement fields.
                FieldControl = unitFactory.GetFieldControl(fieldGroupName, FieldControlType.List);
                if(FieldControl != null)
                {
                    _acceptanceField = FieldControl.GetFieldByFunctionOrDefault("Acceptance");
                    if (_acceptanceField != null)
                    {
                        _acceptanceCatalogUid = ToCatalogUid(_acceptanceField);
                        _acceptanceLabel = ToCatalogLabel(FieldControl.InfoAreaId, _acceptanceField.FieldId);
                    }
                    _requirementField = FieldControl.GetFieldByFunctionOrDefault("Requirement");
                    if (_requirementField != null)
                    {
                        _requirementCatalogUid = ToCatalogUid(_requirementField);
                        _requirementLabel = ToCatalogLabel(FieldControl.InfoAreaId, _requirementField.FieldId);
                    }
                }
                else
                {
                    // Fixed participation catalogs, with labels read from the schema of TD at the
                    // field ids given.
                    _acceptanceCatalogUid = CatalogUid.Fixed(FixedCatalog.PartState);
                    _acceptanceLabel = ToCatalogLabel("TD", 18);
                    _requirementCatalogUid = CatalogUid.Fixed(FixedCatalog.PartType);
                    _requirementLabel = ToCatalogLabel("TD", 4);
                }
            }

            public FieldControl FieldControl { get; private set; }

            /// <summary>
            /// Completes a view in this order: force Required for the mandatory rep and for the
            /// parent-parent record; fill missing values from the business object or a read of the
            /// record; take the uid from the object; default to code 0; build catalog values and
            /// style; set permissions. The view is changed in place and returned.
            /// </summary>
            public MeetingParticipantView Complement(MeetingParticipantView participant, IBusinessObject bo = null)
            {
                if (_mandatoryRepId.HasValue && _mandatoryRepId == participant.RepId)
                {
                    participant.Requirement = CatalogValueUid.From(ParticipationType.Required);
                }
                if(_parentParentUid.IsValid && _parentParentUid == participant.Uid)
                {
                    participant.Requirement = CatalogValueUid.From(ParticipationType.Required);
                }

                if (!participant.Acceptance.IsValid || !participant.Requirement.IsValid)
                {
                    if (bo == null)
                    {
                        // The record is read only when its info area matches the field control,
                        // and only the fields that are still missing are requested, so a complete
                        // view costs no read.
                        if(participant.Uid.IsValid && FieldControl != null)
                        {
                            if(FieldControl.InfoAreaId == participant.Uid.InfoAreaId)
                            {
                                var requestAcceptance = (_acceptanceField != null) && !participant.Acceptance.IsValid;
                                var requestRequirement = (_requirementField != null) && !participant.Requirement.IsValid;
                                if(requestAcceptance || requestRequirement)
                                {
                                    var fieldIds = new List<int>(2);
                                    if (requestAcceptance)
                                        fieldIds.Add(_acceptanceField.FieldId);
                                    if (requestRequirement)
                                        fieldIds.Add(_requirementField.FieldId);

                                    bo = new BusinessObject(FieldControl.InfoAreaId)
                                    {
                                        Uid = participant.Uid,
                                        CatalogValueEncoding = CatalogValueEncoding.Key,
                                    };
                                    bo.Read(fieldIds);
                                }
                            }
                        }
                    }

                    if(bo != null)
                    {
                        if ((!participant.Acceptance.IsValid) && (_acceptanceField != null))
                            participant.Acceptance = bo.GetCatalogValueUid(_acceptanceField.FieldId);
                        if((!participant.Requirement.IsValid) && (_requirementField != null))
                            participant.Requirement = bo.GetCatalogValueUid(_requirementField.FieldId);
                    }
                }

                if (!participant.Uid.IsValid && bo != null)
                {
                    if (bo.Uid.IsValid)
                        participant.Uid = bo.Uid;
                }
                // After this point both values are valid, because code 0 stands in for an unknown
                // value; catalog values are always built from a valid code.
                if (!participant.Requirement.IsValid)
                    participant.Requirement = CatalogValueUid.From(0);
                if (!participant.Acceptance.IsValid)
                    participant.Acceptance = CatalogValueUid.From(0);

                var catalogsService = _services.Get<ICatalogsService>();
                if (_acceptanceCatalogUid.IsValid)
                    participant.AcceptanceCatalogValue = catalogsService.CreateValue(_acceptanceCatalogUid, participant.Acceptance);
                if (_requirementCatalogUid.IsValid)
                    participant.RequirementCatalogValue = catalogsService.CreateValue(_requirementCatalogUid, participant.Requirement);
                // A style set earlier is kept. Otherwise the acceptance style wins over the
                // requirement style.
                if(participant.Style == null)
                {
                    if (participant.AcceptanceCatalogValue != null)
                        participant.Style = participant.AcceptanceCatalogValue.Style;
                    else
                    if (participant.RequirementCatalogValue != null)
                        participant.Style = participant.RequirementCatalogValue.Style;
                }

                // Example: with mandatory rep 5 and user rep 7, participant rep 5 gets no
                // permissions, while rep 7 can require, accept and remove.
                if(participant.RepId != null && _mandatoryRepId != null)
                {
                    participant.CanRequire = participant.RepId != _mandatoryRepId;
                    participant.CanAccept = participant.RepId == _services.Get<ICrmBaseSession>().User.RepId;
                    participant.CanRemove = participant.RepId != _mandatoryRepId;
                }
                else
                if (participant.Uid.IsValid)
                {
                    // A record participant is read-only when it is the parent-parent record or
                    // links to it, so the meeting's own company or person cannot be removed or
                    // made optional.
                    var readOnly =  participant.Uid.Equals(_parentParentUid) || ReadParentLink(participant.Uid).Equals(_parentParentUid);
                    participant.CanRequire = !readOnly;
                    participant.CanAccept = true;
                    participant.CanRemove = !readOnly;
                }
                else
                {
                    participant.CanRequire = true;
                    participant.CanAccept = true;
                    participant.CanRemove = true;
                }

                return participant;
            }

            /// <summary>
            /// Only valid values are written, and only when the field group defines the field, so a
            /// value missing on the item never clears a stored value.
            /// </summary>
            public void ItemToBusinessObject(ParticipantSave item, IBusinessObject bo)
            {
                if (item.Requirement.IsValid)
                {
                    if(_requirementField != null)
                        bo.Set(_requirementField.FieldId, item.Requirement.Code);
                }
                if(item.Acceptance.IsValid)
                {
                    if(_acceptanceField != null)
                        bo.Set(_acceptanceField.FieldId, item.Acceptance.Code);
                }
            }

            public void ExtendQuery(IQueryCommand query)
            {
                if(_acceptanceField != null)
                    query.Statement.Root.Select(_acceptanceField.FieldId);
                if(_requirementField != null)
                    query.Statement.Root.Select(_requirementField.FieldId);
            }

            public CatalogValueList CreateAcceptanceList(CatalogValueUid value)
            {
                return CreateCatalogValueList(_acceptanceCatalogUid, value, "acceptance", _acceptanceLabel);
            }

            public CatalogValueList CreateRequirementList(CatalogValueUid value)
            {
                return CreateCatalogValueList(_requirementCatalogUid, value, "requirement", _requirementLabel);
            }

            public CatalogValueUid DefaultRequirementCatalogValueUid
            {
                get
                {
                    return GetDefaultCatalogValueUid(_requirementCatalogUid);
                }
            }

            public CatalogValueUid DefaultAcceptanceCatalogValueUid
            {
                get
                {
                    return GetDefaultCatalogValueUid(_acceptanceCatalogUid);
                }
            }

            /// <summary>
            /// Returns null when the catalog is unknown; callers check for null before using the
            /// list. Selecting a value triggers the select-then-apply action.
            /// </summary>
            private CatalogValueList CreateCatalogValueList(CatalogUid catalog, CatalogValueUid value, string name, string label)
            {
                if (!catalog.IsValid)
                    return null;

                var list = CatalogsService.CreateValueList(new CatalogValueListOptions
                {
                    Catalog = catalog,
                    Value = value,
                    Name = name,
                });
                list.Title = label;
                list.SelectAction.Url = "action://selectthenapply";
                return list;
            }

            /// <summary>
            /// The default is the first value the catalog returns. It is Invalid when the catalog
            /// is invalid or has no values.
            /// </summary>
            private CatalogValueUid GetDefaultCatalogValueUid(CatalogUid uid)
            {
                if (!uid.IsValid)
                    return CatalogValueUid.Invalid;
                
                var values = CrmCatalogsService.GetValues(uid);
                if(values.Count > 0)
                    return CatalogValueUid.From(values.First());

                return CatalogValueUid.Invalid;
            }

            private CatalogUid ToCatalogUid(FieldInfo fieldInfo)
            {
                return CrmCatalogsService.ToCatalogUid(fieldInfo.ToFieldUid());
            }

            private string ToCatalogLabel(string infoAreaId, int fieldId)
            {
                var schema = _services.Get<IDatabaseSchema>();
                return schema[infoAreaId][fieldId].Label;
            }

            private RecordUid ReadParentLink(RecordUid uid)
            {
                return MeetingsService.ReadParentLink(_services, uid);
            }

            private readonly IServiceLocator _services;
            private readonly int? _mandatoryRepId;
            /// <summary>
            /// The record that must stay required and read-only; it is left at its default value
            /// when no parent uid was given.
            /// </summary>
            private readonly RecordUid _parentParentUid;

            private readonly FieldInfo _acceptanceField;
            private readonly FieldInfo _requirementField;
            private readonly string _acceptanceLabel;
            private readonly string _requirementLabel;
            private readonly CatalogUid _acceptanceCatalogUid;
            private readonly CatalogUid _requirementCatalogUid;

            private ICatalogsService CatalogsService
            {
                get
                {
                    return _services.Get<ICatalogsService>();
                }
            }

            private update.Crm.Contracts.Services.ICatalogsService CrmCatalogsService
            {
                get
                {
                    return _services.Get<update.Crm.Contracts.Services.ICatalogsService>();
                }
            }
        }
    }
}
