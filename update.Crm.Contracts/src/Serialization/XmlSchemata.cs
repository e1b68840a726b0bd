/*
 * Loads the CRM XML schema from an embedded resource once and caches it for the process. It hands
 * the schema to XmlSerializer schema providers such as RecordUid, together with the type's
 * qualified name in the CRM services namespace.
 */
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace update.Crm.Contracts.Serialization
{
    public static class XmlSchemata
    {
        private static XmlSchema _crmSchema;

        public static XmlSchema CrmSchema
        {
            get
            {
                // Double-checked locking: the outer check avoids the lock once the schema is
                // loaded, and the inner check stops a thread that waited on the lock from loading
                // it again.
                if (_crmSchema == null)
                    lock (typeof(XmlSchemata))
                    {
                        if (_crmSchema != null) return _crmSchema;
                        _crmSchema = LoadSchema();
                    }
                return _crmSchema;
            }
        }

        public static XmlQualifiedName ProvideCrmSchemaFor(XmlSchemaSet xs, string qualifiedName)
        {
            xs.XmlResolver = new XmlUrlResolver();
            xs.Add(CrmSchema);
            return new XmlQualifiedName(qualifiedName, "http://schema.update.com/crm/services");
        }

        private static XmlSchema LoadSchema()
        {
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("update.Crm.Contracts.Serialization.CrmBase.xsd"))
            {
                // A missing resource raises CrmBaseException with the Unspecified uid and caches
                // nothing, so the next access retries.
                if (stream == null) throw new Exceptions.CrmBaseException("Missing resource stream containing xml schemata of crm.base types.");
                var reader = new XmlTextReader(stream);
                var ser = new XmlSerializer(typeof(XmlSchema));
                return (XmlSchema)ser.Deserialize(reader);
            }
        }
    }
}
