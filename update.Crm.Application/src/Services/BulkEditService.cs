/*
 * Finds the fields that bulk editing may change for a field control, and the values that a set of
 * records all share. GetEditableFields walks the control's panels and their child panels depth
 * first. It keeps a field only when all of these hold: the field belongs to the control's own info
 * area, is not reached through a link, is neither read-only nor hidden, and is known to the info
 * area's schema. BuildValues reads the given records with the given fields and keeps a value only
 * where every record holds the same one. The only state is the service locator set by Init, which
 * must run before either method. Dispose clears the locator, after which both methods fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// The fields that the web application's bulk edit offers and their values: a field control's own fields that the
    /// data model holds and that the control neither hides nor makes read-only, and the value that all the records
    /// share in each of them. Init must run before any other member is used.
    /// </summary>
    [Export(typeof(IBulkEditService), Scope = "update/Session/CrmBase")]
    internal sealed class BulkEditService : IBulkEditService, IInitAndDisposableService
    {
        /// <summary>
        /// Set by Init and cleared by Dispose. Both public methods reach the info-area services
        /// through it.
        /// </summary>
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            // Replaces any earlier locator; a second Init does not throw.
            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        public IEnumerable<int> GetEditableFields(FieldControl fieldControl)
        {
            if (fieldControl == null)
            {
                throw new ArgumentNullException("fieldControl", "Failed to build the bulk edit fields! The field control does not exist.");
            }

            // The schema is fetched once and is then used by the filter below to drop field ids
            // that the info area does not know.
            IInfoAreaSchema schema = _services.GetInfoAreaService(fieldControl.InfoAreaId).Schema;
            IFieldSchema field;
            // Panels yields every panel, child panels included. A panel without fields adds
            // nothing, and a null panel list gives an empty result.
            return Panels(fieldControl.Panels)
                .SelectMany(panel => panel.Fields ?? new FieldInfo[0])
                .Where(info => (info.InfoAreaId == null || info.InfoAreaId == fieldControl.InfoAreaId) && info.LinkId <= 0)
                .Where(info => !info.HasAttribute(FieldAttributeId.ReadOnly) && !info.HasAttribute(FieldAttributeId.Hide))
                .Select(info => info.FieldId)
                .Where(fieldId => schema.TryGetField(fieldId, out field))
                .Distinct()
                .ToList();
        }

        public IDictionary<int, string> BuildValues(string infoAreaId, IEnumerable<RecordUid> uids, IEnumerable<int> visibleFieldIds)
        {
            var service = _services.GetInfoAreaService(infoAreaId);
            // The field ids are copied once to an array, so that every record is read with the
            // same fields and the same list is walked below.
            int[] fieldIds = visibleFieldIds.ToArray();
            var records = uids.Select(uid =>
            {
                // ToList runs this check for every uid before any value is compared. A single uid
                // of another info area therefore fails the whole call with ArgumentException and
                // returns no values.
                if (uid.InfoAreaId != infoAreaId)
                {
                    throw new ArgumentException("The records must all be of info area " + infoAreaId + ".", "uids");
                }
                return service.Read(uid.RecordId, fieldIds);
            }).ToList();

            var values = new Dictionary<int, string>();
            string value;
            foreach (int fieldId in fieldIds)
            {
                // A field gets an entry only when every record holds the same value. For example,
                // values "A", "A", "A" give values[id] = "A", while "A", "B" give no entry. With
                // no records, no field gets an entry, so the result is empty.
                if (records.Count > 0 && records.Select(record => record.Get(fieldId)).AllEqual(out value))
                {
                    values[fieldId] = value;
                }
            }
            return values;
        }

        private static IEnumerable<FieldPanel> Panels(IEnumerable<FieldPanel> panels)
        {
            // Yields each panel before its children, recursing through Children, so the order is
            // depth first with the parent first. A null child list ends that branch.
            return (panels ?? new FieldPanel[0]).SelectMany(panel => new[] { panel }.Concat(Panels(panel.Children)));
        }
    }
}
