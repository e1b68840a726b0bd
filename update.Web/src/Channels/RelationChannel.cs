/*
 * Each public method first rejects a null infoAreaId and options that lack a usable identifier. It
 * then obtains a named IRelationService through GetRelationService. All methods except
 * GetHierarchyPaths stream their result into the IChannelWriter through Feed, under the key
 * "relations", or "relation" for a single child. GetHierarchyPaths returns its path lists
 * directly. The service name comes from the info area's base id, mapped by GetRelationInfoAreaId,
 * plus a "/hierarchy" suffix when the hierarchical variant is requested.
 */
#region + Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;
using update.Web.Channels.DataContracts;

using update.Lib.Extensions;
using update.Lib.Contracts.Services;

using update.Crm.Core.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Contracts.Services.DataContracts;
using update.Crm.Extensions;

#endregion

namespace update.Web.Channels;

#region RelationChannel

/// <summary>
/// Provides relation API.
/// </summary>
[Channel]
public sealed class RelationChannel : Channel
{
    #region + Methods

    [ChannelMethod]
    public void GetChildren(IChannelWriter writer, string infoAreaId, RelationChildrenOptions options, RelationReadOptions readOptions, RelationWriteOptions writeOptions)
    {
        if (infoAreaId == null)
            throw new InvalidOperationException("Failed to get relations! A valid 'info area id' must be specified.");

        // The nested ifs throw only when both identifiers are missing. An invalid ParentUid is
        // accepted as long as a ParentHierarchy is supplied.
        if (!options.ParentUid.IsValid)
            if (options.ParentHierarchy == null)
                throw new InvalidOperationException("Failed to get relations! A valid 'parent uid' or 'parent hierarchy' must be specified.");

        // The hierarchical service is chosen only when ParentHierarchy is set. For example, an
        // invalid ParentUid with a ParentHierarchy passes the check above and then resolves the
        // "/hierarchy" service.
        var relations = GetRelationService(infoAreaId, options.ParentHierarchy != null).GetChildren(options, readOptions);
        relations.Feed(writer, writeOptions, "relations");
    }

    [ChannelMethod]
    public void GetChild(IChannelWriter writer, string infoAreaId, RelationChildOptions options, RelationReadOptions readOptions, RelationWriteOptions writeOptions)
    {
        if (infoAreaId == null)
            throw new InvalidOperationException("Failed to get relations! A valid 'info area id' must be specified.");

        // Here RelationUid must be valid on its own. ParentHierarchy does not stand in for it; it
        // only decides which service variant is used.
        if (!options.RelationUid.IsValid)
            throw new InvalidOperationException("Failed to get relation! A valid 'relation uid' must be specified.");

        var relation = GetRelationService(infoAreaId, options.ParentHierarchy != null).GetChild(options, readOptions);
        relation.Feed(writer, writeOptions, "relation");
    }

    [ChannelMethod]
    public void GetHierarchy(IChannelWriter writer, string infoAreaId, RelationHierarchyOptions options, RelationReadOptions readOptions, RelationWriteOptions writeOptions)
    {
        if (infoAreaId == null)
            throw new InvalidOperationException("Failed to get relations! A valid 'info area id' must be specified.");

        // An invalid Uid is tolerated only when HierarchyIndex is zero or greater. An index of -1
        // together with an invalid Uid throws.
        if (!options.Uid.IsValid)
            if (options.HierarchyIndex < 0)
                throw new InvalidOperationException("Failed to get relations! A valid 'uid' or 'hierarchy index' must be specified.");

        var relations = GetRelationService(infoAreaId, true).GetHierarchy(options, readOptions);
        relations.Feed(writer, writeOptions, "relations");
    }

    [ChannelMethod]
    public void GetHierarchyParents(IChannelWriter writer, string infoAreaId, RelationHierarchyOptions options, RelationReadOptions readOptions, RelationWriteOptions writeOptions)
    {
        if (infoAreaId == null)
            throw new InvalidOperationException("Failed to get relations! A valid 'info area id' must be specified.");

        // Unlike GetHierarchy, this method and the two that follow accept no HierarchyIndex
        // fallback, so a valid Uid is required.
        if (!options.Uid.IsValid)
            throw new InvalidOperationException("Failed to get relations! A valid 'uid' must be specified.");

        var relations = GetRelationService(infoAreaId, true).GetHierarchyParents(options, readOptions);
        relations.Feed(writer, writeOptions, "relations");
    }

