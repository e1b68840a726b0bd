using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using update.Crm.Collections;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Links;
using update.Crm.Schema;
using update.Crm.Schema.Virtual;
using update.Crm.Services;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Services;
using Collections = update.Crm.Contracts.Collections;
using Session = update.Crm.Core.Contracts.ISession;
using update.Lib.Extensions;
using update.Lib.Logging;
using MetaCollections = System.Collections;
using update.Crm.Contracts.Services;


namespace update.Crm.InfoAreaServices
{
/// <summary>
	/// Provides utility functionality for working with collections 
	/// of records.
	/// </summary>
	public static class InfoAreaTools
    {
        /// <summary>
        /// Delimiter between the info area id and optional link id in textual representation of a link.
        /// This is also a valid delimiter between combinable info area id values and optional link ids.
        /// </summary>
        public const char InfoAreaIdLinkIdSeparatorChar = ':';

        #region Fields
        /// <summary>
        /// Any of these characters separates alternatives in a combined info area id, such as
        /// "FI;KP". The link id separator ':' is deliberately absent from this list.
        /// </summary>
        private static readonly char[] _infoAreaIdSeparatorChars = new[] { ' ', ';', ',', '\t', '.', '|' };
        #endregion

        #region Internal Services

        internal static ServiceId InfoAreaToServiceId(this string infoAreaIdOrAlias)
        {
            // The service id is "InfoArea/" followed by the id or alias as given, so an alias and
            // its id give different service ids.
            return (ServiceId)("InfoArea/" + infoAreaIdOrAlias);
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Locates all records linked to the record identified by the given uid through the specified info area,
        /// to which the user has read rights to find in links from the info area of this record.
        /// </summary>
        /// <param name="services">The service provider.</param>
        /// <param name="uid">The uid of the target record from which all links and related records are determined.</param>
        /// <param name="viaInfoAreaId">The (combined) info area id of the info area through which all linked records are found.
        /// See remarks.</param>
        /// <param name="options">A <see cref="FindRelatedOptions"/> instance controlling the operation.</param>
        /// <returns>A <see cref="ICollection{T}">collection</see> with all related records.</returns>
        public static ICollection<IBusinessObject> FindLinkedVia(IServiceLocator services, RecordUid uid,
            string viaInfoAreaId, FindRelatedOptions options)
        {
            var list = new List<IBusinessObject>();

            // The given record acts as the link constraint, and MaxRows and SkipRows page the rows
            // before duplicates are removed. A page can therefore hold fewer than MaxRows distinct
            // records.
            var queryCommand = new QueryCommand
                                   {
                                       MaxRows = options.MaxRows,
                                       SkipRows = options.SkipRows,
                                       Links = new[] { uid.AsLink() }
                                   };
            queryCommand.Statement
                .From(viaInfoAreaId)
                .With(options.InfoAreaId)
                .As("Related")
                .Select(options.OutputFields);
            IQueryResultSet resultSet = queryCommand.Execute(services);

            // Only the "Related" alias is read out of each row; the via info area serves just as
            // the join path.
            var relatedObjects = new ResultSetListView(resultSet, "Related");
            var checker = new Dictionary<RecordId, IBusinessObject>();
            foreach (var businessObject in relatedObjects)
            {
                // Several via records can lead to the same related record. Only the first
                // occurrence is kept, keyed by record id alone, so the result keeps query order.
                if (checker.ContainsKey(businessObject.Uid.RecordId))
                {
                    continue;
                }

                checker.Add(businessObject.Uid.RecordId, businessObject);
                list.Add(businessObject);
            }
            return list;
        }

        /// <overloads>
        /// Gets the uid of the record linked to the iven record identified by its uid.
        /// </overloads>
        /// <summary>
        /// Gets the uid of the record linked to the iven record identified by its uid and the id of the info area.
        /// </summary>
        /// <param name="services">The service provider.</param>
        /// <param name="recordUid">A valid uid of a record for which the linked record identified by the given info area id should be read.</param>
        /// <param name="linkedInfoAreaId">The id of the info area from which one record, that is linked to the given record id, should be read.</param>
        /// <returns>
        /// A record uid which is invalid in case no related record was found.
        /// </returns>
        internal static RecordUid GetLinkedRecord(IServiceLocator services, RecordUid recordUid, string linkedInfoAreaId)
        {
            if (services == null) throw new ArgumentNullException("services");
            if (!recordUid.IsValid)
            {
                throw new InvalidOperationException("Reading a linked record requires a valid record id.");
            }

            if (linkedInfoAreaId == null) throw new ArgumentNullException("linkedInfoAreaId");
            // Asking for the record's own info area returns the input uid unchanged, without a
            // query.
            if (recordUid.InfoAreaId == linkedInfoAreaId)
            {
                // Nothing to do...
                return recordUid;
            }

            // Look for separator character.
            int separatorIndex = linkedInfoAreaId.IndexOfAny(_infoAreaIdSeparatorChars);
            // A separator at index 0 is not treated as a combination, so a leading separator falls
            // through to the single-id path.
            if (separatorIndex > 0)
            {
                // We go for combined info areas ...
                string infoAreaId = linkedInfoAreaId.Substring(0, separatorIndex);

                // ... and start to test if we get the first option ...
                RecordUid result = GetLinkedRecord(services, recordUid, infoAreaId);
                if (result.IsValid)
                {
                    // Yes we got it ...
                    return result;
                }

                // ... no match so go for the second option ...
                return GetLinkedRecord(services, recordUid, linkedInfoAreaId.Substring(separatorIndex + 1));
            }

            int linkId = -1;
            int separatorIndex2 = linkedInfoAreaId.IndexOf(InfoAreaIdLinkIdSeparatorChar);
            // A ':' suffix selects a specific link, as in "KP:2". Text that cannot be parsed as a
            // link id yields Invalid rather than an exception.
            if (separatorIndex2 >= 0)
            {
                string linkIdText = linkedInfoAreaId.Substring(separatorIndex2 + 1);
                linkedInfoAreaId = linkedInfoAreaId.Substring(0, separatorIndex2);

                if (!DefaultLinkBuilder.TryParseLinkIdFromLinkIdText(services.GetInfoAreaService(recordUid.InfoAreaId), linkedInfoAreaId, linkIdText, out linkId))
                {
                    return RecordUid.Invalid;
                }
            }

            // A linkId of -1, meaning none was given, may also count as generic depending on
            // LinkIds; generic links are resolved through the session and bypass the schema check.
            if (LinkIds.IsGenericLink(linkId))
            {
                return GetGenericLinkedRecord(services, recordUid);
            }

            try
            {
                // The schema check avoids running a query for a link that does not exist; a
                // missing link gives Invalid, not an error.
                if (!IsLinkExists(services, recordUid.InfoAreaId, linkedInfoAreaId, linkId))
                {
                    return RecordUid.Invalid;
                }

                var cmd = new QueryCommand
                              {
                                  MaxRows = 1,
                                  Links = new[] {recordUid.AsLink(linkId)}
                              };
                cmd.Statement
                    .From(linkedInfoAreaId);
                IQueryResultSet resultSet = cmd.Execute(services);

                if (resultSet.IsEmpty())
                {
                    return RecordUid.Invalid;
                }

                // Only the first column of the first row is used, and MaxRows = 1 keeps this to a
                // single row.
                return resultSet.Rows[0][0].Uid;
            }
            catch (LinkRecordNotFoundException)
            {
                return RecordUid.Invalid;
            }
        }

        /// <overloads>
        /// Checks whther a certain link from one info area to another info area or 
        /// from one info area to the default info area is defined in the database schema.
        /// </overloads>
        /// <summary>
        /// Determines whether a certain link (combination of <paramref name="infoAreaId"/>,
        /// <paramref name="linkedInfoAreaId"/>) and <paramref name="linkId"/> is defined in
        /// the database schema.
        /// </summary>
        /// <param name="services">The service provider.</param>
        /// <param name="infoAreaId">A valid info area id.</param>
        /// <param name="linkedInfoAreaId">A valid info area id.</param>
        /// <param name="linkId">The id of the link to be tested.</param>
        /// <returns>
        ///   <c>true</c> if the given link exists; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsLinkExists(IServiceLocator services, string infoAreaId, string linkedInfoAreaId, int linkId)
        {
            IInfoAreaService infoAreaService = services.GetInfoAreaService(infoAreaId);
            // The third argument, true, is passed as is; the method only tests whether a link
            // schema is returned.
            ILinkSchema link = infoAreaService.Schema.GetLinkedInfoArea(linkedInfoAreaId, linkId, true);
            return (link != null);
        }

        internal static RecordUid GetLinkedRecord(IServiceLocator services, RecordUid recordUid, 
            CustomLinkSchema customLink)
        {
            var cmd = new QueryCommand {Statement = {Root = CreateQueryFor(services, recordUid, customLink)}};
            IBusinessObject result = cmd.ExecuteSingle(services);

            // A null query node from CreateQueryFor, for example when the source record is
            // missing, is set as the root as it is.
            return result != null ? result.Uid : RecordUid.Invalid;
        }

        /// <summary>
        /// Looks up the external key of a record.
        /// </summary>
        /// <param name="services">The service provider.</param>
        /// <param name="recordUid">The record as which the external key should be looked up.</param>
        /// <param name="externalSystem">The designation of the system the (exernal) key is used in.</param>
        /// <returns>The found external key; or <c>null</c> in case there is no external key for the record in the specified external system.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="services"/> is <c>null</c>.</exception>
        /// <exception cref="InvalidOperationException"><paramref name="recordUid"/> is not valid.</exception>
        internal static string GetExternalKey(IServiceLocator services, RecordUid recordUid, string externalSystem)
        {
            if (services == null) throw new ArgumentNullException("services");
            if (!recordUid.IsValid)
            {
                throw new InvalidOperationException("Getting an external key requires a valid record id.");
            }

            string externalKeyInfoAreaId;
            IBusinessObjectLink link;
            // An info area that implements IExternalKeyInfoArea names its own external key info
            // area and uses the default link. All others use info area "XG" through link id 125.
            var externalKeyProvider = services.GetInfoAreaService(recordUid.InfoAreaId) as IExternalKeyInfoArea;
            if (externalKeyProvider != null)
            {
                externalKeyInfoAreaId = externalKeyProvider.ExternalKeyInfoAreaId;
                link = recordUid.AsLink();
            }
            else
            {
                externalKeyInfoAreaId = "XG";
                link = recordUid.AsLink(125);
            }

            IInfoAreaService externalKeyInfoArea = services.GetInfoAreaService(externalKeyInfoAreaId);

            int extSystemId = externalKeyInfoArea.ToFieldId("ExtSystem");
            int extKeyId = externalKeyInfoArea.ToFieldId("ExtKey");

            IBusinessObject result = externalKeyInfoArea.CreateCommand<IFindCommand>()
                .Select(extKeyId)
                .Where(Filter.Equals(extSystemId, externalSystem))
                .LinkedTo(link)
                .ExecuteSingle();
            // Only the first match is returned; a missing row gives null, which is distinct from
            // an empty key.
            return result == null ? null : result.Get(extKeyId);
        }

        internal static RecordUid GetLinkedRecord([NotNull] IInfoAreaService infoArea, 
            [NotNull] IBusinessObjectLink link)
        {
            if (infoArea == null) throw new ArgumentNullException("infoArea");
            if (link == null) throw new ArgumentNullException("link");

            string linkName = link.LinkName;
            if (linkName == null) 
                throw new ArgumentException(
                    "Failed to get linked record! Property 'LinkName' must not be null.", "link");

            // A plain link name is wrapped, so "KP" becomes "$Link[KP]"; names that already start
            // with '$' are kept as given.
            if (!linkName.StartsWith("$", StringComparison.CurrentCulture))
            {
                linkName = String.Format(CultureInfo.InvariantCulture, "$Link[{0}]", linkName);
            }
            int commaIndex = linkName.IndexOf(',');

            // A comma at index 0 or no comma at all means a single hop, resolved by a registered
            // read link builder.
            if (commaIndex <= 0)
            {
                return GetLinkedRecordInternal(infoArea, link);
            }
            
            // Path in multi-linked info area
            string firstIdentifier = linkName.Substring(0, commaIndex);
            RecordUid firstResult = GetLinkedRecord(infoArea, link.Uid.AsLink(firstIdentifier));
            if (!firstResult.IsValid)
            {
                return RecordUid.Invalid;
            }

            IInfoAreaService infoArea2 = infoArea;
            string secondIdentifier = linkName.Substring(commaIndex + 1);
            // The second hop must use the info area of the intermediate record, because link
            // builders are looked up per info area.
            if (firstResult.InfoAreaId != infoArea.InfoAreaId)
            {
                infoArea2 = infoArea.Services.GetInfoAreaService(firstResult.InfoAreaId);
            }
            return GetLinkedRecord(infoArea2, firstResult.AsLink(secondIdentifier));
        }

        internal static RecordUid GetGenericLinkedRecord(IServiceLocator services, RecordUid recordUid)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            if (!recordUid.IsValid)
            {
                throw new InvalidOperationException("Reading a generic linked record requires a valid record id.");
            }

            var session = services.Get<Session>();
            var baseRecordReference = recordUid.ToBaseRecordReference();
            var genericLinkedRecord = session.GetGenericLinkedRecord(baseRecordReference);
            // A negative info area index means the generic link is not set.
            if (genericLinkedRecord == null || genericLinkedRecord.InfoAreaIndex < 0)
            {
                return RecordUid.Invalid;
            }

            RecordUid recordUid2 = genericLinkedRecord.ToRecordUid();
            VirtualDatabaseSchema virtualDatabaseSchema = DatabaseService.CurrentVirtualDatabaseSchema;
            if (virtualDatabaseSchema == null)
            {
                return recordUid2;
            }

            // Only records whose info area maps to a base info area in the virtual schema are
            // re-read. Reading them swaps in the uid the virtual info area reports.
            if (virtualDatabaseSchema.GetBaseInfoAreaOrDefault(recordUid2.InfoAreaId) == null)
            {
                return recordUid2;
            }

            var businessObject = services.GetInfoAreaService(recordUid2.InfoAreaId).Read(recordUid2.RecordId);
            // If the re-read finds nothing, the raw generic uid is still returned.
            if (businessObject != null)
            {
                recordUid2 = businessObject.Uid;
            }
            return recordUid2;
        }

