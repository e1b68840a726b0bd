/*
 * Supplies the "address" value of a record by rendering the fields of its info area's "Map"
 * details field control as text.
 */
namespace update.Mobile.Services.RecordValueProviders
{
    using System.Collections.Generic;
    using System.Linq;

    using update.Configuration.Contracts;
    using update.Configuration.Extensions;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.Data;
    using update.Crm.Contracts.Services;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Mobile.Configuration;
    using update.Mobile.Lib;

    [Export(Name = "RecordValueProvider/address")]
    public class AddressRecordValueProvider : IRecordValueProvider
    {
        public bool TryGetValue(IBusinessObject businessObject, string valueName, out string value)
        {
            value = null;
            IServiceContainer services = businessObject.Session.Services;
            // Group name is the info area id plus ":Map".
            string groupName = businessObject.InfoArea.InfoAreaId + ":Map";
            FieldControl fieldControl = services.Get<IUnitFactory>().GetFieldControl(groupName, FieldControlType.Details);
            if (fieldControl != null)
            {
                // The first two fields of the control are skipped, and the rest are rendered from
                // this business object as spans, deflated and joined into one string.
                List<FieldInfo> list = fieldControl.GetFieldInfos().Skip(2).ToList();
                value = list.CreateListSpans(f => businessObject).Deflate().AsString();
            }
            // Always reports success, even without a field control, in which case the value stays
            // null.
            return true;
        }
    }
}
