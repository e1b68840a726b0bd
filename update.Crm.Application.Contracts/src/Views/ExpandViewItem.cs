/*
 * Describes one entry in an ExpandView's Items dictionary: alias, info area id and link id, field
 * metadata and field ids, a business object, extras keyed by int, conditional rights and triggers;
 * no property has a default, so the collections start null.
 */
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Views
{
    public class ExpandViewItem
    {
        public string Alias { get; set; }
        public string InfoAreaId { get; set; }
        public int LinkId { get; set; }
        public ICollection<FieldInfo> Fields { get; set; }
        public ICollection<int> FieldIds { get; set; }
        public IBusinessObject BusinessObject { get; set; }
        public IDictionary<int, FieldValueExtras> ValueExtras { get; set; }
        public ICollection<ConditionalRight> ConditionalRights { get; set; }
        public TriggerFields Triggers { get; set; }
    }
}
