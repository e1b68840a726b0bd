using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;

using ChannelAttribute = update.Web.Base.Contracts.Channels.ChannelAttribute;
using ChannelMethodAttribute = update.Web.Base.Contracts.Channels.ChannelMethodAttribute;
using update.Configuration.Contracts;

namespace update.Web.Channels
{
    [Channel]
    public sealed class BulkEditChannel : Channel
    {
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class BulkEditSaveOptions
        {
            public bool UseTransaction { get; set; }
            public RecordUid[] Uids { get; set; }
            public IDictionary<string, string> Values { get; set; }
        }

        [ChannelMethod]
        public object Save([NotNull] BulkEditChannel.BulkEditSaveOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            CrudChannel.CrudWriteField[] fields = options.Values.Select(keyValuePair => new CrudChannel.CrudWriteField { Field = keyValuePair.Key, Value = keyValuePair.Value }).ToArray();
            IEnumerable<CrudChannel.CrudUpdateRequest> updates = options.Uids.Select(uid => new CrudChannel.CrudUpdateRequest { Uid = uid, Fields = fields });
            var crudService = Services.Get<ICrudService>();
            if (options.UseTransaction)
            {
                crudService.ExecuteBatch(updates.Cast<ICrudRequest>().ToArray(), false);
            }
            else
            {
                int savedCount = 0;
                foreach (CrudChannel.CrudUpdateRequest crudUpdateRequest in updates)
                {
                    try
                    {
                        crudService.Update(crudUpdateRequest.Uid, crudUpdateRequest.Fields, crudUpdateRequest.Options);
                        ++savedCount;
                    }
                    catch (Exception ex)
                    {
                        ex.Data["savedCount"] = savedCount;
                        ex.Data["recordUid"] = crudUpdateRequest.Uid;
                        throw;
                    }
                }
            }

            return null;
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class BulkEditOptions
        {
            public string InfoAreaId { get; set; }
            public string FieldGroupName { get; set; }
            public string FieldControlType { get; set; }
            public RecordUid[] Uids { get; set; }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class BulkEditView
        {
            public Int32[] FieldIds { get; set; }
            public IDictionary<Int32, string> Values { get; set; }
        }

        [ChannelMethod]
        public BulkEditChannel.BulkEditView GetBulkEditView([NotNull] BulkEditChannel.BulkEditOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            FieldControl fieldControl = ConfigurationSession.GetUnitService<IFieldControlService>().GetUnit(options.FieldGroupName, options.FieldControlType);
            var bulkEditService = Services.Get<IBulkEditService>();
            var supportedFields = bulkEditService.GetEditableFields(fieldControl).ToArray();
            IDictionary<int, string> values = null;
            if (options.Uids != null)
            {
                values = bulkEditService.BuildValues(fieldControl.InfoAreaId, options.Uids, supportedFields);
            }
            return new BulkEditChannel.BulkEditView
            {
                FieldIds = supportedFields,
                Values = values
            };
        }
    }
}
