using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using update.Lib.Collections;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Lib.Tools;
using update.Lib.Logging;
using update.Launcher.Contracts;

namespace update.Lib.Services.Internationalization {
  /// <summary>
  /// Provides static internationalization methods.
  ///<para>Loads the xml translation resources and provide methods to translate
  /// panorama module aliases into their labeled texts.</para>
  /// </summary>
  /// <example language="c#">
  /// In your unit test setup call the following method where 'UserInterfaceHandler' is the
  /// class that extends this class and contains your actual tests:
  /// <code>
  /// UserInterfaceHandler.LoadTranslations(new[] { Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Resources\Texts\Panorama.texts.eng.xml") });
  /// </code>
  /// </example>
  public abstract class InternationalizationBase : IInternationalization, IDisposable {
    /// <summary>
    /// A null or empty language and this marker both mean the fallback language, whose keys are
    /// stored with this prefix, e.g. "./Save".
    /// </summary>
    private const string FallbackLanguage = ".";
    /// <summary>
    /// Code reported for the fallback language in language lists and treated as already being the
    /// fallback when a lookup misses.
    /// </summary>
    private const string FallbackLanguageIsoCode = "eng";
    private readonly LogFacility _uiLogFacility;
    private readonly LanguageResourcesProvider _languageResourcesProvider;
    /// <summary>
    /// Gets or sets the language.
    /// </summary>
    /// <value>
    /// The language.
    /// </value>
    public abstract string Language { get; set; }

    /// <summary>
    /// Keys are "language/alias" compared ordinally, so both language code and alias are case
    /// sensitive here.
    /// </summary>
    private readonly LockedDictionary<string, string> _translations = new LockedDictionary<string, string>(new Dictionary<string, string>(StringComparer.Ordinal));
    /// <summary>
    /// Per instance, so a language is loaded at most once into this instance's own dictionary.
    /// </summary>
    private readonly HashSet<string> LoadedLanguages = new HashSet<string>();

    /// <summary>
    /// Initializes a new instance of the <see cref="InternationalizationBase"/> class.
    /// </summary>
    /// <param name="assemblyTools">The assembly tools.</param>
    /// <param name="uiLogFacility">The user interface log facility.</param>
    protected InternationalizationBase(AssemblyToolsBase assemblyTools, LogFacility uiLogFacility) {
      EnableAutoLoad = true;
      _languageResourcesProvider = new LanguageResourcesProvider(assemblyTools);
      _uiLogFacility = uiLogFacility;
    }

    /// <summary>
    /// Gets or sets a value indicating whether to automatically load internal translated text resources for the current language.
    /// </summary>
    /// <value>
    /// <c>true</c> if automatic loading; otherwise, <c>false</c>.
    /// </value>
    public bool EnableAutoLoad { get; set; }

    /// <summary>
    /// Gets list of distinct language ISO codes (three letter names) available as languages for the translation.
    /// </summary>
    public IList<string> BuildLanguages() {
      var result = _languageResourcesProvider
        .LanguageResourceNames
        .Select(name => {
          var language = LanguageResourcesProvider.NameToLanguage(name);
          // Resources without a language suffix, e.g. "Panorama.texts.xml", are listed as the
          // fallback code.
          return IsFallbackLanguage(language) ? FallbackLanguageIsoCode : language;
        })
        .Distinct()
        .ToList();

      // get current language and fallback to eng language code
      string currentLanguage = Language;
      // A null or empty current language is shown as the fallback code.
      if (IsFallbackLanguage(currentLanguage))
        currentLanguage = FallbackLanguageIsoCode;

      // if currentLanguage is not in list already, add it at the first position
      if (result.All(l => string.Compare(l, currentLanguage, StringComparison.OrdinalIgnoreCase) != 0))
        result.Insert(0, currentLanguage);

      return result;
    }

