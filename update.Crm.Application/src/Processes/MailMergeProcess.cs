using System;
using System.Globalization;
using System.Linq;
#if !PORTABLE
using System.Diagnostics.CodeAnalysis;
using System.Security.Authentication;
using System.Security.Cryptography;
#endif
using System.Collections.Generic;
using System.Xml;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Formats;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Formats;
using update.Crm.Security;
using update.Lib;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using ErrorUids = update.Crm.Contracts.ErrorUids;
#if !PORTABLE
#endif
namespace update.Crm.Processes
{
    public class MailMergeProcess
    {
        #region Internal Fields
        private static readonly char[] _whiteSpaces = { '\r', '\n', '\t', ' ' };

        #endregion

        #region Public Fields

        public const string ProcessName = "MailMerge";

        #endregion

        #region Public Constructors

        public MailMergeProcess()
        {
            MailingFormatRecordId = RecordId.Invalid;
            Options = new MailMergeDocumentOptions();
        }

        #endregion

        #region Public Properties

        public string MailingFormatName
        {
            get;
            set;
        }

        public RecordId MailingFormatRecordId
        {
            get;
            set;
        }

        public IList<RecordUid> Uids
        {
            get;
            set;
        }

        public string TemplateDocumentKeyOrFileName
        {
            get;
            set;
        }

        public IList<MailMergeRecordData> MergeData
        {
            get;
            set;
        }

        public MailMergeDocumentOptions Options
        {
            get;
            set;
        }
        #endregion

        #region Internal and Private Methods

        public void Execute(IServiceLocator services)
        {
            Requires.NotNull(services, "services");
            if (Uids == null || Uids.Count <= 0)
            {
                throw new NotSupportedException("Creating mail merges without any records is not supported.");
            }
            var convertedUids = ConvertRecords();
            if (MailingFormatRecordId.IsInvalid)
            {
                if (string.IsNullOrEmpty(MailingFormatName))
                {
                    throw new InvalidOperationException("You have to specify either property 'MailingFormatRecordId' or 'MailingFormatName'.");
                }
                // Look up the mailing format by its name
                var recordId = FormatNameToRecordId(services, MailingFormatName);
                MailingFormatRecordId = recordId;
            }
            else
            {
                var cmp = services.GetInfoAreaService("FT").Read(MailingFormatRecordId, 4);
                if (cmp == null)
                {
                    throw new CrmBaseException(string.Format(CultureInfo.CurrentCulture, "Mailing format {0} could not be loaded.", MailingFormatRecordId));
                }
                MailingFormatName = cmp.Get(4);
            }
            var options = Options;
            if (options != null)
            {
                // This call will update the options passed into it
                TryLoadOptions(services, options, MailingFormatRecordId);
            }
            var cs = services.Get<IMailMergeService>();
            TemplateDocumentKeyOrFileName = cs.GetMailMergeDocumentKey(services, MailingFormatRecordId);
            if (string.IsNullOrEmpty(TemplateDocumentKeyOrFileName))
            {
                throw new CrmBaseException(ErrorUids.Default.MailingFormatHasNoDocument);
            }
            MergeData = CreateMergeData(services, convertedUids);
        }
        
        public void WriteMergeDataTo(XmlWriter xmlWriter)
        {
            WriteMergeDataTo(MergeData, Options, xmlWriter);
        }
        
        public static void WriteMergeDataTo(IList<MailMergeRecordData> mergeData, XmlWriter writer)
        {
            WriteMergeDataTo(mergeData, null, writer);
        }
        
