/*
 * Serves JavaScript coverage by running an external istanbul executable. A route "url" starting
 * with "report" or "uploadCoverage" saves the POSTed coverage JSON into a per-report folder and
 * runs istanbul report there. Any other url is taken as a script path under the application's
 * scripts folder and served from a ".coverage" mirror, instrumented on demand. Settings are loaded
 * once, lazily, falling back to defaults. Every istanbul run goes through Istanbul, which throws
 * on a non-zero exit, and ProcessRequest turns exceptions into status codes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.Routing;
using System.Web.UI;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Lib.Logging;
using update.Lib.Settings;
using update.Lib.Web;
using update.Lib.Web.Json;
using update.Web.Base.Configuration;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Services;

namespace update.Web.Base.CodeAnalysis
{
    public sealed class IstanbulHttpHandler : IHttpHandler
    {
        private static IstanbulHttpHandlerSettings _settings;

        public static IstanbulHttpHandlerSettings Settings
        {
            get
            {
                // The field is read once into a local, so the common path returns without locking,
                // and the inner recheck lets only the first caller build the settings.
                var result = _settings;
                if (result == null)
                {
                    lock (typeof (IstanbulHttpHandler))
                    {
                        if (_settings == null)
                        {
                            var services = Application.Current;
                            // With no settings manager, or no stored settings, defaults apply:
                            // OutputFolder is BaseDirectory\data\coverage, AutoInstrument is true
                            // and IstanbulFilePath is null.
                            var manager = services.TryGet<ISettingsManager>();
                            if (manager != null)
                                result = manager.GetSettings<IstanbulHttpHandlerSettings>(services);
                            if (result == null)
                                result = new IstanbulHttpHandlerSettings();
                            _settings = result;
                        }
                        // Threads that waited on the lock return the instance stored by the first
                        // caller.
                        result = _settings;
                    }
                }
                return result;
            }
        }

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            var response = context.Response;

            // Without an istanbul path nothing can run, so even plain script requests get 400
            // before any routing.
            if (string.IsNullOrEmpty(Settings.IstanbulFilePath))
            {
                response.StatusCode = 400;
                response.StatusDescription = "The istanbul file path is not configured.";
                response.ContentType = "text/plain";
                return;
            }

            var request = context.Request;

            try
            {
                var url = request.RequestContext.RouteData.Values["url"] as string;
                // A missing or empty url writes nothing and leaves the default response.
                if (!string.IsNullOrEmpty(url))
                {
                    // For example "report" and "Report/nightly" go to Report, while "reports/x" is
                    // not a prefix match and is treated as a script path.
                    if (IsPrefix(url, "report"))
                    {
                        Report(context, url);
                    }
                    else if (IsPrefix(url, "uploadCoverage"))
                    {
                        Report(context, url, true);
                    }
                    else
                    {
                        Instrument(context, url);
                    }
                }
            }
            catch (HttpException hex)
            {
                Log.Current.Error(LogFacilities.Coverage, String.Format(CultureInfo.InvariantCulture, "Failed to instrument script '{0}'.", request.RawUrl), hex);
                // HttpExceptions carry the code chosen below, such as 404 for a missing script,
                // 405 for a non-POST report or 400 for a bad report name.
                response.StatusCode = hex.GetHttpCode();
                response.SetStatusDescription(hex.Message);
            }
            catch (Exception ex)
            {
                Log.Current.Error(LogFacilities.Coverage, String.Format(CultureInfo.InvariantCulture, "Failed to instrument script '{0}'.", request.RawUrl), ex);
                // Corrupting-state exceptions are rethrown instead of being turned into a 500.
                if (ex.IsCorruptingState()) throw;
                response.StatusCode = 500;
                response.SetStatusDescription(ex.Message);
            }
        }

        private static bool IsPrefix(string url, string what)
        {
            return url.StartsWith(what + "/", StringComparison.OrdinalIgnoreCase) || String.Compare(url, what, StringComparison.OrdinalIgnoreCase) == 0;
        }

        private static void Report(HttpContext context, string url, bool skipReport = false)
        {
            var request = context.Request;
            // The method is checked before anything is written to disk.
            AssertPostMethod(context.Request);

            var reportName = UrlToFolderName(url);
            var output = GetOrCreateOutputFolder(reportName);

            var coverageFile = Path.Combine(output, "coverage.json");
            // The request body is stored as coverage.json in the report folder, and every report
            // type below reads it from there.
            request.InputStream.WriteTo(coverageFile);

            if (skipReport)
            {
                bool merge;
                // Merging runs only when "merge" parses as true; it runs a json report over every
                // coverage*.json beneath the folder, rooted at it, then deletes coverageFile.
                if (bool.TryParse(request.Params["merge"], out merge) && merge)
                {
                    Report("**\\coverage*.json", output, "json", output);
                    File.Delete(coverageFile);
                }
                // An empty JSON object is the whole reply to an upload.
                context.Response.Write("{}");
                return;
            }

            var reportType = request.Params["type"];
            if (string.IsNullOrEmpty(reportType))
                reportType = "json-summary";
            switch (reportType)
            {
                case "json-summary":
                    Report(coverageFile, output, reportType);
                    // The summary report is read back from coverage-summary.json in the output
                    // folder.
                    var index = File.ReadAllText(Path.Combine(output, "coverage-summary.json"));
                    context.Response.Write(index);
                    break;
                case "json":
                    Report(coverageFile, output, reportType);
                    var all = File.ReadAllText(Path.Combine(output, "coverage.json"));
                    context.Response.Write(all);
                    break;
                case "html-and-json-summary":
                    Report(coverageFile, output, "json-summary");
                    Report(coverageFile, output, "html");
                    var index2 = File.ReadAllText(Path.Combine(output, "coverage-summary.json"));
                    var response = context.Response;
                    response.ContentType = "application/json";
                    response.Write("{");
                    response.Write("\"url\":");
                    // The returned url always starts with "~/data/coverage/", whatever
                    // OutputFolder is set to.
                    response.Write(JsonConvert.ToQuotedString("~/data/coverage/" + Uri.EscapeUriString(reportName) + "/index.html"));
                    response.Write(",\"files\":");
                    response.Write(index2);
                    response.Write("}");
                    break;
                // An html report writes no response body.
                case "html":
                    Report(coverageFile, output, reportType);
                    break;
                default:
                    // Because this is not an HttpException, it ends as a 500 in ProcessRequest.
                    throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, "Report type '{0}' not supported yet.", reportType));
            }
        }

        /// <summary>
        /// Builds, for example, " report --include C:\out\coverage.json --dir C:\out json-summary";
        /// "--root" is added only when rootDirectory is non-empty.
        /// </summary>
        private static void Report(string coverageFile, string output, string reportType, string rootDirectory = "")
        {
            Istanbul(string.IsNullOrEmpty(rootDirectory)
                ? EscapeCommandLineArguments("report", "--include", coverageFile, "--dir", output, reportType)
                : EscapeCommandLineArguments("report", "--include", coverageFile, "--dir", output, reportType, "--root", rootDirectory)
            );
        }

        private static void Instrument(HttpContext context, string url)
        {
            var scriptsFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scripts");
            var coverageFolder = Path.Combine(scriptsFolder, ".coverage");
            var urlPath = PathTools.UriToPath(url);
            var instrumentedFile = Path.Combine(coverageFolder, urlPath);
            var originalFile = Path.Combine(scriptsFolder, urlPath);
            // Both resolved paths must stay inside their folders, so a url such as "../web.config"
            // gets the same 404 as a missing file.
            if (!IsInsideFolder(scriptsFolder, originalFile) || !IsInsideFolder(coverageFolder, instrumentedFile))
                throw new HttpException(404, "File not found");

            var original = new FileInfo(originalFile);
            if (!original.Exists)
                throw new HttpException(404, "File not found");

            var instrumented = new FileInfo(instrumentedFile);
            var hasInstrumented = instrumented.Exists;

            if (Settings.AutoInstrument)
            {
                // A copy is made when none exists or the original is newer.
                if (!hasInstrumented || original.LastWriteTime > instrumented.LastWriteTime)
                {
                    if (hasInstrumented)
                        instrumented.Delete();
                    InstrumentFile(originalFile, instrumentedFile);
                    // Refresh is needed because the FileInfo still holds the state from before
                    // istanbul wrote the file.
                    instrumented.Refresh();
                    // Copying the original's timestamp makes the two times equal, so the next
                    // request skips instrumenting until the original changes again.
                    instrumented.LastWriteTime = original.LastWriteTime;
                }
            }
            else if (!hasInstrumented)
            {
                // With AutoInstrument off and no copy, the original is served uninstrumented.
                instrumented = original;
            }

            HttpHandlerTools.WriteFile(context, instrumented, MimeMapping.GetMimeMapping(instrumented.Name));
        }

        private static void InstrumentFile(string originalFileName, string instrumentedFileName)
        {
            // The target directory is passed to AssertPath before istanbul writes into it.
            var path = Path.GetDirectoryName(instrumentedFileName);
            if (path != null)
                FileSystemTools.AssertPath(path);
            Istanbul(EscapeCommandLineArguments("instrument", originalFileName, "-output", instrumentedFileName));
        }

        /// <summary>
        /// Runs istanbul from the application base directory with stdout and stderr merged into one
        /// writer, so a failure message holds both streams.
        /// </summary>
        private static void Istanbul(string arguments)
        {
            using (var output = new StringWriter())
            {
                int exitCode;
                using (var process = new System.Diagnostics.Process {
                    StartInfo =
                    {
                        FileName = Settings.IstanbulFilePath,
                        Arguments = arguments,
                        WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true
                    },
                    EnableRaisingEvents = true
                })
                {
                    process.ErrorDataReceived += (s, e) => { if (output != null) output.WriteLine(e.Data); };
                    process.OutputDataReceived += (s, e) => { if (output != null) output.WriteLine(e.Data); };
                    process.Start();
                    // Both asynchronous reads start before WaitForExit so that neither redirected
                    // pipe fills and stalls the child process.
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    process.WaitForExit();
                    exitCode = process.ExitCode;
                }
                if (exitCode != 0)
                {
                    var message = String.Format(CultureInfo.InvariantCulture, "istanbul failed with exit code {0}.\r\n{1}", exitCode, output);
                    throw new Lib.Contracts.Exceptions.BusinessLogicException(ErrorUids.Default.Unspecified, message);
                }
            }
        }

        /// <summary>
        /// Each argument gets a leading space; empty arguments, or ones with a space, tab or quote,
        /// are quoted with backslashes doubled and quotes escaped. Example: ("x", "a b") gives ` x
        /// "a b"`.
        /// </summary>
        private static string EscapeCommandLineArguments(params string[] args)
        {
            var result = string.Empty;
            foreach (var arg in args)
            {
                if (arg.Length == 0 || arg.IndexOfAny(new[] { ' ', '\t', '"' }) >= 0)
                    result += " \"" + arg.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                else
                    result += " " + arg;
            }
            return result;
        }

        private static void AssertPostMethod(HttpRequest request)
        {
            // The comparison is ordinal and case-sensitive.
            if (request.HttpMethod != "POST")
                throw new HttpException(405, "Coverage reports support HTTP method POST only.");
        }

        private static string UrlToFolderName(string url)
        {
            var name = url.Postfix("/");
            if (string.IsNullOrEmpty(name))
            {
                // Example: "coverage_" plus a random file name, with its extension stripped by the
                // next line.
                name = "coverage_" + Path.GetRandomFileName();
                name = Path.GetFileNameWithoutExtension(name);
            }
            return name;
        }

        private static string GetOrCreateOutputFolder(string name)
        {
            var output = Path.Combine(Settings.OutputFolder, name);
            // A name that resolves outside OutputFolder, such as "..\x", is rejected.
            if (!IsInsideFolder(Settings.OutputFolder, output))
                throw new HttpException(400, "Invalid report name.");
            return FileSystemTools.AssertPath(output);
        }

        /// <summary>
        /// Normalizes the base to a full path with exactly one trailing separator, so
        /// "C:\data\coverage2\a" is not inside "C:\data\coverage". The base folder itself is not
        /// inside, and an empty base means the current directory.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            var root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }

    [Setting(Section = "update.web.base/IstanbulHttpHandler")]
    public class IstanbulHttpHandlerSettings
    {
        public IstanbulHttpHandlerSettings()
        {
            OutputFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "coverage");
            AutoInstrument = true;
        }
        
        /// <summary>
        /// Has no default; left empty, every request gets a 400.
        /// </summary>
        public string IstanbulFilePath { get; set; }

        public string OutputFolder { get; set; }

        public bool AutoInstrument { get; set; }
    }
}
