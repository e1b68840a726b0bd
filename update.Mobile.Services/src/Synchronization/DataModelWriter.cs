/*
 * Serializes a client data model to an IChannelWriter as nested positional arrays. The output is
 * one "dataModel" element holding a "tables" array, with one array per table, and inside each
 * table a list of field rows and a list of link rows. The public Write walks the tables and passes
 * each one to the table writer. The table writer resolves the info area's schema through
 * SyncInfoAreaInfo and calls the field writer once per field. Link output depends on a join link
 * mode, which comes from the session's client version and the configuration read in the
 * constructor. Every row is written by position, so the order of its slots is the format.
 */
using System;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Lib;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Web.Base.Contracts.Channels;

namespace update.Mobile.Services.Synchronization
{
    public class DataModelWriter
    {
        #region Private Fields

        /// <summary>
        /// Client versions at or above 1.7 get join link mode 1 or the configured mode; older
        /// clients, and sessions with no version, get mode 0.
        /// </summary>
        private static readonly Version _minVersionForJoinLinks = new Version(1, 7);
        private readonly IServiceLocator _services;
        /// <summary>
        /// Null when no IConfigurationSession is registered; the table writer then ignores the
        /// System.LinkJoinMode setting.
        /// </summary>
        private readonly IConfiguration _configuration;

        #endregion Private Fields

        #region Public Constructors

