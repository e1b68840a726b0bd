/*
 * Turns offline data set definitions into CRM queries and streams their results to a channel
 * writer as a "records" array of blocks. Each Write overload opens the array, calls WriteBlock
 * once per data set and closes the array. WriteBlock builds the query from output fields,
 * reference joins for link columns, data set filters, child data set joins and an optional since
 * filter. It then executes the query and writes one block through WriteResult, WriteMetaInfo and
 * WriteRow. When a result is larger than the configured package size, the rest is parked in the
 * session under "RecordDataCache" and later drained by WriteNextPackage. For delta blocks, and
 * when configuration allows it, records referenced by link columns are read one by one and written
 * as extra blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Configuration.Units;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Mobile.Services.Extensions;
using update.Mobile.Services.Lib;
using update.Web.Base.Contracts.Channels;

using update.Mobile.SynchronizationLogger;
using IConfiguration = update.Configuration.Contracts.IConfiguration;
using Filter = update.Crm.Filters.Filter;
using FieldRights = update.Crm.Core.Contracts.RightsFlags;

namespace update.Mobile.Services.Synchronization
{
	public class RecordDataWriter
	{
		private readonly IConfiguration _configuration;
		private readonly IConfigurationSession _configurationSession;
		private readonly IClientDataModelService _dataModelService;
		private readonly IOfflineDataSetService _dataSetService;
		private readonly IServiceLocator _services;
		private readonly ICrmBaseSession _session;
		private readonly string _username;
		/// <summary>
		/// Keyed by InfoAreaId and filled once in the constructor; WriteBlock returns false for any
		/// info area that has no entry here, including linked info areas, which are then skipped.
		/// </summary>
		private readonly Dictionary<string, ClientDataModelTable> _tableDictionary;
		/// <summary>
		/// Set once a block has been split into packages; after that every later WriteBlock call of
		/// this instance uses a package size of 0 and writes its result whole.
		/// </summary>
		private bool _packageCached;
		/// <summary>
		/// Clients whose "CRMpadClientVersion" session property is below this version, or missing,
		/// get allowJoinLinks 0.
		/// </summary>
		private static readonly Version _minVersionForJoinLinks = new Version(1, 7);

		public RecordDataWriter(IServiceLocator services, IConfiguration configuration, ClientDataModel dataModel, string username)
		{
			this._services = services;
			this._configuration = configuration;
			this._configurationSession = services.Get<IConfigurationSession>();
			this._dataModelService = this._configurationSession.GetUnitService<IClientDataModelService>();
			this._dataSetService = this._configurationSession.GetUnitService<IOfflineDataSetService>();
			this._session = services.TryGet<ICrmBaseSession>();
			// An empty or null username falls back to the session user's name; the session comes
			// from TryGet and may be null, in which case _username stays null.
			if (string.IsNullOrEmpty(username))
				this._username = (this._session?.User?.UserName);
			else
				this._username = username;
			// With no model passed in, the "iPad" data model is loaded through the configuration
			// hierarchy; the third argument is true only while "NoDataModelHierarchy" is unset or
			// empty.
			if (dataModel == null)
				dataModel = this._dataModelService.GetDataModel("iPad", UnitLookupOptions.ConfigurationHierarchy, string.IsNullOrEmpty(this._configuration["NoDataModelHierarchy"]));
			this._tableDictionary = new Dictionary<string, ClientDataModelTable>();
			// Dictionary.Add throws ArgumentException if two tables share an InfoAreaId, so the
			// model must hold at most one table per info area.
			if (dataModel.Tables != null && dataModel.Tables.Length != 0)
			{
				foreach (ClientDataModelTable table in dataModel.Tables)
					this._tableDictionary.Add(table.InfoAreaId, table);
			}
		}

		/// <summary>
		/// Resolves each requested data set by name in repository scope and passes the request's
		/// Since value, so these blocks can become delta blocks.
		/// </summary>
		public void Write(IChannelWriter writer, IEnumerable<SyncDataSetRequest> dataSetRequests, string recordIdentification)
		{
			Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.Write1('{0}'): Start!", this._username));
			Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.Write1('{0}'): recordIdentification={1}", this._username, recordIdentification));
			RecordDataWriter.WriteStartBlock(writer);
			foreach (SyncDataSetRequest dataSetRequest in dataSetRequests)
			{
				// Unknown data sets and those with Hidden other than 0 are skipped without output.
				OfflineDataSet unit = this._dataSetService.GetUnit<OfflineDataSet>(UnitName.Create(dataSetRequest.DataSetName), UnitLookupScope.Repository);
				if (unit != null && unit.Hidden == 0)
					this.WriteBlock(writer, unit, null, RecordDataWriter.GetMaxRecords(this._configuration), recordIdentification, dataSetRequest.Since, null);
			}
			RecordDataWriter.WriteEndBlock(writer);
			Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.Write1('{0}'): Finish!", this._username));
		}

		/// <summary>
		/// Writes the given data sets as they are, without the hidden check and without a since
		/// value, so each block is a full sync unless recordIdentification narrows it.
		/// </summary>
		public void Write(IChannelWriter writer, IEnumerable<OfflineDataSet> dataSets, string recordIdentification)
		{
			Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.Write2('{0}'): Start!", this._username));
			Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.Write2('{0}'): recordIdentification={1}", this._username, recordIdentification));
			RecordDataWriter.WriteStartBlock(writer);
			foreach (OfflineDataSet dataSet in dataSets)
				this.WriteBlock(writer, dataSet, null, RecordDataWriter.GetMaxRecords(this._configuration), recordIdentification, null, null);
			RecordDataWriter.WriteEndBlock(writer);
			Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.Write2('{0}'): Finish!", this._username));
		}

		/// <summary>
		/// Returns null and leaves the query unchanged when the named filter cannot be found.
		/// Otherwise it joins a child node of infoAreaId under the container and applies the filter
		/// to that child, not to the container. The returned child becomes the target node in
		/// ApplyOptionalDataSetToNode.
		/// </summary>
		public IQueryNode ApplyOptionalFilterToNode(IQueryNode containerTreeNode, string infoAreaId, string filterName)
		{
			QueryDefinition filter = this._configurationSession.GetUnitService<IFilterService>().GetFilter(filterName, UnitLookupOptions.ConfigurationHierarchy);
			if (filter == null)
				return null;
			IQueryNode child = containerTreeNode.Join(QueryLinkType.Child, infoAreaId);
			this.ApplyFixedFilter(child, filter);
			return child;
		}

		/// <summary>
		/// Writes one block element for a data set or a link. It returns false without writing
		/// anything when the record identification cannot be mapped, when the info area has no
		/// model table or when the query throws, and returns true after writing. When both dataSet
		/// and infoAreaId are null, link must be set, since its Uid supplies the info area.
		/// </summary>
		public bool WriteBlock(IChannelWriter writer, OfflineDataSet dataSet, IBusinessObjectLink link, int maxRecords, string recordIdentification = null, string since = null, string infoAreaId = null)
		{
			Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): Start!", this._username));
			// These two flags decide which timestamp the block carries: "fullSyncTimestamp",
			// "syncTimestamp" or none.
			bool isFullSync = true;
			bool isDeltaSync = false;
			if (infoAreaId == null)
			{
				if (dataSet != null)
					infoAreaId = dataSet.InfoAreaId;
				else
					infoAreaId = link.Uid.InfoAreaId;
			}
			Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): '{1}' since {2}", this._username, infoAreaId, since));
			SyncLogger.StartSyncObject(this._username, infoAreaId, since);
			ICrmBaseSession crmSession = this._services.Get<ICrmBaseSession>();
			QueryCommand queryCommand = new QueryCommand();
			IQueryNode queryNode = queryCommand.Statement.From(infoAreaId);
			DataSetNodeTree dataSetNodeTree = null;
			// Record mode applies only to a data set without an explicit link.
			// recordIdentification is split on '.', so "A1.42" gives info area "A1" and record id
			// "42"; a value without a '.' has no second part to index.
			if (dataSet != null && link == null && recordIdentification != null)
			{
				Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): recordIdentification={1}", this._username, recordIdentification));
				isFullSync = false;
				string[] identificationParts = recordIdentification.Split('.');
				if (dataSet.InfoAreaId == identificationParts[0])
				{
					// The record belongs to the data set's own info area: a link id of 0 points
					// the query at that record, and SkipConditions keeps the data set filters from
					// being applied.
					link = RecordUidExtension.AsLink(RecordUid.Parse(identificationParts[0], identificationParts[1]), 0);
					dataSetNodeTree = new DataSetNodeTree(dataSet, null, null)
					{
						SkipConditions = true
					};
				}
				else
				{
					if (dataSet.Links != null)
					{
						// The first link whose data set lives in the record's info area wins and
						// supplies both the link id and an explicit filter name.
						foreach (OfflineDataSetLink dataSetLink in dataSet.Links)
						{
							OfflineDataSet linkedDataSet = this._dataSetService.GetUnit<OfflineDataSet>(UnitName.Create(dataSetLink.DataSetName), UnitLookupScope.Repository);
							if (linkedDataSet != null && linkedDataSet.InfoAreaId == identificationParts[0])
							{
								dataSetNodeTree = new DataSetNodeTree(dataSet, dataSetLink, null);
								link = RecordUidExtension.AsLink(RecordUid.Parse(identificationParts[0], identificationParts[1]), dataSetLink.LinkId);
								dataSetNodeTree.SkipConditions = true;
								dataSetNodeTree.ExplicitFilterName = dataSetLink.FilterName;
								break;
							}
						}
						if (dataSetNodeTree == null)
						{
							// As a last resort a tree is built for the record's info area. It is
							// kept only if that info area has a record-id key made of at least two
							// fields, whose first two fields later receive the high and low halves
							// of the record id.
							dataSetNodeTree = DataSetNodeTree.TreeForDataSetName(dataSet, identificationParts[0], recordIdentification, 5, this._services.Get<IConfigurationSession>());
							if (dataSetNodeTree != null)
							{
								IKeySchema keyInfo = null;
								foreach (IKeySchema key in (IEnumerable<IKeySchema>)crmSession.DatabaseSchema[identificationParts[0]].Keys)
								{
									if (key.IsRecordId || (uint)(key.KeyType & KeyTypes.RecordId) > 0U)
									{
										keyInfo = key;
										break;
									}
								}
								if (keyInfo != null && keyInfo.Fields.Count < 2)
									keyInfo = null;
								if (keyInfo != null)
									dataSetNodeTree.KeyInfo = keyInfo;
								else
									dataSetNodeTree = null;
							}
						}
					}
					// Also reached when the data set has no links at all, so a record from a
					// foreign info area cannot be synced through this data set.
					if (dataSetNodeTree == null)
						return false;
				}
			}
			ClientDataModelTable modelTable;
			if (!this._tableDictionary.TryGetValue(infoAreaId, out modelTable))
			{
				Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): Finish 1! tableDictionary", this._username));
				return false;
			}
			ICrmBaseSession session = this._services.Get<ICrmBaseSession>();
			// 0 unless the client version is high enough; then 1, or the value of
			// "System.LinkJoinMode", which int.Parse turns into a FormatException when it is not
			// numeric.
			int allowJoinLinks = 0;
			if (session.Properties.ContainsKey("CRMpadClientVersion"))
			{
				Version clientVersion = this._session.Properties["CRMpadClientVersion"] as Version;
				if (clientVersion != null && clientVersion >= RecordDataWriter._minVersionForJoinLinks)
				{
					allowJoinLinks = 1;
					string linkJoinMode = this._configuration["System.LinkJoinMode"];
					if (!string.IsNullOrEmpty(linkJoinMode))
						allowJoinLinks = int.Parse(linkJoinMode);
				}
			}
			Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): allowJoinLinks={1}", this._username, allowJoinLinks));
			SyncInfoAreaInfo infoAreaInfo = new SyncInfoAreaInfo(modelTable, this._services, allowJoinLinks);
			// Sorted by column name, so the metainfo column list and every row's link array come
			// out in the same order.
			SortedDictionary<string, SyncLinkInfo> linkColumns = RecordDataWriter.GetLinkColumns(infoAreaInfo);
			List<OutputField> outputFieldList = this.ApplyOutputFields(infoAreaInfo, queryNode);
			int joinedLinkCount = 0;
			if (linkColumns != null)
			{
				Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): linkdict", this._username));
				foreach (SyncLinkInfo syncLinkInfo in linkColumns.Values)
				{
					// Links computed from a linked record become reference joins.
					// BusinessObjectIndex counts from 1 in join order, because WriteRow takes the
					// root record as the row's first business object; with two such links the
					// indexes are 1 and 2.
					if (syncLinkInfo.ComputeWithLinkRecord)
					{
						syncLinkInfo.TreeNode = queryNode.Join(QueryLinkType.Reference, syncLinkInfo.Link.DestinationInfoAreaId);
						syncLinkInfo.TreeNode.LinkId = syncLinkInfo.Link.LinkId;
						int businessObjectIndex = joinedLinkCount + 1;
						syncLinkInfo.BusinessObjectIndex = businessObjectIndex;
						joinedLinkCount = businessObjectIndex;
					}
				}
			}
			// With no record-specific tree, which is the usual full or delta case or a
			// caller-supplied link, the tree is built from the data set alone.
			if (dataSetNodeTree == null && dataSet != null)
			{
				Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): TreeForDataSetName", this._username));
				dataSetNodeTree = DataSetNodeTree.TreeForDataSetName(dataSet, null, null, 5, this._services.Get<IConfigurationSession>());
			}
			// Any record identification or link makes the block partial; the link is attached to
			// the command so the query is restricted through it.
			if (recordIdentification != null || link != null)
			{
				isFullSync = false;
				if (link != null)
				{
					Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): link={1}", this._username, link.LinkName));
					queryCommand.Links = new List<IBusinessObjectLink>()
					{
						link
					};
				}
			}
			if (dataSetNodeTree != null)
			{
				// A single "Filter" entry on a data set without links goes straight onto the root
				// node. Otherwise each "Filter" entry goes through ApplyOptionalFilterToNode,
				// which joins a child of the data set's info area. Entries of any other type are
				// ignored.
				if (!dataSetNodeTree.SkipConditions && dataSet.Filter != null)
				{
					if (dataSet.Filter.Length == 1 && dataSet.Filter[0].FilterType == "Filter" && dataSet.Links == null)
					{
						string filterName = dataSet.Filter[0].FilterName;
						if (!string.IsNullOrEmpty(filterName))
						{
							QueryDefinition filter = this._configurationSession.GetUnitService<IFilterService>().GetFilter(filterName, UnitLookupOptions.ConfigurationHierarchy);
							if (filter != null)
								this.ApplyFixedFilter(queryNode, filter);
						}
					}
					else if (dataSet.Filter != null && dataSet.Filter.Length != 0)
					{
						foreach (OfflineDataSetFilter dataSetFilter in dataSet.Filter)
						{
							if (dataSetFilter.FilterType == "Filter")
								this.ApplyOptionalFilterToNode(queryNode, dataSet.InfoAreaId, dataSetFilter.FilterName);
						}
					}
				}
				else if (dataSetNodeTree.ExplicitFilterName != null && !string.IsNullOrEmpty(dataSetNodeTree.ExplicitFilterName))
				{
					QueryDefinition filter = this._configurationSession.GetUnitService<IFilterService>().GetFilter(dataSetNodeTree.ExplicitFilterName, UnitLookupOptions.ConfigurationHierarchy);
					if (filter != null)
						this.ApplyFixedFilter(queryNode, filter);
				}
				// Child trees add nested child joins under the root; see
				// ApplyOptionalDataSetToNode.
				if (dataSetNodeTree.ChildNodes != null)
				{
					foreach (DataSetNodeTree childNodeTree in dataSetNodeTree.ChildNodes)
						this.ApplyOptionalDataSetToNode(queryNode, childNodeTree);
				}
			}
			queryCommand.CatalogValueEncoding = CatalogValueEncoding.ContentValue;
			queryCommand.Flags = CursorFlags.IncludeRemarks | CursorFlags.IncludeWebDocuments | CursorFlags.SkipRemarks | CursorFlags.IncludeAllFieldRights;
			// The info area info decides whether rights come back unmasked.
			if (infoAreaInfo.SkipChildInfoAreasAndFieldRights)
				queryCommand.Flags2 |= CursorFlags2.UnmaskedRights;
			int deletedFieldId = -1;
			if (!string.IsNullOrEmpty(since))
			{
				// The since value is normalized before it is logged and compared, so the filter
				// and the log both show the composed form.
				since = Sync.ComposeSince(since);
				Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): since={1}", this._username, since));
				IInfoAreaSchema infoAreaSchema = session.DatabaseSchema[queryNode.InfoAreaId];
				// Delta sync applies only when the info area has field 4215; without it the block
				// is sent as a full result but carries no timestamp, since isFullSync was already
				// cleared for record or link requests.
				if (infoAreaSchema[4215] != null)
				{
					// The since condition is ANDed in front of any filter already on the root, so
					// data set filters still apply to delta queries.
					IFilterNode filterNode = Filter.Compare(Filter.Field(4215), ComparisonOperator.ApproximatelyGreater, Filter.Value(since));
					if (queryNode.Filter == null)
						queryNode.Filter = filterNode;
					else
						queryNode.Filter = Filter.And(filterNode, queryNode.Filter);
					// A delta query sends "syncTimestamp" only when the block would otherwise have
					// been a full sync; clearing isFullSync stops "fullSyncTimestamp" from also being
					// written.
					isDeltaSync = isFullSync;
					isFullSync = false;
					// The "DelCd" field is added to the output only when it is readable; deletedFieldId then
					// carries its id into WriteRow, and -1 turns deleted-row detection off.
					deletedFieldId = infoAreaSchema.ToFieldId("DelCd");
					Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): TryGetField()", this._username));
					IFieldSchema field;
					if (infoAreaSchema.TryGetField(deletedFieldId, out field) && (field.Rights & FieldRights.Read) != FieldRights.None)
					{
						outputFieldList.Add(new OutputField(field.FieldId, -1, field.DataType));
						queryCommand.Statement.OutputFields.Add(queryNode.Alias, new int[1]
						{
							field.FieldId
						});
						queryCommand.Flags |= CursorFlags.ExpandBlankCatalogValues;
					}
					else
						deletedFieldId = -1;
				}
			}
			// The timestamp is taken before the query runs and moved back by a buffer (default 10
			// seconds, or "Sync.TimestampBufferSeconds"). At 12:00:30 UTC it becomes 12:00:20 UTC,
			// which is then converted to session local time. The next delta's since filter
			// therefore overlaps this query.
			int bufferSeconds = 10;
			string bufferSecondsSetting = this._configuration["Sync.TimestampBufferSeconds"];
			if (!string.IsNullOrEmpty(bufferSecondsSetting))
			{
				// Convert.ToInt32 throws on a non-numeric setting; this happens before the query,
				// outside the try block.
				bufferSeconds = Convert.ToInt32(bufferSecondsSetting);
				Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): bufferSeconds={1}", this._username, bufferSeconds));
			}
			DateTime dateTime = DateTime.Now;
			dateTime = dateTime.ToUniversalTime();
			DateTime syncTime = dateTime.Subtract(TimeSpan.FromSeconds(bufferSeconds));
			ICrmBaseSession crmBaseSession = this._services.Get<ICrmBaseSession>();
			string syncTimestamp = DateTools.ToYYYYMMDD_HHMMSS(crmBaseSession.ConvertUtcToLocal(syncTime));
			Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): syncTimestamp={1}", this._username, syncTimestamp));
			IQueryResultSet resultSet;
			// Query failures are logged and turn the block into false before any element is
			// opened, so the output stays well formed.
			try
			{
				queryCommand.MaxRows = maxRecords;
				Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): executing query={1}", this._username, queryCommand.Statement.ToString()));
				resultSet = queryCommand.Execute(this._services);
			}
			catch (Exception ex)
			{
				Log.Current.Error(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): {1}", this._username, ex.Message));
				return false;
			}
			Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): starting output", this._username));
			writer.WriteElementStart(null);
			// 0 means no paging: either a block was already cached or "Sync.MaxRecordsPerPackage"
			// is unset.
			int maxPackageSize = this._packageCached ? 0 : RecordDataWriter.GetMaxPackageSize(this._configuration);
			// A partial block that is not a delta gets no timestamp at all.
			if (isFullSync)
			{
				Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): fullSyncTimestamp={1}", this._username, syncTimestamp));
				writer.Write("fullSyncTimestamp", syncTimestamp);
			}
			else if (isDeltaSync)
			{
				Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): syncTimestamp={1}", this._username, syncTimestamp));
				writer.Write("syncTimestamp", syncTimestamp);
			}
			writer.Write("infoareaid", queryNode.InfoAreaId);
			writer.Write("datasetName", dataSet != null ? dataSet.Name : string.Empty);
			writer.Write("maxRecords", maxRecords);
			Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): WriteResult {1}", this._username, queryNode.InfoAreaId));
			// The first package starts at row 0; later packages are written from the cache by
			// WriteNextPackage.
			RecordDataWriter.WriteResult(writer, outputFieldList, linkColumns, queryCommand, resultSet, deletedFieldId, maxPackageSize, 0);
			// Only the first maxPackageSize rows were written; the rest is kept in the session
			// under "RecordDataCache" for WriteNextPackage. Once a block is cached, later blocks
			// of this writer are written whole, so only one pending result exists per session.
			if (maxPackageSize > 0 && resultSet.Rows.Count > maxPackageSize)
			{
				// With 250 rows and a package size of 100 this writes 150.
				writer.Write("RemainingRecordCount", resultSet.Rows.Count - maxPackageSize);
				RecordDataCache recordDataCache = new RecordDataCache(syncTimestamp, queryNode.InfoAreaId, dataSet != null ? dataSet.Name : string.Empty, maxRecords, outputFieldList, linkColumns, queryCommand, resultSet, deletedFieldId, maxPackageSize);
				this._packageCached = true;
				if (this._session.Properties.ContainsKey("RecordDataCache"))
					this._session.Properties["RecordDataCache"] = recordDataCache;
				else
					this._session.Properties.Add("RecordDataCache", recordDataCache);
				Log.Current.Debug(new LogFacility("Sync.RecordData"), string.Format(CultureInfo.InvariantCulture, "caching {0} more records of {1} (dataset {2})", new object[3]
				{
					(resultSet.Rows.Count - maxPackageSize),
					queryNode.InfoAreaId,
					dataSet != null ? dataSet.Name : string.Empty
				}));
			}
			writer.WriteElementEnd();
			// The logged count is the full result, including rows still waiting in the cache.
			SyncLogger.FinishSyncObject(this._username, infoAreaId, resultSet.Rows.Count);
			// Linked records are fetched only for delta results (isDeltaSync set, not full sync) with at
			// least one business object and link columns, and only when "Sync.IncludeLinkedData"
			// parses as true.
			if (this.IncludeLinkedData() && resultSet.BusinessObjects != null && (resultSet.BusinessObjects.Count > 0 && !isFullSync) & isDeltaSync && (linkColumns != null && linkColumns.Count > 0))
			{
				Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): looking for linked records...", this._username));
				SyncLogger.StartSyncObject(this._username, string.Format("{0}-Linked", infoAreaId), null);
				// Collects distinct record ids per destination info area across all returned
				// business objects, so each linked record is read at most once per block.
				Dictionary<string, List<string>> allLinks = new Dictionary<string, List<string>>();
				Dictionary<string, List<string>> tempLinks = new Dictionary<string, List<string>>();
				foreach (KeyValuePair<RecordUid, IBusinessObject> businessObject in resultSet.BusinessObjects)
				{
					Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): get linked data for business object {1}", this._username, businessObject.Key.ToString()));
					tempLinks = RecordDataWriter.GetLinkedData(businessObject.Value, linkColumns);
					RecordDataWriter.MergeLinks(allLinks, tempLinks);
					Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): linked data for {1} merged", this._username, businessObject.Key.ToString()));
				}
				foreach (KeyValuePair<string, List<string>> linkedRecordIds in allLinks)
				{
					Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): get linked data for link {1}", this._username, linkedRecordIds.Key));
					string linkedInfoAreaId = linkedRecordIds.Key;
					// The new query node serves only to collect the output field list; linked
					// blocks never use join links, because allowJoinLinks is 0 here.
					queryCommand = new QueryCommand();
					queryNode = queryCommand.Statement.From(linkedInfoAreaId);
					if (this._tableDictionary.TryGetValue(linkedInfoAreaId, out modelTable))
					{
						infoAreaInfo = new SyncInfoAreaInfo(modelTable, this._services, 0);
						outputFieldList = this.ApplyOutputFields(infoAreaInfo, queryNode);
						IInfoAreaService infoAreaService = this._services.GetInfoAreaService(linkedInfoAreaId);
						List<IBusinessObject> bos = new List<IBusinessObject>();
						foreach (string recordId in linkedRecordIds.Value)
						{
							Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): get id {1}", this._username, recordId));
							// Each linked record is read on its own with the same field ids as the
							// output list; records that come back null are logged and left out.
							IReadCommand readCommand = infoAreaService.CreateCommand<IReadCommand>();
							readCommand.CatalogValueEncoding = CatalogValueEncoding.ContentValue;
							readCommand.OutputFields.Add(Enumerable.ToArray<int>(Enumerable.Select<OutputField, int>((IEnumerable<OutputField>)outputFieldList, (Func<OutputField, int>)(x => x.FieldId))));
							readCommand.RecordId = RecordId.FromString(recordId);
							IBusinessObject bo = readCommand.Execute();
							if (bo == null)
							{
								Log.Current.WarningFormat(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): Empty result: info area {1}, record id {2}.", this._username, linkedInfoAreaId, recordId));
								continue;
							}
							// Date values are rewritten as yyyy-MM-dd in the invariant culture, so
							// "3/5/2020" parsed under the current culture becomes "2020-03-05";
							// values that cannot be parsed are logged and sent unchanged.
							foreach (OutputField outputField in Enumerable.Where<OutputField>((IEnumerable<OutputField>)outputFieldList, (Func<OutputField, bool>)(f => f.FieldType == FieldDataType.Date)))
							{
								string value = bo.Get(outputField.FieldId);
								if (!string.IsNullOrEmpty(value))
								{
									DateTime result;
									if (DateTime.TryParse(value, out result))
										bo.Set(outputField.FieldId, result.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
									else
										Log.Current.WarningFormat(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): Could not parse date {1}.", this._username, value));
								}
							}
							// Time values are reduced to hours and minutes; values that cannot be
							// parsed are logged and kept as they are.
							foreach (OutputField outputField in Enumerable.Where<OutputField>((IEnumerable<OutputField>)outputFieldList, (Func<OutputField, bool>)(f => f.FieldType == FieldDataType.Time)))
							{
								string value = bo.Get(outputField.FieldId);
								if (!string.IsNullOrEmpty(value))
								{
									DateTime result;
									if (DateTime.TryParse(value, out result))
										bo.Set(outputField.FieldId, result.ToString("HH:mm"));
									else
										Log.Current.WarningFormat(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): Could not parse time {1}.", this._username, value));
								}
							}
							bos.Add(bo);
							Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): id {1} ok", this._username, recordId));
						}
						// A linked block is written only when at least one record was read. It
						// reuses the main block's syncTimestamp and maxRecords and uses the info
						// area id as its data set name.
						if (bos.Count > 0)
						{
							writer.WriteElementStart(null);
							writer.Write("syncTimestamp", syncTimestamp);
							writer.Write("infoareaid", linkedInfoAreaId);
							writer.Write("datasetName", linkedInfoAreaId);
							writer.Write("maxRecords", maxRecords);
							Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): WriteResult {1}", this._username, infoAreaId));
							RecordDataWriter.WriteResult(writer, outputFieldList, bos, linkedInfoAreaId);
							writer.WriteElementEnd();
						}
					}
				}
				Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): linked records done", this._username));
				SyncLogger.FinishSyncObject(this._username, string.Format("{0}-Linked", infoAreaId), -1);
			}
			Log.Current.Debug(LogFacilities.Sync, string.Format("RecordDataWriter.WriteBlock('{0}'): Finish!", this._username));
			return true;
		}

        /// <summary>
        /// Gets the distinct list of linked data.
        /// </summary>
        /// <param name="bo">The business object to retrieve linked data for</param>
        /// <param name="syncLinks">The dictionary of sync links</param>
        /// <returns>A distinct dictionary of linked record ids per info area</returns>
        private static Dictionary<string, List<string>> GetLinkedData(IBusinessObject bo, SortedDictionary<string, SyncLinkInfo> syncLinks)
        {
            // Derives one record id per link column. A single source field is used as it is, two
            // source fields are combined by RecordTools.ToRecordId, and anything else goes through
            // ComposeLinkInfo. Empty results are dropped.
            Dictionary<string, List<string>> links = new Dictionary<string, List<string>>();

            foreach (SyncLinkInfo syncLinkInfo in syncLinks.Values)
            {
                if (syncLinkInfo.Link.LinkFields.Length == 1)
                {
                    string recordId = bo.Get(syncLinkInfo.Link.LinkFields[0].SourceFieldId);
                    if (string.IsNullOrEmpty(recordId) == false)
                        AddLink(links, syncLinkInfo.Link.DestinationInfoAreaId, recordId);
                }
                else if (syncLinkInfo.Link.LinkFields.Length == 2)
                {
                    string recordId = RecordTools.ToRecordId(bo, syncLinkInfo.Link.LinkFields[0].SourceFieldId, syncLinkInfo.Link.LinkFields[1].SourceFieldId);
                    if (string.IsNullOrEmpty(recordId) == false)
                        AddLink(links, syncLinkInfo.Link.DestinationInfoAreaId, recordId);
                }
                else
                {
                    string recordId = syncLinkInfo.ComposeLinkInfo(bo);
                    if (string.IsNullOrEmpty(recordId) == false)
                        AddLink(links, syncLinkInfo.Link.DestinationInfoAreaId, recordId);
                }
            }

            return links;
        }

        /// <summary>
        /// Adds a link.
        /// </summary>
        /// <param name="links">The list of links</param>
        /// <param name="key">The key</param>
        /// <param name="value">The value</param>
        private static void AddLink(Dictionary<string, List<string>> links, string key, string value)
        {
            // Keeps each key's list free of duplicates; List.Contains makes each add linear in the
            // list length.
            if (!links.ContainsKey(key))
                links.Add(key, new List<string>() { value });
            else
                if (!links[key].Contains(value))
                    links[key].Add(value);
        }

        /// <summary>
        /// Merges two lists of links.
        /// </summary>
        /// <param name="links">The list of links</param>
        /// <param name="tempLinks">The temp list of links</param>
        /// <returns>A merged list of links</returns>
        private static Dictionary<string, List<string>> MergeLinks(Dictionary<string, List<string>> links, Dictionary<string, List<string>> tempLinks)
        {
            // Mutates and returns the first dictionary; WriteBlock ignores the return value and
            // relies on the mutation.
            foreach (KeyValuePair<string, List<string>> item in tempLinks)
                foreach (string value in item.Value)
                    AddLink(links, item.Key, value);

            return links;
        }

		public bool IncludeLinkedData()
		{
			// Missing or unparsable settings mean false; bool.TryParse accepts "true" in any
			// letter case.
			string setting = this._configuration["Sync.IncludeLinkedData"];
			if (!string.IsNullOrEmpty(setting))
			{
				bool result = false;
				if (bool.TryParse(setting, out result))
					return result;
			}
			return false;
		}

		private static void WriteStartBlock(IChannelWriter writer)
		{
			writer.WriteArrayStart("records");
		}

		private static void WriteEndBlock(IChannelWriter writer)
		{
			writer.WriteArrayEnd();
		}

		public static int GetMaxRecords(IWebConfigurationValueService config)
		{
			// Falls back to 100000 when the setting is missing, not numeric, zero or negative.
			string setting = config["Sync.MaxRecords"];
			if (!string.IsNullOrEmpty(setting))
			{
				int result = -1;
				if (int.TryParse(setting, out result) && result > 0)
					return result;
			}
			return 100000;
		}

		public static int GetMaxPackageSize(IWebConfigurationValueService config)
		{
			// Unlike GetMaxRecords this uses int.Parse, so a non-numeric setting throws instead of
			// falling back; zero or negative values disable paging.
			string setting = config["Sync.MaxRecordsPerPackage"];
			if (!string.IsNullOrEmpty(setting))
			{
				int maxPackageSize = int.Parse(setting);
				if (maxPackageSize > 0)
					return maxPackageSize;
			}
			return 0;
		}

		/// <summary>
		/// write the next result package
		/// </summary>
		public void WriteNextPackage(IChannelWriter writer)
		{
			RecordDataCache recordDataCache = null;
			// The cache is shared through session properties, so only a WriteBlock on the same
			// session can feed this method.
			if (this._session.Properties.ContainsKey("RecordDataCache"))
			{
				recordDataCache = this._session.Properties["RecordDataCache"] as RecordDataCache;
			}
			if (recordDataCache != null)
			{
				// Each package gets its own "records" array, like a Write call.
				RecordDataWriter.WriteStartBlock(writer);
				recordDataCache.WriteNextPackage(writer);
				RecordDataWriter.WriteEndBlock(writer);
				// Once the cache reports completion it is removed, and the next call throws
				// NotSupportedException until another block is cached.
				if (recordDataCache.Completed)
				{
					Log.Current.Debug(new LogFacility("Sync.RecordData"), string.Format("infoareaid {0} (dataset {1}) completed, {2} records transmitted", recordDataCache.InfoAreaId, recordDataCache.DataSetName, recordDataCache.RecordCount));
					this._session.Properties.Remove("RecordDataCache");
				}
				else
				{
					Log.Current.Debug(new LogFacility("Sync.RecordData"), string.Format("infoareaid {0} (dataset {1}): {2} transmitted, {3} remaining", recordDataCache.InfoAreaId, recordDataCache.DataSetName, recordDataCache.PackageSize, (recordDataCache.RecordCount - recordDataCache.Transmitted)));
				}
			}
			else
				throw new NotSupportedException("no cached RecordDataSet");
		}

		private static SortedDictionary<string, SyncLinkInfo> GetLinkColumns(SyncInfoAreaInfo infoAreaInfo)
		{
			// Generic IDAR links and links without a column name are left out, and the first link
			// seen for a column name is kept. An empty result is returned as null so that metainfo
			// and rows write null instead of an empty list.
			SortedDictionary<string, SyncLinkInfo> dictionary = new SortedDictionary<string, SyncLinkInfo>();
			if (infoAreaInfo.ClientDataModelTable.Links != null)
			{
				foreach (SyncLinkData syncLinkData in (IEnumerable<SyncLinkData>)infoAreaInfo.Links)
				{
					if (!syncLinkData.IsIDARGenericLink)
					{
						string columnName = syncLinkData.ColumnName;
						if (columnName != null && !dictionary.ContainsKey(columnName))
							dictionary.Add(columnName, syncLinkData.SyncLinkInfo);
					}
				}
			}
			return dictionary.Count <= 0 ? null : dictionary;
		}

		private List<OutputField> ApplyOutputFields(SyncInfoAreaInfo syncInfoAreaInfo, IQueryNode queryNode)
		{
			// Adds the model's fields to the root output, leaving out TradingPartner fields when
			// SkipLinkedFields is set.
			IInfoAreaSchema infoAreaSchema = this._services.Get<ICrmBaseSession>().DatabaseSchema[queryNode.InfoAreaId];
			if (syncInfoAreaInfo.FieldCount > 0)
			{
				foreach (ClientDataModelField field in syncInfoAreaInfo.Fields)
				{
					if (!syncInfoAreaInfo.SkipLinkedFields || infoAreaSchema[field.FieldId].DataType != FieldDataType.TradingPartner)
						queryNode.Statement.OutputFields.Add(queryNode.Alias, new int[1]
						{
							field.FieldId
						});
				}
			}
			List<OutputField> outputFieldList = new List<OutputField>();
			// The output list covers every field on the node, ordered by ascending field id, so
			// row values follow field id order rather than model order; catalog fields also carry
			// their parent field id.
			foreach (int id in Enumerable.OrderBy<int, int>(Enumerable.Select<IQueryField, int>((IEnumerable<IQueryField>)queryNode.OutputFields(), (Func<IQueryField, int>)(f => f.FieldId)), (Func<int, int>)(id => id)))
			{
				FieldDataType fieldType = infoAreaSchema[id].DataType;
				int parentFieldId = -1;
				if (fieldType == FieldDataType.Catalog)
					parentFieldId = infoAreaSchema[id].CatalogParentFieldId;
				outputFieldList.Add(new OutputField(id, parentFieldId, fieldType));
			}
			// Implicit link fields are added after the list is built, so they are fetched by the
			// query but do not appear in the metainfo field ids or row values.
			foreach (int implicitLinkField in syncInfoAreaInfo.ImplicitLinkFields)
				queryNode.Statement.OutputFields.Add(queryNode.Alias, new int[1]
				{
					implicitLinkField
				});
			return outputFieldList;
		}

		private void ApplyFixedFilter(IQueryNode queryNode, QueryDefinition queryDefinition)
		{
			queryNode.ApplyFilter(this._services, queryDefinition);
		}

		internal static void WriteResult(IChannelWriter writer, IList<OutputField> outputFields, SortedDictionary<string, SyncLinkInfo> syncLinks, IQueryCommand container, IResultSet resultSet, int deletedFieldIndex, int maxRows, int skipRows)
		{
			// rowCount is the total result size, even when only one package of rows follows.
			writer.Write("rowCount", resultSet.Rows.Count);
			RecordDataWriter.WriteMetaInfo(writer, "metainfo", outputFields, syncLinks, container.Statement);
			// Paging path: for 250 rows, skipRows 100 and maxRows 100, 150 rows remain, so length
			// is 200 and rows 100 to 199 are written; with 130 rows only 30 remain and length
			// stops at 130. This path always writes a rows array, even an empty one.
			if (maxRows > 0)
			{
				writer.WriteArrayStart("rows");
				int index = skipRows;
				int remainingRows = resultSet.Rows.Count - skipRows;
				int length = remainingRows <= maxRows ? remainingRows + index : index + maxRows;
				while (index < length)
					RecordDataWriter.WriteRow(writer, outputFields, syncLinks, resultSet.Rows[index++], deletedFieldIndex);
				writer.WriteArrayEnd();
			}
			else
			{
				// Without paging, an empty result writes no rows array at all.
				if (resultSet.Rows.Count <= 0)
					return;
				writer.WriteArrayStart("rows");
				foreach (IResultSetRow row in (IEnumerable<IResultSetRow>)resultSet.Rows)
					RecordDataWriter.WriteRow(writer, outputFields, syncLinks, row, deletedFieldIndex);
				writer.WriteArrayEnd();
			}
		}

		internal static void WriteResult(IChannelWriter writer, IList<OutputField> outputFields, List<IBusinessObject> bos, string infoAreaId)
		{
			// rowCount is written as 1 whatever the number of records in bos.
			writer.Write("rowCount", 1);
			RecordDataWriter.WriteMetaInfo(writer, "metainfo", outputFields, infoAreaId);
			writer.WriteArrayStart("rows");
			foreach (IBusinessObject businessObject in bos)
				RecordDataWriter.WriteRow(writer, outputFields, businessObject);
			writer.WriteArrayEnd();
		}

		private static void WriteMetaInfo(IChannelWriter writer, string tagName, IEnumerable<OutputField> outputFields, SortedDictionary<string, SyncLinkInfo> syncLinks, IQueryStatement queryStatement)
		{
			// Writes metainfo as an array holding one array: the info area id, then the field ids
			// or null, then the link column names or null.
			writer.WriteArrayStart(tagName);
			writer.WriteArrayStart(null);
			writer.Write(queryStatement.Root.InfoAreaId);
			if (outputFields != null)
			{
				writer.WriteArrayStart(null);
				foreach (OutputField outputField in outputFields)
					writer.Write(outputField.FieldId);
				writer.WriteArrayEnd();
			}
			else
				writer.WriteNull();
			if (syncLinks != null)
			{
				writer.WriteArrayStart(null);
				foreach (string columnName in syncLinks.Keys)
					writer.Write(columnName);
				writer.WriteArrayEnd();
			}
			else
				writer.WriteNull();
			writer.WriteArrayEnd();
			writer.WriteArrayEnd();
		}

		private static void WriteMetaInfo(IChannelWriter writer, string tagName, IEnumerable<OutputField> outputFields, string infoAreaId)
		{
			writer.WriteArrayStart(tagName);
			writer.WriteArrayStart(null);
			writer.Write(infoAreaId);
			if (outputFields != null)
			{
				writer.WriteArrayStart(null);
				foreach (OutputField outputField in outputFields)
					writer.Write(outputField.FieldId);
				writer.WriteArrayEnd();
			}
			else
				writer.WriteNull();
			// Linked blocks carry no link columns, so that slot is always null.
			writer.WriteNull();
			writer.WriteArrayEnd();
			writer.WriteArrayEnd();
		}

		/// <summary>
		/// Joins one data set tree under queryNode as a child and recurses into its children. A
		/// link filter goes through ApplyOptionalFilterToNode first, so the data set is then joined
		/// under that filtered node rather than directly under queryNode.
		/// </summary>
		private void ApplyOptionalDataSetToNode(IQueryNode queryNode, DataSetNodeTree dataSetNodeTree)
		{
			IQueryNode targetNode = queryNode;
			string filterName = null;
			int linkId = -1;
			OfflineDataSet dataSet = dataSetNodeTree.DataSet;
			if (dataSetNodeTree.DataSetLink != null)
			{
				filterName = dataSetNodeTree.DataSetLink.FilterName;
				linkId = dataSetNodeTree.DataSetLink.LinkId;
			}
			// A filter name made of a single space counts as no filter, and so does a name the
			// filter service cannot resolve.
			if (!string.IsNullOrEmpty(filterName) && filterName != " " && this._configurationSession.GetUnitService<IFilterService>().GetFilter(filterName, UnitLookupOptions.ConfigurationHierarchy) != null)
				targetNode = this.ApplyOptionalFilterToNode(targetNode, queryNode.InfoAreaId, filterName);
			// A different info area is always joined; the same info area needs a positive link id,
			// otherwise InvalidOperationException is thrown. A link id of 0 is still set on a join
			// to a different info area.
			if (dataSet.InfoAreaId != queryNode.InfoAreaId || linkId > 0)
			{
				targetNode = targetNode.Join(QueryLinkType.Child, dataSet.InfoAreaId);
				if (linkId >= 0)
					targetNode.LinkId = linkId;
			}
			else
				throw new InvalidOperationException("Cannot apply data set with the same info area id and without link id.");
			// The record id after the '.' is split into 32-bit halves: the first key field gets
			// the high half and the second the low half. For 21474836487 that is 5 and 7. Any
			// further key fields are ignored, and the first assignment replaces any filter already
			// on the target node.
			if (!string.IsNullOrEmpty(dataSetNodeTree.KeyConditionForRecordIdentification) && dataSetNodeTree.KeyInfo != null)
			{
				long recordId = RecordId.FromString(dataSetNodeTree.KeyConditionForRecordIdentification.Split('.')[1]).ToInt64();
				long highPart = recordId >> 32;
				long lowPart = recordId & uint.MaxValue;
				int filteredKeyFields = 0;
				foreach (int id in Enumerable.Select<KeyFieldSchema, int>((IEnumerable<KeyFieldSchema>)dataSetNodeTree.KeyInfo.Fields, (Func<KeyFieldSchema, int>)(f => f.FieldId)))
				{
					if (filteredKeyFields == 0)
					{
						targetNode.Filter = Filter.Compare(Filter.Field(id), ComparisonOperator.Equal, Filter.Value(highPart.ToString()));
						++filteredKeyFields;
					}
					else
					{
						targetNode.Filter = Filter.And(targetNode.Filter, Filter.Compare(Filter.Field(id), ComparisonOperator.Equal, Filter.Value(lowPart.ToString())));
                        break;
					}
				}
			}
			// The same rules as for the root apply, except that the single-filter shortcut also
			// requires the tree to have no children.
			if (!dataSetNodeTree.SkipConditions && dataSet.Filter != null && dataSet.Filter.Length != 0)
			{
				if (dataSet.Filter.Length == 1 && dataSet.Filter[0].FilterType == "Filter" && (dataSetNodeTree.ChildNodes == null || dataSetNodeTree.ChildNodes.Count == 0))
				{
					QueryDefinition filter = this._configurationSession.GetUnitService<IFilterService>().GetFilter(dataSet.Filter[0].FilterName, UnitLookupOptions.ConfigurationHierarchy);
					if (filter != null)
						this.ApplyFixedFilter(targetNode, filter);
				}
				else
				{
					foreach (OfflineDataSetFilter dataSetFilter in dataSet.Filter)
					{
						if (dataSetFilter.FilterType == "Filter")
							this.ApplyOptionalFilterToNode(targetNode, dataSet.InfoAreaId, dataSetFilter.FilterName);
					}
				}
			}
			// A child is followed only when the schema has that link id between the target's info
			// area and the child's info area and the link is a parent reference, standard or
			// parent link. Missing links are logged; other link types are skipped without a
			// message.
			if (dataSetNodeTree.ChildNodes == null)
				return;
			foreach (DataSetNodeTree childNodeTree in dataSetNodeTree.ChildNodes)
			{
				IInfoAreaSchema infoAreaSchema = this._services.Get<ICrmBaseSession>().DatabaseSchema[targetNode.InfoAreaId];
				ILinkSchema linkedInfoArea = infoAreaSchema.GetLinkedInfoArea(childNodeTree.DataSet.InfoAreaId, childNodeTree.DataSetLink.LinkId, true);
				if (linkedInfoArea == null)
					Log.Current.Warning(LogFacilities.Sync, string.Format(CultureInfo.InvariantCulture, "no link #{0} between {1} and {2} -> parentDataSet ignored", new object[3]
					{
						childNodeTree.DataSetLink.LinkId,
						infoAreaSchema.InfoAreaId,
						childNodeTree.DataSet.InfoAreaId
					}));
				else if (linkedInfoArea.LinkType == InfoAreaLinkType.ParentReference || linkedInfoArea.LinkType == InfoAreaLinkType.Standard || linkedInfoArea.LinkType == InfoAreaLinkType.Parent)
					this.ApplyOptionalDataSetToNode(targetNode, childNodeTree);
			}
		}

		/// <summary>
		/// Each row is written as a single-element array holding [infoAreaId, recordId, values or
		/// null, links or null, 1]. A deleted row becomes [infoAreaId, recordId, null, null, 0].
		/// deletedFieldIndex is a field id passed to Get, and -1 turns the check off.
		/// </summary>
		private static void WriteRow(IChannelWriter writer, IEnumerable<OutputField> outputFields, SortedDictionary<string, SyncLinkInfo> syncLinks, IResultSetRow row, int deletedFieldIndex)
		{
			writer.WriteArrayStart(null);
			IBusinessObject businessObject = ((IEnumerable<IBusinessObject>)row).FirstBusinessObjectOrDefault();
			writer.WriteArrayStart(null);
			writer.Write(businessObject.InfoArea.InfoAreaId);
			writer.Write(businessObject.RecordId.ToString());
			bool isDeleted = false;
			if (deletedFieldIndex >= 0)
			{
				string deletedValue = businessObject.Get(deletedFieldIndex);
				// Only the value "TRUE", compared after upper-casing in the current culture, marks
				// a row as deleted.
				isDeleted = !string.IsNullOrEmpty(deletedValue) && deletedValue.ToUpper(CultureInfo.CurrentCulture) == "TRUE";
			}
			if (isDeleted)
			{
				writer.WriteNull();
				writer.WriteNull();
				writer.Write(0);
			}
			else
			{
				if (outputFields != null)
				{
					writer.WriteArrayStart(null);
					foreach (OutputField outputField in outputFields)
						writer.Write(outputField.GetRawValue(businessObject));
					writer.WriteArrayEnd();
				}
				else
					writer.WriteNull();
				if (syncLinks != null)
				{
					writer.WriteArrayStart(null);
					foreach (SyncLinkInfo syncLinkInfo in syncLinks.Values)
					{
						// Joined links send the record id of the business object at the link's
						// join index, or an empty string when no valid linked record came back.
						if (syncLinkInfo.ComputeWithLinkRecord && row != null)
						{
							IBusinessObject bo = ((IIndexedCollection<IBusinessObject>)row)[syncLinkInfo.BusinessObjectIndex];
							if (bo != null && !bo.RecordId.IsInvalid)
								writer.Write(((IIndexedCollection<IBusinessObject>)row)[syncLinkInfo.BusinessObjectIndex].RecordId.ToString());
							else
								writer.Write(string.Empty);
						}
						else
						{
							ILinkSchema link = syncLinkInfo.Link;
							// This link id writes two entries, the first source field and a record
							// id built from the second and third, so its column takes two slots in
							// the link array.
							if (link.LinkId == 126)
							{
								string firstSourceValue = businessObject.Get(link.LinkFields[0].SourceFieldId);
								writer.Write(firstSourceValue);
								writer.Write(RecordTools.ToRecordId(businessObject, link.LinkFields[1].SourceFieldId, link.LinkFields[2].SourceFieldId));
							}
							else
							{
								if (link.LinkFields.Length == 1)
								{
									writer.Write(businessObject.Get(link.LinkFields[0].SourceFieldId));
								}
								else if (link.LinkFields.Length == 2)
								{
									writer.Write(RecordTools.ToRecordId(businessObject, link.LinkFields[0].SourceFieldId, link.LinkFields[1].SourceFieldId));
								}
								else
								{
									writer.Write(syncLinkInfo.ComposeLinkInfo(businessObject));
								}
							}
						}
					}
					writer.WriteArrayEnd();
				}
				else
					writer.WriteNull();
				writer.Write(1);
			}
			writer.WriteArrayEnd();
			writer.WriteArrayEnd();
		}

		private static void WriteRow(IChannelWriter writer, IEnumerable<OutputField> outputFields, IBusinessObject bo)
		{
			// Null objects and objects without an info area are skipped without output, which can
			// leave fewer rows than bos.
			if (bo == null || bo.InfoArea == null)
				return;
			writer.WriteArrayStart(null);
			writer.WriteArrayStart(null);
			writer.Write(bo.InfoArea.InfoAreaId);
			writer.Write(bo.RecordId.ToString());
			if (outputFields != null)
			{
				writer.WriteArrayStart(null);
				foreach (OutputField outputField in outputFields)
					writer.Write(outputField.GetRawValue(bo));
				writer.WriteArrayEnd();
			}
			else
				writer.WriteNull();
			// The link slot is always null and the row flag always 1, because deleted-row
			// detection does not apply to linked records.
			writer.WriteNull();
			writer.Write(1);
			writer.WriteArrayEnd();
			writer.WriteArrayEnd();
		}
	}
}
