/*
 * Holds a property's CRM field id and, for navigation properties, its association set, stored as
 * ResourceProperty CustomState.
 */
#region Using Directives

using System.Data.Services.Providers;

#endregion

namespace update.Crm.WebServices.OData
{
    class FieldCustomState
    {
        public int FieldId { get; set; }
        public ResourceAssociationSet AssociationSet { get; set; }
    }
}
