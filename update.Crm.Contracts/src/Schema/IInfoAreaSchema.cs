/*
 * Read-only view of one info area: its identity, vertical types, base schema, rights, and its
 * field, key and link schemata. Fields can be found by id, by name or by base id. Each lookup has
 * a direct form (the indexer, ToFieldId, ToFieldName) and a Try form that returns false instead.
 * Link queries return the linked info areas and can filter them by rights. Refresh reloads the
 * parts named by DatabaseSchemaRefreshOptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Schema
{
    /// <summary>
    /// Represents an Info area. 
    /// </summary>
    /// <remarks>
    /// You can use this interface to read all properties of an Info area and all its fields.
    /// </remarks>
    public interface IInfoAreaSchema
    {
        string InfoAreaId { get; }
        string InfoAreaIdBase { get; }
        InfoAreaVerticalTypes Verticals { get; }
        IInfoAreaSchema Base { get; }
        string InfoAreaName { get; }
        string InfoAreaLabel { get; }
        int InfoAreaIndex { get; }

        int FieldIdStatNo { get; }

        int FieldIdSeqNo { get; }
        RightsFlags Rights { get; }

        bool HasPlausibilityTrigger { get; }

        int NumberOfFields { get; }

        /// <summary>
        /// Annotated non-null; use TryGetField when the field may be absent.
        /// </summary>
        [NotNull]
        IFieldSchema this[int fieldId] { get; }

        [NotNull]
        IEnumerable<int> FieldIds { get; }

        [NotNull]
        IEnumerable<IFieldSchema> Fields { get; }

        [NotNull]
        IKeySchemaCollection Keys { get; }

        bool IsVirtualInfoArea { get; }
        bool HasVirtualInfoAreas { get; }

        int ToFieldId(string fieldName);

        int ToFieldId(int fieldIdBase);

        [NotNull]
        string ToFieldName(int fieldId);

        bool TryGetField(int fieldId, out IFieldSchema fieldSchema);

        bool TryGetFieldId(string fieldName, out int fieldId);
        bool TryGetFieldId(int fieldIdBase, out int fieldId);
        bool TryGetFieldName(int fieldId, out string fieldName);

        [NotNull]
        IEnumerable<ILinkSchema> GetLinkedInfoAreas(bool checkRights);

        [NotNull]
        IEnumerable<ILinkSchema> GetLinkedInfoAreas(string infoAreaId, bool checkRights);

        /// <summary>
        /// The single-link lookup may return null, unlike the two list forms above, which are
        /// annotated non-null.
        /// </summary>
        [CanBeNull]
        ILinkSchema GetLinkedInfoArea(string infoAreaId, int linkId, bool checkRights);

        InfoAreaLinkType GetInfoAreaLinkType(string targetInfoAreaId);

        /// <summary>
        /// Obsolete overload that the GetTriggerFieldsOptions overload below replaces; both
        /// overloads may return null.
        /// </summary>
        [CanBeNull, Obsolete("Use 'GetTriggerFields(GetTriggerFieldsOptions)' instead")]
        TriggerFields GetTriggerFields(DataModelGetTriggerFieldsOptions options);

        [CanBeNull]
        TriggerFields GetTriggerFields(GetTriggerFieldsOptions options);

        void Refresh(DatabaseSchemaRefreshOptions options);

        [NotNull, SuppressMessage("Microsoft.Design", "CA1024")]
        IEnumerable<ILinkSchema> GetVirtualLinkedInfoAreas();
    }
}
