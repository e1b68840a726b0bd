using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// The info areas and fields that a KPI definition (K1) may aggregate: the numeric fields (short, long and floating
    /// point numbers) of an info area that are neither its record key (StatNo/SeqNo), a field holding a linked record's
    /// key, a link field, a catalog nor a system field (ids from 4000 on). An info area is enabled when it has such a field; the KPI info areas themselves
    /// (K1, K2, K3) are not. Init must run before any other member is used.
    /// </summary>
    // DISABLE_STYLECHECK
    [Export(typeof(IKPIDefinitionService), Scope = "update/Session/CrmBase")]
    internal sealed class KPIDefinitionService : IKPIDefinitionService, IInitAndDisposableService
    // RESTORE_STYLECHECK
    {
        private const int FirstSystemFieldId = 4000;

        private static readonly string[] KpiInfoAreaIds =
        {
            InfoAreaIds.KpiDefinition, InfoAreaIds.KpiDefinitionCondition, InfoAreaIds.KpiCalculationResult
        };

        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        public IList<IFieldSchema> GetFieldsAllowedForKPIDefinition(string infoAreaId)
        {
            if (string.IsNullOrEmpty(infoAreaId))
            {
                throw new ArgumentNullException("infoAreaId");
            }

            IInfoAreaSchema infoArea;
            if (!_services.Get<IDatabaseSchema>().TryGetInfoArea(infoAreaId, out infoArea))
            {
                throw new UnknownInfoAreaException(string.Format(CultureInfo.InvariantCulture, "The info area '{0}' does not exist.", infoAreaId));
            }

            return AllowedFields(infoArea).ToList();
        }

        public IList<string> GetInfoAreasAllowedForKPIDefinition()
        {
            IDatabaseSchema schema = _services.Get<IDatabaseSchema>();
            return schema.InfoAreaIds.Where(id => AllowedFields(schema[id]).Any()).ToList();
        }

        /// <summary>Whether the field of the info area may be aggregated by a KPI definition.</summary>
        internal static bool IsAllowed(IInfoAreaSchema infoArea, IFieldSchema field)
        {
            return AllowedFields(infoArea).Any(allowed => allowed.FieldId == field.FieldId);
        }

        private static IEnumerable<IFieldSchema> AllowedFields(IInfoAreaSchema infoArea)
        {
            if (KpiInfoAreaIds.Contains(infoArea.InfoAreaId))
            {
                return Enumerable.Empty<IFieldSchema>();
            }

            // The record key and the fields that hold a linked record's key are no measures.
            var keyFields = new HashSet<int> { infoArea.FieldIdStatNo, infoArea.FieldIdSeqNo };
            IKeySchema primaryKey = infoArea.GetPrimaryKey();
            if (primaryKey != null)
            {
                keyFields.UnionWith(primaryKey.Fields.Select(keyField => keyField.FieldId));
            }
            foreach (ILinkSchema link in infoArea.GetLinkedInfoAreas(false))
            {
                keyFields.UnionWith((link.LinkFields ?? new DataModelLinkField[0])
                    .Where(linkField => linkField.SourceInfoAreaId == infoArea.InfoAreaId)
                    .Select(linkField => linkField.SourceFieldId));
            }

            return infoArea.Fields.Where(field => IsNumeric(field.DataType)
                && field.FieldId < FirstSystemFieldId
                && !keyFields.Contains(field.FieldId)
                && field.Link == null
                && field.CatalogNo == 0);
        }

        private static bool IsNumeric(FieldDataType dataType)
        {
            return dataType == FieldDataType.Short || dataType == FieldDataType.Long || dataType == FieldDataType.Float;
        }
    }
}