        internal static QueryNode CreateQueryFor(IServiceLocator services, RecordUid recordUid, 
            CustomLinkSchema customLink)
        {
            if (services == null) throw new ArgumentNullException("services");
            
            if (!recordUid.IsValid)
            {
                throw new ArgumentException("The record uid must be valid.", "recordUid");
            }
            if (customLink == null) throw new ArgumentNullException("customLink");
            
            IInfoAreaService sourceInfoArea = services.GetInfoAreaService(recordUid.InfoAreaId);

            // Only the source fields of the custom link are read. Null means the source record no
            // longer exists, and the caller then gets no query.
            IBusinessObject data = sourceInfoArea.Read(recordUid.RecordId, customLink.SourceFieldIds);
            if (data == null)
            {
                return null;
            }

            IFilterOperatorNode filter = null;
            // Source and destination field ids are paired by index, so SourceFieldIds must be at
            // least as long as DestinationFieldIds.
            for (int i = 0; i < customLink.DestinationFieldIds.Length; i++)
            {
                int sourceFieldId = customLink.SourceFieldIds[i];
                FilterLeafNode condition = Filter.Equals(customLink.DestinationFieldIds[i],
                                                         data.Get(sourceFieldId));
                if (filter == null)
                {
                    // One AND node collects every field equality; for fields (1,2)→(7,8) the
                    // result is And(7 = value of 1, 8 = value of 2).
                    filter = Filter.And(condition);
                }
                else
                {
                    filter.Children.Add(condition);
                }
            }

            // A link with no field pairs yields null, so such a link never produces an unfiltered
            // query.
            if (filter == null)
            {
                return null;
            }

            return new QueryNode { InfoAreaId = customLink.DestinationInfoAreaId, Filter = filter };
        }

