/*
 * Supports the initialization of ident fields. It opens a default user session set to the catalog
 * base language and hands out catalog caches, loaded once per catalog number and kept apart for
 * fixed and variable catalogs. The overloads that take a field check the field's data type in the
 * database schema before returning the cache of its catalog. Dispose releases the session and the
 * session's services.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Schema.Virtual
{
	internal sealed class VirtualInitializer : IDisposable
	{
		private readonly IDatabaseSchema _schema;
		private readonly IServiceLocator _services;
		private readonly LanguageUid _catalogBaseLanguage;
		private ICrmBaseSession _session;
		/// <summary>
		/// Two maps because a fixed and a variable catalog can share a number; each is keyed by
		/// catalog number.
		/// </summary>
		private readonly Dictionary<int, CatalogCache> _fixedCatalogCaches = new Dictionary<int, CatalogCache>();
		private readonly Dictionary<int, CatalogCache> _variableCatalogCaches = new Dictionary<int, CatalogCache>();

		internal VirtualInitializer(IServiceLocator services)
		{
			_services = services;
			_schema = _services.Get<IDatabaseService>().Schema;
			var languages = _services.Get<ILanguagesService>();
			_catalogBaseLanguage = languages.CatalogBaseLanguage;
			var app = _services.Get<ICrmBaseApplication>();
			_session = app.CreateDefaultUserSession();
			// Setting the session to the catalog base language keeps it in line with the values
			// loaded below, which also ask for that language.
			_session.Language = _catalogBaseLanguage;
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);

			// The session is set to null below, so a second Dispose does nothing.
			if (_session == null)
				return;
			// The session's services are taken before the session is disposed and are disposed
			// after it.
			var services = _session.Services;
			_session.Dispose();
			_session = null;
			services.Dispose();
		}

		public CatalogCache GetFixedCatalogCache(int catalogNo)
		{
			CatalogCache cache;
			// Only the first request for a number loads values; later requests reuse the cache.
			if (_fixedCatalogCaches.TryGetValue(catalogNo, out cache))
				return cache;
			var uid = new CatalogUid(catalogNo, true);
			cache = new CatalogCache(uid, GetCatalogValues(uid));
			_fixedCatalogCaches.Add(catalogNo, cache);
			return cache;
		}

		public CatalogCache GetVariableCatalogCache(int catalogNo)
		{
			CatalogCache cache;
			if (_variableCatalogCaches.TryGetValue(catalogNo, out cache))
				return cache;
			var uid = CatalogUid.Variable(catalogNo);
			cache = new CatalogCache(uid, GetCatalogValues(uid));
			_variableCatalogCaches.Add(catalogNo, cache);
			return cache;
		}

		public CatalogCache GetFixedCatalogCache(string infoAreaId, int fieldId)
		{
			// The field's schema supplies both the type check and the catalog number.
			var fieldSchema = _schema[infoAreaId][fieldId];
			if (fieldSchema.DataType != FieldDataType.FixCat)
			{
				throw new System.InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "field #{0} of infoarea #{1} is not a fixed catalog", fieldId, infoAreaId));
			}
			return GetFixedCatalogCache(fieldSchema.CatalogNo);
		}

		public CatalogCache GetVariableCatalogCache(string infoAreaId, int fieldId)
		{
			var fieldSchema = _schema[infoAreaId][fieldId];
			if (fieldSchema.DataType != FieldDataType.VarCat)
			{
				throw new System.InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "field #{0} of infoarea #{1} is not a variable catalog", fieldId, infoAreaId));
			}
			// A catalog parent field id of 0 or more marks a hierarchical catalog, which is
			// rejected.
			if (fieldSchema.CatalogParentFieldId >= 0)
			{
				throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "field #{0} of infoarea #{1}: hierarchical catalogs are not supported for virtual datamodel fields", fieldId, infoAreaId));
			}
			return GetVariableCatalogCache(fieldSchema.CatalogNo);
		}

		private IEnumerable<ICatalogValue> GetCatalogValues(CatalogUid uid)
		{
			// Loads the values through the session's catalogs service, in the catalog base
			// language.
			return _session.Services.Get<ICatalogsService>().GetValues(uid, _catalogBaseLanguage);
		}
	}
}
