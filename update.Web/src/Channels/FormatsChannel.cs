using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Xml;
using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Formats;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Formats;
using update.Crm.InfoAreaServices;
using update.Crm.Services;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;
using BusinessObject = update.Crm.BusinessObjects.Format;
using Rights = update.Crm.Core.Contracts.RightsFlags;

namespace update.Web.Channels
{
    /// <summary>
    /// Web methods to manage formats.
    /// </summary>
    [Channel]
    public class FormatsChannel : Channel
    {
        #region Find()

        /// <summary>
        /// Find all formats of the specified type:
        /// <list type="bullet">
        /// <item>Only formats that may be seen by the current user are returned.</item>
        /// <item>The first column is always the format id.</item>
        /// <item>Optionally, a second column is returned, the 'name' column, see <see cref="FormatKey.Name"/>.</item>
        /// <item>
        /// Optionally, extra columns are taken from the field group named in <see cref="FindOptions.FieldGroupName"/>;
        /// the field id, the width and the label of each column are returned.
        /// </item>
        /// </list>
        /// </summary>
        [ChannelMethod]
        public void Find(IChannelWriter writer, FindOptions findOptions)
        {
            var fieldIds = new List<int>();
            ICrmBaseSession crmBaseSession = CrmBaseSession;
            IConfigurationSession configurationSession = ConfigurationSession;
            if (!String.IsNullOrEmpty(findOptions.FieldGroupName))
            {
                IInfoAreaSchema infoAreaSchema = crmBaseSession.DatabaseSchema["FT"];
                FieldControl fieldControl = configurationSession.GetUnitService<IFieldControlService>().GetUnit(findOptions.FieldGroupName, FieldControlType.List);
                writer.WriteArrayStart("columns");
                foreach (FieldInfo fieldInfo in fieldControl.Panels[0].Fields)
                {
                    string label = fieldInfo.Label.GetText();
                    if (String.IsNullOrEmpty(label))
                    {
                        label = infoAreaSchema[fieldInfo.FieldId].Label;
                    }
                    fieldIds.Add(fieldInfo.FieldId);
                    writer.WriteElementStart("Column");
                    writer.Write("fieldId", fieldInfo.FieldId);
                    writer.Write("width", fieldInfo.Width);
                    writer.Write("label", label);
                    writer.WriteElementEnd();
                }
                writer.WriteArrayEnd();
            }
            var options = new FormatFindOptions
                          {
                              FormatType = findOptions.FormatType,
                              FieldIds = fieldIds.ToArray(),
                              MaxResults = findOptions.MaxRows,
                              Filter = findOptions.Filter
                          };
            var service = Services.Get<IFormatsService>();
            ICollection<FormatResultRow> rows = null;
            if (findOptions.IncludePrivateFormats)
            {
                options.FormatScope = FormatScope.Private;
                rows = service.Find(options);
            }
            if (findOptions.IncludePublicFormats)
            {
                options.FormatScope = FormatScope.Public;
                ICollection<FormatResultRow> moreRows = service.Find(options);
                if (rows != null)
                {
                    var tmp = new List<FormatResultRow>(rows);
                    tmp.AddRange(moreRows);
                    rows = tmp;
                }
                else
                {
                    rows = moreRows;
                }
            }
            writer.Write("numberOfRows", rows != null ? rows.Count : 0);
            writer.WriteArrayStart("formats");
            if (rows != null)
            {
                foreach (FormatResultRow row in rows)
                {
                    row.Feed(writer);
                }
            }
            writer.WriteArrayEnd();
        }

        #endregion


        #region ReadXml()

        /// <summary>
        /// Read the specified format. If the specified format determined by <paramref name="formatName"/>
        /// and <paramref name="formatScope"/> does not exist, the method returns `null`.
        /// </summary>
        [ChannelMethod]
        public void ReadXml(XmlWriter writer, FormatType formatType, string formatName, FormatScope formatScope)
        {
            var service = Services.Get<IFormatsService>();
            IBusinessObject businessObject = service.Read(formatType, formatName, formatScope);
            if (businessObject == null)
                return;
            IFormatContents<XmlFormatBody> contents = service.ReadContents<XmlFormatBody>(businessObject.Uid, null);
            writer.WriteRaw(contents.OuterXml());
        }

