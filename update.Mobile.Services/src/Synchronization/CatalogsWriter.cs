using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Core.Contracts;
using update.Lib;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Mobile.Services.Synchronization
{
	/// <summary>
	/// Writes catalog data to a channel based on a synchronization package.
	/// </summary>
	/// <remarks>
	/// <para>Response syntax:</para>
	/// <code>
	/// packageResponse: array(2)[fixedCatalogs, variableCatalogs]
	/// fixedCatalogs: array[fixedCatalog]
	/// fixedCatalog: array(3)[catalogNumber, values, updateTimestamp] where catalogNumber: int and values: array[value]
	/// variableCatalogs: array[variableCatalog]
	/// variableCatalog: array(3)[catalogNumber, values, updateTimestamp] or, for dependent catalogs, array(2)[catalogNumber, values] where catalogNumber: int and values: array[value]
	/// values: array[value]
	/// value: array(7)[id (==code + (parent << 16)), text, externalKey, tenant, parent, sortNumber, locked]
	/// id: int
	/// text: string
	/// externalKey: string
	/// tenant: int
	/// parent: int
	/// sortNumber: int
	/// locked: int (1 or 0)
	/// updateTimestamp: string (local date and time)
	/// </code>
	/// </remarks>
	internal sealed class CatalogsWriter
	{
		private readonly IServiceLocator _services;

		#region Constructors
		/// <summary>
		/// Initializes a new instance of <see cref="CatalogsWriter"/>.
		/// </summary>
		public CatalogsWriter(IServiceLocator services)
		{
			_services = services;
		}
		#endregion

		#region Write
		/// <summary>
		/// Writes the catalogs.
		/// </summary>
		public void Write(IChannelWriter writer, ClientDataModel dataModel, string sinceTimestamp)
		{
			// A null set means a full sync: every catalog is sent, fixed ones included.
			ISet<int> changedCatalogNumbers = null;
			if (!String.IsNullOrEmpty(sinceTimestamp))
			{
				// NOTE: get the catalog numbers of all catalog entries
				IFindResultsCollection changedCatalogs = _services.FromInfoArea("KA")
					.Select(0)
					.OrderBy(0 /* CatNo */)
					.Execute();
				if (changedCatalogs != null)
				{
					// Column 0 holds the catalog number, and 0 is used when it is empty.
					// Duplicates are removed because many entries share a catalog.
					changedCatalogNumbers = changedCatalogs.Select(c => c.GetInt32(0, 0)).Distinct().ToSet();
				}
			}

			// SortedList keys each catalog by number, so every catalog is written once, in
			// ascending order.
			var variableCatalogs = new SortedList<int, CatalogInfo>();
			var fixedCatalogs = new SortedList<int, CatalogInfo>();
			if (dataModel.Tables != null)
			{
				foreach (ClientDataModelTable dataModelTable in dataModel.Tables)
				{
					if (dataModelTable.Fields != null)
					{
						// Looked up once per table; field ids are then resolved within that info
						// area.
						IInfoAreaSchema infoArea = _services.Get<ICrmBaseSession>().DatabaseSchema[dataModelTable.InfoAreaId];
						foreach (ClientDataModelField dataModelField in dataModelTable.Fields)
						{
							IFieldSchema field = infoArea[dataModelField.FieldId];
							switch (field.DataType)
							{
								case FieldDataType.VariableCatalog:
									// NOTE: if we did not request the changed catalogs, or if the catalog was changed since the last sync, we add the catalog.
									if ((changedCatalogNumbers == null || changedCatalogNumbers.Contains(field.CatalogNo)) && 
										!variableCatalogs.ContainsKey(field.CatalogNo))
									{
										// A non-negative parent field id marks a dependent
										// catalog; its parent is the catalog of that parent field.
										if (field.CatalogParentFieldId >= 0)
										{
											var parentField = infoArea[field.CatalogParentFieldId];
											variableCatalogs.Add(field.CatalogNo, new CatalogInfo(field.CatalogNo, parentField.CatalogNo));
										}
										else
										{
											variableCatalogs.Add(field.CatalogNo, new CatalogInfo(field.CatalogNo, false));
										}
									}
									break;
								case FieldDataType.FixedCatalog:
									// NOTE: fixed catalogs are only added if we did not request the changed catalogs.
									if (changedCatalogNumbers == null && !fixedCatalogs.ContainsKey(field.CatalogNo))
									{
										fixedCatalogs.Add(field.CatalogNo, new CatalogInfo(field.CatalogNo, true));
									}
									break;
							}
						}
					}
				}
			}

			// An empty group is omitted rather than written as an empty array.
			if (fixedCatalogs.Count > 0)
			{
				writer.WriteArrayStart("fixedCatalogs");
				foreach (var catalogInfo in fixedCatalogs.Values)
					Write(writer, catalogInfo);
				writer.WriteArrayEnd();
			}
			if (variableCatalogs.Count > 0)
			{
				writer.WriteArrayStart("variableCatalogs");
				foreach (var catalogInfo in variableCatalogs.Values)
				{
					// A valid ParentUid is set only by the two-number constructor, that is, for
					// dependent catalogs.
					if (catalogInfo.ParentUid.IsValid)
						WriteDependentCatalog(writer, catalogInfo);
					else
						Write(writer, catalogInfo);
				}
				writer.WriteArrayEnd();
			}
		}

		/// <summary>
		/// Writes [catalogNo, values] with no timestamp. Values are grouped first by scope 0, then
		/// by each parent code.
		/// </summary>
		private void WriteDependentCatalog(IChannelWriter writer, CatalogInfo catalogInfo)
		{
			var svc = _services.Get<ICatalogsService>();
			writer.WriteArrayStart();
			writer.Write(catalogInfo.Uid.CatalogNo);
			writer.WriteArrayStart();
			var scopeValues = svc.GetValues(catalogInfo.Uid, 0);
			if (scopeValues.Count > 0)
				WriteCatalogValues(writer, scopeValues, 0);
			foreach (var parentValue in svc.GetValues(catalogInfo.ParentUid))
			{
				// Values belonging to a parent are looked up under the scope "#" plus the parent
				// code, for example "#12".
				scopeValues = svc.GetValues(catalogInfo.Uid, "#" + parentValue.Code.ToString(CultureInfo.InvariantCulture));
				if (scopeValues.Count > 0)
					WriteCatalogValues(writer, scopeValues, parentValue.Code);
			}
			writer.WriteArrayEnd();
			writer.WriteArrayEnd();
		}

		/// <summary>
		/// Writes [catalogNo, values, timestamp]; values are written as null when the catalog is
		/// empty.
		/// </summary>
		private void Write(IChannelWriter writer, CatalogInfo catalogInfo)
		{
			var svc = _services.Get<ICatalogsService>();
			writer.WriteArrayStart();
			writer.Write(catalogInfo.Uid.CatalogNo);
			var catalogValues = svc.GetValues(catalogInfo.Uid);
			if (catalogValues.Count == 0)
			{
				writer.WriteNull();
			}
			else
			{
				writer.WriteArrayStart();
				foreach (var catalogEntry in catalogValues)
				{
					writer.WriteArrayStart();
					writer.Write(catalogEntry.Code);
					writer.Write(catalogEntry.Text);
					writer.Write(catalogEntry.ExternalKey);
					writer.Write(catalogEntry.TenantNo);
					// Parent is always 0 for an independent catalog, so the id is the code itself.
					writer.Write(0);
					writer.Write(catalogEntry.SortNumber);
					writer.Write(catalogEntry.IsLocked ? 1 : 0);
					writer.WriteArrayEnd();
				}
				writer.WriteArrayEnd();
			}
			// The timestamp is set 10 seconds before now in local time, so changes made in that
			// window are picked up again by the next delta sync.
			writer.Write(DateTools.ToYYYYMMDD_HHMMSS(DateTime.Now.Subtract(TimeSpan.FromSeconds(10))));
			writer.WriteArrayEnd();
		}

		private static void WriteCatalogValues(IChannelWriter writer, IEnumerable<ICatalogValue> catalogEntries, int parentCatalogValue)
		{
			foreach (var catalogEntry in catalogEntries)
			{
				writer.WriteArrayStart();
				// The parent goes in the upper 16 bits. For example, code 5 under parent 3 gives 5
				// + 196608 = 196613. This stays unique only while codes stay below 65536.
				writer.Write(catalogEntry.Code + (parentCatalogValue << 16));
				writer.Write(catalogEntry.Text);
				writer.Write(catalogEntry.ExternalKey);
				writer.Write(catalogEntry.TenantNo);
				writer.Write(parentCatalogValue);
				writer.Write(catalogEntry.SortNumber);
				writer.Write(catalogEntry.IsLocked ? 1 : 0);
				writer.WriteArrayEnd();
			}
		}
		#endregion

		#region CatalogInfo
		private class CatalogInfo
		{
			/// <summary>
			/// Independent catalog; isFixed selects fixed or variable, and ParentUid stays at its
			/// default.
			/// </summary>
			public CatalogInfo(int catalogNo, bool isFixed = false) { Uid = new CatalogUid(catalogNo, isFixed); }
			public CatalogInfo(int catalogNr, int parentCatalogNo)
			{
				// Dependent catalogs are always variable, and so is their parent.
				Uid = CatalogUid.Variable(catalogNr);
				ParentUid = CatalogUid.Variable(parentCatalogNo);
			}

			public CatalogUid Uid { get; private set; }
			public CatalogUid ParentUid { get; private set; }
		}
		#endregion
	}
}
