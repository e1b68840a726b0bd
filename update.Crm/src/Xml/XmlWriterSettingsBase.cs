/*
 * Option set read by XmlWriterBase. The constructor turns on locale settings, version info,
 * encoded fields and rep names and selects plain "field" element names. Every other flag starts
 * false and every reference starts null, and the writer fills in defaults for the null references.
 */
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Lib.Contracts.Services;

namespace update.Crm.Xml
{
    public class XmlWriterSettingsBase
    {
        public XmlWriterSettingsBase()
        {
            EmitLocaleSettings = true;
            EmitVersionInfo = true;
            EmitEncodedFields = true;
            EmitRepNames = true;
            FieldXmlElementNameOption = FieldXmlElementNameOption.Field;
        }

        /// <summary>
        /// XmlWriterBase gives this flag precedence over EmitInvariantFormat when choosing the type
        /// converter.
        /// </summary>
        public bool EmitXmlNativeFormat { get; set; }

        public bool EmitInvariantFormat { get; set; }

        public bool EmitCatalogs { get; set; }

        /// <summary>
        /// When false, XmlWriterBase never looks up a URL builder, so WriteUrls writes nothing.
        /// </summary>
        public bool EmitLinks { get; set; }

        public bool EmitLocaleSettings { get; set; }

        public bool EmitVersionInfo { get; set; }

        public FieldXmlElementNameOption FieldXmlElementNameOption { get; set; }

        public IXmlNames XmlNames { get; set; }

        public IServiceLocator Services { get; set; }

        /// <summary>
        /// When set, both caches are shared by every writer built from these settings; otherwise
        /// each writer creates its own.
        /// </summary>
        public ICatalogValuesCache CatalogsCache { get; set; }

        public IRepsCache RepsCache { get; set; }

        public bool EmitBaseFieldIds { get; set; }

        /// <summary>
        /// Restricts output to fields and catalogs that have positive base ids, with variable
        /// fields excluded.
        /// </summary>
        public bool EmitOnlyBaseFields { get; set; }

        /// <summary>
        /// Makes table elements and record links use the base info area id instead of the physical
        /// one.
        /// </summary>
        public bool ExportPhysicalInfoAreaIds { get; set; }

        public bool EmitEncodedFields { get; set; }

        public bool EmitRepNames { get; set; }

        public bool EmitLineBreaks { get; set; }
    }
}
