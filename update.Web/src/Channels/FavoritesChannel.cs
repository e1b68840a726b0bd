using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Views;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Services;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Export;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels.Feeds;
using update.Web.Extensions;
using update.Web.Contracts.Services;

namespace update.Web.Channels {
	/// <summary>
	/// Provides queries that return lists of <see cref="Favorite">Favorites</see>.
	/// </summary>
	[Channel]
	public class FavoritesChannel : Channel {

		/// <summary>
		/// Gets a list of <see cref="Favorite"/>s.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="infoAreaIds"></param>
		[ChannelMethod]
		public void Read(IChannelWriter writer, String[] infoAreaIds) {
			var favorites = ReadFavorites(infoAreaIds);

			writer.WriteArrayStart("favorites");

			foreach(var favorite in favorites) {
				favorite.Feed(writer);
			}

			writer.WriteArrayEnd();
		}


		/// <summary>
		/// Gets a list of <see cref="Favorite">Favorites</see> using the specified options.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="options"></param>
		[ChannelMethod]
		public void Get(IChannelWriter writer, BuildListViewOptions options) {
			// Get and Export throw at once on null options, since CreateList reads the options
			// without checking.
			if(options == null)
				throw new ArgumentNullException("options");

			var result = CreateList(options);
			var listFeed = new ListFeed(Services, result);

			listFeed.Feed(writer);
		}


		/// <summary>
		/// Exports a list of <see cref="Favorite">Favorites</see> using the specified options to an IOutput.
		/// </summary>
		/// <param name="output"></param>
		/// <param name="options"></param>
		[ChannelMethod]
		public void Export(IOutput output, ListChannel.ExportListOptions options) {
			if(options == null) {
				throw new ArgumentNullException("options");
			}

			var services = Services;
			var result = CreateList(options);
			var reportRequest = new ExecuteReportRequest<ListView> {
				Data = result,
				Output = output,
				Report = options.Report
			};

			services.Get<IWebReportingService>().ExecuteReport(services, reportRequest);
		}


		/// <summary>
		/// Adds a favorite to a record object.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="uid"></param>
		[ChannelMethod]
		[InvalidateCacheOutput(MethodName = "IsFavorite", ChannelType = typeof(FavoritesChannel))]
		public void Add(IChannelWriter writer, RecordUid uid) {
			var favoritesService = Services.Get<IFavoritesService>();
			// Add and Remove clear the cached IsFavorite output, which a client could otherwise
			// keep for up to an hour.
			var favorite = favoritesService.Add(uid, FavoriteApplications.InfoAreaFavorites);

			favorite.Feed(writer);
		}


		/// <summary>
		/// Removes a favorite from a record object.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="uid"></param>
		[ChannelMethod]
		[InvalidateCacheOutput(MethodName = "IsFavorite", ChannelType = typeof(FavoritesChannel))]
		public void Remove(IChannelWriter writer, RecordUid uid) {
			var favoritesService = Services.Get<IFavoritesService>();

			// Removal uses all favorite applications, while Add and IsFavorite use only info area
			// favorites, so this also removes entries that other applications created.
			var removed = favoritesService.Remove(uid, FavoriteApplications.All);
			writer.Write("removed", removed);
		}


		/// <summary>
		/// Write out if the favorite exists for the current user.
		/// </summary>
		[ChannelMethod]
		[CacheOutput(ServerTimeSpan = 3600, ClientTimeSpan = 3600, Private = true, MustRevalidate = true)]
		public void IsFavorite(IChannelWriter writer, RecordUid uid) {
			var favoritesService = Services.Get<IFavoritesService>();

			var findCommand = favoritesService.CreateCommand<IFindFavoritesCommand>();
			findCommand.InfoAreaId = uid.InfoAreaId;
			// MaxRows is set so high that the search is effectively unbounded; a smaller limit
			// could miss the uid and report false.
			findCommand.MaxRows = 1073741823;
			findCommand.Applications = FavoriteApplications.InfoAreaFavorites;

			// Only this info area's favorites are fetched, so the exact uid match done here
			// decides the answer.
			var isFavorite = findCommand.Execute().Any(favorite => favorite.RecordUid.Equals(uid));
			writer.Write("isFavorite", isFavorite);
		}


		private ListView CreateList(BuildListViewOptions options) {
			string infoAreaId = options.InfoAreaId;
			string fieldGroupName = options.FieldGroupName;

			// Both markers refer to the configured favorites list, which this channel rejects, so
			// only explicit info areas reach CreateFavoritesList.
			if(infoAreaId == "FavoritesList" || fieldGroupName == "Favorites") {
				// Favorites lists based on a query definition from configuration are not supported.
				throw new NotSupportedException("Favorites lists based on a configured query definition are not supported.");
			} else {
				// If we want to create a view for an arbitrary infoarea, no custom querydefinition is needed.
				if(String.IsNullOrEmpty(infoAreaId)) {
					throw new ArgumentException("The info area id must not be null or empty.");
				}
				return CreateFavoritesList(options);
			}
		}

