/*
 * Serves header group units, found one by name or all at once through EntityHierarchy. Each group
 * entity becomes a unit with its id, name, description and the info area id that the table cache
 * maps from its table id. Unless only group data is requested, the unit also gets the headers
 * whose group id matches, each built by HeaderService. The dependencies of a group are the header
 * units it contains, and an empty group name falls back to the Special group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Units;
using update.Lib.Extensions;
using Header = update.Configuration.Contracts.Header;
using HeaderGroup = update.Configuration.Contracts.HeaderGroup;

namespace update.Configuration.UnitServices
{
	[UnitService(typeof(IHeaderGroupService), typeof(HeaderGroup), UnitType.HeaderGroup)]
	internal sealed class HeaderGroupService : UnitServiceBase<HeaderGroup>, IHeaderGroupService
	{
		/// <summary>
		/// Headers are looked up in this or a parent configuration with caching, whatever scope the
		/// group itself was requested with.
		/// </summary>
		private static readonly EntityLookupOptions<Entities.Header> _defaultHeaderLookupScope = new EntityLookupOptions<Entities.Header>(EntityLookupScope.ThisOrParentConfiguration, CachePolicy.UseCache);

		public const string SpecialHeaderGroupName = "Special";
		public const string DefaultHeaderGroupName = "DEFAULT";

		public HeaderGroupService()
			: base(UnitType.HeaderGroup) { }

		public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
		{
			EntityLookupOptions<Entities.HeaderGroup> options = lookupOptions.ToEntityLookupOptions<Entities.HeaderGroup>();
			IEnumerable<Entities.HeaderGroup> entities = EntityHierarchy.GetEntities<Entities.HeaderGroup>(Configuration, options);
			return NamesToUids(entities.Select(e => e.Name));
		}

		public override HeaderGroup GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			return BuildHeaderGroup(unitName.UnitName, scope);
		}

		public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
		{
			// A unit that is not already a HeaderGroup is resolved by name across the
			// configuration hierarchy; if that lookup finds nothing, the result is null rather
			// than an empty collection.
			var @group = unit as HeaderGroup;
			if (@group == null)
			{
				@group = GetUnit(unit, UnitLookupOptions.ConfigurationHierarchy);
				if (@group == null)
					return null;
			}
			var uids = new UnitNameCollection();
			if (@group.Header != null)
			{
				// Each header is registered as a Header dependency identified by both the group
				// name and the header name.
				foreach (var header in @group.Header)
					UnitServiceTools.AddDependentUnit(uids, UnitType.Header, @group.HeaderGroupName, header.HeaderName);
			}
			return uids;
		}

		public override IEnumerable<HeaderGroup> GetUnits(UnitLookupOptions lookupOptions)
		{
			return BuildHeaderGroups(lookupOptions);
		}

		private HeaderGroup BuildHeaderGroup(string headerGroupName, UnitLookupOptions scope)
		{
			return BuildHeaderGroup(headerGroupName, false, scope);
		}

		private HeaderGroup BuildHeaderGroup(string headerGroupName, bool onlyHeaderGroupInfo, UnitLookupOptions scope)
		{
			IConfiguration config = this.Configuration;
			// A null or empty name is replaced by the Special group name, so the entity lookup
			// never runs with an empty name.
			if (string.IsNullOrEmpty(headerGroupName))
				headerGroupName = SpecialHeaderGroupName;
			EntityLookupOptions<Entities.HeaderGroup> options = scope.ToEntityLookupOptions<Entities.HeaderGroup>();
			Entities.HeaderGroup entity;
			if (EntityHierarchy.TryGetByName(config, headerGroupName, options, out entity) == false)
				return null;
			if (entity != null)
				return BuildHeaderGroup(entity, scope.State, onlyHeaderGroupInfo);
			return null;
		}

		private IEnumerable<HeaderGroup> BuildHeaderGroups(UnitLookupOptions scope)
		{
			EntityLookupOptions<Entities.HeaderGroup> lookupOptions = scope.ToEntityLookupOptions<Entities.HeaderGroup>();
			IEnumerable<Entities.HeaderGroup> entities = EntityHierarchy.GetEntities<Entities.HeaderGroup>(this.Configuration, lookupOptions);
			var result = new List<HeaderGroup>();
			// Every entity in scope becomes a full group, including its headers, so listing all
			// groups also builds all of their headers.
			foreach (var entity in entities)
				result.Add(BuildHeaderGroup(entity, scope.State, false));
			return result;
		}

		private IEnumerable<Header> BuildHeadersOfGroup(Int32 headerGroupId, ProcessState state)
		{
			// Select is deferred; the header units are only built when BuildHeaderGroup
			// materialises the sequence.
			return HeaderCollection
				.GetHeadersByGroupId(Configuration, headerGroupId, _defaultHeaderLookupScope)
				.Select(header => HeaderService.BuildHeader(this, header, state));
		}

		private HeaderGroup BuildHeaderGroup(Entities.HeaderGroup entity, ProcessState state, bool onlyHeaderGroupData)
		{
			var headerGroup = new HeaderGroup
			                  {
			                  	UnitId = entity.Id,
			                  	HeaderGroupName = entity.Name,
			                  	InfoAreaId = Caches.TableCache.Current.TableIdToInfoAreaId(entity.TableId),
			                  	Description = entity.Description,
			                  };
			headerGroup.Init(Configuration, UnitType.HeaderGroup, entity.Id, entity.Name, string.Empty, entity.ConfigId);
			if (!onlyHeaderGroupData)
				headerGroup.Header = BuildHeadersOfGroup(headerGroup.UnitId, state).ToArrayOrNull();
			else
				headerGroup.Header = null;
			return headerGroup;
		}
	}
}
