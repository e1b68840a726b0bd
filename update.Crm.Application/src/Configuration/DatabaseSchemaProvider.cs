/*
 * Builds a list of info-area descriptions from the database schema and catalogs services found
 * through a service locator, including fields, catalog numbers, sortability and links that are not
 * deprecated. The parameterless BuildSchema chooses where that locator comes from: a "Maintenance"
 * special-user session if that name is configured, otherwise the current session, otherwise a
 * "Special" special-user session. Any session it creates is disposed once the list is built. Init
 * must run before the parameterless BuildSchema, because it stores the application object that
 * BuildSchema uses, and Dispose clears that object.
 */
namespace update.Crm.Configuration
{
	using update.Configuration.Contracts.Maintenance;
	using update.Crm.Contracts;
	using update.Crm.Contracts.Catalogs;
	using update.Crm.Contracts.Schema;
	using update.Crm.Core.Contracts;
	using update.Crm.Extensions;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Annotations;
	using update.Lib.Contracts.Services;
	using update.Lib.ComponentModel;
	using update.Lib.Extensions;
	using Crm.Contracts.Services;
	using System;
	using System.Collections.Generic;
	using System.Globalization;

	[Export(typeof(IDatabaseSchemaProvider), Scope = "update/Application/Crm")]
	internal sealed class DatabaseSchemaProvider : IDatabaseSchemaProvider, IInitAndDisposableService
	{
		private ICrmBaseApplication _application;
		private bool _isDisposed;

		[NotNull]
		public IList<InfoAreaSchema> BuildSchema()
		{
			// The result is a fully built List, so disposing the maintenance session on return
			// does not affect it.
			if (this._application.SpecialUserNames.ContainsKey("Maintenance"))
			{
				using (ICrmBaseSession maintenanceSession = this._application.CreateSpecialUserSession("Maintenance"))
				{
					return this.BuildSchema(maintenanceSession.Services);
				}
			}
			// The current session is used only when no "Maintenance" user is configured, and it is
			// not disposed here because this method did not create it.
			IServiceContainer current = Session.Current;
			if (current != null)
			{
				return this.BuildSchema(current);
			}
			using (ICrmBaseSession specialSession = this._application.CreateSpecialUserSession("Special"))
			{
				return this.BuildSchema(specialSession.Services);
			}
		}

