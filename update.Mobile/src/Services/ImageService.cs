/*
 * Picks an image for a record from a named filter that maps catalog codes to image names. The
 * first expression node without a function name gives the catalog field and its codes. The first
 * node with the function Image gives image names in the same order. Any missing or mismatched
 * piece returns null.
 */
using System;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Configuration;

namespace update.Mobile.Services
{
	[Export(typeof(IImageService), Scope = "update/Session/CrmBase")]
	internal class ImageService : IImageService
	{
		private readonly IServiceLocator _services;

		public ImageService([NotNull] IServiceLocator services)
		{
			if (services == null)
			{
				throw new ArgumentNullException("services");
			}

			_services = services;
		}

		[CanBeNull]
		public Image CreateImageFromFilter([NotNull] string filterName, RecordUid uid)
		{
			var factory = _services.Get<IUnitFactory>();

			var filter = factory.GetFilter(filterName);

			if (filter == null)
			{
				return null;
			}

			var rootNode = filter.RootNode;

			if (rootNode == null || rootNode.Filter == null)
			{
				return null;
			}

			if (!SchemaTools.EqualsInfoAreaIdOrBase(rootNode.InfoAreaId, uid.InfoAreaId))
			{
				return null;
			}

			var catalogNode = rootNode.Filter.Nodes().OfType<FilterExpressionNode>().FirstOrDefault(n => String.IsNullOrEmpty(n.FunctionName));

			var imageNode = rootNode.Filter.Nodes().OfType<FilterExpressionNode>().FirstOrDefault(n => n.FunctionName == "Image");

			// The two value arrays are paired by index, so they must have the same length.
			if (catalogNode == null || imageNode == null || catalogNode.FilterValues == null || imageNode.FilterValues == null || catalogNode.FilterValues.Length != imageNode.FilterValues.Length)
			{
				return null;
			}

			var recordService = _services.GetInfoAreaService(uid.InfoAreaId).From(uid.RecordId);

			var fields = recordService.Select(catalogNode.FieldId);

			// Catalog values are read as raw codes so they can be compared with the filter's
			// values.
			var result = fields.ReturnCatalogsAs(CatalogValueEncoding.ValueOnly).Execute();

			var fieldValue = result.Get(catalogNode.FieldId);

			// For example, codes [1, 2] with images [a, b] and a field value of 2 give index 1 and
			// image b; a value not in the list returns null.
			var filterValueIndex = catalogNode.FilterValues.IndexOf(v => fieldValue == v.Value);

			if (filterValueIndex < 0)
			{
				return null;
			}

			var imageValue = imageNode.FilterValues[filterValueIndex];

			return imageValue == null ? null : factory.GetImage(imageValue.Value);
		}
	}
}
