/*
 * Serves language setting units built from login language entities. Listing yields only the login
 * languages that are exportable, decided per entity with the help of an export language looked up
 * by the same id. A setting can be found by name within a scope, or by language uid. For a uid,
 * the language cache maps it to a language whose id is then searched for in this configuration and
 * its parents in turn. Each hit becomes a unit with image file names, description, display order
 * and a CRM language uid.
 */
using System;
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Units;
using update.Lib.Contracts;

namespace update.Configuration.UnitServices
{
	[UnitService(typeof(ILanguageSettingService), typeof(LanguageSetting), UnitType.LanguageSetting)]
	internal sealed class LanguageSettingService : UnitServiceBase<LanguageSetting>, ILanguageSettingService
	{
		/// <summary>
		/// Export languages are searched in this or a parent configuration with caching,
		/// independent of the scope used for the login languages.
		/// </summary>
		private static readonly EntityLookupOptions<ExportLanguage> _defaultExportLanguageLookupOptions = new EntityLookupOptions<ExportLanguage>(EntityLookupScope.ThisOrParentConfiguration, CachePolicy.UseCache);

		public LanguageSettingService()
			: base(UnitType.LanguageSetting) { }

		public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
		{
			IConfiguration config = this.Configuration;
			EntityLookupOptions<LoginLanguage> options = lookupOptions.ToEntityLookupOptions<LoginLanguage>();
			// The method is an iterator, so the export language lookups run lazily as the caller
			// enumerates.
			IEnumerable<LoginLanguage> entities = EntityHierarchy.GetEntities(config, options);
			foreach (LoginLanguage entity in entities)
			{
				ExportLanguage exportLanguage;
				// The boolean result is not checked; the null test below is what separates a found
				// export language from a miss.
				EntityHierarchy.TryGetById(config, entity.Id, _defaultExportLanguageLookupOptions, out exportLanguage);

				bool exportable;
				// An existing export language decides; otherwise a nonzero Export value on
				// the login language makes it exportable. For example, an export language with
				// Exportable false and Export 1 is not listed.
				if (exportLanguage != null)
					exportable = exportLanguage.Exportable;
				else
					exportable = entity.Export != 0;
				if (exportable)
					yield return CreateUnitUid(entity.Name);
			}
		}

		public LanguageSetting GetUnit(LanguageUid languageUid)
		{
			// Lookups by uid always use the whole configuration hierarchy; this overload takes no
			// scope.
			EntityLookupOptions<LoginLanguage> options = UnitLookupOptions.ConfigurationHierarchy.ToEntityLookupOptions<LoginLanguage>();
			// An unknown uid gives no language, and the method returns null without searching any
			// configuration.
			Language language = Caches.LanguageCache.Current.TryGetLanguage(languageUid);
			if (language != null)
			{
				// Configurations are tried in the order GetConfigurations returns them, and the
				// first one holding a login language with this id wins; the unit is built against
				// that configuration, not necessarily this one.
				foreach (IConfiguration config in EntityHierarchy.GetConfigurations(this.Configuration, EntityLookupScope.ThisOrParentConfiguration))
				{
					LoginLanguage entity;
					if (EntityHierarchy.TryGetById(config, language.Id, options, out entity))
						return BuildLanguageSetting(config, entity);
				}
			}
			return null;
		}

		public override LanguageSetting GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			return BuildLanguageSetting(this.Configuration, unitName.UnitName, scope);
		}

		private static LanguageSetting BuildLanguageSetting(IConfiguration config, String name, UnitLookupOptions scope)
		{
			EntityLookupOptions<LoginLanguage> options = scope.ToEntityLookupOptions<LoginLanguage>();
			LoginLanguage entity;
			if (EntityHierarchy.TryGetByName(config, name, options, out entity) == false)
				return null;
			return BuildLanguageSetting(config, entity);
		}

		private static LanguageSetting BuildLanguageSetting(IConfiguration config, LoginLanguage entity)
		{
			var result = new LanguageSetting
			             {
			             	ActiveImageFilename = entity.ActiveImageFilename,
			             	ImageFilename = entity.ImageFileName,
			             	CrmLanguage = new LanguageUid((LanguageCode)entity.CrmLanguageId, entity.CrmLanguageNo),
			             	Name = entity.Name,
			             	Description = entity.Description,
			             	DisplayOrder = entity.DisplayOrder,
			             };
			result.Init(config, UnitType.LanguageSetting, entity);
			return result;
		}
	}
}
