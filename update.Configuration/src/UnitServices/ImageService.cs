/*
 * Serves image units. An image is looked up by name and becomes a unit with its file name, its
 * name and a label text entry built from the entity's text group and text id. That label is the
 * only dependency reported for an image. Names containing a brace skip the lookup and yield a bare
 * unit that carries only its name.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Units;
using Image = update.Configuration.Contracts.Image;

namespace update.Configuration.UnitServices
{
	[UnitService(typeof(IImageService), typeof(Image), UnitType.Image)]
	internal class ImageService : UnitServiceBase<Image>, IImageService
	{
		public ImageService()
			: base(UnitType.Image) { }

		public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
		{
			EntityLookupOptions<Entities.Image> options = lookupOptions.ToEntityLookupOptions<Entities.Image>();
			IEnumerable<Entities.Image> entities = EntityHierarchy.GetEntities<Entities.Image>(Configuration, options);
			return NamesToUids(entities.Select(e => e.Name));
		}

		public override Image GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			return BuildImage(Configuration, unitName.UnitName, scope);
		}

		public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
		{
			// A unit that is not an Image is resolved again by name across the hierarchy; a failed
			// lookup gives null.
			var image = unit as Image;
			if (image == null)
			{
				image = GetUnit(unit, UnitLookupOptions.ConfigurationHierarchy);
				if (image == null)
					return null;
			}

			var uids = new UnitNameCollection();
			UnitServiceTools.AddDependentText(Configuration, uids, image.Label);
			return uids;
		}

		internal static Image BuildImage(IConfiguration config, string imageName)
		{
			// This overload uses the whole configuration hierarchy as the lookup scope.
			return BuildImage(config, imageName, UnitLookupOptions.ConfigurationHierarchy);
		}

		internal static Image BuildImage(IConfiguration config, string imageName, UnitLookupOptions scope)
		{
			// A null or empty name gives null without any lookup.
			if (string.IsNullOrEmpty(imageName))
				return null;
			// A name containing '{' comes back with only type and name set: no entity lookup, no
			// Init call, and no label or file name.
			if (imageName.Contains("{"))
			{
				return new Image
				       {
				       	UnitType = UnitType.Image,
				       	Name = imageName
				       };
			}
			EntityLookupOptions<Entities.Image> options = scope.ToEntityLookupOptions<Entities.Image>();
			Entities.Image entity;
			if (EntityHierarchy.TryGetByName(config, imageName, options, out entity) == false)
				return null;

			var image = new Image();
			// Init is given the entity itself rather than separate id and name values.
			image.Init(config, UnitType.Image, entity);
			image.Filename = entity.FileName;
			image.Name = entity.Name;
			image.Label = TextTools.BuildTextEntry(config, entity.TextGroupId, entity.TextId);
			return image;
		}
	}
}
