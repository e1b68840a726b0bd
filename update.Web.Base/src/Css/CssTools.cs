/*
 * Compiles theme stylesheets from the application's styles folder into a .compiled folder and
 * caches each result by theme and path. Plain CSS goes through the library's CssCompiler and LESS
 * goes through dotless. BuildCss takes a lock on the type, refreshes the shared sprite manager for
 * the theme, and returns the cached CompiledCss unless the caller forces a rebuild or NeedsUpdate
 * reports a newer source file. Otherwise ExecuteCompiler finds the source by walking the
 * theme-name fallbacks and runs a compiler command. Both commands add automatic imports for
 * constants, matching framework files and sprites. Failures are written into the output as CSS
 * that shows the error over the page.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using dotless.Core;
using dotless.Core.Importers;
using dotless.Core.Input;
using dotless.Core.Loggers;
using dotless.Core.Parser;
using dotless.Core.Parser.Infrastructure.Nodes;
using dotless.Core.Parser.Tree;
using dotless.Core.Plugins;
using update.Lib;
using update.Lib.Collections;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Lib.Logging;
using update.Lib.Web.Css;
using update.Lib.Web.Css.Model;
using LogLevel = dotless.Core.Loggers.LogLevel;
using Rule = update.Lib.Web.Css.Model.Rule;

#endregion

namespace update.Web.Base.Css {
    /// <summary>Provides tools to handle CSS, e.g. compiling *.theme files.</summary>
    public static class CssTools {
        /// <summary>Specifies the file name pattern to use when generating the compiled CSS sprite CSS file.</summary>
        public const string CompiledCssSpriteCssFileNamePattern = "sprite-{0}.css";

        /// <summary>Specifies the file name pattern to use when generating the compiled CSS sprite CSS mixins file.</summary>
        public const string CompiledCssSpriteMixInsCssFileNamePattern = "sprite-{0}-mixins.css";

        /// <summary>Specifies the file name pattern to use when generating the compiled CSS sprite image file.</summary>
        public const string CompiledCssSpriteImageFileNamePattern = "u8-sprite-{0}.png";

        /// <summary>Specifies the folder name that contains compiled CSS files.</summary>
        public const string CssCompiledFolder = ".compiled";

        /// <summary>Specifies the folder name extension identifying a theme.</summary>
        public const string CssThemeExtension = ".theme";

        /// <summary>Specifies the folder name that contains CSS/LESS sprite image files.</summary>
        public const string SpritesFolder = ".sprites";

        /// <summary>
        /// Minimum time between two timestamp scans in NeedsUpdate. Inside this window a cached
        /// result is reused without reading any source file's write time, as long as the output
        /// file still exists.
        /// </summary>
        private static readonly TimeSpan _checkCompiledStylesEvery = TimeSpan.FromSeconds(5); // Check every 5 seconds

        /// <summary>
        /// Holds the compiled results keyed by strings such as "blue:forms/a.css" or "blue:root".
        /// Keys are compared ignoring case, so "Blue:root" and "blue:root" share one entry.
        /// </summary>
        private static readonly LockedDictionary<string, CompiledCss> _compiledStyles = new LockedDictionary<string, CompiledCss>(new Dictionary<string, CompiledCss>(StringComparer.OrdinalIgnoreCase));

        /// <summary>
        /// Sprite manager shared by all builds. It is created on the first build and set back to
        /// null by InvalidateCache. GetAutoImports and the import resolver read it when they
        /// resolve sprite imports.
        /// </summary>
        private static CssSpriteManager _sprites;

        #region Public methods

        /// <summary>Builds the CSS file with specified theme and path.</summary>
        /// <param name="theme">Theme to build the CSS file for.</param>
        /// <param name="path">Path of the CSS file inside the theme. If null is passed the main CSS file of the theme is built.</param>
        /// <returns>Returns the file name of the compiled CSS file.</returns>
        [NotNull]
        public static string BuildCss(string theme, string path) {
            // Passing false for force means a cached result is returned as long as it is still
            // current. The value returned is the full disk path of the output file.
            return BuildCss(theme, path, false).FileName;
        }

        /// <summary>Builds the relative URI to the main CSS file with specified theme.</summary>
        /// <param name="theme">Theme to build relative URI for.</param>
        /// <returns>Returns the relative URI to the main CSS file with specified theme.</returns>
        [NotNull]
        public static string BuildCss(string theme) {
            return BuildCss(theme, null, false).FileName;
        }

        /// <summary>Builds the relative URI to the main CSS file with specified theme.</summary>
        /// <param name="theme">Theme to build relative URI for.</param>
        /// <param name="path">
        /// Path to build relative URI for. If null is passed this method will return a URI to the first CSS file
        /// found in the specified theme (*.theme).
        /// </param>
        /// <returns>Returns the absolute URL to the generated CSS file.</returns>
        public static string BuildCssPath(string theme, string path) {
            // For example, BuildCssPath(".compiled", "blue.theme") gives
            // "<base>/styles/.compiled/blue.theme", which is the output root that ExecuteCompiler
            // uses.
            return BuildPath("styles", theme, path);
        }

        /// <summary>Builds the relative URI to the CSS theme folder with specified theme.</summary>
        /// <param name="theme">Theme to build relative URI for.</param>
        /// <param name="path">Specifies a relative path inside the CSS folder to build the URI for.</param>
        /// <returns>Returns the relative URI to the main CSS file with specified theme.</returns>
        public static string BuildCssThemePath(string theme, string path = "") {
            // Appends the theme extension, so theme "blue" maps to "<base>/styles/blue.theme".
            // With the default empty path the result is the theme folder itself.
            return BuildPath("styles", theme + CssThemeExtension, path);
        }

        /// <summary>Returns whether the specified CSS theme exists.</summary>
        /// <param name="theme">Theme to check exists for.</param>
        /// <returns>Returns whether the specified CSS theme exists.</returns>
        public static bool ExistsThemeFolder(string theme) {
            return Directory.Exists(BuildCssThemePath(theme));
        }

        /// <summary>Purges all compiled CSS cached information and the relevant disk cache.</summary>
        public static void InvalidateCache() {
            // Monitoring is stopped before the manager is disposed. The field is then nulled so
            // the next UpdateCssSprites call builds a fresh manager.
            if (_sprites != null) {
                _sprites.StopMonitoring();
                _sprites.Dispose();
                _sprites = null;
            }

            // Dropping the entries also drops their source lists. Every later BuildCss call
            // compiles again instead of trusting the old timestamps.
            _compiledStyles.Clear();

            // PurgeDirectory deletes only the contents of these folders, so the sprite and
            // compiled folders stay in place while their files and subfolders are removed.
            var folders = new[] {BuildPath("images", SpritesFolder), BuildPath("styles", CssCompiledFolder)};
            foreach (var folder in folders) {
                PurgeDirectory(folder);
            }
        }

        public static void CompileAll() {
            // The pattern "*" matches every top-level folder under styles, including framework
            // folders that lack the .theme extension.
            CompileAll("*");
        }

        public static void CompileAllThemes() {
            CompileAll("*" + CssThemeExtension);
        }

        /// <summary>Compiles the main CSS file of every styles folder matching the specified pattern.</summary>
        /// <param name="pattern">Search pattern for the folders inside the styles folder.</param>
        public static void CompileAll(string pattern) {
            var stylesFolder = BuildPath("styles");
            if (!Directory.Exists(stylesFolder)) {
                return;
            }

            // The folder name becomes the theme. Folder "blue.theme" gives theme "blue.theme" and
            // path "blue.theme.css". UriPathToFileNames then tries "blue.theme.theme" first and
            // falls back to "blue.theme", where the file is found. A .css main file wins over a
            // .less file, and force always recompiles.
            foreach (var folder in Directory.GetDirectories(stylesFolder, pattern, SearchOption.TopDirectoryOnly)) {
                var theme = Path.GetFileName(folder);
                var path = theme + ".css";
                if (File.Exists(Path.Combine(folder, path))) {
                    BuildCss(theme, path, true);
                } else {
                    path = theme + ".less";
                    if (File.Exists(Path.Combine(folder, path))) {
                        BuildCss(theme, path, true);
                    }
                }
            }
        }

        #endregion

        private static string BuildPath(params string[] segments) {
            // All paths resolve against the app domain's base directory. For example,
            // BuildPath("styles", "x") gives "<base>/styles/x".
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine(segments));
        }

        private static void UpdateCssSprites(string theme) {
            // The sprite output folder is created before the manager is built, and StartMonitoring
            // runs only when a new manager is made.
            if (_sprites == null) {
                var outputPath = BuildPath("images", SpritesFolder);
                FileSystemTools.AssertPath(outputPath);

                _sprites = new CssSpriteManager {OutputPath = outputPath, InputPath = BuildPath("images")};
                _sprites.StartMonitoring();
            }

            // Runs on every BuildCss call, inside its lock, so the sprite resources for the theme
            // are refreshed before any compile reads them.
            _sprites.Update(theme);
        }

        #region Methods

        [NotNull]
        private static CompiledCss BuildCss(string theme, string path, bool force) {
            // This lock makes builds, sprite updates and cache writes run one at a time across
            // threads, which keeps the cache dictionary and the shared sprite manager consistent
            // with each other.
            lock (typeof (CssTools)) {
                UpdateCssSprites(theme);

                CompiledCss compiledCss;
                // A null path stands for the theme's main file, so it is cached under
                // "theme:root".
                var cacheId = theme + ":" + (path ?? "root");
                if (_compiledStyles.TryGetValue(cacheId, out compiledCss)) {
                    // A forced call or a stale entry falls through to a full recompile. The new
                    // result then replaces the cached entry.
                    if (!force && !compiledCss.NeedsUpdate()) {
                        return compiledCss;
                    }

                    compiledCss.SourceFileNames.Clear();
                }

                compiledCss = ExecuteCompiler(theme, path);
                _compiledStyles[cacheId] = compiledCss;
                return compiledCss;
            }
        }

        private static CompiledCss ExecuteCompiler(string theme, string path) {
            // A null path selects the theme's main file, theme + ".css". Only these root builds
            // get the sprite CSS prepended, through IncludeCssSprites.
            var isRootSpecified = path == null;
            if (isRootSpecified) {
                path = theme + ".css";
            }

            // Outputs for theme "blue" land under "<base>/styles/.compiled/blue.theme", mirroring
            // the URI path below it.
            var baseDestinationDirectory = BuildCssPath(CssCompiledFolder, string.Format(CultureInfo.InvariantCulture, "{0}{1}", theme, CssThemeExtension));

            CompiledCss compiledCss;
            var outputFilePath = Path.Combine(baseDestinationDirectory, PathTools.UriToPath(path));
            // A path in a subfolder, such as "forms/a.css", is written to that subfolder.
            FileSystemTools.AssertPath(Path.GetDirectoryName(outputFilePath));
            // The first existing candidate wins. Within each folder .css is tried before .less,
            // and more specific theme folders are tried before their fallbacks.
            var sourceFilePath = UriPathToFileNames(theme, path).FirstOrDefault(File.Exists);
            if (sourceFilePath == null) {
                // The message names every candidate that was tried, so a missing file can be
                // traced from the page itself.
                var errorMessage = string.Format(CultureInfo.InvariantCulture,
                                                 "Failed to find CSS file for theme '{0}' and path '{1}'.\n\n" + "Tried the following file names:\n{2}\n\n" +
                                                 "The application will not look the way it should!",
                                                 theme,
                                                 path,
                                                 UriPathToFileNames(theme, path).Join("\r\n"));

                // The error stylesheet takes the output's place. Its CompiledCss lists no sources,
                // so after the check interval NeedsUpdate still returns false. It is rebuilt only
                // if the output is deleted, the build is forced or the cache is invalidated.
                File.WriteAllText(outputFilePath, ToErrorCss(errorMessage));
                compiledCss = new CompiledCss {FileName = outputFilePath, LastCheckForUpdate = DateTime.Now};
            } else {
                ExecuteCompilerCommand command;
                // The extension is compared ignoring case, so ".LESS" also goes to the dotless
                // command. Any other extension is handled as plain CSS.
                if (String.Compare(Path.GetExtension(sourceFilePath), ".less", StringComparison.OrdinalIgnoreCase) == 0) {
                    command = new ExecuteLessCompilerCommand {InputFileName = sourceFilePath, OutputFileName = outputFilePath, Theme = theme, UriPath = path, IncludeCssSprites = isRootSpecified};
                } else {
                    // Assume an Update CSS file
                    command = new ExecuteUpdateCompilerCommand {InputFileName = sourceFilePath, OutputFileName = outputFilePath, Theme = theme, UriPath = path, IncludeCssSprites = isRootSpecified};
                }

                // Execute writes the output file and returns the source list that NeedsUpdate
                // later checks.
                compiledCss = command.Execute();
            }

            _compiledStyles[path] = compiledCss;
            return compiledCss;
        }

        /// <summary>
        /// Yields the theme's color variables: those whose names start with "!u8-color-" and whose
        /// value is a ColorIdentifier. The sequence is empty when the main file is missing, is
        /// LESS, or defines no variables. Nothing is written to disk.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> GetColorTable(string theme) {
            var uriPath = theme + ".css";
            var sourceFilePath = UriPathToFileNames(theme, uriPath).FirstOrDefault(File.Exists);
            if (sourceFilePath == null) {
                yield break;
            }

            if (String.Compare(Path.GetExtension(sourceFilePath), ".less", StringComparison.OrdinalIgnoreCase) == 0) {
                yield break;
            }

            // No output file name is set, because ExecuteCompiler only returns the compiled
            // stylesheet. Sprites are left out since only the variables are read.
            var command = new ExecuteUpdateCompilerCommand {InputFileName = sourceFilePath, Theme = theme, UriPath = uriPath, IncludeCssSprites = false};

            var styleSheet = command.ExecuteCompiler();
            if (styleSheet.Variables == null) {
                yield break;
            }

            foreach (var variable in styleSheet.Variables) {
                // A variable with the prefix but a value that is not a color identifier is
                // skipped.
                if (variable.Name.StartsWith("!u8-color-")) {
                    var colorValue = variable.Value as ColorIdentifier;
                    if (colorValue != null) {
                        yield return new KeyValuePair<string, string>(variable.Name, colorValue.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Produces candidate source paths, from the most specific to the least specific. For theme
        /// "blue.dark" and "a.css" the order is: blue.dark.theme/a.css, blue.dark.theme/a.less,
        /// blue.dark/a.css, blue.dark/a.less, blue/a.css, blue/a.less. Then no dot remains and the
        /// loop stops.
        /// </summary>
        private static IEnumerable<string> UriPathToFileNames(string theme, string uriPath) {
            var cssBaseFolder = BuildPath("styles");
            var themeDirName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", theme, CssThemeExtension);

            while (true) {
                var themeDirectory = Path.Combine(cssBaseFolder, themeDirName);
                var fileName = Path.Combine(themeDirectory, uriPath);
                yield return fileName;

                var fileName2 = Path.ChangeExtension(fileName, ".less");
                // When uriPath already ends in .less, ChangeExtension returns the same string.
                // Skipping it avoids yielding the same candidate twice.
                if (String.CompareOrdinal(fileName, fileName2) != 0) {
                    yield return fileName2;
                }

                // Each pass strips the last dot segment of the folder name. The name without any
                // dot is the final candidate folder.
                var dotIndex = themeDirName.LastIndexOf('.');
                if (dotIndex < 0) {
                    break;
                }

                themeDirName = themeDirName.Substring(0, dotIndex);
            }
        }

        /// <summary>
        /// Sends warnings from the CSS parser and compiler to the Css log facility.
        /// </summary>
        private static void CssWarningAction(string warning) {
            Log.Current.Warning(LogFacilities.Css, warning);
        }

        /// <summary>
        /// Empties a folder but keeps the folder itself. An IOException on one entry is logged, and
        /// deletion goes on with the rest. Other exception types are not caught here and propagate
        /// to the caller.
        /// </summary>
        private static void PurgeDirectory(string directoryPath) {
            if (String.IsNullOrEmpty(directoryPath) || !Directory.Exists(directoryPath)) {
                return;
            }

            foreach (var childFileName in Directory.GetFiles(directoryPath)) {
                try {
                    File.Delete(childFileName);
                } catch (IOException ex) {
                    Log.Current.Warning(LogFacilities.Css, String.Format(CultureInfo.InvariantCulture, "Failed to delete compiled file '{0}'! Continuing", childFileName), ex);
                }
            }

            foreach (var childDirName in Directory.GetDirectories(directoryPath)) {
                try {
                    Directory.Delete(childDirName, true);
                } catch (IOException ex) {
                    Log.Current.Warning(LogFacilities.Css, String.Format(CultureInfo.InvariantCulture, "Failed to delete directory '{0}'! Continuing", childDirName), ex);
                }
            }
        }

        /// <summary>
        /// Builds a stylesheet that shows the message as a fixed red banner through body:before.
        /// The message passes through CssConverter.ToString before being put in the content string.
        /// When an exception is given, its text comes first inside a CSS comment.
        /// </summary>
        private static string ToErrorCss(string message, Exception ex = null) {
            var exDetail = ex != null ? "/*\n" + ex + "\n*/\n" : string.Empty;
            return exDetail + "body:before { content: \"" + CssConverter.ToString(message) + "\"; background-color:#d9534f; color:#fff; display:block; font-family: courier; padding: 10px; " + "position: fixed; left: 10px; top: 10px; right: 10px; border-radius: 3px; z-index: 9999; white-space: pre-wrap; }";
        }

        /// <summary>
        /// Describes one compiled output: its file path, when it was last found current, and the
        /// source files (the input plus its imports) whose write times decide whether it must be
        /// rebuilt.
        /// </summary>
        private sealed class CompiledCss {
            private readonly IList<string> _sourceFileNames = new List<string>();

            public string FileName { get; set; }

            public DateTime LastCheckForUpdate { get; set; }

            public IList<string> SourceFileNames {
                get { return _sourceFileNames; }
            }

            /*
                * There are several possibilities which need to be checked:
                * 1) the output file gets checked whether it exists
                * 2) if the last time an update check has been made was less than the check interval ago, false is returned
                * 3) if a source file has a greater LastWriteTime than the output file, the output file is updated
                */

            public bool NeedsUpdate() {
                if (!File.Exists(FileName)) {
                    // Output file deleted or new file
                    return true;
                }

                // Prevent polling
                if (DateTime.Now.Subtract(LastCheckForUpdate) < _checkCompiledStylesEvery) {
                    return false;
                }

                // Example: the output was written at 10:00 and an imported file was saved at
                // 10:05, so the loop returns true on that import.
                var dest = File.GetLastWriteTime(FileName);
                foreach (var source in SourceFileNames) {
                    // Only consider source file name if it's not in the compiled folder
                    if (!IsCompiledFolder(source) && File.GetLastWriteTime(source) > dest) {
                        return true;
                    }
                }

                return false;
            }

            private static bool IsCompiledFolder(string fileName) {
                // The folder name must appear with a separator on both sides and not at the very
                // start, so "...\styles\.compiled\x.css" matches and a file merely named
                // ".compiled" does not.
                return fileName.IndexOf(Path.DirectorySeparatorChar + CssTools.CssCompiledFolder + Path.DirectorySeparatorChar, StringComparison.Ordinal) > 0;
            }
        }

        /// <summary>
        /// Compiles a .less source with dotless. It adds the automatic imports to the parsed tree
        /// and rewrites "~" in url() values. It writes CSS or error CSS to the output and records
        /// every import as a source.
        /// </summary>
        private sealed class ExecuteLessCompilerCommand : ExecuteCompilerCommand {
            /// <summary>
            /// Runs after evaluation, replacing each "~" in a url() text value with the relative
            /// base path given to its constructor.
            /// </summary>
            private class UrlReplacingVisitor : VisitorPlugin {
                private readonly string _baseUri;

                public UrlReplacingVisitor(string baseUri) {
                    _baseUri = baseUri;
                }

                public override VisitorPluginType AppliesTo {
                    get { return VisitorPluginType.AfterEvaluation; }
                }

                /// <summary>
                /// Non-url nodes are searched deeper to find nested urls. A url node is final, and
                /// url values that are not text are left unchanged.
                /// </summary>
                public override Node Execute(Node node, out bool visitDeeper) {
                    var urlNode = node as Url;
                    if (urlNode == null) {
                        visitDeeper = true;
                        return node;
                    }

                    visitDeeper = false;
                    var textNode = urlNode.Value as TextNode;
                    if (textNode == null) {
                        return node;
                    }

                    var value = textNode.Value;
                    if (value != null) {
                        value = value.Replace("~", _baseUri);
                        textNode.Value = value;
                    }

                    return urlNode;
                }
            }

            /// <summary>
            /// Resolves import paths for the dotless file reader. "~" is replaced with the source
            /// file's folder, rooted paths are returned as they are, and relative paths are joined
            /// to that folder.
            /// </summary>
            private class LessBasePathResolver : IPathResolver {
                private readonly string _baseDirectory;

                public LessBasePathResolver(string baseDirectory) {
                    _baseDirectory = baseDirectory;
                }

                public string GetFullPath(string path) {
                    if (path.StartsWith("~")) {
                        path = path.Replace("~", _baseDirectory);
                    }

                    if (Path.IsPathRooted(path)) {
                        return path;
                    }

                    return Path.Combine(_baseDirectory, path);
                }
            }

            /// <summary>
            /// Routes dotless log calls to the library's facility log.
            /// </summary>
            private class LessLogger : ILogger {
                private readonly IFacilityLog _log;

                public LessLogger(IFacilityLog log) {
                    _log = log;
                }

                public void Log(LogLevel level, string message) {
                    Write(level, message);
                }

                /// <summary>
                /// Formatting happens only when arguments are given. A message with literal braces
                /// and no arguments would make string.Format throw, so it is passed through
                /// untouched.
                /// </summary>
                private void Write(LogLevel level, string message, params object[] args) {
                    if (args.Length != 0) {
                        message = string.Format(CultureInfo.InvariantCulture, message, args);
                    }

                    _log.Write(ToLogLevel(level), message);
                }

                public void Info(string message) {
                    Log(LogLevel.Info, message);
                }

                public void Info(string message, params object[] args) {
                    Write(LogLevel.Info, message, args);
                }

                public void Debug(string message) {
                    Log(LogLevel.Debug, message);
                }

                public void Debug(string message, params object[] args) {
                    Write(LogLevel.Debug, message, args);
                }

                public void Warn(string message) {
                    Log(LogLevel.Warn, message);
                }

                public void Warn(string message, params object[] args) {
                    Write(LogLevel.Warn, message, args);
                }

                public void Error(string message) {
                    Log(LogLevel.Error, message);
                }

                public void Error(string message, params object[] args) {
                    Write(LogLevel.Error, message, args);
                }

                /// <summary>
                /// Any dotless level outside these four is logged as Info.
                /// </summary>
                private static Lib.Logging.LogLevel ToLogLevel(LogLevel level) {
                    switch (level) {
                        case LogLevel.Debug:
                            return Lib.Logging.LogLevel.Debug;

                        case LogLevel.Warn:
                            return Lib.Logging.LogLevel.Warn;

                        case LogLevel.Info:
                            return Lib.Logging.LogLevel.Info;

                        case LogLevel.Error:
                            return Lib.Logging.LogLevel.Error;

                        default:
                            return Lib.Logging.LogLevel.Info;
                    }
                }
            }

            public override CompiledCss Execute() {
                var compiledCss = new CompiledCss {FileName = OutputFileName};
                compiledCss.SourceFileNames.Add(InputFileName);

                // Construct base dir path, a path like ../../../../..
                var baseDef = "../..";
                // Adds one ".." per separator in UriPath. "blue.less" yields "../.." and
                // "forms/a.less" yields "../../..". Given the layout
                // styles/.compiled/<theme>.theme/<UriPath>, this climbs from the output file's
                // folder back to the styles folder.
                var frameworkSlashes = UriPath.Count(c => c == Path.DirectorySeparatorChar || c == Path.AltDirectorySeparatorChar);
                while (frameworkSlashes-- > 0) {
                    baseDef += "/..";
                }

                var input = File.ReadAllText(InputFileName);

                var pathResolver = new LessBasePathResolver(Path.GetDirectoryName(InputFileName));
                // Plain .css imports are parsed as LESS and inlined. dotless URL rewriting is
                // switched off because the visitor below handles "~" itself.
                var imports = new Importer(new FileReader(pathResolver)) {InlineCssFiles = true, IsUrlRewritingDisabled = true, ImportAllFilesAsLess = true};

                var parser = new Parser {Debug = true, Importer = imports};

                string css;
                try {
                    // The file is parsed first, and the automatic imports are then added as rules
                    // on the parsed tree.
                    var theme = parser.Parse(input, InputFileName);
                    var autoImports = GetAutoImports(this).ToList();
                    foreach (var autoImport in autoImports) {
                        if (autoImport.Prepend) {
                            // Each prepend is inserted at index 0, so later prepends end up above
                            // earlier ones. Prepends A then B give B, A. The CSS command keeps
                            // them in their original order instead.
                            theme.Rules.Insert(0, new Import(new Url(new TextNode(autoImport.Url)), imports, null, false));
                        } else {
                            theme.Rules.Add(new Import(new Url(new TextNode(autoImport.Url)), imports, null, false));
                        }
                    }

                    // Rewrite URLs to ../../../path/to/file
                    new UrlReplacingVisitor(baseDef).Visit(theme);

                    // When debugging is on, the output is uncompressed and includes dotless debug
                    // output. Otherwise it is compressed.
                    var stackTrace = WebConfiguration.IsDebuggingEnabled;
                    var less = new dotless.Core.Parser.Infrastructure.Env {Compress = !stackTrace, Debug = stackTrace, Logger = new LessLogger(Log.CreateFacilityLog(LogFacilities.Css)), KeepFirstSpecialComment = false, DisableVariableRedefines = false};

                    css = theme.ToCSS(less);
                } catch (Exception ex) {
                    // Corrupting-state exceptions are rethrown. Any other failure becomes error
                    // CSS, and the method still returns a CompiledCss.
                    if (ex.IsCorruptingState()) {
                        throw;
                    }

                    css = ToErrorCss(String.Format(CultureInfo.InvariantCulture, "Error! Detected invalid CSS in file '{0}' or in a CSS file imported by this file.\n" + "The application will not look the way it should!\n\nError Details:\n{1}", InputFileName, ex), ex);
                }

                // Written in both the success and the error case, so the output path always holds
                // the latest attempt.
                File.WriteAllText(OutputFileName, css);

                // The importer's list is read after compilation, once the imports have been
                // processed. Each entry is resolved to a full path so NeedsUpdate can compare its
                // write time.
                compiledCss.SourceFileNames.AddRange(imports.Imports.Select(p => pathResolver.GetFullPath(p)));
                compiledCss.LastCheckForUpdate = DateTime.Now;
                return compiledCss;
            }
        }

        /// <summary>
        /// Compiles a plain CSS source with the library's CssParser and CssCompiler. Each file
        /// import the compiler resolves is added to the sources.
        /// </summary>
        private sealed class ExecuteUpdateCompilerCommand : ExecuteCompilerCommand {
            public override CompiledCss Execute() {
                var compiledCss = new CompiledCss {FileName = OutputFileName};
                compiledCss.SourceFileNames.Add(InputFileName);

                var directoryName = Path.GetDirectoryName(compiledCss.FileName);
                Assumes.NotNull(directoryName);
                // Creates the output folder before the file stream opens it.
                new DirectoryInfo(directoryName).CreateDirectory();

                try {
                    var styleSheet = Parse();

                    var baseDir = Path.GetDirectoryName(InputFileName);
                    // Passing compiledCss to the import resolver makes every resolved file import
                    // a tracked source. The URL resolver rewrites "~" to the relative base path.
                    styleSheet = new CssCompiler(styleSheet) {ImportUrlResolver = CreateImportUrlResolver(baseDir, compiledCss), UrlResolver = CreateUrlResolver(UriPath), WarningAction = new Action<string>(CssWarningAction)}.Compile(false);

                    using (var stream = new FileStream(compiledCss.FileName, FileMode.Create, FileAccess.Write))
                    using (var writer = new StreamWriter(stream))
                    using (var cssWriter = new CssWriter(writer)) {
                        styleSheet.WriteCss(cssWriter);
                    }
                } catch (CssException ex) {
                    var message = String.Format(CultureInfo.InvariantCulture, "Error! Detected invalid CSS in file '{0}' or in a CSS file imported by this file.\n" + "The application will not look the way it should!\n\nError Details:\n{1}", InputFileName, ex);

                    WriteErrorCss(compiledCss.FileName, message, ex);
                } catch (Exception ex) {
                    if (ex.IsCorruptingState()) {
                        throw;
                    }

                    var message = String.Format(CultureInfo.InvariantCulture, "Error! Failed to compile CSS file '{0}'.\n" + "The application will not look the way it should!\n\nError Details:\n{1}", InputFileName, ex);
                    WriteErrorCss(compiledCss.FileName, message, ex);
                }

                compiledCss.LastCheckForUpdate = DateTime.Now;
                return compiledCss;
            }

            [NotNull]
            public StyleSheet ExecuteCompiler() {
                var styleSheet = Parse();
                var baseDir = Path.GetDirectoryName(InputFileName);
                return new CssCompiler(styleSheet) {ImportUrlResolver = CreateImportUrlResolver(baseDir), UrlResolver = CreateUrlResolver(UriPath), WarningAction = new Action<string>(CssWarningAction)}.Compile(true);
            }

            /// <summary>
            /// Reads the stylesheet and makes sure its rule list exists, so inserts cannot hit
            /// null. It then adds the automatic imports. Prepends keep their order through
            /// ruleIndex: A then B become rules 0 and 1, and appends go to the end.
            /// </summary>
            private StyleSheet Parse() {
                var autoImports = GetAutoImports(this).ToList();
                var styleSheet = new CssParser {WarningAction = new Action<string>(CssWarningAction)}.ReadStyleSheet(InputFileName);
                if (styleSheet.Rules == null) {
                    styleSheet.Rules = new List<Rule>();
                }

                var ruleIndex = 0;
                foreach (var autoImport in autoImports) {
                    if (autoImport.Prepend) {
                        styleSheet.Rules.Insert(ruleIndex++, new ImportRule {Name = "import", Url = new Identifier(autoImport.Url)});
                    } else {
                        styleSheet.Rules.Add(new ImportRule {Name = "import", Url = new Identifier(autoImport.Url)});
                    }
                }

                return styleSheet;
            }

            private static void WriteErrorCss(string fileName, string message, Exception ex) {
                File.WriteAllText(fileName, ToErrorCss(message, ex));
            }

            /// <summary>
            /// Uses the same depth arithmetic as the LESS command: "forms/a.css" gives "../../..".
            /// The function returned maps null to null and replaces every "~" in a url.
            /// </summary>
            private static Func<string, string> CreateUrlResolver(string cssUriPath) {
                var baseDir = "../..";

                var frameworkSlashes = cssUriPath.Count(c => c == Path.DirectorySeparatorChar || c == Path.AltDirectorySeparatorChar);
                while (frameworkSlashes-- > 0) {
                    baseDir += "/..";
                }

                return url => url != null ? url.Replace("~", baseDir) : null;
            }

            private static Func<CssUrlResolverContext, string> CreateImportUrlResolver(string baseDir, CompiledCss compiledCss = null) {
                return context => {
                    var protocolPos = context.Url.IndexOf("://", StringComparison.Ordinal);
                    var protocol = protocolPos < 0 ? null : context.Url.Substring(0, protocolPos);
                    if (protocolPos >= 0 && String.Compare(protocol, "sprite", StringComparison.OrdinalIgnoreCase) == 0) {
                        var spriteId = context.Url.Substring(protocolPos + "://".Length);
                        var resource = _sprites.Get(spriteId);
                        if (resource == null) {
                            return null;
                        }

                        if (!spriteId.EndsWith("-mixins")) {
                            return resource.CssFileName;
                        }

                        return resource.CssMixInsFileName;
                    }

                    if (protocolPos >= 0 && String.Compare(protocol, "file", StringComparison.OrdinalIgnoreCase) != 0) {
                        // No rewriting needed
                        return context.Url;
                    }

                    // Uri
                    var uriPath = PathTools.UriToPath(context.Url);

                    // build relative CSS path
                    uriPath = Path.Combine(context.ParentUrl == null ? baseDir : Path.GetDirectoryName(context.ParentUrl), uriPath);

                    if (compiledCss != null) {
                        compiledCss.SourceFileNames.Add(uriPath);
                    }

                    return uriPath;
                };
            }
        }

        /// <summary>
        /// Base for both compilers. The caller sets the properties through an object initializer
        /// before calling Execute. GetAutoImports builds the shared list of automatic imports.
        /// </summary>
        private abstract class ExecuteCompilerCommand {
            public abstract CompiledCss Execute();

            public string Theme { get; set; }

            public string UriPath { get; set; }

            public string InputFileName { get; set; }

            public string OutputFileName { get; set; }

            public bool IncludeCssSprites { get; set; }

            private static string BaseDirectory {
                get { return BuildPath("styles"); }
            }

            private string ThemeDirName {
                get { return string.Format("{0}{1}", Theme, CssThemeExtension); }
            }

            /// <summary>
            /// Yields the automatic imports in order. First the theme's constants file, prepended.
            /// Then, for each eligible framework folder under styles, the file at the same URI path
            /// (appended) and its constants (prepended). Then the sprite mixins, appended. Last,
            /// for root builds only, the sprite CSS, prepended. Constants use the input's
            /// extension.
            /// </summary>
            protected static IEnumerable<AutoImport> GetAutoImports(ExecuteCompilerCommand command) {
                var extension = Path.GetExtension(command.InputFileName);
                var sourceFileFolder = Path.GetDirectoryName(command.InputFileName);
                var fullUriPath = Path.Combine(BaseDirectory, command.ThemeDirName);

                // Build constants URI
                var constantsLess = Path.Combine(fullUriPath, "constants" + extension);
                // Builds a path relative to the source file. For styles/blue.theme/forms/a.css the
                // theme constants become "../constants.css".
                var constantsLessPath = PathTools.RelativePathTo(sourceFileFolder, constantsLess);
                constantsLessPath = PathTools.PathToUri(constantsLessPath);
                yield return new AutoImport {Url = PathTools.PathToUri(constantsLessPath), Prepend = true};

                var frameworkCssFiles = Directory.GetDirectories(BaseDirectory);
                foreach (var frameworkCssFile in frameworkCssFiles) {
                    var baseName = Path.GetFileName(frameworkCssFile);
                    // Folders ending in .theme, the folder named exactly like the theme, and
                    // ignored names are skipped. With theme "blue", the folders "blue" and
                    // "red.theme" are skipped and "common" is used.
                    if ((baseName != null) && !baseName.EndsWith(CssThemeExtension) && String.CompareOrdinal(baseName, command.Theme) != 0 && !IgnoreBaseName(baseName)) {
                        var relativePath = PathTools.UriToPath(command.UriPath);
                        var relFile = Path.Combine(frameworkCssFile, relativePath);
                        if (File.Exists(relFile)) {
                            yield return new AutoImport {Url = PathTools.PathToUri(relFile)};
                        }

                        var constantsFile = Path.Combine(frameworkCssFile, "constants" + extension);
                        if (File.Exists(constantsFile)) {
                            yield return new AutoImport {Url = PathTools.PathToUri(constantsFile), Prepend = true};
                        }
                    }
                }

                // Add sprites
                var sprite = _sprites == null ? null : _sprites.Get(command.Theme);
                if (sprite == null) {
                    yield break;
                }

                // LESS sources get the LESS mixins, and every other source gets the CSS mixins.
                var isLess = String.Compare(extension, ".less", StringComparison.OrdinalIgnoreCase) == 0;
                yield return new AutoImport {Url = isLess ? sprite.LessMixInsFileName : sprite.CssMixInsFileName};

                if (command.IncludeCssSprites) {
                    yield return new AutoImport {Url = sprite.CssFileName, Prepend = true};
                }
            }

            /// <summary>
            /// Decides which folders under styles are not framework folders. These are empty names,
            /// names starting with "." or "_", "lib" and "default" in any case, and names ending in
            /// ".bak" or ".old".
            /// </summary>
            private static bool IgnoreBaseName(string fileName) {
                // Ignore empty file names
                if (String.IsNullOrEmpty(fileName)) {
                    return true;
                }

                // Ignore file names starting with '.' or '_' (like e.g. .git, .svn and .sprites)
                if (fileName.StartsWith(".") || fileName.StartsWith("_")) {
                    return true;
                }

                // Ignore Lib and default file names to prevent those from being imported in theme files
                if (String.Compare(fileName, "lib", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(fileName, "default", StringComparison.OrdinalIgnoreCase) == 0) {
                    return true;
                }

                // Ignore backed up files
                if (fileName.EndsWith(".bak", StringComparison.OrdinalIgnoreCase) || fileName.EndsWith(".old", StringComparison.OrdinalIgnoreCase)) {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// One automatic import. Prepend puts it before the source's own rules; otherwise it
            /// goes after them.
            /// </summary>
            protected class AutoImport {
                public string Url { get; set; }

                public bool Prepend { get; set; }
            }
        }

        #endregion
    }
}