    [ChannelMethod]
    public void GetHierarchyChildren(IChannelWriter writer, string infoAreaId, RelationHierarchyOptions options, RelationReadOptions readOptions, RelationWriteOptions writeOptions)
    {
        if (infoAreaId == null)
            throw new InvalidOperationException("Failed to get relations! A valid 'info area id' must be specified.");

        if (!options.Uid.IsValid)
            throw new InvalidOperationException("Failed to get relations! A valid 'uid' must be specified.");

        var relations = GetRelationService(infoAreaId, true).GetHierarchyChildren(options, readOptions);
        relations.Feed(writer, writeOptions, "relations");
    }

    [ChannelMethod]
    public void GetHierarchyParentsAndChildren(IChannelWriter writer, string infoAreaId, RelationHierarchyOptions options, RelationReadOptions readOptions, RelationWriteOptions writeOptions)
    {
        if (infoAreaId == null)
            throw new InvalidOperationException("Failed to get relations! A valid 'info area id' must be specified.");

        if (!options.Uid.IsValid)
            throw new InvalidOperationException("Failed to get relations! A valid 'uid' must be specified.");

        var relations = GetRelationService(infoAreaId, true).GetHierarchyParentsAndChildren(options, readOptions);
        relations.Feed(writer, writeOptions, "relations");
    }

    [ChannelMethod]
    public void GetHierarchyRoots(IChannelWriter writer, string infoAreaId, RelationHierarchyOptions options, RelationReadOptions readOptions, RelationWriteOptions writeOptions)
    {
        // Only infoAreaId is checked here; the options are passed on without validation.
        if (infoAreaId == null)
            throw new InvalidOperationException("Failed to get relations! A valid 'info area id' must be specified.");

        var relations = GetRelationService(infoAreaId, true).GetHierarchyRoots(options, readOptions);

        relations.Feed(writer, writeOptions, "relations");
    }

    [ChannelMethod]
    public IList<IList<RecordUid>> GetHierarchyPaths(string infoAreaId, RelationHierarchyPathsOptions options)
    {
        if (infoAreaId == null)
            throw new InvalidOperationException("Failed to get relations! A valid 'info area id' must be specified.");

        if (!options.Uid.IsValid)
            throw new InvalidOperationException("Failed to get relations! A valid 'uid' must be specified.");

        // The result is returned as the method's value instead of being fed to a channel writer.
        return GetRelationService(infoAreaId, true).GetHierarchyPaths(options);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Builds the service name in three steps: take the base id of the info area, map it to a
    /// shared relation id if one exists, then append "/hierarchy" when requested.
    /// </summary>
    private IRelationService GetRelationService(string infoAreaId, bool hierarchical)
    {
        var infoAreaSchema = Services.Get<IDatabaseService>().Schema[infoAreaId];
        // A virtual info area is replaced by its InfoAreaIdBase, so the mapping below always works
        // on a base id.
        var infoAreaIdBase = infoAreaSchema.IsVirtualInfoArea
            ? infoAreaSchema.InfoAreaIdBase
            : infoAreaSchema.InfoAreaId;

        var nodeInfoAreaId = GetRelationInfoAreaId(infoAreaIdBase);
        // A null from the mapping means the info area keeps its own id as the service name.
        var specializedNodeInfoAreaId = nodeInfoAreaId ?? infoAreaIdBase;

        // Worked examples: "FI", not hierarchical, gives "PB". "AR", hierarchical, gives
        // "IS/hierarchy". An unmapped id "XY", hierarchical, gives "XY/hierarchy".
        return Services.Get<IRelationService>(
            new ServiceId
            {
                Type = typeof(IRelationService),
                Name = specializedNodeInfoAreaId + (hierarchical ? "/hierarchy" : string.Empty)
            });
    }

    private static string GetRelationInfoAreaId(string nodeInfoAreaId)
    {
        // "PE", "FI", "KP" and "CP" share the "PB" service, "AR" maps to "IS", and every other id
        // returns null.
        switch (nodeInfoAreaId)
        {
            case "PE":
            case "FI":
            case "KP":
            case "CP":
                return "PB";

            case "AR":
                return "IS";

            default:
                return null;
        }
    }

    #endregion
}

#endregion