    /// <summary>
    /// Gets the translation for the alias.
    /// </summary>
    /// <param name="language">The language.</param>
    /// <param name="alias">The alias.</param>
    /// <param name="default">The default value if no translation was found.</param>
    /// <returns></returns>
    public string GetTranslation(string language, string alias, string @default) {
      // A null language means the current Language property.
      if (language == null)
        language = Language;
      
      if (EnableAutoLoad)
        AutoLoad(language);

      string translation = GetTranslationInternal(language, alias);
      // A missing translation gives null, which falls through to the default; an empty or
      // whitespace translation is returned as it stands.
      return ReplacePlaceholders(language, translation) ?? @default;
    }

    /// <summary>
    /// Adds a translation for a specific alias. Any existing translation will be overridden.
    /// </summary>
    /// <param name="language">The language the translation should be added for.</param>
    /// <param name="alias">The alias to which the translation applies.</param>
    /// <param name="translation">The translation.</param>
    public void AddTranslation(string language, string alias, [CanBeNull] string translation) {
      string key = MakeKey(language, alias);
      // Passing null removes the alias instead of storing a null value.
      if (translation == null) {
        _translations.Remove(key);
        return;
      }

      _translations[key] = translation;
    }

    /// <summary>
    /// Loads the translations from an XML document. Existing translations for the specified language will be overwritten.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="language">The language the translations should be added for.</param>
    public void LoadTranslations([NotNull] string fileName, string language) {
      if (fileName == null)
        throw new ArgumentNullException("fileName");

      // A missing file is ignored silently, not reported.
      if (!File.Exists(fileName))
        return;

      using (FileStream stream = File.OpenRead(fileName)) {
        LoadTranslations(stream, language);
      }
    }

    /// <summary>
    /// Loads the translations from an XML document stream. Existing translations for the specified language will be overwritten.
    /// </summary>
    /// <param name="stream">The xml text resources stream to be loaded.</param>
    /// <param name="language">The language the translations should be added for.</param>
    public void LoadTranslations([NotNull] Stream stream, string language) {
      if (stream == null)
        throw new ArgumentNullException("stream");
      var doc = new XmlDocument();
      // No resolver, so external entities and DTDs in the resource are not fetched.
      doc.XmlResolver = null;
      doc.Load(stream);
      LoadTranslationsFromXml(doc, language);
    }

    /// <summary>
    /// Loads the translations from an XML document. Existing translations for the specified language will be overwritten.
    /// </summary>
    /// <param name="doc">The xml text resources document to be loaded.</param>
    /// <param name="language">The language the translations should be added for.</param>
    public void LoadTranslationsFromXml(XmlDocument doc, string language) {
      if (doc == null || doc.DocumentElement == null)
        throw new FileLoadException("The XmlDocument is null or empty. Make sure the XmlDocument exists and contains the text elements!");

      // Only Entry elements under this exact absolute path are read; other document layouts load
      // nothing.
      XmlNodeList textNodes = doc.DocumentElement.SelectNodes("/pslXMLExportImport/pslTransList/Entry");

      if (textNodes == null)
        return;

      foreach (XmlNode node in textNodes) {
        if (node == null || node.Attributes == null || node.Attributes["Id"] == null)
          continue;
        
        string id = node.Attributes["Id"].InnerText;
        string text = node.InnerText;
        // Entries with a blank Id or blank text are skipped, so a blank text cannot override an
        // existing one.
        if (string.IsNullOrWhiteSpace(id) || string.IsNullOrWhiteSpace(text))
          continue;

        AddTranslation(language, id, text);
      }
    }

    private void AutoLoad(string language) {
      // The fallback resources are always loaded first so lookups in any language can fall back to
      // them.
      LoadTranslationsLanguage(null);
      if (language != null) {
        LoadTranslationsLanguage(language);
      }
    }

