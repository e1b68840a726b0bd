namespace update.Configuration.UnitServices
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using update.Configuration.Caches;
    using update.Configuration.Contracts;
    using update.Configuration.Contracts.Services;
    using update.Configuration.Entities;
    using update.Configuration.Extensions;
    using update.Configuration.Units;
    using update.Configuration.Lib;
    using Header = update.Configuration.Contracts.Header;
    using HeaderGroup = update.Configuration.Entities.HeaderGroup;
    using HeaderInfoArea = update.Configuration.Contracts.HeaderInfoArea;
    using HeaderLink = update.Configuration.Contracts.HeaderLink;
    using HeaderType = update.Configuration.Entities.HeaderType;

    /// <summary>
    /// Provides access to Header units.
    /// </summary>
    [UnitService(typeof(IHeaderService), typeof(Header), UnitType.Header)]
    internal sealed class HeaderService : UnitServiceBase<Header>, IHeaderService
    {

        /// <summary>
        /// Group and type lookups by id always search this and the parent configuration, whatever
        /// scope the caller gives, and results are cached with absolute expiration.
        /// </summary>
        private static readonly EntityLookupOptions<HeaderGroup> _defaultHeaderGroupLookupScope
            = new EntityLookupOptions<HeaderGroup>(EntityLookupScope.ThisOrParentConfiguration, CachePolicy.AbsoluteExpiration);
        private static readonly EntityLookupOptions<HeaderType> _defaultHeaderTypeLookupScope
            = new EntityLookupOptions<HeaderType>(EntityLookupScope.ThisOrParentConfiguration, CachePolicy.AbsoluteExpiration);

        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderService"/> class.
        /// </summary>
        public HeaderService()
            : base(UnitType.Header)
        {
        }

        /// <summary>
        /// Gets or creates the unit instance which is defined with the given name in the current configuration.
        /// </summary>
        /// <param name="fullHeaderName">
        /// The name of the header consists of the header group and text of the header e.g. 'GROUP:HEADER'.
        /// The header group name is optional. If not provided then the special header group will be assumed.
        /// </param>
        /// <param name="scope">Defines the output scope.</param>
        /// <returns>A Header instance for the transferred key.</returns>
        public Header GetHeaderByFullName(string fullHeaderName, UnitLookupOptions scope)
        {
            return BuildHeaderByFullName(this, fullHeaderName, scope);
        }

        /// <summary>
        /// Checks if for the transferred ManagedHeaderName a Header Unit is available.
        /// If the transferred ManagedHeaderName is not available then it checks if there is the ManagedHeaderName "DEFAULT" available.
        /// </summary>
        /// <param name="headerGroupName">HeaderGroup Name of the transferred ManagedHeaderName.</param>
        /// <param name="headerName"> Header Name of the transferred ManagedHeaderName.</param>
        /// <param name="scope">Scope of the Output Unit.</param>
        /// <returns>True if the corresponding Header Unit or the default Header Unit is available. Otherwise false.</returns>
        public bool HasUnitOrDefaultUnit(string headerGroupName, string headerName, UnitLookupOptions scope)
        {
            // The exact group is tried first; the DEFAULT group is tried only when it was not the
            // one asked for, so DEFAULT is never checked twice.
            if (HasHeader(this.Configuration, headerGroupName, headerName, scope))
            {
                return true;
            }

            if (string.CompareOrdinal(headerGroupName, "DEFAULT") != 0
                && HasHeader(this.Configuration, "DEFAULT", headerName, scope))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Gets a value indicating whether the unit which is defined with the given unit name is available.
        /// </summary>
        /// <param name="unitName">Managed header name</param>
        /// <param name="scope">Defines the output scope.</param>
        /// <returns>True if the Unit is available otherwise false.</returns>
        public override bool HasUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            // UnitName holds the header group name and UnitSubName the header name.
            return HasHeader(this.Configuration, unitName.UnitName, unitName.UnitSubName, scope);
        }

        /// <summary>
        /// Gets the unit which is defined by the given unit name.
        /// </summary>
        /// <param name="unitName">Header group name and header name separated by ':'.
        /// E.g. 'HEADERGROUP:HEADER'. If the header group name is empty then the special header group is assumed.</param>
        /// <param name="scope">Defines the output scope.</param>
        /// <returns>A Header instance for the transferred key.</returns>
        public override Header GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            return BuildHeader(this, unitName.UnitName, unitName.UnitSubName, scope);
        }

        /// <summary>
        /// Gets all <see cref="Header" />s with  the name and unit identifiers
        /// for the configuration represented by the current unit service.
        /// </summary>
        /// <returns>All <see cref="Header" /> unit identifiers.</returns>
        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
        {
            var o = lookupOptions.ToEntityLookupOptions<Entities.Header>();
            var entries = Configuration.GetEntities<Entities.Header>(o);

            // Headers whose group cannot be resolved yield a null id and are dropped, so the
            // result can have fewer items than the entities.
            return entries.Select(entity => new { entity, unitUid = CreateUnitUid(entity) }).Where(a => a.unitUid != null).Select(a => a.unitUid);
        }

        /// <summary>
        /// Gets the unit identifier for the given header entry.
        /// </summary>
        /// <returns>A <see cref="IUnitUid"/> instance pointing to a specific header.</returns>
        private IUnitUid CreateUnitUid(Entities.Header entity)
        {
            int headerGroupId = entity.HeaderGroupId;
            // A negative group id marks a special header, which has no group entity to resolve.
            if (headerGroupId < 0)
            {
                return CreateUnitUid("Special", entity.Name);
            }

            IConfiguration config = Configuration;
            HeaderGroup headerGroup;
            if (!config.TryGetById(headerGroupId, _defaultHeaderGroupLookupScope, out headerGroup))
            {
                // note - we do not want to throw an exception here
                // but we do not want to create a unitUid either
                return null;
            }

            HeaderType headerType = null;
            if (entity.HeaderTypeId >= 0)
            {
                // If a header type id is set but its lookup fails, headerType stays null and the
                // entity name is used instead.
                config.TryGetById(entity.HeaderTypeId, _defaultHeaderTypeLookupScope, out headerType);
            }

            // A header using a shared header type is identified by the type name, not by its own
            // stored name, which keeps it in line with the lookup in TryGetEntity.
            var header = headerType != null ? headerType.Name : entity.Name;

            return CreateUnitUid(headerGroup.Name, header);
        }

        /// <summary>
        /// Gets all units the given <see cref="Header"/> depends on.
        /// </summary>
        public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
        {
            var header = unit as Contracts.Header;
            if (header == null)
            {
                // For a unit that is not a built header, the header is built from its name across
                // the whole configuration hierarchy.
                header = GetUnit(unit, UnitLookupOptions.ConfigurationHierarchy);
                if (header == null)
                {
                    return null;
                }
            }

            var units = new UnitNameCollection();

            // attribute list

            if (!string.IsNullOrEmpty(header.AttributeListName))
            {
                // The attribute list dependency carries the info area id, which is null for
                // special headers.
                units.AddDependentAttributeList(header.AttributeListName, header.InfoAreaId);
            }

            // text

            IConfiguration config = Configuration;
            UnitServiceTools.AddDependentText(config, units, header.Text);

            // image

            UnitServiceTools.AddDependentImage(units, header.Image);

            // buttons

            var buttons = header.Buttons;
            if (buttons != null)
            {
                foreach (var button in buttons)
                {
                    units.AddDependentUnit(UnitType.Button, button.Name);
                }
            }

            // info areas

            var infoAreas = header.InfoAreas;
            if (infoAreas != null)
            {
                foreach (var infoArea in infoAreas)
                {
                    // Each tab adds its field group, filter, header group and text as
                    // dependencies.
                    units.AddDependentFieldGroup(infoArea.FieldGroupName);
                    units.AddDependentFilter(infoArea.FilterName);
                    units.AddDependentUnit(UnitType.HeaderGroup, infoArea.HeaderGroupName);
                    UnitServiceTools.AddDependentText(config, units, infoArea.Text);
                }
            }

            // links

            var links = header.Links;
            if (links != null)
            {
                foreach (var link in links)
                {
                    UnitServiceTools.AddDependentText(config, units, link.Text);
                }
            }

            return units;
        }

        private static bool HasHeader(IConfiguration config, string headerGroupName, string headerName, UnitLookupOptions scope)
        {
            // This cast throws for any IConfiguration that is not a Configuration.
            var hdrCfg = (Configuration)config;
            var entity = TryGetEntity(hdrCfg, hdrCfg, headerGroupName, headerName, scope);
            return entity != null;
        }

        /// <summary>
        /// Builds the Header for the given HeaderGroupName and HeaderName.
        /// </summary>
        /// <param name="headerGroupName">Name of the HeaderGroup to which the Header belongs.</param>
        /// <param name="headerName">The name of the Header.</param>
        /// <param name="scope"></param>
        /// <returns>The Header for the given HeaderGroupName and HeaderName.</returns>
        private static Header BuildHeader(UnitServiceBase unitService, string headerGroupName, string headerName, UnitLookupOptions scope)
        {
            IConfiguration config = unitService.Configuration;
            var entity = TryGetEntity(config, config, headerGroupName, headerName, scope);
            if (entity == null)
            {
                return null;
            }

            // Only the state from the scope is passed on; it is combined with each tab's state
            // when the tabs are built.
            return BuildHeader(unitService, entity, scope.State);
        }

        /// <summary>
        /// Gets the header identified by the given header group and header name -
        /// loads the header using full inheritance from all available configurations.
        /// </summary>
        /// <returns>The header tree or null if no header with the given name and group was found.</returns>
        private static Entities.Header TryGetEntity(IConfiguration groupConfig, IConfiguration headerConfig, string headerGroupName, string headerName, UnitLookupOptions scope)
        {
            string headerFullName;
            bool extendsParent = false;
            // An empty group name and "Special" both mean the special header group, whose entries
            // are keyed by group id -1.
            if (string.IsNullOrEmpty(headerGroupName) || headerGroupName == "Special")
            {
                // special header
                headerFullName = HeaderCollection.FormatName(-1, headerName);
            }
            else
            {
                // get the header group the header belongs to
                var groupScope = scope.ToEntityLookupOptions<HeaderGroup>();
                HeaderGroup headerGroup;
                if (!groupConfig.TryGetByName(headerGroupName, groupScope, out headerGroup))
                {
                    return null;
                }

                int headerGroupId = headerGroup.Id;
                extendsParent = headerGroup.ExtendsParent;

                // lookup common header type and check whether this header uses one
                HeaderType headerType;
                // If the header name matches a shared header type, the entry is keyed by the type
                // id; otherwise by the header name itself.
                if (headerConfig.TryGetByName(headerName, _defaultHeaderTypeLookupScope, out headerType))
                {
                    headerFullName = HeaderCollection.FormatName(headerGroupId, headerType.Id);
                }
                else
                {
                    headerFullName = HeaderCollection.FormatName(headerGroupId, headerName);
                }
            }

            var headerScope = scope.ToEntityLookupOptions<Entities.Header>();
            Entities.Header entity;

            headerConfig.TryGetByName(headerFullName, headerScope, out entity);
            // The group configuration moves to its parent on each step while the header
            // configuration stays the same. The recursion ends at the root or when a group does
            // not extend its parent, and the group is looked up again in each parent.
            if (entity == null && extendsParent && groupConfig.HasParent()) // only check parent configuration if the group explicitly says so!
            {
                return TryGetEntity(groupConfig.Parent, headerConfig, headerGroupName, headerName, scope);
            }

            return entity;
        }

        /// <summary>
        /// Builds the header for the given key which has the format HEADERGROUP:HEADER.
        /// </summary>
        private static Header BuildHeaderByFullName(UnitServiceBase unitService, string fullHeaderName, UnitLookupOptions scope)
        {
            // The expected format is GROUP:HEADER; a third part fills a "%%" placeholder in the
            // header name. Note that BuildHeader takes the header group name first, so arr[0] here
            // is passed as the group name and arr[1] as the header name.
            var arr = fullHeaderName.Split(':');
            // No ':' at all means the whole string is a special header name.
            if (arr.Length <= 1)
            {
                // Header has no group name in front of the header name.
                return BuildHeader(unitService, "Special", fullHeaderName, scope);
            }

            if ("Special" == arr[0])
            {
                // Generic header created during navigation.
                return BuildHeader(unitService, "Special", arr[1], scope);
            }

            Header retHdr;
            // Example: "H:A%%:X" first tries "AX" with "H", then "X" with "H" unless the middle
            // part was exactly "%%", because then both attempts would be the same.
            if (arr.Length > 2 && arr[1].Contains("%%"))
            {
                // Header has a group name
                string wildcardHdr = arr[1].Replace("%%", arr[2]);
                retHdr = BuildHeader(unitService, arr[0], wildcardHdr, scope);

                if (retHdr == null && arr[1] != "%%")
                {
                    retHdr = BuildHeader(unitService, arr[0], arr[2], scope);
                }
            }
            else
            {
                retHdr = BuildHeader(unitService, arr[0], arr[1], scope);
            }

            // As a last try, the header name is "DEFAULT" with arr[0] as the group name, the same
            // order as the calls above.
            if (retHdr == null)
            {
                // if there's no such header then load the DEFAULT one of the corresponding group.
                retHdr = BuildHeader(unitService, arr[0], "DEFAULT", scope);
            }

            return retHdr;
        }

        internal static Header BuildHeader(UnitServiceBase unitService, Entities.Header entity, ProcessState outerState)
        {
            var config = unitService.Configuration;
            HeaderFlags flags = (HeaderFlags)entity.Flags;
            var header = new Header
            {
                Flags = flags,
                HeaderName = entity.Name
            };
            header.UnitId = entity.Id;
            header.Image = ImageService.BuildImage(config, entity.ImageName);
            header.Text = TextTools.BuildTextEntry(config, entity.TextGroupId, entity.TextId);
            header.AttributeListName = entity.AttributeListName;
            header.Description = entity.Description;

            HeaderGroup headerGroup = null;
            if (entity.HeaderGroupId >= 0)
            {
                config.TryGetById(entity.HeaderGroupId, _defaultHeaderGroupLookupScope, out headerGroup);
            }

            var tableCache = TableCache.Current;
            if (headerGroup != null)
            {
                header.HeaderGroupName = headerGroup.Name;
                header.HeaderGroupId = headerGroup.Id;
                header.InfoAreaId = tableCache.TableIdToInfoAreaId(headerGroup.TableId);
            }
            else
            {
                header.HeaderGroupName = "Special";
                // A missing or negative group makes the header special: group id -1 and no info
                // area.
                header.HeaderGroupId = -1;
                header.InfoAreaId = null;
            }

            if (!string.IsNullOrEmpty(header.AttributeListName))
            {
                // header.InfoAreaId is set above, so the attribute list is built with the info
                // area of the header group.
                header.AttributeList = AttributeListService.BuildAttributeList(config, header.InfoAreaId, header.AttributeListName);
            }

            HeaderType headerType = null;
            if (entity.HeaderTypeId >= 0)
            {
                config.TryGetById(entity.HeaderTypeId, _defaultHeaderTypeLookupScope, out headerType);
            }

            // The unit sub-name prefers the header type name, matching the ids made by
            // CreateUnitUid.
            var headerName = headerType != null ? headerType.Name : entity.Name;
            header.Init(
                config,
                UnitType.Header,
                entity.Id,
                header.HeaderGroupName,
                headerName,
                entity.ConfigId);

            var buttons = entity.Buttons;
            if (buttons != null && buttons.Count > 0)
            {
                var arr = new List<Contracts.Button>(buttons.Count);
                foreach (var button in buttons)
                {
                    // Buttons that cannot be built are skipped; if none remain, Buttons becomes
                    // null rather than an empty array.
                    var b = ButtonService.BuildButton(unitService, button.ButtonName, outerState);
                    if (b != null)
                    {
                        // The flags come from the header's button entry, not the button unit, so
                        // the same button can act differently in each header.
                        b.HeaderFlags = (HeaderButtonFlags)button.Flags;
                        arr.Add(b);
                    }
                }

                header.Buttons = arr.Count > 0 ? arr.ToArray() : null;
            }
            else
            {
                header.Buttons = null;
            }

            var links = entity.Links;
            if (links != null && links.Count > 0)
            {
                header.Links = new HeaderLink[links.Count];
                for (var i = 0; i < header.Links.Length; i++)
                {
                    var l = links[i];
                    var link = new HeaderLink
                    {
                        Flags = l.Flags,
                        MessageNr = l.MessageNo,
                        Text = TextTools.BuildTextEntry(config, l.TextGroupId, l.TextId)
                    };
                    header.Links[i] = link;
                }
            }
            else
            {
                header.Links = null;
            }

            var infoAreas = entity.InfoAreas;
            if (infoAreas != null && infoAreas.Count > 0)
            {
                var arr = new List<HeaderInfoArea>(infoAreas.Count);
                foreach (var infoArea in infoAreas)
                {
                    // A tab whose combined state is Absent is left out, and its state is not
                    // stored on the header.
                    var state = update.Configuration.Lib.ProcessTools.Or(outerState, infoArea.GetEntityState(unitService.Services));
                    if (state == ProcessState.Absent)
                    {
                        continue;
                    }

                    var hdrInfoArea = new HeaderInfoArea
                    {
                        FieldGroupName = infoArea.FieldGroupName,
                        Flags = (HeaderInfoAreaFlags)infoArea.Flags,
                        FilterName = infoArea.FilterName,
                        HeaderGroupName = infoArea.HeaderGroupName,
                        InfoAreaId = tableCache.TableIdToInfoAreaId(infoArea.TableId),
                        TabCssName = infoArea.TabCssName,
                        Text = TextTools.BuildTextEntry(config, infoArea.TextGroupId, infoArea.TextId),
                        LinkId = infoArea.LinkId,
                        ContextMenu = infoArea.ContextMenu,
                        SubListParams = infoArea.SubListParams,
                        SearchAndListName = infoArea.SearchAndListName,
                        FormName = infoArea.FormName,
                        State = state
                    };

                    arr.Add(hdrInfoArea);
                }

                // Buttons, Links and InfoAreas are null, never empty, when there is nothing to
                // show.
                header.InfoAreas = arr.Count > 0 ? arr.ToArray() : null;
            }
            else
            {
                header.InfoAreas = null;
            }

            return header;
        }
    }
}