        public DataModelWriter(IServiceLocator services)
        {
            _services = services;

            // The configuration is captured once here, so every table written by this instance
            // sees the same settings.
            var configSession = services.Get<IConfigurationSession>();
            if (configSession != null)
            {
                _configuration = configSession.Configuration;
            }
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// When the model is null, has null Tables or has zero tables, the element is still written
        /// but contains no "tables" key, so the reader gets an empty element rather than nothing.
        /// </summary>
        public void Write(IChannelWriter writer, ClientDataModel dataModel)
        {
            writer.WriteElementStart("dataModel");

            if (dataModel != null && dataModel.Tables != null && dataModel.Tables.Length > 0)
            {
                writer.WriteArrayStart("tables");
                foreach (var dataModelTable in dataModel.Tables)
                {
                    Write(writer, dataModelTable);
                }

                writer.WriteArrayEnd();
            }

            writer.WriteElementEnd();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Writes one field as an array of eleven values in fixed order: field id, label, data
        /// type, catalog number, associated field id, length, attributes, rep constants, rights,
        /// format, and then the field array ids or null.
        /// </summary>
        private static void Write(IChannelWriter writer, IInfoAreaSchema infoAreaSchema, ClientDataModelField dataModelField)
        {
            writer.WriteArrayStart(null);
            writer.Write(dataModelField.FieldId);

            IFieldSchema fieldSchema;
            // Any exception from the schema indexer is treated the same as a null result, so an
            // unknown field id does not abort the whole table.
            try
            {
                fieldSchema = infoAreaSchema[dataModelField.FieldId];
            }
            catch (Exception)
            {
                fieldSchema = null;
            }

            if (fieldSchema == null)
            {
                Log.Current.Debug(LogFacilities.Sync, String.Format(
                    CultureInfo.InvariantCulture, "invalid field {0} in infoarea {1}", dataModelField.FieldId, infoAreaSchema.InfoAreaId));

                // Placeholder for a field the schema does not know; it fills the same ten
                // positions after the id as a real field, so the row keeps its length.
                writer.Write("--- field does not exist ---");
                writer.Write(67);
                writer.Write(-1);
                writer.Write(-1);
                writer.Write(0);
                writer.Write(0);
                writer.Write(string.Empty);
                writer.Write(0);
                writer.Write(string.Empty);
                writer.WriteNull();
            }
            else
            {
                writer.Write(fieldSchema.Label);
                // Cast through ushort so only the low 16 bits of the data type are written, as a
                // non-negative int.
                writer.Write((int)(ushort)fieldSchema.DataType);
                writer.Write(fieldSchema.CatalogNo);
                writer.Write(fieldSchema.AssociatedFieldId);
                writer.Write(fieldSchema.Length);
                writer.Write((int)fieldSchema.Attributes);

                // For rep fields, attribute bits become a semicolon-separated list. For example,
                // bits 0x2000000 and 0x8000000 together give "Rep.Rep;Rep.Resource", and a rep
                // field with none of the three bits writes an empty string.
                if (fieldSchema.IsRepField())
                {
                    string fieldConstantsString = string.Empty;
                    if (((int)fieldSchema.Attributes & 0x2000000) != 0)
                    {
                        fieldConstantsString = "Rep.Rep";
                    }

                    if (((int)fieldSchema.Attributes & 0x4000000) != 0)
                    {
                        // The separator is added only when an earlier name is already present, so
                        // the list never starts with a semicolon.
                        if (fieldConstantsString.Length > 0)
                        {
                            fieldConstantsString += ";";
                        }

                        fieldConstantsString += "Rep.Group";
                    }

                    if (((int)fieldSchema.Attributes & 0x8000000) != 0)
                    {
                        if (fieldConstantsString.Length > 0)
                        {
                            fieldConstantsString += ";";
                        }

                        fieldConstantsString += "Rep.Resource";
                    }

                    writer.Write(fieldConstantsString);
                }
                else
                {
                    writer.Write(string.Empty);
                }

                // Bit 0x40000000 of the rights is cleared and then set only from MustField. Rights
                // 0x40000003 with MustField false are written as 3, and rights 3 with MustField
                // true as 0x40000003.
                var rights = (int)fieldSchema.Rights & ~0x40000000;
                if (fieldSchema.MustField)
                {
                    rights = rights | 0x40000000;
                }

                writer.Write(rights);
                writer.Write((int)fieldSchema.Format);

                // A null or empty field array list is written as null, not as an empty nested
                // array.
                if (fieldSchema.FieldArrayFieldIds != null && fieldSchema.FieldArrayFieldIds.Length > 0)
                {
                    writer.WriteArrayStart(null);
                    foreach (var fieldId in fieldSchema.FieldArrayFieldIds)
                    {
                        writer.Write(fieldId);
                    }

                    writer.WriteArrayEnd();
                }
                else
                {
                    writer.WriteNull();
                }
            }

            writer.WriteArrayEnd();
        }

        /// <summary>
        /// Writes one table as an array of info area id, base info area id, name, label, the field
        /// rows or null, and the link rows or null.
        /// </summary>
        private void Write(IChannelWriter writer, ClientDataModelTable dataModelTable)
        {
            writer.WriteArrayStart(null);

            writer.Write(dataModelTable.InfoAreaId);
            ICrmBaseSession crmBaseSession = _services.Get<ICrmBaseSession>();

            // Join link mode is 0 unless the session carries a Version under CRMpadClientVersion
            // of at least 1.7. In that case it is 1, or the integer in System.LinkJoinMode when
            // that setting is non-empty. A 1.6 client gets 0 whatever the setting says, and a
            // value under the key that is not a Version also gives 0.
            int joinLinkMode = 0;

            if (crmBaseSession.Properties.ContainsKey("CRMpadClientVersion"))
            {
                Version clientVersion = crmBaseSession.Properties["CRMpadClientVersion"] as Version;
                if (clientVersion != null && clientVersion >= _minVersionForJoinLinks)
                {
                    joinLinkMode = 1;
                    var configuredJoinLinkMode = _configuration == null ? null : _configuration["System.LinkJoinMode"];

                    if (!String.IsNullOrEmpty(configuredJoinLinkMode))
                    {
                        // Int32.Parse throws FormatException for a non-numeric setting, and that
                        // exception leaves this method.
                        joinLinkMode = Int32.Parse(configuredJoinLinkMode);
                    }
                }
            }

            // Built with the join link mode just computed, it supplies the schema, fields and
            // links read below.
            var infoAreaInfo = new SyncInfoAreaInfo(dataModelTable, _services, joinLinkMode);

            var infoAreaSchema = infoAreaInfo.Schema;

            writer.Write(infoAreaSchema.BaseInfoAreaId());
            writer.Write(infoAreaSchema.InfoAreaName);
            writer.Write(infoAreaSchema.InfoAreaLabel);

            // A table with no fields writes null in this slot rather than an empty array; the
            // links slot follows the same rule.
            if (infoAreaInfo.FieldCount > 0)
            {
                writer.WriteArrayStart(null);
                foreach (var dataModelField in infoAreaInfo.Fields)
                {
                    Write(writer, infoAreaSchema, dataModelField);
                }

                writer.WriteArrayEnd();
            }
            else
            {
                writer.WriteNull();
            }

            if (infoAreaInfo.LinkCount > 0)
            {
                writer.WriteArrayStart(null);
                foreach (var l in infoAreaInfo.Links)
                {
                    var dataModelLink = l.ClientDataModelLink;
                    var linkSchema = l.SyncLinkInfo.Link;

                    // Each link row holds the related info area id, link id, reverse link id,
                    // relation name, single source and target field ids, the full link field list
                    // and the join link fields.
                    writer.WriteArrayStart(null);

                    writer.Write(dataModelLink.RelatedInfoAreaId);
                    writer.Write(dataModelLink.LinkId);

                    int reverseLinkId;
                    // Link ids 126 and 127 are mapped to each other instead of taking the schema's
                    // reverse link id.
                    switch (dataModelLink.LinkId)
                    {
                        //Ung端ltige LinkIDs bei Link mit AllowUnassigned
                        case 126:
                            reverseLinkId = 127;
                            break;

                        case 127:
                            reverseLinkId = 126;
                            break;

                        default:
                            reverseLinkId = linkSchema.ReverseLinkId;
                            break;
                    }

                    //Ung端ltige Reverse-LinkIDs bei Link mit AllowUnassigned wiederherstellen
                    writer.Write(reverseLinkId);

                    // Condition relations write the link type's name. Reference relations collapse
                    // to ManyToOne for ManyToOne and AllowUnassigned links, and to OneToMany
                    // otherwise. Blocks with a Join link writes OneToMany, and anything else
                    // writes the relation type's name.
                    if (linkSchema.RelationType == update.Crm.Core.Contracts.InfoAreaRelationType.Condition)
                    {
                        writer.Write(linkSchema.LinkType.ToString());
                    }
                    else if (linkSchema.RelationType == update.Crm.Core.Contracts.InfoAreaRelationType.Reference)
                    {
                        if (linkSchema.LinkType == update.Crm.Core.Contracts.InfoAreaLinkType.ManyToOne || linkSchema.LinkType == update.Crm.Core.Contracts.InfoAreaLinkType.AllowUnassigned)
                        {
                            writer.Write("ManyToOne");
                        }
                        else
                        {
                            writer.Write("OneToMany");
                        }
                    }
                    else if (linkSchema.RelationType == update.Crm.Core.Contracts.InfoAreaRelationType.Blocks && linkSchema.LinkType == update.Crm.Core.Contracts.InfoAreaLinkType.Join)
                    {
                        writer.Write("OneToMany");
                    }
                    else
                    {
                        writer.Write(linkSchema.RelationType.ToString());
                    }

                    var linkFields = linkSchema.LinkFields;
                    if (linkFields != null)
                    {
                        // The two single-field slots carry ids only when there is exactly one link
                        // field; for zero or several fields they hold -1 and -1, and the full list
                        // follows in the nested array.
                        if (linkFields.Length == 1)
                        {
                            writer.Write(linkFields[0].SourceFieldId);
                            writer.Write(linkFields[0].TargetFieldId);
                        }
                        else
                        {
                            writer.Write(-1);
                            writer.Write(-1);
                        }

                        writer.WriteArrayStart(null);

                        foreach (var linkField in linkFields)
                        {
                            writer.WriteArrayStart(null);
                            writer.Write(linkField.SourceFieldId);
                            writer.Write(linkField.TargetFieldId);
                            writer.Write(linkField.SourceValue);
                            writer.Write(linkField.TargetValue);
                            writer.WriteArrayEnd();
                        }

                        writer.WriteArrayEnd();
                    }
                    else
                    {
                        // Without link fields, both single slots are -1 and the list slot is null,
                        // so the row length stays the same.
                        writer.Write(-1);
                        writer.Write(-1);
                        writer.WriteNull();
                    }

                    writer.Write(l.SyncLinkInfo.JoinLinkFields);
                    writer.WriteArrayEnd();
                }

                writer.WriteArrayEnd();
            }
            else
            {
                writer.WriteNull();
            }

            writer.WriteArrayEnd();
        }

        #endregion Private Methods
    }
}