        #endregion


        #region FormatExists()

        /// <summary>
        /// Determines if the specified format exists.
        /// </summary>
        [ChannelMethod]
        public bool FormatExists(FormatType formatType, string formatName, FormatScope formatScope)
        {
            return Services.Get<IFormatsService>().Read(formatType, formatName, formatScope) != null;
        }

        #endregion


        #region ReadXmlOwned()

        /// <summary>
        /// Read the specified format if is owned by the specified infoarea's record and such a format exists.
        /// Otherwise, create an empty format of that type and return it.
        /// </summary>
        [ChannelMethod]
        public void ReadXmlOwned(XmlWriter writer, RecordUid uid, string formatAlias)
        {
            IServiceLocator services = Services;
            var owner = services.GetInfoAreaService(uid.InfoAreaId) as IFormatOwner;
            if (owner == null)
                throw new ArgumentException("Infoarea '{0}' has no format(s) attached to it.".Args(uid.InfoAreaId));
            IFormatContents<XmlFormatBody> contents = null;
            var service = services.Get<IFormatsService>();
            BusinessObject businessObject = owner.LoadOwnedFormat(uid.RecordId, formatAlias);
            if (businessObject == null)
            {
                businessObject = owner.NewFormat(formatAlias);
            }
            else
            {
                contents = service.ReadContents<XmlFormatBody>(businessObject.Uid, null);
            }
            if (contents == null)
            {
                contents = service.CreateContents<XmlFormatBody>(businessObject.FormatType);
            }
            writer.WriteRaw(contents.OuterXml());
        }

        #endregion


        #region Read()

        /// <summary>
        /// Read the format specified with <paramref name="recordId"/>. If such a format does not exist, the
        /// method returns `null`.
        /// </summary>
        /// <param name="recordId">The RecordId of the format to read.</param>
        [ChannelMethod]
        public void ReadXmlByRecordId(XmlWriter writer, RecordId recordId)
        {
            if (recordId.IsInvalid)
            {
                throw new ArgumentException("The record id '{0}' specified for parameter 'oRecordId' is invalid.".Args(recordId));
            }
            IFormatContents<XmlFormatBody> ret = Services.Get<IFormatsService>().ReadContents<XmlFormatBody>(recordId, null);
            if (ret == null)
            {
                return;
            }
            writer.WriteRaw(ret.OuterXml());
        }

        /// <summary>
        /// Read the format record specified with <paramref name="recordId"/>. If no such record exists, the
        /// method returns `null`.
        /// </summary>
        /// <param name="recordId">The RecordId of the format.</param>
        [ChannelMethod]
        public void Read(IChannelWriter writer, RecordId recordId)
        {
            var command = Services.GetInfoAreaService("FT").From(recordId).Select(1, 4).ReturnCatalogsAs(CatalogValueEncoding.TableAlias);
            IBusinessObject record = command.Execute();
            if (record == null)
                return;
            writer.WriteElementStart("format");
            writer.Write("name", record.Get(4));
            writer.Write("type", record.GetInt32(1, 0));
            writer.WriteElementEnd();
        }

        #endregion


        #region WriteXml()

