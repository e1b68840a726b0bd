/*
 * Tells an offline client whether its station is flagged for reinitialization. It queries info
 * area "ID" for a record whose station-number field equals the requested number and reads the
 * boolean reinitialize field from it. The answer is
 * <Response><ReinitializeStation>true|false</ReinitializeStation></Response>. When no record
 * matches, the answer is false.
 */
using System.Web;
using System.Xml;
using update.Crm.Contracts;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Web.Contracts.Offline;

namespace update.Web.Offline.Requests
{
    [Export(Name = "OfflineRequest/GetReinitializeStationState", Scope = "$transient")]
    internal class GetReinitializeStationState : OfflineRequestBase
    {
        private const int RepReinitializeStationFieldId = 116;
        private const int RepStationNumberFieldId = 117;

        public GetReinitializeStationState(HttpContext context)
            : base(context)
        {
        }

        public override void Execute()
        {
            AssertAuthenticated();

            var request = new GetReinitializeStationStateRequest().FromUrlParameters(Request.Params);
            int requestClientStationNumber = request.ClientStationNumber;

            var repData = new QueryCommand();
            // Only the reinitialize field is selected, filtered on the station-number field equal
            // to the requested station number.
            repData.Statement.From("ID").Select(RepReinitializeStationFieldId).Where(Filter.Equals(RepStationNumberFieldId, requestClientStationNumber));
            // Only the first matching record is read if several share the station number.
            repData.MaxRows = 1;
            IQueryResultSet repRows = repData.Execute(Services);
            bool reinitializeStation = false;
            if (!repRows.IsEmpty())
            {
                IResultSetRow repRow = repRows.Rows[0];
                // The row's value for the query root is found through the statement's root alias;
                // GetBoolean then reads the reinitialize field from it.
                int repRepReinitializeStationColumnIndex = repRows.Columns.ToColumnIndex(repData.Statement.Root.Alias);
                reinitializeStation = repRow[repRepReinitializeStationColumnIndex].GetBoolean(RepReinitializeStationFieldId);
            }

            var response = Response;

            response.Clear();
            response.ContentType = "application/xml";

            using (XmlWriter xmlWriter = XmlWriter.Create(response.Output))
            {
                    xmlWriter.WriteStartDocument();
                    xmlWriter.WriteStartElement("Response");
                        // XmlConvert writes the lowercase values "true" or "false".
                        xmlWriter.WriteElementString("ReinitializeStation", XmlConvert.ToString(reinitializeStation));
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndDocument();
            }
        }
    }
}
