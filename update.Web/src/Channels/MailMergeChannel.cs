using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Lib.Logging;
using update.Web.Base.Contracts.Channels;
using update.Web.Contracts;
using update.Web.Extensions;
using Filter = update.Crm.Filters.Filter;

namespace update.Web.Channels
{
    [Channel]
    public class MailMergeChannel : Channel
    {
        #region Channel Methods

        [ChannelMethod]
        public void GetOptions(IChannelWriter writer, string documentGroupName, string documentNo)
        {
            var services = base.Services;
       
            var options = new MailMergeOptions();
            options.LoadDocumentConfiguration(services, documentGroupName, documentNo);
            options.Feed(writer);
        }

        [ChannelMethod]
        public void Execute(IChannelWriter writer, RecordUid uid, ExecuteMailMergeOptions options)
        {
            var command = Services.Get<IMailMergeService>().CreateCommand<IMailMergeExecuteCommand>();
            command.Uids = new[] { uid };
            command.DocumentGroupName = options.DocumentGroupName;
            command.DocumentNo = options.DocumentNo;
            command.FormatName = options.FormatName;
            command.DocumentPath = WebApplication.Current.Settings.MailMergeDownloadPath.AssertPath();
            command.Execute().Feed(writer, Services);
        }

        [ChannelMethod, System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "No overloads for channel methods ...")]
        public void ExecuteMany(IChannelWriter writer, RecordUid[] uids, ExecuteMailMergeOptions options)
        {
            var command = Services.Get<IMailMergeService>().CreateCommand<IMailMergeExecuteCommand>();
            command.Uids = uids;
            command.DocumentGroupName = options.DocumentGroupName;
            command.DocumentNo = options.DocumentNo;
            command.FormatName = options.FormatName;
            command.DocumentPath = WebApplication.Current.Settings.MailMergeDownloadPath.AssertPath();
            command.Execute().Feed(writer, Services);
        }

        [ChannelMethod]
        public void Complete(IChannelWriter writer, CompleteMailMergeOptions options)
        {
            var command = Services.Get<IMailMergeService>().CreateCommand<IMailMergeCompleteCommand>();
            command.Uid = options.Uid;
            command.LinkId = options.LinkId;
            command.UploadFileName = options.UploadFileName;
            command.DocumentPath = WebApplication.Current.Settings.MailMergeUploadPath.AssertPath();
            command.MailingFormatRecordId = options.MailingFormatRecordId;
            command.DocumentFieldId = options.DocumentFieldId;
            command.DocumentName = options.DocumentName;
            command.Keyword = options.Keyword;
            command.DocumentClass = options.DocumentClass;
            command.DocumentUid = options.DocumentUid;
            command.SecurityOptionsXml = options.SecurityOptionsXml;
            command.Execute().Feed(writer);
        }

        [ChannelMethod]
        public void UpdateTemplateDocumentInCache(IChannelWriter writer, RecordId mailingFormatRecordId)
        {
            writer.Write("mailingFormatRecordId", mailingFormatRecordId.ToString());
            var services = base.Services;

            var mailMergeService = services.Get<IMailMergeService>();
            var mailMergeDocumentKey = mailMergeService.GetMailMergeDocumentKey(services, mailingFormatRecordId);
            if (string.IsNullOrEmpty(mailMergeDocumentKey))
            {
                throw new CrmException(Crm.Contracts.ErrorUids.Default.MailingFormatHasNoDocument);
            }

            services.SaveDocumentIntoFolder(this.Session.Application.Settings.MailMergeDownloadPath, mailMergeDocumentKey, true);
        }

        [ChannelMethod]
        public void GetDocumentCacheState(IChannelWriter writer)
        {
            var groups = ConfigurationSession.GetUnitService<IDocumentGroupService>().GetUnits(UnitLookupOptions.ConfigurationHierarchy).ToList();
         
            writer.WriteElementStart("documentCacheState");
            groups.Feed(writer);

            writer.WriteArrayStart("items");
            var formats = new HashSet<string>();
            foreach (var group in groups)
            {
                if (group.Documents != null)
                {
                    foreach (var document in group.Documents)
                    {
                        if (document.LanguageFormatNames != null)
                        {
                            foreach (var languageName in document.LanguageFormatNames)
                            {
                                if(!formats.Contains(languageName.CrmFormatName))
                                {
                                    formats.Add(languageName.CrmFormatName);
                                    FeedMailingFormat(writer, languageName.CrmFormatName);
                                }
                            }
                        }
                    }
                }
            }

            writer.WriteArrayEnd();
            writer.WriteElementEnd();
        }

