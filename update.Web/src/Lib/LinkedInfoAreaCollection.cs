/*
 * Builds, holds and writes the list of info areas reachable from a source info area, with one
 * entry per destination. Each static Build method creates a fresh Builder, which reads the
 * database schema and configuration from the service locator, picks the links or ids, and calls
 * one of three constructors. The constructors merge links by destination through CreateItems and
 * can append extra ids named in configuration through RemoveItems and AppendItems. The result is
 * fixed in _items, and Feed writes it to a channel writer while enumeration only reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using InfoAreaSchemaRights = update.Crm.Core.Contracts.RightsFlags;

namespace update.Web.Lib
{
    /// <summary>
    /// <see cref="LinkedInfoArea"/>s collection.
    /// </summary>
    public class LinkedInfoAreaCollection : IEnumerable<LinkedInfoArea>
    {       
        /// <summary>
        /// Set once at construction from the dictionary values, one entry per destination id, and
        /// not modified afterwards.
        /// </summary>
        private readonly IList<LinkedInfoArea> _items;
        private readonly IDatabaseSchema _databaseSchema;

        /// <summary>
        /// Needs a non-null link sequence; a null schema is allowed and only leaves every label
        /// empty.
        /// </summary>
        public LinkedInfoAreaCollection(IDatabaseSchema databaseSchema, IEnumerable<ILinkSchema> links)
        {
            _databaseSchema = databaseSchema;
            if (links == null)
            {
                throw new ArgumentNullException("links");
            }
            var linksByInfoAreaId = new Dictionary<string, LinkedInfoArea>();
            CreateItems(_databaseSchema, linksByInfoAreaId, links);
            _items = linksByInfoAreaId.Values.ToList();
        }

        /// <summary>
        /// Makes one bare entry per distinct id, with an empty label and link type None; a
        /// duplicate id is kept once, so ids A, B, A give two entries.
        /// </summary>
        public LinkedInfoAreaCollection(IDatabaseSchema databaseSchema, IEnumerable<String> infoAreaIds)
        {
            _databaseSchema = databaseSchema;
            if (infoAreaIds == null)
            {
                throw new ArgumentNullException("infoAreaIds");
            }
            var linksByInfoAreaId = new Dictionary<string, LinkedInfoArea>();
            foreach (var infoAreaId in infoAreaIds)
            {
                if (!linksByInfoAreaId.ContainsKey(infoAreaId))
                {
                    linksByInfoAreaId[infoAreaId] = new LinkedInfoArea(infoAreaId, string.Empty, InfoAreaLinkType.None);
                }
            }
            _items = linksByInfoAreaId.Values.ToList();
        }

        /// <summary>
        /// Links are merged first, then each id of the comma-separated additionalInfoAreas that
        /// matches no link destination is added as a bare entry. additionalInfoAreas must not be
        /// null, because RemoveItems splits it without a check.
        /// </summary>
        public LinkedInfoAreaCollection(IDatabaseSchema databaseSchema, IEnumerable<ILinkSchema> links, string additionalInfoAreas)
        {
            _databaseSchema = databaseSchema;
            if (links == null)
            {
                throw new ArgumentNullException("links");
            }
            var tables = new Dictionary<string, LinkedInfoArea>();
            CreateItems(_databaseSchema, tables, links);
            var additionalInfoAreaIds = RemoveItems(additionalInfoAreas, links);
            if (additionalInfoAreaIds != null)
            {
                AppendItems(tables, additionalInfoAreaIds);
            }
            _items = tables.Values.ToList();
        }

        #region IEnumerable<LinkedInfoArea> implementation

        /// <summary>
        /// Gets an enumerator over <see cref="LinkedInfoArea"/> elements of this collection.
        /// </summary>
        /// <returns>The enumerator over <see cref="LinkedInfoArea"/> elements of this collection.</returns>
        public IEnumerator<LinkedInfoArea> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        /// <summary>
        /// Gets an enumerator over <see cref="LinkedInfoArea"/> elements of this collection.
        /// </summary>
        /// <returns>The enumerator over <see cref="LinkedInfoArea"/> elements of this collection.</returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        #endregion

        #region Build

        /// <summary>
        /// Links of the given info area, extended by ids from configuration when the area takes
        /// part in generic links; null when the schema returns no links.
        /// </summary>
        public static LinkedInfoAreaCollection Build(IServiceLocator services, string infoAreaId)
        {
            var builder = new Builder(services);
            return builder.Build(infoAreaId);
        }

        /// <summary>
        /// Every info area in the schema that carries the Use right, as bare entries; null when the
        /// schema lists no ids.
        /// </summary>
        public static LinkedInfoAreaCollection Build(IServiceLocator services)
        {
            var builder = new Builder(services);
            return builder.Build();
        }

        /// <summary>
        /// Virtual links of the info area; null for a null or empty id.
        /// </summary>
        public static LinkedInfoAreaCollection VirtualInfoAreaBuild(IServiceLocator services, string infoAreaId)
        {
            var builder = new Builder(services);
            return builder.VirtualInfoAreaBuild(infoAreaId);
        }

        /// <summary>
        /// Only the link from the info area to itself; the collection is empty when that link is
        /// null or flagged NotSuitable.
        /// </summary>
        public static LinkedInfoAreaCollection BuildSelfLink(IServiceLocator services, string infoAreaId)
        {
            var builder = new Builder(services);
            return builder.BuildSelfLink(infoAreaId);
        }

        /// <summary>
        /// Short-lived helper: each static Build method creates its own instance, so the
        /// configuration lists cached in its fields are parsed again for every build.
        /// </summary>
        private class Builder
        {
            public Builder(IServiceLocator services)
            {
                _configSession = services.Get<IConfigurationSession>();
                _databaseSchema = services.Get<IDatabaseSchema>();
            }

            public LinkedInfoAreaCollection Build()
            {
                return this.CreateLinkedInfoAreas(_databaseSchema.InfoAreaIds);
            }

            /// <summary>
            /// Chooses the extra ids from two configuration lists: an area in
            /// RecordSelector.InfoAreasWithGenericLinks gets the RecordSelector.GenericInfoAreas
            /// ids, an area in the generic list gets the with-generic-links ids, and an area in
            /// both gets both, joined by a comma. For example, with GenericInfoAreas = X,Y and
            /// InfoAreasWithGenericLinks = P, building for P adds X and Y, and building for X adds
            /// P.
            /// </summary>
            public LinkedInfoAreaCollection Build(string infoAreaId)
            {
                string additionalInfoAreas = null;
                if (IsInfoAreaWithGenericLink(infoAreaId))
                {
                    additionalInfoAreas = _configSession.Configuration["RecordSelector.GenericInfoAreas"];
                }
                if (IsGenericInfoArea(infoAreaId))
                {
                    if (!string.IsNullOrEmpty(additionalInfoAreas))
                    {
                        additionalInfoAreas += ","
                                               + _configSession.Configuration["RecordSelector.InfoAreasWithGenericLinks"];
                    }
                    else
                    {
                        additionalInfoAreas = _configSession.Configuration["RecordSelector.InfoAreasWithGenericLinks"];
                    }
                }
                var links = GetInfoAreaLinks(infoAreaId);
                // Links that LinkIds.IsGenericLink reports as generic are filtered out only when
                // extra ids are going to be appended.
                if (!string.IsNullOrEmpty(additionalInfoAreas))
                {
                    links = RemoveGenericLinks(links);
                }
                return CreateLinkedInfoAreas(_databaseSchema, links, additionalInfoAreas);
            }

            public LinkedInfoAreaCollection VirtualInfoAreaBuild(string infoAreaId)
            {
                if (string.IsNullOrEmpty(infoAreaId))
                {
                    return null;
                }

                var links = _databaseSchema[infoAreaId].GetVirtualLinkedInfoAreas();
                // String.Empty selects the constructor that appends no extra ids.
                return CreateLinkedInfoAreas(_databaseSchema, links, String.Empty);
            }

            public LinkedInfoAreaCollection BuildSelfLink(string infoAreaId)
            {
                // A null link gives an empty collection, because CreateItems skips it through
                // IgnoreLink.
                var link = _databaseSchema[infoAreaId].GetLinkedInfoArea(infoAreaId, false);
                return new LinkedInfoAreaCollection(_databaseSchema, new[] { link });
            }

            private bool IsInfoAreaWithGenericLink(string infoAreaId)
            {
                return IsInfoAreaInString(infoAreaId, InfoAreaIdsWithGenericLinks);
            }

            private bool IsGenericInfoArea(string infoAreaId)
            {
                return IsInfoAreaInString(infoAreaId, GenericInfoAreaIds);
            }

            /// <summary>
            /// Splits the configuration value once per Builder; a missing or empty value becomes an
            /// empty array, so lookups return false. Entries are split on commas only and not
            /// trimmed, so a space after a comma becomes part of the id.
            /// </summary>
            private string[] InfoAreaIdsWithGenericLinks
            {
                get
                {
                    if (_infoAreaIdsWithGenericLinks == null)
                    {
                        var infoAreasText = _configSession.Configuration["RecordSelector.InfoAreasWithGenericLinks"];
                        if (!string.IsNullOrEmpty(infoAreasText))
                        {
                            _infoAreaIdsWithGenericLinks = infoAreasText.Split(',');
                        }
                        else
                        {
                            _infoAreaIdsWithGenericLinks = new string[0];
                        }
                    }
                    return _infoAreaIdsWithGenericLinks;
                }
            }

            /// <summary>
            /// Same lazy caching as InfoAreaIdsWithGenericLinks, for the
            /// RecordSelector.GenericInfoAreas value.
            /// </summary>
            private string[] GenericInfoAreaIds
            {
                get
                {
                    if (_genericInfoAreaIdsIds == null)
                    {
                        var infoAreasText = _configSession.Configuration["RecordSelector.GenericInfoAreas"];
                        if (!string.IsNullOrEmpty(infoAreasText))
                        {
                            _genericInfoAreaIdsIds = infoAreasText.Split(',');
                        }
                        else
                        {
                            _genericInfoAreaIdsIds = new string[0];
                        }
                    }
                    return _genericInfoAreaIdsIds;
                }
            }

            private LinkedInfoAreaCollection CreateLinkedInfoAreas(IEnumerable<string> infoAreaIds)
            {
                if (infoAreaIds != null)
                {
                    // The Where is deferred, so the Use-right check runs per id while the
                    // constructor enumerates the sequence; ids without that right are left out.
                    infoAreaIds = infoAreaIds.Where(infoAreaId => _databaseSchema[infoAreaId].Rights.HasFlag(InfoAreaSchemaRights.Use));
                    return new LinkedInfoAreaCollection(_databaseSchema, infoAreaIds);
                }
                return null;
            }

            private static IEnumerable<ILinkSchema> RemoveGenericLinks(IEnumerable<ILinkSchema> links)
            {
                // A null sequence stays null, which CreateLinkedInfoAreas turns into a null
                // collection.
                if (links == null)
                {
                    return null;
                }
                return links.Where(link => !LinkIds.IsGenericLink(link.LinkId));
            }

            private static LinkedInfoAreaCollection CreateLinkedInfoAreas(IDatabaseSchema databaseSchema, IEnumerable<ILinkSchema> links, string additionalInfoAreas)
            {
                if (links == null)
                {
                    return null;
                }
                // A null or empty extra list selects the plain link constructor; otherwise the
                // extra ids are appended.
                if (!string.IsNullOrEmpty(additionalInfoAreas))
                {
                    return new LinkedInfoAreaCollection(databaseSchema, links, additionalInfoAreas);
                }
                return new LinkedInfoAreaCollection(databaseSchema, links);
            }

            private IEnumerable<ILinkSchema> GetInfoAreaLinks(string infoAreaId)
            {
                return _databaseSchema[infoAreaId].GetLinkedInfoAreas(true);
            }

            private readonly IConfigurationSession _configSession;
            private readonly IDatabaseSchema _databaseSchema;
            private string[] _genericInfoAreaIdsIds;
            private string[] _infoAreaIdsWithGenericLinks;
        }

        #endregion // Build
        
        #region Feed

        /// <summary>
        /// Always writes the linkedInfoAreas array, which is empty when there are no entries; null
        /// entries are skipped and each other entry writes itself.
        /// </summary>
        public void Feed(IChannelWriter writer)
        {
            writer.WriteArrayStart("linkedInfoAreas");
            if (_items != null)
            {
                foreach (var tableGroup in _items)
                {
                    if (tableGroup != null)
                    {
                        tableGroup.Feed(writer);
                    }
                }
            }
            writer.WriteArrayEnd();
        }

        #endregion

        /// <summary>
        /// Adds bare entries with an empty label and type None for ids not yet present, so an id
        /// already reached by a link keeps its label and link type.
        /// </summary>
        private static void AppendItems(IDictionary<string, LinkedInfoArea> tables, IEnumerable<string> infoAreaIds)
        {
            foreach (var infoAreaId in infoAreaIds)
            {
                if (!tables.ContainsKey(infoAreaId))
                {
                    tables[infoAreaId] = new LinkedInfoArea(infoAreaId, string.Empty, InfoAreaLinkType.None);
                }
            }
        }

        /// <summary>
        /// Splits the comma-separated text and returns the ids that the scan does not find as the
        /// destination of a non-ignored link. For example, with text A,B and links to A and C, A
        /// matches the first link, while B is only compared with C and not matched, so the result
        /// is [B].
        /// </summary>
        private static IEnumerable<string> RemoveItems(string additionalInfoAreasText,
            IEnumerable<ILinkSchema> links)
        {
            var infoAreaIds = additionalInfoAreasText.Split(',');
            var remaining = new List<string>();
            var exists = new List<string>();
            // Materializes the links once, so the nested loop does not enumerate a lazy sequence
            // such as a Where filter again for each id.
            var linksList = links as IList<ILinkSchema> ?? links.ToList();
            foreach (var infoAreaId in infoAreaIds)
            {
                var foundInfoArea = false;
                foreach (var link in linksList)
                {
                    if (!exists.Contains(link.DestinationInfoAreaId) && !IgnoreLink(link))
                    {
                        exists.Add(link.DestinationInfoAreaId);
                        if (link.DestinationInfoAreaId == infoAreaId)
                        {
                            foundInfoArea = true;
                            break;
                        }
                    }
                }
                if (!foundInfoArea)
                {
                    remaining.Add(infoAreaId);
                }
            }
            return remaining;
        }

        /// <summary>
        /// Merges links by destination: the first usable link to a destination creates its entry
        /// with the destination's schema label and that link's type, and each later link to the
        /// same destination only adds its type through PushAvailableLinkTypes. For example, links
        /// to B of types T1 and T2 give one B entry created with T1 and then given T2.
        /// </summary>
        private static void CreateItems(IDatabaseSchema databaseSchema, IDictionary<string, LinkedInfoArea> linksByInfoAreaId,
            IEnumerable<ILinkSchema> links)
        {
            if (links == null)
            {
                return; // No links.
            }
            var doneInfoAreas = new List<string>();
            foreach (var link in links)
            {
                if (IgnoreLink(link))
                {
                    continue;
                }

                // doneInfoAreas and the dictionary gain the same ids together, so the indexer here
                // finds the entry created for the first link.
                if (doneInfoAreas.Contains(link.DestinationInfoAreaId))
                {
                    linksByInfoAreaId[link.DestinationInfoAreaId].PushAvailableLinkTypes(link.LinkType);
                    continue;
                }

                doneInfoAreas.Add(link.DestinationInfoAreaId);

                var destinationInfoAreaId = link.DestinationInfoAreaId;

                if (!linksByInfoAreaId.ContainsKey(destinationInfoAreaId))
                {
                    string destinationInfoAreaLabel = string.Empty;
                    // The label stays empty when there is no schema or the schema has no entry for
                    // the destination.
                    if (databaseSchema != null && databaseSchema[destinationInfoAreaId] != null)
                    {
                        destinationInfoAreaLabel = databaseSchema[destinationInfoAreaId].InfoAreaLabel;
                    }

                    linksByInfoAreaId[destinationInfoAreaId] = new LinkedInfoArea(destinationInfoAreaId, destinationInfoAreaLabel, link.LinkType);
                }
            }
        }

        /// <summary>
        /// A link is skipped when it is null or carries the NotSuitable flag; CreateItems and
        /// RemoveItems both rely on this test.
        /// </summary>
        private static bool IgnoreLink(ILinkSchema link)
        {
            if (link == null)
            {
                return true;
            }
            if ((link.Flags & InfoAreaLinkFlags.NotSuitable) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses exact, case-sensitive comparison; a null or empty list gives false.
        /// </summary>
        private static bool IsInfoAreaInString(string infoAreaIdToLookup, ICollection<string> infoAreaIds)
        {
            if (infoAreaIds == null || infoAreaIds.Count == 0)
            {
                return false;
            }
            foreach (var infoAreaId in infoAreaIds)
            {
                if (infoAreaId == infoAreaIdToLookup)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
