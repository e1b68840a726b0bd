/*
 * Synchronizes an offline client with an offline server over HTTP GET requests: login and version
 * checks, server-side communication runs, and file downloads, uploads and acknowledgments. Every
 * server call builds its URL with MakeServerUrl from ClientSettings.ServerUrl, the fixed service
 * path, the request's query parameters and an optional authentication ticket. The URL then goes
 * through ExecuteWebRequest or through a download command configured from ClientSettings. HTTP
 * failures become BusinessLogicException with an error uid. Communication files arrive in "<server
 * station>/in" and leave from "<server station>/out" under the communication path, and
 * configuration files go to the configuration path; a file whose local UTC write time matches the
 * listing is skipped. The settable properties, above all ClientSettings and Log, are read by
 * nearly every method, so they must be set before the public operations are called.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.Exceptions;
using update.Crm.Data;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Lib.Logging;
using update.Lib.Logging.Writers;
using update.Web.Contracts.Offline;
using Process = System.Diagnostics.Process;

namespace update.Web.Offline
{
    /// <summary>
    /// Every request reads the settable properties at the moment of the call, so changing
    /// ClientSettings, the ticket or the credentials between calls only affects later requests.
    /// </summary>
    public class OfflineSynchronizer
    {
        /// <summary>
        /// The service locator is used only by ReloadConfiguration, which resolves the application
        /// and the configuration session from it on each call.
        /// </summary>
        public OfflineSynchronizer([NotNull] IServiceLocator services)
        {
            _services = services;
        }

        /// <summary>
        /// Receives the info and error messages of this class and is handed to each download
        /// command; ExecuteWebRequest writes to it before sending, so it has to be set before any
        /// request.
        /// </summary>
        public IFacilityLog Log { get; set; }
        /// <summary>
        /// When not blank, this is added to every server URL as the "_AuthenticationTicket" query
        /// parameter; null, empty or whitespace adds nothing.
        /// </summary>
        public string AuthenticationTicket { get; set; }
        public IOfflineClientSettings ClientSettings { get; set; }
        /// <summary>
        /// The client's own station number, sent with most requests and used for the local
        /// browse-listing folder; the communication folders are named after
        /// ClientSettings.ServerStationNumber instead.
        /// </summary>
        public int ClientStationNumber { get; set; }        
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// When true, GET requests, downloads and uploads carry an NTLM credential built from
        /// UserName and Password; when false, GET requests and downloads send the default
        /// credentials and uploads set none.
        /// </summary>
        public bool SendCustomCredentials{get;set;}
        /// <summary>
        /// The same container is passed to GET requests, download commands and the uploader.
        /// </summary>
        public CookieContainer CookieContainer { get; set; }

        /// <summary>
        /// Returns true unless the server answers IsAuthenticated with "false"; a missing node
        /// counts as success. A 400 response maps to InvalidLogin and other errors propagate.
        /// </summary>
        public bool TryLoginToServer(out string errorUid)
        {
            // The login check sends no station number, only the request's own parameters and the
            // ticket.
            TryAuthenticateRequest request = new TryAuthenticateRequest();
            XmlDocument response;
            
            try
            {
                // Any failure other than a 400 leaves the method through the rethrow below,
                // including a 401, which ExecuteWebRequest maps to AccessDenied.
                response = ExecuteXmlWebRequest(MakeServerUrl(request.ToUrlParameters()));
            }
            catch (BusinessLogicException e)
            {
                // ExecuteWebRequest maps an HTTP 400 to the BadRequest uid, and here it is
                // reported as a rejected login instead of an exception.
                if (ErrorUids.Default.BadRequest.Equals(e.ErrorUid))
                {
                    // This uid comes from the core contracts, and RequestTryAuthenticateOnServer
                    // compares against the same core InvalidLogin text.
                    errorUid = update.Crm.Core.Contracts.ErrorUids.Default.InvalidLogin.ToString();
                    return false;
                }
                throw;
            }

            // Example: "<Response><IsAuthenticated>False</IsAuthenticated></Response>" fails the
            // login, while "true", "yes" or an empty element all count as success.
            XmlNode nodeResult = response.SelectSingleNode("/Response/IsAuthenticated");
            // Only an explicit "false", compared case-insensitively, marks a failed login.
            if (nodeResult == null || String.Compare(nodeResult.InnerText, bool.FalseString, StringComparison.OrdinalIgnoreCase) != 0)
            {
                errorUid = null;
                return true;
            }

            // The server's uid is passed on unchanged; with no ErrorUid element the uid is null,
            // which RequestTryAuthenticateOnServer turns into a generic CoreException.
            nodeResult = response.SelectSingleNode("/Response/ErrorUid");
            if (nodeResult != null)
            {
                errorUid = nodeResult.InnerText;
            }
            else  errorUid = null;
            return false;
        }

        /// <summary>
        /// Returns false when the response has no ReinitializeStation element; reinitializeStation
        /// is true only when the element text is "true".
        /// </summary>
        public bool TryGetReinitializeStationState(out bool reinitializeStation)
        {
            // Unlike the login check, no HTTP error is caught here; failures leave
            // ExecuteXmlWebRequest as BusinessLogicException.
            GetReinitializeStationStateRequest request = new GetReinitializeStationStateRequest();
            request.ClientStationNumber = ClientStationNumber;
            // Set before the request so the out value is defined when the method returns false.
            reinitializeStation = false;
            XmlDocument xmlDocument = ExecuteXmlWebRequest(MakeServerUrl(request.ToUrlParameters()));
                      
            XmlNode nodeResult = xmlDocument.SelectSingleNode("/Response/ReinitializeStation");
            if (nodeResult != null) 
            { 
                // Any other text, such as "1" or "yes", leaves the flag false while the method
                // still returns true.
                if(String.Compare(nodeResult.InnerText, bool.TrueString, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    reinitializeStation = true;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Turns the error uid from TryLoginToServer into a specific exception; an unknown or null
        /// uid falls through to a generic CoreException.
        /// </summary>
        public void RequestTryAuthenticateOnServer()
        {
            string errorUid;
            if (TryLoginToServer(out errorUid))
                return;

            // Plain string equality is ordinal and case-sensitive, so the server's uid text must
            // match a known uid's ToString form exactly.
            if (errorUid == Crm.Contracts.ErrorUids.Default.NotAuthenticated.ToString())
            {
                // NotAuthenticated keeps its uid on an AccessDeniedException; InvalidLogin and
                // UserBlocked below both become InvalidLoginException.
                throw new AccessDeniedException(Crm.Contracts.ErrorUids.Default.NotAuthenticated, "Could not authenticate the offline client on the offline server.");
            }
            else if (errorUid == Crm.Core.Contracts.ErrorUids.Default.InvalidLogin.ToString())
            {
                throw new InvalidLoginException("Could not authenticate the offline client on the offline server.");
            }
            else if (errorUid == Crm.Core.Contracts.ErrorUids.Default.UserBlocked.ToString())
            {
                throw new InvalidLoginException(Crm.Core.Contracts.ErrorUids.Default.UserBlocked, "Could not authenticate the offline client on the offline server.");
            }
            else if (errorUid == Crm.Core.Contracts.ErrorUids.Default.PasswordExpired.ToString())
            {
                // Only this branch carries the user name, taken from the UserName property.
                throw new LoginExpiredException(UserName, "Login has expired you have to change your password.");
            }
            throw new Crm.Core.Contracts.CoreException("Authentication failed contact your administrator.");
        }

        /// <summary>
        /// Only Major and Minor must match; build and revision may differ between client and
        /// server.
        /// </summary>
        public void CheckVersionAgainstServerVersion()
        {
            // The version request carries no station number; a response without /Response/Version
            // is reported as Unspecified.
            XmlDocument xmlDocument = ExecuteXmlWebRequest(MakeServerUrl(new GetVersionRequest().ToUrlParameters()));
            
            XmlNode nodeVersion = xmlDocument.SelectSingleNode("/Response/Version");
            if (nodeVersion == null)
            {
                throw new BusinessLogicException(update.Lib.Contracts.ErrorUids.Default.Unspecified, "Failed to retrieve the version number of the server.");
            }
            // Throws if the server sends text that is not a valid version string.
            Version offlineServerVersion = new Version(nodeVersion.InnerText);
            // The client version is the assembly version of the runtime type of this instance, so
            // a subclass in another assembly compares that assembly's version.
            Version offlineClientVersion = GetType().Assembly.GetName().Version;


            if (offlineServerVersion.Major != offlineClientVersion.Major)
            {
                throw new BusinessLogicException(
                    update.Lib.Contracts.ErrorUids.Default.Unspecified,
                    String.Format(CultureInfo.InvariantCulture, "Release version mismatch between offline server ({0}) and offline client ({1}).", offlineServerVersion, offlineClientVersion));
            }

            if (offlineServerVersion.Minor != offlineClientVersion.Minor)
            {
                // Only the Minor mismatch attaches both versions, both service packs and the
                // release to Data, so a caller can read them without parsing the message.
                throw new BusinessLogicException(
                        update.Lib.Contracts.ErrorUids.Default.Unspecified,
                        String.Format(CultureInfo.InvariantCulture, "Service pack version mismatch between offline server ({0}) and offline client ({1})", offlineServerVersion, offlineClientVersion))
                {
                    Data = 
                    {
                        {"ServerVersion", offlineServerVersion.ToString()}, 
                        {"ClientVersion", offlineClientVersion.ToString()}, 
                        {"ServerServicePack", offlineServerVersion.Minor}, 
                        {"ClientServicePack", offlineClientVersion.Minor},
                        {"Release", offlineClientVersion.Major}                        
                    }
                };
            }
        }

        /// <summary>
        /// Asks the server to run communication in the given direction for this client's station;
        /// the response body is read and discarded, and errors surface as BusinessLogicException.
        /// </summary>
        public void RequestCommunicationExecuteOnServer(CommunicationDirection direction)
        {
            CommunicationExecuteRequest request = new CommunicationExecuteRequest();
            request.ClientStationNumber = ClientStationNumber;
            request.CommunicationDirection = direction;
            ExecuteWebRequest(MakeServerUrl(request.ToUrlParameters()));
        }

        public void CommunicationDownloadFiles()
        {
            // Files are received into "<server station>/in" under the communication path, for
            // example "5/in".
            string subfolder = Path.Combine(ClientSettings.ServerStationNumber.ToString(CultureInfo.InvariantCulture), "in");
            // Resolved under ClientSettings.CommunicationPath, the same root that
            // ExecuteLocalCommunication and the upload use.
            string localCommunicationsFolder = GetLocalCommunicationsFolder(subfolder);

            Log.Info(@"Downloading communication files to '{0}'.", localCommunicationsFolder);

            BrowseFilesRequest request = new BrowseFilesRequest();
            request.ClientStationNumber = ClientStationNumber;
            string serverUrl = MakeServerUrl(request.ToUrlParameters());
            // The whole listing is read into memory before any download starts, and its temporary
            // file is already deleted when this returns.
            IEnumerable<BrowsedFile> browsedFiles = BrowseFiles(serverUrl);

            foreach (BrowsedFile browsedFile in browsedFiles)
            {
                // Only the file name part of the server path is kept, so server directories never
                // affect where the file lands locally.
                string downloadLocalFileName = Path.Combine(localCommunicationsFolder, Path.GetFileName(browsedFile.FileName) ?? String.Empty);
                // A file whose local write time matches the listed time is neither downloaded nor
                // acknowledged.
                if (IsDownloadRequired(browsedFile, downloadLocalFileName))
                {
                    DownloadFileRequest downloadRequest = new DownloadFileRequest();
                    downloadRequest.ClientStationNumber = ClientStationNumber;
                    // The server-side name as listed, not the stripped local name, identifies the
                    // file in both the download and the acknowledgment.
                    downloadRequest.FileName = browsedFile.FileName;
                    downloadRequest.FileType = OfflineFileTypes.Communication;                    
                    serverUrl = MakeServerUrl(downloadRequest.ToUrlParameters());
                    DownloadFile(serverUrl, downloadLocalFileName, browsedFile.Md5Checksum);
                    // Decompression runs before the users.xml move because the move expects the
                    // uncompressed file next to the .gz name.
                    if (update.Lib.IO.CompressionTools.IsCompressed(downloadLocalFileName))
                    {
                        update.Lib.IO.CompressionTools.DecompressFile(downloadLocalFileName);
                    }
                    // The comparison is ordinal and case-sensitive on the full listed name, so
                    // "Users.xml.gz" or a name with a directory part is not moved.
                    if (browsedFile.FileName.Equals("users.xml.gz"))
                    {
                        // Given the local .gz path, from which MoveUsersXmlFile derives the name
                        // of the uncompressed file.
                        MoveUsersXmlFile(downloadLocalFileName);
                    }
                    // The download is acknowledged with the checksum from the listing only after
                    // every local step has finished.
                    AcknowledgeDownloadFile(browsedFile.FileName, OfflineFileTypes.Communication, browsedFile.Md5Checksum);                    
                }
            }
        }

        public void MoveUsersXmlFile(string sourcePath)
        { 
            // Throws if the path contains no ".gz", because IndexOf returns -1 and Remove rejects
            // it.
            string uncompressedPath =sourcePath.Remove(sourcePath.IndexOf(".gz", StringComparison.OrdinalIgnoreCase));
            // Example: ".../5/in/users.xml.gz" is cut at ".gz" to ".../5/in/users.xml", which
            // contains "users.xml" and is copied; other names are left in place.
            if (uncompressedPath.Contains("users.xml"))
            {
                string target = Path.Combine(update.Lib.Settings.XmlFileSettingsManager.DefaultSettingsBaseDirectory, "users.xml");
                try
                {
                    // Overwrite is true, so an existing users.xml in the default settings
                    // directory is replaced.
                    File.Copy(uncompressedPath, target, true);
                }
                catch(Exception e)
                {
                    Log.Error(@"Unable to replace users.xml.", e);
                }
                // The uncompressed file is deleted even when the copy fails, so an error here only
                // logs and never retries.
                OfflineTools.DeleteFile(uncompressedPath);
            }
        }

        /// <summary>
        /// Does nothing when RunCommunication is off; otherwise it waits until every communication
        /// process has ended.
        /// </summary>
        public void ExecuteLocalCommunication()
        {
            if (!ClientSettings.RunCommunication)
                return;
            // Local communication works on the server station folder itself, the parent of the
            // "in" and "out" folders used by download and upload, and always runs with compression
            // on.
            var executeCommunicationcommand = new ExecuteCommunicationCommand(LogFacilities.Default)
            {
                UserName = UserName,
                Password = Password,
                StationNumber = ClientSettings.ServerStationNumber,
                ExecutablePath = ClientSettings.CommunicationExecutablePath,
                Arguments = ClientSettings.CommunicationArguments,
                Compress = true,
                LocalFolder = GetLocalCommunicationsFolder(ClientSettings.ServerStationNumber.ToString(CultureInfo.InvariantCulture)),
                WaitUntilAllCommunicationProcessesEnd = true
            };
            // Runs synchronously on this thread.
            executeCommunicationcommand.Execute();
        }

        public void CommunicationUploadFiles()
        {
            string subfolder = Path.Combine(ClientSettings.ServerStationNumber.ToString(CultureInfo.InvariantCulture), "out");
            string localCommunicationsFolder = GetLocalCommunicationsFolder(subfolder);

            // Files are sent from "<server station>/out"; each one is deleted only after its own
            // upload succeeds, so a failure keeps the rest.
            string[] paths = Directory.GetFiles(localCommunicationsFolder);

            // When false, uploaded files stay in the out folder and are listed and sent again on
            // the next call.
            bool deleteFilesAfterUpload = ClientSettings.DeleteCommunicationFilesAfterTransfer;

            foreach (string path in paths)
            {
                CommunicationUploadFileRequest uploadRequest = new CommunicationUploadFileRequest();
                uploadRequest.ClientStationNumber = ClientStationNumber;
                uploadRequest.FileName = Path.GetFileName(path);
                // The MD5 is computed from the local file before the upload and sent as a query
                // parameter of the upload URL.
                uploadRequest.MD5 = update.Lib.Cryptography.Checksums.GetMd5(path, false);
                string serverUrl = MakeServerUrl(uploadRequest.ToUrlParameters());
                UploadFile(serverUrl, path);

                if (deleteFilesAfterUpload)
                {
                    Log.Info("Deleting communication file '{0}' after upload.", path);
                    File.Delete(path);
                }   
            }
        }

        public void ConfigurationDownloadFiles()
        {
            // Configuration files go under ClientSettings.ConfigurationPath made rooted, not under
            // the communication folders.
            string fullConfigurationPath = OfflineTools.GenerateRootedPath(ClientSettings.ConfigurationPath, null, false);

            Log.Info("Downloading configuration files to '{0}'.",fullConfigurationPath);
            // The export request produces the configuration listing and, unlike the communication
            // listing, sends no station number.
            ConfigurationExportRequest exportRequest = new ConfigurationExportRequest();
            var serverUrl = MakeServerUrl(exportRequest.ToUrlParameters());
            var browsed = BrowseFiles(serverUrl);


            foreach (BrowsedFile browsedFile in browsed)
            { 
                string destinationFileName = Path.Combine(fullConfigurationPath, PathTools.GetFileName(browsedFile.FileName));
                // Path is normalized so comparisons in IsDownloadRequired and the download target
                // use the same full path.
                destinationFileName = Path.GetFullPath(destinationFileName);
                if (IsDownloadRequired(browsedFile, destinationFileName))
                {
                    DownloadFileRequest downloadRequest = new DownloadFileRequest();
                    downloadRequest.ClientStationNumber = ClientStationNumber;                                                         
                    downloadRequest.FileName = browsedFile.FileName;
                    downloadRequest.FileType = OfflineFileTypes.Configuration;
                    serverUrl = MakeServerUrl(downloadRequest.ToUrlParameters());
                    // Configuration downloads are neither decompressed nor acknowledged, unlike
                    // communication downloads.
                    DownloadFile(serverUrl, destinationFileName, browsedFile.Md5Checksum);
                }
            }
        }

        /// <summary>
        /// Uploads a copy of the first file log, so the live log file is not read while it is being
        /// written; the copy is always removed.
        /// </summary>
        public void UploadLogFile()
        {
            // Picks the writer of the first channel that logs to a file; with no file channel the
            // method returns without uploading.
            FileLogWriter localFileLogWriter = update.Lib.Logging.Log.Current.Channels.Where(c => c.Writer is FileLogWriter).Select(c => c.Writer).Cast<FileLogWriter>().FirstOrDefault();
            if (localFileLogWriter == null)
                return;
            string fileName = Path.Combine(Path.GetTempPath(), PathTools.GetFileName(localFileLogWriter.FileName));
            // A leftover copy from an earlier run is removed first, because File.Copy without
            // overwrite throws when the target exists.
            OfflineTools.DeleteFile(fileName);
            File.Copy(localFileLogWriter.FileName, fileName);
            try
            {
                UploadFileRequest request = new UploadFileRequest();
                request.ClientStationNumber = ClientStationNumber;
                request.FileName = Path.GetFileName(fileName);
                var serverUrl = MakeServerUrl(request.ToUrlParameters(null));
                UploadFile(serverUrl, fileName);
            }
            finally
            {
                // The temporary copy is deleted whether the upload succeeds or throws.
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Sync is refused while any process named mmco is running, because it would work on the
        /// same communication files.
        /// </summary>
        public static void AssertClientReadyForSync()
        {
			// GetProcessesByName matches the name without its ".exe" extension and looks at all
			// processes on the local computer.
			if (Process.GetProcessesByName("mmco").Length > 0)
			{
                throw new BusinessLogicException(ErrorUids.Default.OfflineSynchronizationRunningMmco, "Synchronization failed! Module mmco.exe is running.");
			}
        }

        /// <summary>
        /// Both services are resolved from the locator on each call, and the application is
        /// refreshed before the configuration session.
        /// </summary>
        public void ReloadConfiguration()
        {
            _services.Get<ICrmApplication>().Refresh();
            _services.Get<IConfigurationSession>().Refresh();
        }

        /// <summary>
        /// Custom credentials use NTLM with the stored user and password; otherwise the process
        /// credentials are sent.
        /// </summary>
        private System.Net.HttpWebRequest CreateHttpGetRequest(string url)
        {
            // A new request is built for each call, so the credential and cookie properties are
            // read afresh each time.
            return OfflineTools.CreateHttpGetRequest(url, GetCredentials(url), CookieContainer, ClientSettings);
        }

        private ICredentials GetCredentials(string url)
        {
            if (SendCustomCredentials)
            {
                CredentialCache credentialCache = new CredentialCache();
                // The cache entry is keyed by the full request URL including its query string,
                // with NTLM as the only scheme offered.
                credentialCache.Add(new Uri(url), "NTLM", new NetworkCredential(UserName, Password));

                return credentialCache;

            }
            // DefaultCredentials are those of the current security context.
            return CredentialCache.DefaultCredentials;
        }

        private void DownloadFile(string url, string fileName, string checksum)
        {
            // The download runs synchronously, and its failures are not turned into error uids
            // here.
            ConstructDownloadCommand(url, fileName, checksum).Execute();
        }

        /// <summary>
        /// The listing is downloaded to a temporary file under the client station folder, parsed,
        /// then deleted; the returned array is fully materialized.
        /// </summary>
        private IEnumerable<BrowsedFile> BrowseFiles(string url)
        {
            // The listing gets its own browseFiles subfolder under the client station number,
            // apart from the in and out folders.
            string localSubFolder = Path.Combine(ClientStationNumber.ToString(CultureInfo.InvariantCulture), "browseFiles");
            string localCommunicationsFolder = GetLocalCommunicationsFolder(localSubFolder);
            string dowloadBrowsedFilesLocalFileName = Path.Combine(localCommunicationsFolder, "browseFiles.xml");

            // A null checksum is passed because the listing itself has no known checksum.
            ConstructDownloadCommand(url, dowloadBrowsedFilesLocalFileName,null).Execute();
            List<BrowsedFile> browsedFiles = new List<BrowsedFile>();

            using (XmlTextReader xmlReader = new XmlTextReader(dowloadBrowsedFilesLocalFileName))
            {
                // The using block closes the reader before the listing file is deleted below.
                browsedFiles.ReadXml(xmlReader);
            }

            if (browsedFiles.Count == 0)
            {
                Log.Info("Empty file list returned from URL '{0}'.", url);
            }

            OfflineTools.DeleteFile(dowloadBrowsedFilesLocalFileName);            
            return browsedFiles.ToArray();
        }

        /// <summary>
        /// Sends the file name, type and listed MD5 as a GET; the response body is ignored.
        /// </summary>
        private void AcknowledgeDownloadFile(string fileName, update.Web.Contracts.Offline.OfflineFileTypes fileType ,string checksum)
        {
            DownloadFileAcknowledgeRequest request = new DownloadFileAcknowledgeRequest();
            request.ClientStationNumber = ClientStationNumber;
            request.FileName = fileName;
            request.FileType = fileType; 
            request.MD5 = checksum;
            var serverUrl = MakeServerUrl(request.ToUrlParameters());
            ExecuteWebRequest(serverUrl);
        }

        private string ExecuteWebRequest(string url) 
        {
            if (url == null)
                throw new ArgumentNullException("url");

            Log.Info("Executing web request for URL '{0}'.", url);

            var httpWebRequest = CreateHttpGetRequest(url);
            
            try
            {                                
                // Only 404, 400 and 401 protocol errors get specific error uids; every other
                // failure becomes Unspecified with the original exception.
                using (StreamReader streamReader = new StreamReader(update.Lib.Assumes.NotNull(httpWebRequest.GetResponse().GetResponseStream())))
                {
                    return streamReader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                // Only protocol errors that carry a response have a status code; timeouts,
                // connection and name-resolution failures go straight to Unspecified.
                WebException webException = e as WebException;
                if (webException != null && webException.Status==WebExceptionStatus.ProtocolError && webException.Response != null)
                {
                    HttpWebResponse response = (HttpWebResponse)webException.Response;
                    if (response.StatusCode == HttpStatusCode.NotFound)
                    {
                        throw new BusinessLogicException(ErrorUids.Default.OfflineServerNotFound, String.Format(CultureInfo.InvariantCulture, "Web request to URL '{0}' failed.", url), webException);
                    }
                    else if (response.StatusCode == HttpStatusCode.BadRequest)
                    {
                        throw new BusinessLogicException(ErrorUids.Default.BadRequest, String.Format(CultureInfo.InvariantCulture, "Web request to URL '{0}' failed.", url), webException);
                    }
                    else if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new BusinessLogicException(ErrorUids.Default.AccessDenied, String.Format(CultureInfo.InvariantCulture, "Web request to URL '{0}' failed.", url), webException);
                    }
                }
                // Also reached for protocol errors with other codes, such as 500, and for failures
                // while reading the response stream; the original exception is kept as the inner
                // exception.
                throw new BusinessLogicException(ErrorUids.Default.Unspecified, String.Format(CultureInfo.InvariantCulture, "Web request to URL '{0}' failed.", url), e);
            }
        }

        /// <summary>
        /// HTTP failures keep the uids given by ExecuteWebRequest; only a body that fails to parse
        /// is mapped here.
        /// </summary>
        private XmlDocument ExecuteXmlWebRequest(string url)
        {
            var httpResult = ExecuteWebRequest(url);
            var xmlDocument = new XmlDocument();
            try
            {
                // LoadXml throws on an empty string, so a successful but empty response is treated
                // as invalid too.
                xmlDocument.LoadXml(httpResult);
            }
            catch (Exception e)
            {
                // When cookies come from the launcher, a response that is not XML is treated as a
                // sign of missing or expired cookies.
                if(ClientSettings.GetCookiesFromLauncher)
                    throw new BusinessLogicException(ErrorUids.Default.CookiesWrong, "Cookies not sent or expired.", new WebException(e.Message, e));
                throw new BusinessLogicException(ErrorUids.Default.Unspecified, String.Format(CultureInfo.InvariantCulture, "Web request to URL '{0}' failed. Invalid response!", url), e);
            }
            return xmlDocument;
        }

        private void UploadFile(string url, string fileName) 
        {
            Log.Info("Uploading file '{0}' to '{1}'.", fileName, url);

            try
            {
                var fileUpload = new update.Lib.Web.Http.HttpFileUploader
                {
                    Settings = ClientSettings.UploaderSettings,
                    CookieContainer = CookieContainer, 
                    Url = url,
                    FileName = fileName,
                };
                // Without custom credentials no credential cache is set on the uploader, whereas
                // GET requests then send the default credentials.
                if (SendCustomCredentials)
                {
                    CredentialCache credentialCache = new CredentialCache();
                    credentialCache.Add(new Uri(url), "NTLM", new NetworkCredential(UserName, Password));
                    fileUpload.CredentialCache = credentialCache;
                }
                fileUpload.Execute();
            }
            catch (Exception e)
            {
                // Every upload failure, whatever its cause, becomes Unspecified with the original
                // exception as the inner exception.
                throw new BusinessLogicException(ErrorUids.Default.Unspecified, String.Format(CultureInfo.InvariantCulture, "Failed to upload file '{1}' to URL '{0}'.", url, fileName), e);
            }
        }

        private string GetLocalCommunicationsFolder(string subfolder)
        {
            return OfflineTools.GenerateRootedPath(ClientSettings.CommunicationPath, subfolder, true);
        }

        /// <summary>
        /// Example: ServerUrl "S", parameters {a=1} and ticket "t k" give
        /// "S/crm/services/offline?a=1&amp;_AuthenticationTicket=t%20k"; ServerUrl is used as
        /// given, so a trailing slash yields two slashes.
        /// </summary>
        private string MakeServerUrl(IDictionary<string, object> parameters)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(ClientSettings.ServerUrl);
            builder.Append("/").Append(OfflineServerServiceUrl);

            if (parameters == null)
            {
                // A null dictionary is replaced so that a ticket alone still produces a query
                // string.
                parameters = new Dictionary<string, object>();
            }

            if (!string.IsNullOrWhiteSpace(AuthenticationTicket))
            {
               // Add mutates the caller's dictionary and throws if a ticket key is already
               // present. Only the ticket is escaped; other values are appended as given.
               parameters.Add("_AuthenticationTicket", Uri.EscapeDataString(AuthenticationTicket.ToString(CultureInfo.InvariantCulture)));
            }

            bool isFirstParameter = true;
            foreach (KeyValuePair<string, object> parameter in parameters)
            {
                // With no parameters and no ticket the URL ends at the service path and has no
                // query.
                builder.Append(isFirstParameter ? "?" : "&");
                isFirstParameter = false;
                // Values are formatted with the current culture, whereas the ticket is converted
                // with the invariant culture.
                builder.AppendFormat("{0}={1}", parameter.Key, parameter.Value);
            }

            return builder.ToString();
        }

        private update.Lib.Contracts.ICommand ConstructDownloadCommand(string url, string fileName, string checksum)
        {
            // Retry count and timeouts come from ClientSettings when the command is built, and the
            // credentials follow the same choice as GET requests.
            var createDownloadCommand = new update.Lib.Web.Http.HttpResilientDownload
            {
                Url = url,
                FileName = fileName,
                Checksum = checksum,
                Credentials = GetCredentials(url),
                CookieContainer = CookieContainer,
                MaxRetries = ClientSettings.MaxWebRequestRetries,
                RetryTimeout=ClientSettings.WebRequestRetryTimeout,
                RequestTimeout = ClientSettings.WebRequestTimeout,
                RequestReadWriteTimeout = ClientSettings.WebRequestReadWriteTimeout,
                Log = Log,
            };
            // The command is returned without running; callers run it with Execute.
            return createDownloadCommand;
        }

        /// <summary>
        /// Downloads when no server time is given, the local file is missing, or the UTC write
        /// times differ in either direction.
        /// </summary>
        private bool IsDownloadRequired(BrowsedFile file, string localFileName)
        {
            if (DateTime.MinValue == file.LastWriteTime)
                return true; // Always download the file if no last-write date was specified.

            if (!File.Exists(localFileName))
                return true; // Download the file if it does not exist yet.

            // Equality compares ticks and ignores DateTime.Kind, so the listed time must be UTC to
            // match; a local 10:00:00.5 against a listed 10:00:00 downloads again.
            if (File.GetLastWriteTimeUtc(localFileName) != file.LastWriteTime)
                return true;

            Log.Info("File '{0}' will not be downloaded because an up-to-date version exists at '{1}'.", file.FileName, localFileName);
            return false;
        }

        /// <summary>
        /// Appended after a slash to ClientSettings.ServerUrl for every request built by
        /// MakeServerUrl.
        /// </summary>
        private const string OfflineServerServiceUrl = "crm/services/offline";

        private readonly IServiceLocator _services;
    }
}