        public static void WriteMergeDataTo(IList<MailMergeRecordData> mergeData, MailMergeDocumentOptions options, XmlWriter writer)
        {
            // (See one of the various technical documents we have written about integrating mail merges for an example of what the XML should look like)
            writer.WriteStartElement("SingleLetter");
            writer.WriteStartElement("Header");
            MailMergeField[] headerFields = null;
            if (mergeData != null && mergeData.Count > 0)
            {
                headerFields = mergeData[0].MergeFields;
                if (headerFields != null)
                {
                    // Write the header for the data - the columns.
                    headerFields.ForEach(v => writer.WriteElementString("Column", v.Label));
                }
            }
            writer.WriteEndElement(); /* Header */
            writer.WriteStartElement("Body");
            if (mergeData != null && headerFields != null)
            {
                foreach (var candidateData in mergeData)
                {
                    writer.WriteStartElement("Row");
                    if (candidateData.MergeFields != null)
                    {
                        foreach (var headerField in headerFields)
                        {
                            // Mail merge data must be ordered to match the columns being defined in the header.
                            var mergeField = candidateData.MergeFields.FirstOrDefault(v => v.Label == headerField.Label, null);

                            string value = null;
                            if (mergeField != null)
                            {
                                value = mergeField.Value;
                            }
                            if (!string.IsNullOrEmpty(value))
                            {
                                value = value.Trim();
                            }
                            writer.WriteStartElement("Cell");
                            if (value != null)
                            {
                                if (value.IndexOfAny(_whiteSpaces) > 0)
                                {
                                    writer.WriteAttributeString("xml", "space", null, "preserve");
                                }
                                writer.WriteAttributeString("isHTML", mergeField.IsHTML.ToString());
                                writer.WriteString(value);
                            }
                            writer.WriteEndElement(); /* Cell */
                        }
                    }
                    if (candidateData.AdditionalValues != null)
                    {
                        foreach (var additionalValue in candidateData.AdditionalValues)
                        {
                            writer.WriteStartElement("Property");
                            writer.WriteAttributeString("name", additionalValue.Key);
                            writer.WriteString(additionalValue.Value);
                            writer.WriteEndElement(); /* Property */
                        }
                    }
                    writer.WriteEndElement(); /* Row */
                }
            }
            writer.WriteEndElement(); /* Body */
            if (options != null && !string.IsNullOrEmpty(options.SecurityXml))
            {
                writer.WriteStartElement("Security");
                writer.WriteRaw(options.SecurityXml);
                writer.WriteEndElement(); /* Security */
            }
            writer.WriteEndElement(); /* SingleLetter */
        }

        /// <summary>
        ///   Attempts to find a mailing format by the given <paramref name="userName"/> and <paramref name="formatName"/>. The mail merge catalog value of the format's function is used to filter the results.
        /// </summary>
        /// <param name="services">
        ///   The services.
        /// </param>
        /// <param name="userName">
        ///   The name of the user whose mailing format will be attempted to retrieve.
        /// </param>
        /// <param name="formatName">
        ///   The name of the mail merge.
        /// </param>
        /// <returns>
        ///   If the a mailing format was found, then <see cref="RecordId.IsInvalid"/> is false and the mailing format is referenced by the returned <see cref="RecordId"/>. Otherwise, the method call was not successful and the returned value from <see cref="RecordId"/> is invalid.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public static RecordId FindMailingFormat(IServiceLocator services, string userName, string formatName)
        {
#pragma warning disable 618
            var search = services.GetInfoAreaService("FT").Find(
                Filter.And(Filter.Equals(4, formatName),
                    Filter.Equals(2, userName),
                    Filter.Equals(1, Filter.CatalogValue(7))
                ), 4010);
            if (search == null || search.Count <= 0)
            {
                return RecordId.Invalid;
            }
            return search[0].Uid.RecordId;
        }

        /// <summary>
        ///   Attempts to find a record ID of a mailing format.
        /// </summary>
        /// <param name="services">
        ///   The services.
        /// </param>
        /// <param name="mailingFormatName">
        ///   The name of the mailing format.
        /// </param>
        /// <returns>
        ///   If this method succeeds, then the return value from this method has property <see cref="RecordId.IsInvalid"/> set to false and the record ID refers to the found mailing format.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        ///   The parameter <paramref name="mailingFormatName" /> is <c>null</c> or empty.
        /// </exception>
        public static RecordId FormatNameToRecordId(IServiceLocator services, string mailingFormatName)
        {
            if (string.IsNullOrEmpty(mailingFormatName))
                throw new InvalidOperationException("You have to specify either property 'MailingFormatRecordId' or 'MailingFormatName'.");

            var user = services.Get<ICrmBaseSession>().User;
            // Search for the mailing format that the user has created.
            var recordId = FindMailingFormat(services, user.UserName, mailingFormatName);
            // If this method has failed, look for 'Mail Merge' formats having user name entry 'SU'.
            if (recordId.IsInvalid)
                recordId = FindMailingFormat(services, "SU", mailingFormatName);
            // It is possible to create mailing formats without username.
            if (recordId.IsInvalid)
                recordId = FindMailingFormat(services, string.Empty, mailingFormatName);
            // The record ID is invalid. The mailing format could not be found.
            if (recordId.IsInvalid)
                throw new CrmBaseException(string.Format(CultureInfo.InvariantCulture, "Mailing format '{0}' could not be loaded", mailingFormatName));
            return recordId;
        }

