using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Filters;
using update.Lib.Contracts.Services;

namespace update.Crm.Schema.Virtual
{
    /// <summary>
    /// Groups the virtual info areas defined on one base info area, keyed and ordered by virtual
    /// info area id.
    /// </summary>
    internal sealed class BaseInfoArea
    {
        private readonly SortedDictionary<string, VirtualInfoArea> _virtualInfoAreas = new SortedDictionary<string, VirtualInfoArea>();

        internal BaseInfoArea(string infoAreaId)
        {
            InfoAreaId = infoAreaId;
        }

        public string InfoAreaId { get; private set; }

        public IEnumerable<VirtualInfoArea> VirtualInfoAreas
        {
            get { return _virtualInfoAreas.Values; }
        }

        public void Add(VirtualInfoArea virtualInfoArea)
        {
            // A second virtual area with the same id throws.
            _virtualInfoAreas.Add(virtualInfoArea.InfoAreaId, virtualInfoArea);
        }

        public void Init(VirtualInitializer initializer)
        {
            foreach (VirtualInfoArea virtualInfoArea in VirtualInfoAreas)
            {
                virtualInfoArea.Init(initializer);
            }
        }

        /// <summary>
        /// Gets the out put field ids in order input field ids first. The leftover identfields are returned after the input fieldids, to make sure we get the right columns in the dataset.
        /// This is only needed if the columns are accessed by index, which is the case for some of the translation of virtual infos to entity keys. And this function allows us to accomplish this.
        /// </summary>
        public IEnumerable<int> GetOutputFieldIdsIncludingIdentFields(IEnumerable<int> fieldIds)
        {
            // Requested fields come first in their order and unrequested ident fields after them,
            // so the column indexes the mapper records line up with the data set.
            var identFields = CreateIdentFieldsSet();
            foreach (var fieldId in fieldIds)
            {
                // Removing requested ids keeps an ident field that is also requested from being
                // emitted twice.
                identFields.Remove(fieldId);
                yield return fieldId;
            }
            foreach (var identField in identFields)
            {
                yield return identField;
            }
        }

        private HashSet<int> CreateIdentFieldsSet()
        {
            var identFields = new HashSet<int>();
            foreach (var virtualInfoArea in VirtualInfoAreas)
            {
                foreach (var identField in virtualInfoArea.IdentFields)
                {
                    identFields.Add(identField.FieldId);
                }
            }
            return identFields;
        }
    }
}
