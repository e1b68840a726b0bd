using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Services.DataContracts;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using Filter = update.Crm.Filters.Filter;

namespace update.Crm.Services
{
    /// <summary>
    /// Accounts and their relations: a company (FI) is its own account, a person (KP) belongs to the account of its
    /// company (fields CoGrp, CoNo). A relation is a record of info area PB linked to its account that names the
    /// related company (RelCoGrp, RelCoNo) and person (RelPeGrp, RelPeNo); its field Association tells whether it
    /// belongs to the association. Init must run before any other member is used.
    /// </summary>
    [Export(typeof(IAccountManagementService), Scope = "update/Session/CrmBase")]
    internal sealed class AccountManagementService : IAccountManagementService, IInitAndDisposableService
    {
        private const string RelationInfoAreaId = "PB";
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            if (_services != null)
            {
                throw new InvalidOperationException("The service has already been initialized.");
            }
            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        /// <summary>
        /// Links the person to its main person: a relation of the person that names the main person as identical.
        /// </summary>
        public void LinkToMainPerson(RecordUid mainPersonUid, RecordUid personUid)
        {
            AssertPerson(mainPersonUid, "mainPersonUid");
            AssertPerson(personUid, "personUid");
            var fields = RelatedFields(mainPersonUid);
            fields.Add(new CrudWriteField { Field = "PersonIdentical", Value = "true" });
            Create(personUid, fields);
        }

        /// <summary>
        /// The relation of Account1 to Account2 and, when asked for, the reciprocal relation of Account2 to Account1.
        /// </summary>
        public CreateRelationResponse CreateRelation(CreateRelationRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            AssertAccount(request.Account1, "Account1");
            AssertAccount(request.Account2, "Account2");
            var response = new CreateRelationResponse { RelationUid = CreateRelation(request.Account1, request.Account2, request.Relation), ReciprocalRelationUid = RecordUid.Invalid };
            if (request.CreateReciprocalRelation)
            {
                response.ReciprocalRelationUid = CreateRelation(request.Account2, request.Account1, request.ReciprocalRelation ?? request.Relation);
            }
            return response;
        }

        public void GetRelationshipTree(RelationshipTreeMask flags, RecordUid recordUid, XmlWriter writer)
        {
            GetRelationshipTree(recordUid, new RelationshipTreeRequest { Flags = flags }, writer);
        }

        /// <summary>
        /// The account (element Record) with its relations (element Relation, read by the relation service "PB"), each
        /// holding the related account with its own relations in turn, down to MaxRecursionDepth levels (1 when not
        /// given); an account already in the tree is named again but not expanded. RelationFilter names a filter unit
        /// that the relations pass.
        /// </summary>
        public void GetRelationshipTree(RecordUid uid, RelationshipTreeRequest request, XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            if (!uid.IsValid || (uid.InfoAreaId != "FI" && uid.InfoAreaId != "KP") || !Service(uid.InfoAreaId).Exists(uid.RecordId))
            {
                throw new ArgumentException("Failed to read the relationship tree! 'uid' must be an existing company (FI) or person (KP).", "uid");
            }
            request = request ?? new RelationshipTreeRequest();
            var relations = _services.Get<IRelationService>(new ServiceId { Type = typeof(IRelationService), Name = RelationInfoAreaId });
            var filters = string.IsNullOrEmpty(request.RelationFilter) ? null : new[] { request.RelationFilter };
            writer.WriteStartElement("RelationshipTree");
            WriteAccount(relations, filters, uid, Service(uid.InfoAreaId).ReadReferenceString(uid.RecordId), Math.Max(request.MaxRecursionDepth, 1), new HashSet<RecordUid>(), writer);
            writer.WriteEndElement();
        }