        private void FeedMailingFormat(IChannelWriter writer, string formatName)
        {
            var session = this.CrmBaseSession;

            writer.WriteElementStart("documentInfo");
                writer.Write("formatName", formatName);

                var recordId = FindFormat("SU", formatName);
                if (recordId.IsInvalid) // Look for non-generic document using user first
                {
                    recordId = FindFormat(session.User.UserName, formatName);
                }

                if (recordId.IsInvalid) // If still not found, try to find a generic document
                {
                    recordId = FindFormat(string.Empty, formatName);
                }

                var outcome = "Missing";
                if (recordId.IsValid)
                {
                    writer.Write("formatRecordId", recordId.ToString());
                    var services = base.Services;
                    var key = services.Get<IMailMergeService>().GetMailMergeDocumentKey(services, recordId);
                    if (!string.IsNullOrEmpty(key))
                    {
                        writer.Write("documentKey", key);
                        var localSession = Session;
                        var docsService = services.Get<IDocumentsService>();
                        var info = docsService.GetDocumentInfo(key);
                        if (info != null) // Document retrieved
                        {
                            var fileName = info.DocumentKey + Path.GetExtension(info.DocumentName);
                            var temporaryFileName = Path.Combine(localSession.TempStorage.Path, fileName);

                            try // File may not be retrieved, but document property can still exist in cache
                            {
                                docsService.LoadDocument(key, temporaryFileName, true);
                            }
                            catch (IOException)
                            {
                                // ignored 
                            }

                            var downloadPath = Path.Combine(Session.Application.Settings.MailMergeDownloadPath, fileName);
                            if (File.Exists(downloadPath))
                            {
                                FileInfo fileInfo = new FileInfo(downloadPath);
                                writer.Write("sizeInBytes", fileInfo.Length);
                                writer.Write("lastWriteTime", fileInfo.LastWriteTime);
                                try
                                {
                                    outcome = FileSystemTools.EqualsFile(downloadPath, temporaryFileName) ? "Equal" : "Different";
                                }
                                catch(Exception ex)
                                {
                                    if (ex.IsCorruptingState())
                                    {
                                        throw;
                                    }

                                    Log.Current.Warning(LogFacilities.Default, String.Format("Failed to compare mail merge documents by content (filename '{0}')", downloadPath), ex);
                                }
                            }
                        }
                    }
                }
                writer.Write("state", outcome);
            writer.WriteElementEnd();
        }

        private RecordId FindFormat(string userName, string formatName)
        {
            var mailingFormat = Services.GetInfoAreaService("FT").FindFirst(Filter.And(Filter.Equals(4, formatName), Filter.Equals(2, userName), Filter.Equals(1, Filter.CatalogValue(7))), 4010);
            if (mailingFormat != null)
            {
                return mailingFormat.Uid.RecordId;
            }
            return RecordId.Invalid;
        }
        #endregion // Channel Methods

        #region Other Objects
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class CompleteMailMergeOptions
        {
            public CompleteMailMergeOptions()
            {
                DocumentFieldId = -1;
                DocumentClass = -1;
            }

            public RecordUid Uid { get; set; }
            public int LinkId { get; set; }
            public string UploadFileName { get; set; }
            public RecordId MailingFormatRecordId { get; set; }
            public int DocumentFieldId { get; set; }
            public string DocumentName { get; set; }
            public string Keyword { get; set; }
            public int DocumentClass { get; set; }
            public RecordUid DocumentUid { get; set; }
            public string SecurityOptionsXml { get; set; }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class ExecuteMailMergeOptions
        {
            public string DocumentGroupName { get; set; }
            public string DocumentNo { get; set; }
            public string FormatName { get; set; }
        }

        #endregion // Other Objects
    }
}
