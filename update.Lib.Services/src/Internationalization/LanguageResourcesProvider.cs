/*
 * Finds translation XML resources whose names end in ".texts.xml" or ".texts.<letters>.xml". It
 * searches resources embedded in the launcher and plugin assemblies, and files under
 * Resources\Texts in the application base directory. LanguageResourceNames lists every match, and
 * GetLanguageStreams opens the matches for one language. Names without a language part form the
 * fallback set, selected when the requested language is null or empty. All results are lazy, so
 * assemblies and the directory are scanned again on each enumeration.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using update.Lib.Tools;
using update.Lib.ComponentModel;

namespace update.Lib.Services.Internationalization {

  /// <summary>
  /// Provides resource streams containing texts in several languages.
  /// </summary>
  public class LanguageResourcesProvider {
    /// <summary>
    /// "Panorama.texts.eng.xml" yields language "eng", while "Panorama.texts.xml" matches with the
    /// language group unset; matching ignores case and is anchored at the end.
    /// </summary>
    private static readonly Regex RegexLanguageName = new Regex(@"\.texts(?:\.(?<language>[a-zA-Z]+))?\.xml$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
    private readonly AssemblyToolsBase _assemblyTools;

    public LanguageResourcesProvider(AssemblyToolsBase assemblyTools) {
      _assemblyTools = assemblyTools;
    }

    [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
    public static string NameToLanguage(string name) {
      Match match = RegexLanguageName.Match(name);
      if (!match.Success)
        return null;
      // An unset group has an empty Value, so fallback names give "" and non-matching names give
      // null; "X.texts.ENG.xml" gives "eng".
      return match.Groups["language"]?.Value.ToLowerInvariant();
    }

    /// <summary>
    /// Embedded streams come first, then files; each file is opened only when enumeration reaches
    /// it, and the caller must close every stream.
    /// </summary>
    public IEnumerable<Stream> GetLanguageStreams(string language) {
      // from embedded resources
      foreach (var stream in GetLanguageResourceStreams(language))
        yield return stream;

      // from plugin directory
      foreach (var fileName in GetLanguageFileNames(language))
        yield return File.OpenRead(fileName);
    }

    /// <summary>
    /// Gets the names of the embedded and file based text localization resources.
    /// </summary>
    /// <value>
    /// The text localization resource names.
    /// </value>
    public IEnumerable<string> LanguageResourceNames {
        get {
            // Load translations from embedded resources
            foreach (Assembly assembly in ResourceAssemblies) {
                string[] resourceNames = assembly.GetManifestResourceNames();
                foreach (string resourceName in resourceNames) {
                    if (!IsLanguageName(resourceName))
                        continue;

                    yield return resourceName;
                }
            }

            // Load translations from plugin path
            FileInfo[] files = GetLanguageFiles();
            // A missing directory ends the list after the embedded names; file names here carry no
            // path, unlike GetLanguageFileNames.
            if (files == null)
                yield break;

            foreach (FileInfo file in files) {
                string fileName = file.Name;
                if (!IsLanguageName(fileName))
                    continue;

                yield return fileName;
            }
        }
    }

    private IEnumerable<Assembly> ResourceAssemblies {
        get {
            // main assembly (update.Launcher)
            yield return _assemblyTools.LauncherAssembly;

            // catalog assemblies
            var hostEnv = HostingEnvironment.Current;
            // Plugin assemblies are searched only when a hosting environment exists; one assembly
            // is yielded once per plugin whose type lives in it.
            if (hostEnv == null)
                yield break;

            foreach (var plugIn in hostEnv.PlugIns) {
                yield return plugIn.GetType().Assembly;
            }
        }
    }

    private static FileInfo[] GetLanguageFiles() {
      var languagePath = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "Texts"));
      // The "*.xml" filter is broad; names without the texts pattern are dropped later by
      // IsLanguageName.
      return languagePath.Exists ? languagePath.GetFiles("*.xml") : null;
    }

    private static IEnumerable<string> GetLanguageFileNames(string language) {
      var files = GetLanguageFiles();
      if (files == null)
        yield break;

      foreach (FileInfo file in files) {
        if (!IsLanguageName(file.Name, language))
          continue;

        yield return file.FullName;
      }
    }

    private IEnumerable<Stream> GetLanguageResourceStreams(string language) {
      // Load translations from embedded resources
      foreach (Assembly assembly in ResourceAssemblies) {
        string[] resourceNames = assembly.GetManifestResourceNames();
        foreach (string resourceName in resourceNames) {
          if (!IsLanguageName(resourceName, language))
            continue;

          var resourceStream = assembly.GetManifestResourceStream(resourceName);
          if (resourceStream != null)
            yield return resourceStream;
        }
      }
    }

    private static bool IsLanguageName(string name) {
      return RegexLanguageName.IsMatch(name);
    }

    private static bool IsLanguageName(string name, string language) {
      if (!IsLanguageName(name))
        return false;
      string nameToLanguage = NameToLanguage(name);
      // With language null, "X.texts.xml" matches and "X.texts.eng.xml" does not; with "eng", only
      // the latter matches, regardless of case.
      if (string.IsNullOrEmpty(nameToLanguage) && string.IsNullOrEmpty(language))
        return true;
      return string.Compare(nameToLanguage, language, StringComparison.OrdinalIgnoreCase) == 0;
    }
  }
}