        internal static IQueryNode CreateQueryForChildren(IInfoAreaService infoArea, RecordId recordId)
        {
            ILinkSchema childLink = infoArea.Schema.FindChildLink(true);
            if (childLink != null)
            {
                return CreateQueryFor(infoArea, childLink, recordId);
            }

            return null;
        }

        internal static IQueryNode CreateQueryForParent(IInfoAreaService infoArea, RecordId recordId)
        {
            ILinkSchema parentLink = infoArea.Schema.FindParentLink(true);
            if (parentLink != null)
            {
                return CreateQueryFor(infoArea, parentLink, recordId);
            }

            return null;
        }

        internal static IQueryNode CreateQueryFor(IInfoAreaService infoArea, ILinkSchema link, RecordId recordId)
        {
            // An invalid record id yields an unfiltered node on the destination and link only,
            // which is a query for every linked record.
            if (recordId.IsInvalid)
            {
                return new QueryNode{ InfoAreaId = link.DestinationInfoAreaId, LinkId = link.LinkId };
            }

            var sourceFieldIds = new int[link.LinkFields.Length];
            for (int i = 0; i < link.LinkFields.Length; i++)
            {
                sourceFieldIds[i] = link.LinkFields[i].SourceFieldId;
            }
            IBusinessObject data = infoArea.Read(recordId, sourceFieldIds);
            if (data == null)
            {
                return null;
            }
            
            IFilterOperatorNode filter = null;
            foreach (var linkField in link.LinkFields)
            {
                FilterLeafNode condition = Filter.Equals(linkField.TargetFieldId,
                                                         data.Get(linkField.SourceFieldId));
                if (filter == null)
                {
                    filter = Filter.And(condition);
                }
                else
                {
                    filter.Children.Add(condition);
                }
            }

            if (filter == null)
            {
                return null;
            }

            // The link id is kept next to the field filter so the query stays bound to this
            // particular link.
            return new QueryNode
                {
                    InfoAreaId = link.DestinationInfoAreaId,
                    LinkId = link.LinkId,
                    Filter = filter
                };
        }
        #endregion

        #region Internal Template Methods
        private static RecordUid GetLinkedRecordInternal(IInfoAreaService infoArea, IBusinessObjectLink link)
        {
            IReadLinkBuilder builder = infoArea.Services.Get<ILinkBuildersService>().TryGet<IReadLinkBuilder>(link);
            // No builder registered for the link gives Invalid rather than an exception.
            return builder == null ? RecordUid.Invalid : builder.ReadLink(infoArea, link);
        }
        #endregion
    }
}
