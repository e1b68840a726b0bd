/*
 * Builds the set of fields and links to synchronize for one client data model table. The
 * constructor looks up the table's info area schema and reads two enterprise-only skip flags. It
 * copies the table's fields into a map keyed by field id, then matches each table link against the
 * schema's linked info areas. For each matched link, its source fields either become sync fields
 * or are gathered as extra output fields. The properties only read the state the constructor
 * builds.
 */
using System;
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using IConfiguration = update.Configuration.Contracts.IConfiguration;

namespace update.Mobile.Services.Synchronization
{
	internal class SyncInfoAreaInfo
	{
		/// <summary>
		/// Keyed by FieldId, so Fields yields in ascending id order; a duplicate FieldId in the
		/// table's fields makes Add throw.
		/// </summary>
		private SortedDictionary<int, ClientDataModelField> _syncFields;

		/// <summary>
		/// Stays null unless some link key field is not already a sync field, in which case
		/// ImplicitLinkFields yields nothing.
		/// </summary>
		private List<int> _additionalOutputFields;

		private List<SyncLinkData> _syncLinks;

		private IInfoAreaSchema _infoAreaSchema;

		private ClientDataModelTable _dataModelTable;

		private int _allowJoinFieldLinks;

		internal IEnumerable<ClientDataModelField> Fields
		{
			get
			{
				foreach (ClientDataModelField current in this._syncFields.Values)
				{
					yield return current;
				}
			}
		}

		internal IEnumerable<int> ImplicitLinkFields
		{
			get
			{
				if (this._additionalOutputFields != null)
				{
					foreach (int current in this._additionalOutputFields)
					{
						yield return current;
					}
				}
			}
		}

		internal IEnumerable<SyncLinkData> Links
		{
			get
			{
				foreach (SyncLinkData current in this._syncLinks)
				{
					yield return current;
				}
			}
		}

		internal int LinkCount
		{
			get
			{
				return this._syncLinks.Count;
			}
		}

		internal int FieldCount
		{
			get
			{
				return this._syncFields.Count;
			}
		}

		internal IInfoAreaSchema Schema
		{
			get
			{
				return this._infoAreaSchema;
			}
		}

		internal ClientDataModelTable ClientDataModelTable
		{
			get
			{
				return this._dataModelTable;
			}
		}

		internal bool SkipLinkedFields { get; }

		internal bool SkipChildInfoAreasAndFieldRights { get; }

		internal SyncInfoAreaInfo(ClientDataModelTable dataModelTable, IServiceLocator serviceLocator, int allowJoinFieldLinks)
		{
			this._infoAreaSchema = serviceLocator.Get<ICrmBaseSession>().DatabaseSchema[dataModelTable.InfoAreaId];
			this._dataModelTable = dataModelTable;
			this._allowJoinFieldLinks = allowJoinFieldLinks;
			IConfiguration configuration = serviceLocator.Get<IConfigurationSession>().Configuration;
			bool isEnterpriseVersion = serviceLocator.Get<ILicenseService>().IsEnterpriseVersion;
			// Each flag is true only for the enterprise version with the config value set; the
			// config value defaults to false.
			this.SkipLinkedFields = (isEnterpriseVersion && configuration.GetWebConfigValue("Sync.SkipLinkedFields", false));
			this.SkipChildInfoAreasAndFieldRights = (isEnterpriseVersion && configuration.GetWebConfigValue("Sync.SkipChildInfoAreasAndFieldRights", false));
			this._syncFields = new SortedDictionary<int, ClientDataModelField>();
			SortedDictionary<int, int> sortedDictionary = new SortedDictionary<int, int>();
			this._syncLinks = new List<SyncLinkData>();
			if (dataModelTable.Fields != null && dataModelTable.Fields.Length > 0)
			{
				ClientDataModelField[] fields = dataModelTable.Fields;
				for (int i = 0; i < fields.Length; i++)
				{
					ClientDataModelField clientDataModelField = fields[i];
					this._syncFields.Add(clientDataModelField.FieldId, clientDataModelField);
				}
			}
			// With SkipLinkedFields set, no links are recorded, so LinkCount is 0 and
			// ImplicitLinkFields stays empty.
			if (!this.SkipLinkedFields && dataModelTable.Links != null && dataModelTable.Links.Length > 0)
			{
				// Lookup keyed by destination info area and link id, keeping the first schema on
				// duplicate keys; table links with no match are dropped.
				IDictionary<Tuple<string, int>, ILinkSchema> dictionary = this._infoAreaSchema.GetLinkedInfoAreas(true).ToDictionaryFirstKeyWins((ILinkSchema linkSchema) => new Tuple<string, int>(linkSchema.DestinationInfoAreaId, linkSchema.LinkId));
				bool genericLinkSeen = false;
				ClientDataModelLink[] links = dataModelTable.Links;
				for (int j = 0; j < links.Length; j++)
				{
					ClientDataModelLink clientDataModelLink = links[j];
					ILinkSchema linkSchema;
					if (dictionary.TryGetValue(new Tuple<string, int>(clientDataModelLink.RelatedInfoAreaId, clientDataModelLink.LinkId), out linkSchema))
					{
						SyncLinkData syncLinkData = new SyncLinkData(clientDataModelLink, new SyncLinkInfo(linkSchema, serviceLocator, this._allowJoinFieldLinks));
						this._syncLinks.Add(syncLinkData);
						// Join or compute links need their source fields as real sync fields, so
						// missing non-negative ids get a field built from the id alone.
						if (syncLinkData.SyncLinkInfo.JoinLinkFields || syncLinkData.SyncLinkInfo.ComputeWithLinkRecord)
						{
							foreach (DataModelLinkField linkField in syncLinkData.LinkSchema.LinkFields)
							{
								if (linkField.SourceFieldId >= 0 && !this._syncFields.ContainsKey(linkField.SourceFieldId))
								{
									this._syncFields.Add(linkField.SourceFieldId, new ClientDataModelField(linkField.SourceFieldId));
								}
							}
						}
						else if (syncLinkData.SyncLinkInfo.HasColumn)
						{
							bool addKeyFields = true;
							// IDAR generic links add no key fields, and of the other generic links
							// only the first does; with two non-IDAR generic links, the first sets
							// genericLinkSeen and adds its fields, and the second adds none.
							if (syncLinkData.HasGenericLinkColumn)
							{
								if (syncLinkData.IsIDARGenericLink)
								{
									addKeyFields = false;
								}
								else
								{
									if (genericLinkSeen)
									{
										addKeyFields = false;
									}
									else
									{
										genericLinkSeen = true;
									}
								}
							}
							if (addKeyFields)
							{
								foreach (DataModelLinkField linkField in syncLinkData.LinkSchema.LinkFields)
								{
									if (linkField.SourceFieldId >= 0)
									{
										// Used as a sorted set, so a source field shared by
										// several links is kept once.
										sortedDictionary[linkField.SourceFieldId] = linkField.SourceFieldId;
									}
								}
							}
						}
					}
				}
				this._additionalOutputFields = null;
				// Runs after all links, so a key field that a later join link made a sync field is
				// still excluded; the rest are added in ascending id order.
				foreach (int current3 in sortedDictionary.Keys)
				{
					if (!this._syncFields.ContainsKey(current3))
					{
						if (this._additionalOutputFields == null)
						{
							this._additionalOutputFields = new List<int>();
						}
						this._additionalOutputFields.Add(current3);
					}
				}
			}
		}
	}
}