        /// <summary>
        /// Write a format. By default, writing a format creates a new database record and writes the format contents
        /// into it. You can update an existing record by including the current record id in the format header, but
        /// usually it is not recommended to do that since it can have unexpected results on legacy client applications
        /// and you most commonly don't need to update format infoarea records programmatically. Instead, use the front
        /// end applications to insert the base records and their aliases, then use this method to write new formats
        /// to that base record or update an existing format if it already exists.
        /// </summary>
        /// <param name="writer">Response stream.</param>
        /// <param name="formatXml">The format.</param>
        /// <param name="options">
        /// Provides options to write a format. You can optionally attach the new format to the record of another
        /// infoarea by setting the target infoarea uid and format alias. You can also force the format write target
        /// to be changed, enabling 'save as' style operations.
        /// </param>
        [ChannelMethod]
        public void WriteXml(IChannelWriter writer, string formatXml, FormatWriteXmlOptions options)
        {
            options = options ?? new FormatWriteXmlOptions();
            IServiceLocator services = Services;
            var service = services.Get<IFormatsService>();
            FormatContents<XmlFormatBody> contents = FormatTools.ParseFormatContents<XmlFormatBody>(services, formatXml);
            if (options.SaveAs)
                contents.RecordId = RecordId.Invalid;
            FormatWriteResult result = service.WriteContents<XmlFormatBody>(contents, false);
            if (options.FormatOwnerUid.IsValid)
            {
                var owner = (IFormatOwner)services.GetInfoAreaService(options.FormatOwnerUid.InfoAreaId);
                owner.TakeFormatOwnership(options.FormatOwnerUid.RecordId, options.FormatOwnerAlias, result.RecordId);
            }
            writer.Write("recordId", result != null ? result.RecordId.ToString() : RecordId.Invalid.ToString());
            if (result != null)
            {
                writer.Write("isUpdate", result.IsUpdate);
            }
        }

        #endregion


        #region Delete()

        /// <summary>
        /// Delete the specified format.
        /// </summary>
        [ChannelMethod]
        public void Delete(IChannelWriter writer, FormatType formatType, string formatName, FormatScope formatScope)
        {
            IBusinessObject record = Services.Get<IFormatsService>().Read(formatType, formatName, formatScope);
            if (record == null)
                return;
            AssertIsAllowedToDelete(Services, record.Uid.RecordId);
            record.Delete();
            writer.Write("recordId", record.Uid.RecordId.ToString());
        }

        /// <summary>
        /// Delete the specified format.
        /// </summary>
        /// <param name="recordId">The <see cref="RecordId"/> of the format to delete.</param>
        [ChannelMethod]
        public void DeleteByRecordId(IChannelWriter writer, RecordId recordId)
        {
            if (!recordId.IsValid)
            {
                throw new ArgumentException("The record id '{0}' specified for parameter 'oRecordId' is invalid.".Args(recordId));
            }
            IServiceLocator services = Services;
            var format = new BusinessObject(services.GetInfoAreaService("FT"), null);
            format.RecordId = recordId;
            AssertIsAllowedToDelete(services, recordId);
            format.Delete();
            writer.Write("recordId", recordId.ToString());
        }

        #endregion


        #region UpdateFormatHeader

        /// <summary>
        /// Update format header only.
        /// </summary>
        [ChannelMethod]
        public void UpdateFormatHeader(IChannelWriter writer, RecordId recordId, UpdateFormatHeaderRequest updateFormatHeaderRequest)
        {
            if (updateFormatHeaderRequest == null)
            {
                throw new ArgumentNullException("updateFormatHeaderRequest");
            }
            IFormatsService service = Services.Get<IFormatsService>();
            IFormatContents<XmlFormatBody> contents = service.ReadContents<XmlFormatBody>(recordId, null);
            if (contents == null)
            {
                return;
            }
            if (updateFormatHeaderRequest.Lock != null)
            {
                contents.Header.Lock = (bool)updateFormatHeaderRequest.Lock;
            }
            if (updateFormatHeaderRequest.Private != null)
            {
                contents.Header.Private = (bool)updateFormatHeaderRequest.Private;
            }

            FormatWriteResult result = service.WriteContents(contents, false);
            if (result != null)
            {
                writer.Write("recordId", result.RecordId.ToString());
                writer.Write("isUpdate", result.IsUpdate);
            }
        }

        #endregion


        #region IsAllowedToDelete()

