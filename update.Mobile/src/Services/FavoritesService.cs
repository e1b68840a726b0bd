/*
 * Loads one page of the user's favorites for an info area and turns the record uids into search
 * result records. When the CRM reports further rows, it also attaches a more action that points to
 * the next page.
 */
using System;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Models;
using update.Mobile.Models.Search;

namespace update.Mobile.Services
{
	[Export(typeof(IFavoritesService), Scope = "update/Session/CrmBase")]
	internal class FavoritesService : IFavoritesService
	{
		private readonly IServiceLocator _services;

		public FavoritesService([NotNull] IServiceLocator services)
		{
			if (services == null)
			{
				throw new ArgumentNullException("services");
			}

			_services = services;
		}

		public Favorites Get(FavoritesOptions options)
		{
			var favoritesService = _services.Get<update.Crm.Contracts.Services.IFavoritesService>();

			// A page size of zero or less falls back to the web config value, which defaults to 5.
			var pageSize = options.PageSize > 0 ? options.PageSize : _services.Get<IConfigurationSession>().Configuration.GetWebConfigValue("Search.MaxResultsMobile", 5);

			var command = favoritesService.CreateCommand<IFindFavoritesCommand>();
			// Pages are one-based: page 3 with size 5 skips 10 rows, while page 0 or 1 skips none.
			command.SkipRows = options.Page > 0 ? (options.Page - 1) * pageSize : 0;
			command.MaxRows = pageSize;
			command.Applications = FavoriteApplications.All;
			command.InfoAreaId = options.InfoAreaId;

			var recordUids = command.Execute().Select(favorite => favorite.RecordUid).ToList();

			var result = _services.Get<ISearchService>().CreateResult(recordUids);

			if (command.MoreRowsExist)
			{
				// Page 0 is treated as the first page, so Math.Max makes the next page 2 in that
				// case too.
				var nextOptions = new FavoritesOptions(options)
				{
					Page = Math.Max(2, options.Page + 1)
				};

				result.Records.MoreAction = nextOptions.ToAction("favorites/more");
			}

			return new Favorites
			{
				Records = result.Records
			};
		}
	}
}