        private static void WriteAccount(IRelationService relations, string[] filters, RecordUid uid, string caption, int depth, ISet<RecordUid> written, XmlWriter writer)
        {
            writer.WriteStartElement("Record");
            writer.WriteAttributeString("uid", uid.ToString());
            writer.WriteAttributeString("caption", caption ?? string.Empty);
            if (written.Add(uid) && depth > 0)
            {
                var options = new RelationChildrenOptions { ParentUid = uid, RelationFilterNames = filters };
                foreach (RelationResult relation in relations.GetChildren(options, new RelationReadOptions { ReadNodeTableCaption = true, ReadRelationTableCaption = true }))
                {
                    writer.WriteStartElement("Relation");
                    writer.WriteAttributeString("uid", relation.RelationTableCaption.Uid.ToString());
                    writer.WriteAttributeString("caption", relation.RelationTableCaption.Text ?? string.Empty);
                    if (relation.NodeTableCaption != null)
                    {
                        WriteAccount(relations, filters, relation.NodeTableCaption.Uid, relation.NodeTableCaption.Text, depth - 1, written, writer);
                    }
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// The relation that the related account holds back to the relation's own account (as CreateRelation makes it
        /// with CreateReciprocalRelation), or an invalid uid when there is none.
        /// </summary>
        public RecordUid GetReciprocalRelation(RecordUid uid)
        {
            if (!uid.IsValid || uid.InfoAreaId != RelationInfoAreaId)
            {
                throw new ArgumentException("Failed to read the reciprocal relation! 'uid' must be a relation (PB).", "uid");
            }
            IInfoAreaService relations = Service(RelationInfoAreaId);
            IBusinessObject relation = relations.Read(uid.RecordId, "CoGrp", "CoNo", "PeGrp", "PeNo", "RelCoGrp", "RelCoNo", "RelPeGrp", "RelPeNo");
            IBusinessObject reciprocal = relations.FindFirst(AccountFilter(relations, string.Empty, relation, "Rel") & AccountFilter(relations, "Rel", relation, string.Empty), FieldId(relations, "StatNo"));
            return reciprocal == null ? RecordUid.Invalid : reciprocal.Uid;
        }

        /// <summary>
        /// The relations whose fields of the prefix name the account that the relation's fields of <paramref name="from"/>
        /// name: a person by its person key, a company by its company key and no person.
        /// </summary>
        private static update.Crm.Filters.FilterNodeBase AccountFilter(IInfoAreaService relations, string prefix, IBusinessObject relation, string from)
        {
            string peNo = relation.Get(FieldId(relations, from + "PeNo"));
            if (!string.IsNullOrEmpty(peNo))
            {
                return Filter.Equals(FieldId(relations, prefix + "PeGrp"), relation.Get(FieldId(relations, from + "PeGrp"))) & Filter.Equals(FieldId(relations, prefix + "PeNo"), peNo);
            }
            return Filter.Equals(FieldId(relations, prefix + "CoGrp"), relation.Get(FieldId(relations, from + "CoGrp")))
                & Filter.Equals(FieldId(relations, prefix + "CoNo"), relation.Get(FieldId(relations, from + "CoNo")))
                & Filter.Equals(FieldId(relations, prefix + "PeNo"), string.Empty);
        }

        public GetAccountResponse GetAccount(RecordUid uid)
        {
            var response = new GetAccountResponse { Uid = uid, AccountUid = RecordUid.Invalid };
            if (uid.IsValid && uid.InfoAreaId == "FI" && Service("FI").Exists(uid.RecordId))
            {
                response.AccountUid = uid;
            }
            else if (uid.IsValid && uid.InfoAreaId == "KP" && Service("KP").Exists(uid.RecordId))
            {
                IBusinessObject person = Service("KP").Read(uid.RecordId, "CoGrp", "CoNo");
                IInfoAreaService companies = Service("FI");
                IBusinessObject company = companies.FindFirst(
                    Filter.Equals(FieldId(companies, "CoGrp"), person.Get(FieldId(Service("KP"), "CoGrp")))
                    & Filter.Equals(FieldId(companies, "CoNo"), person.Get(FieldId(Service("KP"), "CoNo"))), FieldId(companies, "CoNo"));
                response.AccountUid = company == null ? RecordUid.Invalid : company.Uid;
            }
            return response;
        }

        public IEnumerable<GetAccountResponse> GetAccounts(IEnumerable<RecordUid> uids)
        {
            return (uids ?? Enumerable.Empty<RecordUid>()).Select(GetAccount).ToList();
        }

        /// <summary>
        /// Sets the field Association of each relation.
        /// </summary>
        public void UpdateAssociation(IEnumerable<RecordUid> uids, bool inAssociation)
        {
            var crud = _services.Get<ICrudService>();
            foreach (RecordUid uid in uids ?? Enumerable.Empty<RecordUid>())
            {
                if (!uid.IsValid || uid.InfoAreaId != RelationInfoAreaId)
                {
                    throw new ArgumentException("Failed to update the association! Only relations (PB) can be in an association.", "uids");
                }
                crud.Update(uid, new List<ICrudWriteField> { new CrudWriteField { Field = "Association", Value = inAssociation ? "true" : "false" } }, null);
            }
        }

        /// <summary>
        /// No filter of its own: the relations in the association are those whose field Association is set.
        /// </summary>
        public IFilterNode GetVariableFilter()
        {
            return null;
        }

        private RecordUid CreateRelation(RecordUid account, RecordUid related, RelationInfo relation)
        {
            var fields = RelatedFields(related);
            if (relation != null)
            {
                Add(fields, "Relation", relation.Value);
                Add(fields, "RelationType", relation.RelationType);
                Add(fields, "Department", relation.Department);
            }
            return Create(account, fields);
        }

        private RecordUid Create(RecordUid node, List<ICrudWriteField> fields)
        {
            CrudCreateResult result = _services.Get<ICrudService>().Create(RelationInfoAreaId, fields, new CrudCreateOptions { Links = new[] { new LinkRecordUid(node, -1) } });
            if (result.BusinessObject == null)
            {
                throw new InvalidOperationException("Failed to create the relation! " + string.Join(" ", (result.Messages ?? new List<update.Crm.Contracts.Data.Message>()).Select(m => m.Text)));
            }
            return result.BusinessObject.Uid;
        }

        /// <summary>
        /// The fields that name the related company and, for a person, the related person.
        /// </summary>
        private List<ICrudWriteField> RelatedFields(RecordUid related)
        {
            IInfoAreaService infoArea = Service(related.InfoAreaId);
            var fields = new List<ICrudWriteField>();
            bool person = related.InfoAreaId == "KP";
            IBusinessObject bo = infoArea.Read(related.RecordId, person ? new[] { "CoGrp", "CoNo", "PeGrp", "PeNo" } : new[] { "CoGrp", "CoNo" });
            Add(fields, "RelCoGrp", bo.Get(FieldId(infoArea, "CoGrp")));
            Add(fields, "RelCoNo", bo.Get(FieldId(infoArea, "CoNo")));
            if (person)
            {
                Add(fields, "RelPeGrp", bo.Get(FieldId(infoArea, "PeGrp")));
                Add(fields, "RelPeNo", bo.Get(FieldId(infoArea, "PeNo")));
            }
            return fields;
        }

        private static void Add(List<ICrudWriteField> fields, string field, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                fields.Add(new CrudWriteField { Field = field, Value = value });
            }
        }

        private void AssertAccount(RecordUid uid, string name)
        {
            if (!uid.IsValid || (uid.InfoAreaId != "FI" && uid.InfoAreaId != "KP") || !Service(uid.InfoAreaId).Exists(uid.RecordId))
            {
                throw new ArgumentException("Failed to create the relation! '" + name + "' must be an existing company (FI) or person (KP).", name);
            }
        }

        private void AssertPerson(RecordUid uid, string name)
        {
            if (!uid.IsValid || uid.InfoAreaId != "KP" || !Service("KP").Exists(uid.RecordId))
            {
                throw new ArgumentException("Failed to link to the main person! '" + name + "' must be an existing person (KP).", name);
            }
        }

        private static int FieldId(IInfoAreaService infoArea, string fieldName)
        {
            int fieldId;
            if (!infoArea.Schema.TryGetFieldId(fieldName, out fieldId))
            {
                throw new InvalidOperationException("The data model lacks the field " + infoArea.Schema.InfoAreaId + "." + fieldName + ".");
            }
            return fieldId;
        }

        private IInfoAreaService Service(string infoAreaId)
        {
            return _services.GetInfoAreaService(infoAreaId);
        }
    }
}
