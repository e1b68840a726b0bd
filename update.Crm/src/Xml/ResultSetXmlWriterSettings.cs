/*
 * Extends the shared writer settings with three result-set output flags; the constructor turns on
 * the query statement and the field list and leaves auto-added fields off.
 */
namespace update.Crm.Xml
{
    public class ResultSetXmlWriterSettings : XmlWriterSettingsBase
    {
        public ResultSetXmlWriterSettings()
        {
            EmitFieldList = true;
            EmitQueryStatement = true;
        }

        public bool EmitQueryStatement { get; set; }

        public bool EmitFieldList { get; set; }

        public bool EmitAutoAddedFields { get; set; }
    }
}