        /// <summary>
        ///   Attempts to load the specified mailing format's data into the passed options object. <paramref name="mailingFormatRecordId"/> must be a valid <see cref="RecordId"/>.
        /// </summary>
        /// <remarks>
        ///   If this method fails, it logs the exception with log level <see cref="LogLevel.Warning"/>. The logger used is <see cref="Log.Current"/>.
        /// </remarks>
        /// <param name="services">
        ///   The service locator.
        /// </param>
        /// <param name="options">
        ///   Save the options into this instance. You cannot pass <c>null</c>. If this method fails, the options object is left as is (modifications are not rolled back).
        /// </param>
        /// <param name="mailingFormatRecordId">
        ///   The mailing format's record ID.
        /// </param>
        /// <returns>
        ///   true if the method call was successful and the <paramref name="options"/> object contains loaded information.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public static bool TryLoadOptions(IServiceLocator services, MailMergeDocumentOptions options, RecordId mailingFormatRecordId)
        {
            if (options == null)
                throw new ArgumentNullException("options");
            if (services == null)
                throw new ArgumentNullException("services");
            if (mailingFormatRecordId.IsInvalid)
                throw new ArgumentException("The RecordId is invalid.", "mailingFormatRecordId");
            try
            {
                // Read the mailing format's XML
                var formatContents = services.Get<IFormatsService>().ReadContents<XmlFormatBody>(mailingFormatRecordId, null);
                if (formatContents != null)
                {
                    options.Load(services, formatContents.Body.XmlNode);
                }
                else
                {
                    Log.Current.Warning(LogFacilities.Default, "Failed to read the contents of a mailing format. Continuing using default options...");
                    return false;
                }
            }
            catch (Exception e)
            {
                Log.Current.Warning(LogFacilities.Default, "Failed to read mailing format XML. Continuing with default options...", e);
                return false;
            }
            return true;
        }

        /// <summary>
        ///   Returns new <see cref="StoreDocumentOptions"/> from the specified <paramref name="options"/>.
        /// </summary>
        /// <param name="services">
        ///   Service locator.
        /// </param>
        /// <param name="options">
        ///   Options used to create store document options.
        /// </param>
        /// <returns>
        ///   New instance.
        /// </returns>
        public static StoreDocumentOptions CreateDocumentStoreOptions(IServiceLocator services, MailMergeDocumentOptions options)
        {
            return SecureDocumentTools.XmlToStoreDocumentOptions(services, options.SecurityXml);
        }
        
        private IEnumerable<RecordUid> ConvertRecords()
        {
            foreach (var recordUid in Uids)
            {
                if (recordUid.InfoAreaId == "FI" || recordUid.InfoAreaId == "KP")
                {
                    yield return recordUid;
                }
                else
                {
                    yield return recordUid;
                }
            }
        }

        private IList<MailMergeRecordData> CreateMergeData(IServiceLocator services, IEnumerable<RecordUid> uids)
        {
            var mailMergeService = services.Get<IMailMergeService>();
            var mergeData = new List<MailMergeRecordData>();
            foreach (var uid in uids)
            {
                var fields = mailMergeService.MailMerge(services, MailingFormatRecordId, uid);
                var dupGroups =
                    from i in fields
                    group i by i.Label into g
                    where g.Count() > 1
                    select g.Key;
                if (dupGroups.Any())
                {
                    throw new BusinessLogicException(
                        ErrorUids.Default.DuplicateLabelInMergeData,
                        string.Format(CultureInfo.InvariantCulture,
                            "Found duplicate label(s) {0} in the mail merge data! Please fix duplicate prefix names in the 'Transfer Fields' format used in mailing '{1}'.",
                                dupGroups.Join(", "), MailingFormatName));
                }
                mergeData.Add(new MailMergeRecordData
                    {
                        Uid = uid,
                        MergeFields = fields
                    });
            }
            return mergeData;
        }

        #endregion
    }
}
