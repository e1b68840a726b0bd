/*
 * Cloneable and mostly writable description of one field. It holds ids, name, label, data type,
 * length, catalog and link data, rights, attributes and format. Category, telephone details, the
 * field array ids and the join members are read-only.
 */
using System;
using update.Lib.Contracts;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Schema
{
    /// <summary>
    /// The interface to read parameters of virtual and core fields
    /// </summary>
    public interface IFieldSchema : ICloneable
    {
        int FieldId { get; set; }
        int FieldIdBase { get; set; }
        string Name { get; set; }
        String Label { get; set; }
        FieldDataType DataType { get; set; }

        FieldCategory Category { get; }

        int Length { get; set; }
        int CatalogNo { get; set; }
        int CatalogParentFieldId { get; set; }
        int AssociatedFieldId { get; set; }

        bool MustField { get; set; }

        string InfoAreaId { get; set; }
        RightsFlags Rights { get; set; }
        FieldAttributes Attributes { get; set; }
        FieldFormats Format { get; set; }

        ILinkFieldSchema Link { get; set; }

        TelephoneFieldSchemaDetails TelephoneDetails { get; }

        int[] FieldArrayFieldIds { get; }

        string JoinedInfoAreaId { get; }

        int JoinedFieldId { get; }

        /// <summary>
        /// Refresh takes the same DatabaseSchemaRefreshOptions flags that IDatabaseSchema.Refresh
        /// and IInfoAreaSchema.Refresh use.
        /// </summary>
        void Refresh(DatabaseSchemaRefreshOptions options);
    }
}