    private void LoadTranslationsLanguage(string language) {
      string unifiedLanguage = language ?? FallbackLanguage;
      // The set may be used from several threads, so access is serialized by locking it.
      lock (LoadedLanguages) {
        if (LoadedLanguages.Contains(unifiedLanguage))
          return;
        // HINT: Languages are appended to avoid that removed resources with missing "parent" resource can remove a texts in UI.
        //       Translations are filled only by input XML and don't need to be removed.
        try {
          IEnumerable<Stream> languageStreams = _languageResourcesProvider.GetLanguageStreams(language);
          foreach (var stream in languageStreams) {
            try {
              LoadTranslations(stream, language);
            } finally {
              stream.Close();
            }
          }
        } finally {
          // The language is marked loaded even if reading a resource throws, so a broken resource
          // is not retried on every lookup.
          LoadedLanguages.Add(unifiedLanguage);
        }
      }
    }

    private string GetTranslationInternal(string language, string alias) {
      string key = MakeKey(language, alias);

      string result = GetTranslationInternal(key);
      if (result == null) {
        // Only a non-fallback language falls back; the fallback language itself has nothing
        // further to try.
        if (!IsFallbackLanguage(language)) {
          // No warning for the fallback code, whose texts come from the fallback resources anyway.
          if (string.Compare(language, FallbackLanguageIsoCode, StringComparison.OrdinalIgnoreCase) != 0) {
            Log.Current.WarningFormat(_uiLogFacility, "Text for key '{0}' could not be found!", key);
          }
          result = GetTranslationInternal(MakeKey(null, alias));
        }
      }
      return result;
    }

    private string GetTranslationInternal(string key) {
      string translation;
      return !_translations.TryGetValue(key, out translation) ? null : translation;
    }

    private string ReplacePlaceholders(string language, string translation) {
      if (string.IsNullOrWhiteSpace(translation))
        return translation;

      // search for every placeholder {<value>}, where value can be an alias or a number
      return translation.FormatVar(placeholder => {
        // check if placeholder is not a number, but an alias
        if (!placeholder.IsDigit()) {
          // Placeholders may name other aliases, resolved recursively through placeholders in the
          // nested text too; an alias whose text refers back to itself is not detected.
          var result = GetTranslationInternal(language, placeholder);
          if (result != null)
            return result;
        }

        // Numeric placeholders, e.g. "{0}", and unknown aliases are kept only unless they have a
        // special mapping.
        string internalAlias = PlaceholderToAlias(placeholder);
        if (internalAlias == null)
          return "{" + placeholder + "}"; // keep placeholder in translation, if it could not be resolved

        // A mapped alias without a translation becomes an empty string rather than staying as a
        // placeholder.
        return GetTranslationInternal(language, internalAlias) ?? string.Empty;
      });
    }

    private static string PlaceholderToAlias(string placeholder) {
      if (string.CompareOrdinal(placeholder, "Product") == 0)
        return "ProductTitle";
      if (string.CompareOrdinal(placeholder, "ProductWeb") == 0)
        return "ProductTitleWeb";

      return null;
    }

    private static string MakeKey(string language, string alias) {
      // Example: MakeKey("deu", "Save") gives "deu/Save"; MakeKey(null, "Save") gives "./Save".
      return (IsFallbackLanguage(language) ? FallbackLanguage : language) + "/" + alias;
    }

    private static bool IsFallbackLanguage(string language) {
      return string.IsNullOrEmpty(language) || string.CompareOrdinal(language, FallbackLanguage) == 0;
    }

    /// <summary>
    /// Gets the combined codes with names.
    /// </summary>
    /// <param name="isoLanguages">The iso languages.</param>
    /// <returns></returns>
    public static IEnumerable<KeyValuePair<string, string>> ToCodesWithNames(IEnumerable<string> isoLanguages) {
      CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);

      foreach (var isoLanguage in isoLanguages) {
        // Codes without a matching culture keep the code itself as the display name.
        var culture = cultures.FirstOrDefault(c => string.Compare(c.ThreeLetterISOLanguageName, isoLanguage, StringComparison.OrdinalIgnoreCase) == 0);
        yield return new KeyValuePair<string, string>(isoLanguage, culture == null ? isoLanguage : culture.DisplayName);
      }
    }

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose() {
      _translations.Dispose();
      GC.SuppressFinalize(this);
    }
  }
}
