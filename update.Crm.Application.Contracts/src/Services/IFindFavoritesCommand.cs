/*
 * Pages through favorites filtered by applications and info area: set SkipRows and MaxRows, call
 * Execute, then read Results, with MoreRowsExist telling whether rows remain past this page.
 */
using System.Collections.Generic;
using update.Lib.Contracts;
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.Contracts.Services
{
	public interface IFindFavoritesCommand : ICommand
		{
		FavoriteApplications Applications { get; set; }
		string InfoAreaId { get; set; }
		int SkipRows { get; set; }
		int MaxRows { get; set; }
		VirtualInfoAreaReadMode VirtualInfoAreaReadMode { get; set; }

		IList<IFavorite> Results { get; }
		bool MoreRowsExist { get; }

		IList<IFavorite> Execute();
		}
}
