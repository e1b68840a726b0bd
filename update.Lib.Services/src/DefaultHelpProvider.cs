/*
 * Finds a local HTML help page for a request and returns it as a topic. GetHelp only checks the
 * uri for null, so every request looks for the same page, index.htm. HelpMatcher holds the options
 * and help path for one call. It tries the requested language first, then the fallback language,
 * then English. Before it checks each language folder, AssertLanguageFolder may extract a newer
 * zip package for that language into the help root. The lock for that step is taken on the
 * provider type, so all instances share it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;

using update.Lib.Compression.Zip;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Lib.Services {///<summary>Implements a default help provider.</summary>
	[Export(Name = "HelpProvider/Help", Scope = "$transient")]
	internal sealed class DefaultHelpProvider : IHelpProvider, IDisposable {
		private bool _isDisposed;///<summary>Initializes a new instance of the <see cref="DefaultHelpProvider"/> class.</summary>
		public DefaultHelpProvider() {
			// The default help root is a "help" folder under the application base directory.
			// Callers can replace it through HelpPath.
			HelpPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "help");
		}///<summary>Gets or sets the path to the downloaded help files.</summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public string HelpPath { get; set; }///<summary>Gets the help topics.</summary>
			///<param name="services">Services available to the provider.</param>
			///<param name="uri">Help topic uri.</param>
			///<param name="options">Required options.</param>
			///<returns>Requested help topics.</returns>
		public ICollection<HelpTopic> GetHelp(IServiceLocator services, Uri uri, GetHelpOptions options) {
			if (uri == null)
				throw new ArgumentNullException("uri", "Failed to get help! 'Uri' must not be null.");
			if (options == null)
				options = new GetHelpOptions();
			// The list ends up empty when no page is found, or holds the single index topic.
			var topics = new List<HelpTopic>();
			var matcher = new HelpMatcher { Options = options, HelpPath = HelpPath };
			var indexTopic = matcher.OnMatch("index.htm");
			if (indexTopic != null)
				topics.Add(indexTopic);
			return topics;
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing) {
			// Check to see if disposing has already been called.
			if (!_isDisposed) {
			}
			// The flag is set on every call, so calling Dispose more than once has no further
			// effect.
			_isDisposed = true;
		}

		private class HelpMatcher {
			public string HelpPath { get; set; }
			public GetHelpOptions Options { get; set; }
			public HelpTopic OnMatch([NotNull] string fileName) {
				var language = Options.Language;
				var topic = BuildPage(fileName, language);
				if (topic != null)
					return topic;
				// The fallback is only tried when it differs from the requested language. After
				// this block, language holds the last language tried.
				if (!language.Equals(Options.FallbackLanguage)) {
					language = Options.FallbackLanguage;
					topic = BuildPage(fileName, language);
					if (topic != null)
						return topic;
				}
				// English is tried only when neither the requested language nor the last language
				// tried is English. For example, a request for German with a French fallback tries
				// German, then French, then English. A request for English with a German fallback
				// tries English, then German, and stops.
				if (!language.Equals(LanguageUids.Eng)) {
					if (!Options.Language.Equals(LanguageUids.Eng)) {
						topic = BuildPage(fileName, LanguageUids.Eng);
						if (topic != null)
							return topic;
					}
				}
				Log.Current.Warning(LogFacilities.Default, string.Format("Help page '{0}' does not exist!", fileName));
				// In debug mode a placeholder topic is returned, marked MISSING. Its Url points to
				// where the page would be in the requested language's folder.
				if (Options.Debug) {
					var url = new Uri(Path.Combine(HelpPath ?? string.Empty, Path.Combine(Options.Language.Code.ToString(), fileName))).AbsoluteUri;
					return new HelpTopic { Name = fileName, Language = Options.Language, Title = fileName + " **MISSING**", Url = url };
				}
				return null;
			}

			private HelpTopic BuildPage([NotNull] string fileName, LanguageUid language) {
				// AssertLanguageFolder runs first so that a pending zip package is extracted
				// before File.Exists checks the folder.
				var filePath = Path.Combine(AssertLanguageFolder(HelpPath, language), fileName);
				if (!File.Exists(filePath))
					return null;
				return new HelpTopic { Name = fileName, Language = language, Url = new Uri(filePath).AbsoluteUri };
			}

			[NotNull]
			private static string AssertLanguageFolder(string helpPath, LanguageUid language) {
				helpPath = helpPath ?? string.Empty;
				var code = language.Code.ToString();
				var folderPath = Path.Combine(helpPath, code);
				// The package for language code X is expected at online_help_X.zip, next to the X
				// folder.
				var zipFilePath = Path.Combine(helpPath, @"online_help_" + code + @".zip");
				var zip = new FileInfo(zipFilePath);
				if (!zip.Exists)
					return folderPath;
				var folder = new DirectoryInfo(folderPath);
				var exists = folder.Exists;
				// Extraction happens when the folder is missing, or when the zip was written after
				// the folder was last changed.
				var unzip = exists
					? zip.LastWriteTime > folder.LastWriteTime
					: true;
				if (!unzip)
					return folderPath;
				lock (typeof(DefaultHelpProvider)) {
					try {
						Log.Current.Info(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "Unzipping help package '{0}' into folder '{1}' ...", zipFilePath, folder));
						if (!exists) {
							folder.Create();
						}
						else {
							// An existing folder is emptied first, so no files from an older
							// package remain.
							folder.DeleteContents();
						}
						// The package is extracted into the help root, not into the language
						// folder, so the entry paths inside the archive decide where the files end
						// up.
						ZipTools.Unzip(zipFilePath, helpPath);
						Log.Current.Info(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "Unzipped help package '{0}' into folder '{1}'!", zipFilePath, folder));
					}
					catch (Exception error) {
						// A failed extraction is only logged. The folder path is still returned,
						// and BuildPage then uses whatever files exist.
						Log.Current.Warning(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "Failed to unzip help package '{0}' into folder '{1}'! Continuing ....", zipFilePath, folder), error);
						// do not fail
					}
				}
				return folderPath;
			}
		}
	}
}
