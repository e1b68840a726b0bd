/*
 * Exposes the session's CRM database schema through channel methods. Schema reads come from
 * CrmBaseSession.DatabaseSchema and are fed to the writer. Edits, editor models and text searches
 * go to the IDataModelEditor service taken from Services. GetInfoAreaSchemas output is cached
 * privately on the client for an hour and must be revalidated. Update invalidates that cached
 * output, so the next schema request is rebuilt after the data model changes.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using update.Crm.Base;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Configuration;
using update.Crm.Contracts.Services.Commands;
using update.Crm.Extensions;
using update.Crm.Xml;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;

namespace update.Web.Channels
{
    [Channel]
    public class SchemaChannel : Channel
    {

        [ChannelMethod]
        [CacheOutput(MustRevalidate = true, ClientTimeSpan = (60 * 60), Private = true)]
        public void GetInfoAreaSchemas(IChannelWriter writer, String[] infoAreaIds)
        {
            // A null array is rejected before anything is written; an empty array still produces
            // an empty infoAreas array.
            if (infoAreaIds == null) throw new ArgumentNullException("infoAreaIds");

            IDatabaseSchema schema = CrmBaseSession.DatabaseSchema;
            writer.WriteArrayStart("infoAreas");
            // Schemas are fed in the order the ids were given, so a repeated id is written twice.
            foreach (var infoAreaId in infoAreaIds)
                schema[infoAreaId].Feed(writer);
            writer.WriteArrayEnd();
        }

        /// <summary>
        /// Unlike the other reads, this has no ChannelMethod attribute; it writes one infoAreaRight
        /// element for every info area the schema lists.
        /// </summary>
        public void GetInfoAreaRights(IChannelWriter writer)
        {
            writer.WriteArrayStart("infoAreaRights");

            IDatabaseSchema schema = CrmBaseSession.DatabaseSchema;
            foreach (var infoAreaId in schema.InfoAreaIds)
            {
                IInfoAreaSchema infoArea = schema[infoAreaId];
                writer.WriteElementStart("infoAreaRight");
                writer.Write("infoAreaId", infoArea.InfoAreaId);
                writer.Write("infoAreaLabel", infoArea.InfoAreaLabel);
                // The cast to Int32 makes the rights go out as a plain integer.
                writer.Write("rights", (Int32)infoArea.Rights);
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();
        }

        [ChannelMethod]
        public void GetCoreDataModelXml(XmlWriter writer)
        {
            IDatabaseSchema schema = CrmBaseSession.DatabaseSchema;

            new CoreSchemaXmlWriter(writer, null).WriteXml(schema);
        }

        [ChannelMethod]
        [InvalidateCacheOutput(MethodName = "GetInfoAreaSchemas", ChannelType = typeof(SchemaChannel))]
        public void Update(update.Crm.Contracts.Services.DataModelUpdateRequest updates)
        {
            IDataModelUpdateCommand updateCommand = Services.Get<IDataModelEditor>().CreateUpdateCommand();
            updateCommand.Updates = updates;
            updateCommand.Execute();
        }

        /// <summary>
        /// Like BuildInfoAreaEditorModel, this is a plain public method without ChannelMethod; the
        /// argument type selects which BuildEditorModel overload is called.
        /// </summary>
        public DataModelFieldEditorModel BuildFieldEditorModel(FieldUid field)
        {
            return Services.Get<IDataModelEditor>().BuildEditorModel(field);
        }

        public DataModelInfoAreaEditorModel BuildInfoAreaEditorModel(String infoAreaId)
        {
            return Services.Get<IDataModelEditor>().BuildEditorModel(infoAreaId);
        }

        [ChannelMethod]
        public IList<update.Crm.Contracts.Services.FindTextResponse> FindTexts(String text, Int32 languageNo)
        {
            return Services.Get<IDataModelEditor>().FindTexts(text, languageNo);
        }
    }
}