		[NotNull]
		public IList<InfoAreaSchema> BuildSchema([NotNull] IServiceLocator services)
		{
			if (services == null)
			{
				throw new ArgumentNullException("services");
			}
			List<InfoAreaSchema> infoAreaSchemas = new List<InfoAreaSchema>();
			IDatabaseSchema databaseSchema = services.Get<IDatabaseSchema>();
			ICatalogsService catalogsService = services.Get<ICatalogsService>();
			foreach (string infoAreaId in databaseSchema.InfoAreaIds)
			{
				IInfoAreaSchema item = databaseSchema[infoAreaId];
				// A SchemaItem vertical makes every field in the info area base, through the check
				// further down.
				bool verticals = item.Verticals == InfoAreaVerticalTypes.SchemaItem;
				bool isBaseInfoArea = verticals;
				string infoAreaIdBase = null;
				// Only a non-virtual info area keeps its base id and counts as base; a virtual one
				// gets a null InfoAreaIdBase.
				if (!string.IsNullOrEmpty(item.InfoAreaIdBase) && !item.IsVirtualInfoArea)
				{
					infoAreaIdBase = item.InfoAreaIdBase;
					isBaseInfoArea = true;
				}
				InfoAreaSchema infoAreaSchema = new InfoAreaSchema()
				{
					InfoAreaIndex = item.InfoAreaIndex,
					InfoAreaId = item.InfoAreaId,
					InfoAreaLabel = item.InfoAreaLabel,
					InfoAreaIdBase = infoAreaIdBase
				};
				// The label falls back first to the name and then to the id, so it is never left
				// empty when the id is set.
				if (string.IsNullOrEmpty(infoAreaSchema.InfoAreaLabel))
				{
					infoAreaSchema.InfoAreaLabel = item.InfoAreaName;
				}
				if (string.IsNullOrEmpty(infoAreaSchema.InfoAreaLabel))
				{
					infoAreaSchema.InfoAreaLabel = item.InfoAreaId;
				}
				infoAreaSchemas.Add(infoAreaSchema);
				List<FieldSchema> fieldSchemas = new List<FieldSchema>();
				foreach (IFieldSchema field in item.Fields)
				{
					FieldSchema fieldSchema = new FieldSchema()
					{
						Label = field.Label,
						Id = field.Name,
						FieldId = field.FieldId
					};
					// A field with FieldId 12 and FieldIdBase 0 gets FieldIdBase 12.
					fieldSchema.FieldIdBase = (field.FieldIdBase > 0 ? field.FieldIdBase : field.FieldId);
					// -1 means the field is not a catalog field; CatalogParentFieldId below uses
					// the same marker.
					fieldSchema.CatalogNo = (!field.IsCatalog() ? -1 : field.CatalogNo);
					FieldSchema addedField = fieldSchema;
					// The numeric enum value is turned into a char and stored as a one-character
					// string.
					char dataType = (char)((int)field.DataType);
					fieldSchema.DataType = dataType.ToString(CultureInfo.InvariantCulture);
					fieldSchema.CatalogParentFieldId = (!field.HasParentCatalog() ? -1 : field.CatalogParentFieldId);
					fieldSchema.IsBase = (verticals ? true : field.FieldIdBase > 0);
					addedField.CatalogNoBase = addedField.CatalogNo;
					// Only SubTableLabel catalog fields can take the core catalog number; every
					// other field keeps CatalogNoBase equal to CatalogNo.
					if (addedField.CatalogNo >= 0 && field.DataType == FieldDataType.SubTableLabel)
					{
						ICatalog catalog = catalogsService.TryGetCatalog(CatalogUid.From(field));
						if (catalog != null && catalog.CatalogNoCore > 0)
						{
							addedField.CatalogNoBase = catalog.CatalogNoCore;
						}
					}
					fieldSchemas.Add(addedField);
					// isBaseInfoArea never resets inside the loop, so one base field is enough to
					// mark the whole info area as base.
					if (addedField.IsBase)
					{
						isBaseInfoArea = true;
					}
					if (isBaseInfoArea)
					{
						infoAreaSchema.IsBase = true;
					}
					// The listed types are sortable, and continue skips the false assignment
					// below.
					switch (field.DataType)
					{
						case FieldDataType.Text:
						case FieldDataType.Other:
						case FieldDataType.SubTableLabel:
						case FieldDataType.MixedCatalog:
						case FieldDataType.BLOB:
						case FieldDataType.Integer:
						case FieldDataType.Currency:
						{
							addedField.Sortable = true;
							continue;
						}
					}
					addedField.Sortable = false;
				}
				infoAreaSchema.Fields = fieldSchemas;
				List<LinkSchema> linkSchemas = new List<LinkSchema>();
				foreach (ILinkSchema linkedInfoArea in item.GetLinkedInfoAreas(false))
				{
					// Deprecated links are left out of the result entirely.
					if ((linkedInfoArea.Flags & LinkSchemaFlags.Deprecated) != LinkSchemaFlags.None)
					{
						continue;
					}
					LinkSchema linkSchema = new LinkSchema()
					{
						LinkId = linkedInfoArea.LinkId,
						LinkName = string.Format(CultureInfo.InvariantCulture, "Link #{0}", new object[] { linkedInfoArea.LinkId }),
						TargetInfoAreaId = linkedInfoArea.DestinationInfoAreaId,
						LinkType = (int)linkedInfoArea.LinkType
					};
					linkSchemas.Add(linkSchema);
				}
				infoAreaSchema.Links = linkSchemas;
			}
			return infoAreaSchemas;
		}

		public void Init(IServiceLocator services)
		{
			if (services == null)
			{
				throw new ArgumentNullException("services");
			}
			// A second Init call throws instead of replacing the stored application.
			if (this._application != null)
			{
				throw new InvalidOperationException("The service has already been initialized.");
			}
			this._application = services.Get<ICrmBaseApplication>();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only an explicit Dispose clears the application reference; the finalizer path only sets
		/// the flag.
		/// </summary>
		private void Dispose(bool isDisposing)
		{
			if (!this._isDisposed)
			{
				if (isDisposing)
				{
					this._application = null;
				}
			}
			this._isDisposed = true;
		}

		~DatabaseSchemaProvider()
		{
			this.Dispose(false);
		}
	}
}