        /// <summary>
        /// Determines if the current user is allowed to delete a format record. Only the format owner and super users can
        /// delete the format. If a format has no owner, only the super user can delete that format.
        /// </summary>
        private static bool IsAllowedToDelete(IServiceLocator services, RecordId formatRecordId)
        {
            if (formatRecordId.IsInvalid)
            {
                throw new ArgumentException("Record ID must not be invalid", "formatRecordId");
            }
            var crmBaseSeesion = services.Get<ICrmBaseSession>();
            if (crmBaseSeesion.User.IsSuperUser)
            {
                return true;
            }
            if (!crmBaseSeesion.DatabaseSchema["FT"].Rights.HasAnyFlag(Rights.Write))
            {
                return false;
            }
            IBusinessObject record = services.GetInfoAreaService("FT").Read(formatRecordId, 8, 5);
            if (record != null)
            {
                if (record.GetBoolean(5))
                {
                    return false;
                }
                string ownerAccountName = record.Get(8);
                if (String.Compare(ownerAccountName, crmBaseSeesion.User.UserName, ignoreCase: true, culture: CultureInfo.CurrentCulture) != 0)
                {
                    return false;
                }
            }
            return true;
        }

        private static void AssertIsAllowedToDelete(IServiceLocator services, RecordId formatRecordId)
        {
            if (!IsAllowedToDelete(services, formatRecordId))
            {
                throw new AccessDeniedException(update.Configuration.Texts.Current.TXT_error_text_91);
            }
        }

        #endregion


        #region Classes

        /// <summary>
        /// Options for the request.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class FindOptions
        {
            /// <summary>
            /// Determines which format types to search in.
            /// </summary>
            public int FormatType { get; set; }

            /// <summary>
            /// The maximum number of rows returned.
            /// </summary>
            public int MaxRows { get; set; }

            /// <summary>
            /// Determines if public formats will be included in the result.
            /// </summary>
            public bool IncludePublicFormats { get; set; }

            private bool _includePrivateFormats = true;

            /// <summary>
            /// Determines if private formats will be included in the result.
            /// </summary>
            public bool IncludePrivateFormats
            {
                get
                {
                    return _includePrivateFormats;
                }
                set
                {
                    _includePrivateFormats = value;
                }
            }

            /// <summary>
            /// Optionally, an 'update.Crm.Contracts.Criteria' XML filter expression.
            /// </summary>
            public string Filter { get; set; }
            
            /// <summary>
            /// Specifies the name of the fieldgroup (configuration object) that controls the fields to be retrieved,
            /// and their order. Field group configurations are stored in the 'Fieldcontrol' info area, 'Groups' tab,
            /// and are of type 'List'.
            /// 
            /// If <see cref="FieldGroupName"/> is a non-empty, non-null string, all infoarea fields (of info area 'Forml')
            /// will be be excluded. Only the fields specified in the configuration will be returned, in that exact
            /// order.
            /// </summary>
            public string FieldGroupName { get; set; }
        }

        /// <summary>
        /// Options for the request.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class FormatWriteXmlOptions
        {
            /// <summary>
            /// Set to `true` to detach the current format from the format it is based on, in order to e.g. save
            /// a new format based on an existing one.
            /// </summary>
            public bool SaveAs { get; set; }

            /// <summary>
            /// Optionally, determines the owner of the format. Recommended for new formats.
            /// </summary>
            public RecordUid FormatOwnerUid { get; set; }

            /// <summary>
            /// If #FormatOwnerUid is set, you can provide an alias to write the format for.
            /// This way, you can retrieve the format later and save it again if it exists.
            /// </summary>
            public string FormatOwnerAlias { get; set; }
        }

        /// <summary>
        /// Define what part of the format should be updated when saving the format.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class UpdateFormatHeaderRequest
        {
            /// <summary>
            /// Determines if format is locked.
            /// </summary>
            public bool? Lock { get; set; }

            /// <summary>
            /// Determines if format is private or public.
            /// </summary>
            public bool? Private { get; set; }
        }

        #endregion
    }
}
