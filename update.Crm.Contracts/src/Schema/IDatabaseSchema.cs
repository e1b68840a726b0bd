/*
 * Disposable catalog of info area schemas. Info areas are looked up by id or name through the
 * indexer or TryGetInfoArea, by index through TryGetInfoAreaId, or from a base id. The indexer is
 * annotated non-null, while the Try form reports a miss by returning false. Parent links to
 * another schema, and Refresh reloads the parts chosen by DatabaseSchemaRefreshOptions.
 */
using System;
using System.Collections.Generic;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Schema
{
    /// <summary>
    /// Interface for laying out all Info area definitions.
    /// </summary>
    public interface IDatabaseSchema : IDisposable
    {
        VerticalType Vertical { get; }
        string Source { get; }

        [NotNull]
        IInfoAreaSchema this[string infoAreaIdOrName] { get; }

        [NotNull]
        IEnumerable<string> InfoAreaIds { get; }

        bool TryGetInfoArea(string infoAreaIdOrName, out IInfoAreaSchema infoAreaSchema);

        IDatabaseSchema Parent { get; }
        bool TryGetInfoAreaId(int infoAreaIndex, out string infoAreaId);

        string GetInfoAreaIdFromBaseId(string infoAreaIdBase);

        void Refresh(DatabaseSchemaRefreshOptions options);
    }
}
