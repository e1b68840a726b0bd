/*
 * Resolves catalog codes to catalog values for a requested language, reading them through one
 * lazily created special-user session whose language is the catalog base language. Each lookup
 * first reads the base-language values. When a display language can be resolved and differs from
 * the session language, it also reads that language and overlays its texts by code. The display
 * language falls back from the requested one to a cached maintenance-user language, then to the
 * current session's language. Init must run before any lookup, because the session is created from
 * the stored application, and all session use is serialized by locking the instance.
 */
using update.Configuration.Contracts.Maintenance;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Linq;
using update.Lib.Logging;
using update.Lib.ComponentModel;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace update.Crm.Configuration.Maintenance
{
	/// <summary>
	/// A resolver for catalog value codes to catalog values.
	/// </summary>
	[Export(typeof(ICatalogsProvider), Scope = "update/Application/Crm")]
	internal sealed class CatalogsProvider : ICatalogsProvider, IInitAndDisposableService, IInitable, IDisposable
	{
		/// <summary>
		/// Gets catalog values from a catalog identified by its number and a language.
		/// </summary>
		IList<CatalogValue> ICatalogsProvider.GetCatalogValues(int catalogNo, LanguageUid languageUid)
		{
			if (_isDisposed)
			{
				throw new ObjectDisposedException("CatalogsProvider");
			}

			ICatalogValueCollection baseLanguageValues = null;
			ICatalogValueCollection languageValues = null;

			lock (this)
			{
				ICrmBaseSession session = GetOrCreateSession();
				ICatalogsService service = session.Services.Get<ICatalogsService>();
				CatalogUid catalogUid = CatalogUid.Variable(catalogNo);

				// A failure here is logged and swallowed unless it corrupts state. If the base
				// read failed, the method returns null; if only the translated read failed, the
				// untranslated base values are still returned.
				try
				{
					baseLanguageValues = service.GetValues(catalogUid);

					languageUid = BuildDisplayLanguage(languageUid);

					// The second read is skipped when the display language equals the session
					// language, because the base values were already read in that language.
					if (languageUid.IsValid && session.Language != languageUid)
					{
						languageValues = service.GetValues(catalogUid, languageUid);
					}
				}
				catch (Exception e)
				{
					if (e.IsCorruptingState())
					{
						throw;
					}

					Log.Current.Error(LogFacilities.Default, e.Message);
				}
			}

			return BuildValues(baseLanguageValues, languageValues);
		}

		/// <summary>
		/// Gets catalog values from a catalog identified by its number and a language.
		/// </summary>
		IList<CatalogValue> ICatalogsProvider.GetCatalogValues(int catalogNo, int parentValue, LanguageUid languageUid)
		{
			if (_isDisposed)
			{
				throw new ObjectDisposedException("CatalogsProvider");
			}

			ICatalogValueCollection baseLanguageValues = null;
			ICatalogValueCollection languageValues = null;

			lock (this)
			{
				ICrmBaseSession session = GetOrCreateSession();
				ICatalogsService service = session.Services.Get<ICatalogsService>();
				CatalogUid catalogUid = CatalogUid.Variable(catalogNo);

				try
				{
					// The parent value goes into both reads, so the base and translated lists are
					// filtered alike and their codes line up in the merge.
					baseLanguageValues = service.GetValues(catalogUid, parentValue);

					languageUid = BuildDisplayLanguage(languageUid);

					if (languageUid.IsValid && session.Language != languageUid)
					{
						languageValues = service.GetValues(catalogUid, parentValue, languageUid);
					}
				}
				catch (Exception e)
				{
					if (e.IsCorruptingState())
					{
						throw;
					}

					Log.Current.Error(LogFacilities.Default, e.Message);
				}
			}

			return BuildValues(baseLanguageValues, languageValues);
		}

		/// <summary>
		/// Gets fixed catalog values from a catalog identified by its number and a language.
		/// </summary>
		IList<CatalogValue> ICatalogsProvider.GetFixedCatalogValues(int catalogNo, LanguageUid languageUid)
		{
			if (_isDisposed)
			{
				throw new ObjectDisposedException("CatalogsProvider");
			}

			ICatalogValueCollection baseLanguageValues = null;
			ICatalogValueCollection languageValues = null;

			lock (this)
			{
				ICrmBaseSession session = GetOrCreateSession();
				ICatalogsService service = session.Services.Get<ICatalogsService>();
				// This builds a fixed catalog uid; otherwise the flow matches the two
				// variable-catalog lookups.
				CatalogUid catalogUid = CatalogUid.Fixed(catalogNo);

				try
				{
					baseLanguageValues = service.GetValues(catalogUid);

					languageUid = BuildDisplayLanguage(languageUid);

					if (languageUid.IsValid && session.Language != languageUid)
					{
						languageValues = service.GetValues(catalogUid, languageUid);
					}
				}
				catch (Exception e)
				{
					if (e.IsCorruptingState())
					{
						throw;
					}

					Log.Current.Error(LogFacilities.Default, e.Message);
				}
			}

			return BuildValues(baseLanguageValues, languageValues);
		}

		/// <summary>
		/// Initializer.
		/// </summary>
		public void Init(IServiceLocator services)
		{
			if (services == null)
			{
				throw new ArgumentNullException("services");
			}

			// A second Init is refused so the application behind an already created session is not
			// swapped.
			if (_application != null)
			{
				throw new InvalidOperationException("The service has already been initialized.");
			}

			_application = services.Get<ICrmBaseApplication>();
		}

		/// <summary>
		/// Releases all resources held by this instance.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		#region non-public members

		private void Dispose(bool isDisposing)
		{
			if (!_isDisposed)
			{
				// Only an explicit Dispose releases the session and the application. The finalizer
				// path just marks the instance disposed.
				if (isDisposing)
				{
					if (_session != null)
					{
						_session.Dispose();
						_session = null;
					}

					_application = null;
				}
			}

			_isDisposed = true;
		}

		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		private ICrmBaseSession GetOrCreateSession()
		{
			if (_session != null)
			{
				return _session;
			}

			// The session is cached for the provider's lifetime, and its language is pinned to the
			// catalog base language, so every base read returns base-language texts.
			_session = _application.CreateSpecialUserSession("Special");

			ILanguagesService languages = _application.Services.Get<ILanguagesService>();

			_session.Language = languages.CatalogBaseLanguage;

			return _session;
		}

		~CatalogsProvider()
		{
			Dispose(false);
		}

		private LanguageUid BuildDisplayLanguage(LanguageUid language)
		{
			if (language.IsValid)
			{
				return language;
			}

			// The maintenance language is computed once and cached even when invalid, so a missing
			// maintenance user is not looked up again. An invalid result then falls through to the
			// current session's language.
			if (!_maintenanceLanguageUid.HasValue)
			{
				_maintenanceLanguageUid = BuildMaintenanceLanguage();
			}

			language = _maintenanceLanguageUid.Value;

			return (language.IsValid) ? language : BuildSessionLanguage();
		}

		private LanguageUid BuildMaintenanceLanguage()
		{
			LanguageUid language = LanguageUid.Invalid;

			string userName;

			// Without a configured maintenance user name, no session is opened and Invalid is
			// returned.
			if (!_application.SpecialUserNames.TryGetValue("Maintenance", out userName))
			{
				return language;
			}

			using (ICrmBaseSession session = _application.CreateSpecialUserSession("Maintenance"))
			{
				language = session.Language;
			}

			return language;
		}

		private static LanguageUid BuildSessionLanguage()
		{
			IServiceContainer container = Session.Current;

			// Outside a current session there is no language to fall back to, so Invalid is
			// returned and the caller skips the translated read.
			if (container == null)
			{
				return LanguageUid.Invalid;
			}

			ICrmBaseSession session = container.Get<ICrmBaseSession>();

			return session.Language;
		}

		private static IList<CatalogValue> BuildValues(IEnumerable<ICatalogValue> baseLanguageValues, ICatalogValueCollection languageValues)
		{
			if (baseLanguageValues == null)
			{
				return null;
			}

			// DefaultText keeps the base text while MergeLanguage may replace Text. For example,
			// base code 3 "Red" with a translated code 3 "Rot" yields Text "Rot" and DefaultText
			// "Red".
			var values = baseLanguageValues.Select(entry => new CatalogValue { Code = entry.Code, TenantNo = entry.TenantNo, Text = entry.Text, ExternalKey = entry.ExternalKey, DefaultText = entry.Text }).ToList();

			if (languageValues != null)
			{
				MergeLanguage(values, languageValues);
			}

			return values;
		}

		private static void MergeLanguage(IEnumerable<CatalogValue> target, ICatalogValueCollection source)
		{
			foreach (CatalogValue value in target)
			{
				ICatalogValue languageValue;

				// Codes missing from the translated collection keep their base text, so a
				// partially translated catalog still yields a full list.
				if (source.TryFromCode(value.Code, out languageValue))
				{
					value.Text = languageValue.Text;
				}
			}
		}

		private bool _isDisposed;
		private ICrmBaseApplication _application;
		private ICrmBaseSession _session;
		private LanguageUid? _maintenanceLanguageUid;
		#endregion
	}

}