		private IEnumerable<IFavorite> ReadFavorites(IEnumerable<String> infoAreaIds) {

			var favoritesService = Services.Get<IFavoritesService>();
			List<IFavorite> favorites = new List<IFavorite>();

			// A null list of info areas gives an empty result instead of an error.
			if(infoAreaIds == null)
				return favorites;

			// Each info area runs its own query, so results come grouped by info area in the order
			// requested, and one record id never appears twice.
			foreach(var infoAreaId in infoAreaIds) {
				var command = favoritesService.CreateCommand<IFindFavoritesCommand>();

				command.InfoAreaId = infoAreaId;
				command.MaxRows = 1073741823;
				command.Applications = FavoriteApplications.InfoAreaFavorites;

				favorites.AddRange(command.Execute());
			}

			return favorites;
		}

		private ListView CreateFavoritesList(BuildListViewOptions options) {
			var infoAreaId = options.InfoAreaId;

			var services = Services;
			var session = CrmBaseSession;
			var viewService = services.Get<IViewService>();

			// Run the specified view on the specified info area to get a row set
			var command = viewService.CreateCommand<IBuildListViewCommand>();
			command.Options = options;
			// The build command is run only to fill in Results (query, output fields, encoding);
			// stopping it here keeps it from running its own query, since the favorites query
			// below replaces it.
			command.PreExecute += (sender, args) => {
				args.ControlFlow = update.Crm.Contracts.Events.EventControlFlow.StopProcessing; // Don't execute the buildlist command, querycommand will be executed
				return;
			};
			command.Execute();

			var result = command.Results;

			// Query the io specified by the infoAreaId, that are favorites of the current user
			var filter = ((Filter.Equals(4006, infoAreaId) &
						   Filter.Equals(0, Filter.Value(session.User.RepId))) &
						   Filter.Equals(6, Filter.Value(true)));

			var queryStatementPL = result.Query.Statement;
			var queryStatementNode = queryStatementPL.Root;
			var sorted = queryStatementPL.SortFields.Count > 0;

			var queryCommand = new QueryCommand { CatalogValueEncoding = result.Query.CatalogValueEncoding };
			var unsortedStatement = queryCommand.Statement;
			// Restricts the rows to favorites of the current user's rep for this info area, then
			// joins the configured view query so that its conditions also apply.
			unsortedStatement.From("FV").Where(filter).With(queryStatementNode);
			unsortedStatement.Select(queryStatementPL.OutputFields);

			IQueryResultSet resultSet;
			var userMaxRows = options.MaxRows;
			var userSkipRows = options.SkipRows;

			// A page can only be cut once the rows are in their final order, so a sorted query
			// fetches everything from row zero and pages in memory.
			if(sorted) {
				// If the original query is sorted we cannot ask for MaxRows-rows and SkipRows row, because we don't know
				// the order yet. Therefore, we have to get the complete result at first and sort it before we are able to
				// crop the result set

				queryCommand.MaxRows = 1073741823;
				queryCommand.SkipRows = 0;
				resultSet = queryCommand.Execute(services);
			} else {
				// If the original list is unsorted, we can ask for the correct set immediately

				queryCommand.MaxRows = userMaxRows;
				queryCommand.SkipRows = userSkipRows;
				resultSet = queryCommand.Execute(services);
			}

			if(sorted) {
				// The sort fields are read from the configured statement, since the new one has none;
				// the sorter uses whatever that statement holds.
				var originalSortFields = queryStatementPL.SortFields;
				var sorter = new update.Crm.Collections.ResultSetSorter();

				foreach(var sortField in originalSortFields) {
					sorter.SortFields.Add(sortField);
				}

				sorter.Sort(resultSet);

				// A negative MaxRows or one at the full-fetch limit means no paging was asked for,
				// so every sorted row is kept and no further rows can exist.
				if(userMaxRows < 0 || userMaxRows >= 1073741823) {
					result.MoreRowsExist = false;
				} else {
					// We need to determine if MoreRows exists because we did crop the result set
					// and therefore have completely lost that information.
					result.MoreRowsExist = resultSet.Rows.Count > (userMaxRows + userSkipRows);

					// Paging is applied only after the sort; cropping before it would return an
					// arbitrary page instead of the requested one.
					var skippedRows = resultSet.Rows.Skip(userSkipRows).Take(userMaxRows).ToList();
					resultSet.Rows.Clear();

					foreach(var row in skippedRows) {
						resultSet.Rows.Add(row);
					}
				}

			} else {
				// if the list is not sorted, the MoreRowsExist flag of the resultSet contains the correct value
				result.MoreRowsExist = resultSet.MoreRowsExist;
			}

			result.ResultSet = resultSet;
			return result;
		}
	}
}
