/*
 * Serves link units. Each public lookup finds link entities in the current configuration, either
 * through LinkCollection or through the entity hierarchy, and maps them to contract Link objects.
 * The static BuildLink overload that takes an entity is the single mapping step, and every other
 * builder only picks entities and passes them through it. Unit uids pack the related area and the
 * link id into the sub name, so GetUnit can rebuild the three-part lookup key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Services;
using update.Configuration.Units;
using update.Lib;
using Link = update.Configuration.Contracts.Link;

namespace update.Configuration.UnitServices
{

	[UnitService(typeof(ILinkService), typeof(Link), UnitType.Link)]
	internal sealed class LinkService : UnitServiceBase<Link>, ILinkService
	{
		public LinkService()
			: base(UnitType.Link)
		{
		}

		public IEnumerable<Link> GetLinks(string infoAreaId)
		{
			return BuildLinks(this.Configuration, infoAreaId);
		}

		public IEnumerable<Link> GetLinks(string infoAreaId, string relatedInfoAreaId)
		{
			return BuildLinks(this.Configuration, infoAreaId, relatedInfoAreaId);
		}

		public Link GetLink(string infoAreaId, string relatedInfoAreaId, int linkId)
		{
			return BuildLink(this.Configuration, infoAreaId, relatedInfoAreaId, linkId);
		}

		public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
		{
			var options = lookupOptions.ToEntityLookupOptions<Entities.Link>();
			// The sub name is "related.linkId", e.g. related area "KP" and link 2 give "KP.2";
			// GetUnit splits it back apart.
			return from entity in EntityHierarchy.GetEntities<Entities.Link>(this.Configuration, options)
				   select CreateUnitUid(entity.InfoAreaId,
					   String.Format(CultureInfo.CurrentCulture, "{0}.{1}", entity.RelatedInfoAreaId, entity.LinkId));
		}

		public override Link GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			// Expects exactly the "related.linkId" form; a sub name with no dot throws on index 1,
			// and a non-numeric link id throws in Convert.
			var unitSubname = unitName.UnitSubName.Split(new char[] { '.' });
			// For example, unit name "FI" with sub name "KP.2" looks up the link from FI to KP
			// with link id 2.
			return BuildLink(this.Configuration, unitName.UnitName, unitSubname[0], Convert.ToInt32(unitSubname[1], CultureInfo.CurrentCulture));
		}

		private static Link BuildLink(IConfiguration config, string infoAreaId, string relatedInfoAreaId, int linkId)
		{
			// When TryGetLink finds no matching entity, the method returns null rather than a
			// unit.
			var entity = LinkCollection.TryGetLink(config, infoAreaId, relatedInfoAreaId, linkId);
			if (entity != null)
				return BuildLink(config, entity);
			return null;
		}

		private static IEnumerable<Link> BuildLinks(IConfiguration config, string infoAreaId)
		{
			// This overload and the next differ only in which LinkCollection query picks the
			// entities; both map them through the same builder.
			return BuildLinks(config, LinkCollection.GetLinksForInfoAreaId(config, infoAreaId));
		}

		private static IEnumerable<Link> BuildLinks(IConfiguration config, string infoAreaId, string relatedInfoAreaId)
		{
			return BuildLinks(config, LinkCollection.GetLinksBetweenInfoAreaIds(config, infoAreaId, relatedInfoAreaId));
		}

		private static Link BuildLink(IConfiguration config, Entities.Link entity)
		{
			if (entity == null)
				return null;

			// The unit is created from the entity first, and then the link-specific fields are
			// copied onto it.
			var link = UnitTools.CreateUnit<Link>(config, UnitType.Link, entity);
			link.InfoAreaId = entity.InfoAreaId;
			link.RelatedAreaId = entity.RelatedInfoAreaId;
			link.LinkId = entity.LinkId;
			// The text is not stored on the entity itself; it is built from the entity's text
			// group id and text id.
			link.Text = TextTools.BuildTextEntry(config, entity.TextGroupId, entity.TextId);
			return link;
		}

		private static IEnumerable<Link> BuildLinks(IConfiguration config, IEnumerable<Entities.Link> linkEntities)
		{
			// A null source list gives null, not an empty sequence.
			if (linkEntities == null)
				return null;
			// Lazily evaluated; units are built each time the result is enumerated.
			return linkEntities.Select(link => BuildLink(config, link));
		}
	}
}
