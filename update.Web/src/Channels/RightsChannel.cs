using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;

using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;

namespace update.Web.Channels
{
    [Channel]
    public class RightsChannel : Channel
    {
        #region Channel Methods

        [ChannelMethod]
        public void GetConditionalRights(IChannelWriter writer, GetConditionalRightsRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            var service = Services.GetInfoAreaService(request.Uid.InfoAreaId);
            var cmd = service.CreateCommand<ICheckConditionalRightsCommand>();
            cmd.RecordId = request.Uid.RecordId;
            cmd.Options = request.Options;
	        
            if (request.Links != null)
            {
                cmd.Links = request.Links.Select(link => link.AsLink()).ToList();
            }

            if (request.FieldIds != null)
            {
                cmd.FieldsToCheck.Add(request.FieldIds);
            }

            if (request.Fields != null)
            {
                var fieldsAndValues = new List<Crm.Core.Contracts.FieldAndValue>();
                var schema = service.Schema;
                foreach (var field in request.Fields)
                {
                    string fieldValue = field.Value;
                    if (schema[field.FieldId].IsCatalog() && !string.IsNullOrEmpty(field.Value) && !field.Value.StartsWith("#"))
                    {
                        fieldValue = "#" + fieldValue;
                    }

                    fieldsAndValues.Add(new Crm.Core.Contracts.FieldAndValue{FieldId = field.FieldId, Value = fieldValue});
                }

                cmd.ValuesToCheck = fieldsAndValues.ToArray();
            }
	        
            var rights = cmd.Execute();
            if (rights != null)
            {
                rights.Feed(writer);
            }
        }

        #endregion // Channel Methods

        #region Other Objects

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class FieldAndValue
        {
            public int FieldId { get; set; }
            public string Value { get; set; }
        }
        
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class GetConditionalRightsRequest
        {
            public RecordUid Uid { get; set; }
            public string[] FieldIds { get; set; }
            public FieldAndValue[] Fields { get; set; }
            public CheckConditionalRightsOptions Options { get; set; }
            public LinkRecordUid[] Links { get; set; }
        }

        #endregion // Other Objects
    }
}
