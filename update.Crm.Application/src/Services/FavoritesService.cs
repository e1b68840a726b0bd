/*
 * Keeps the current rep's favorites as records of info area FV, each linked to the record it marks
 * and holding one flag per application. Add and Remove use Find, which looks up the rep's favorite
 * linked to the given record, and then set or clear flags through SetFlags. FindFavoritesCommand
 * builds its filter with FindFilter, reads every match, turns each row into an IFavorite with
 * ToFavorite, and sorts and pages the rows in memory. All members go through _services, which Init
 * sets and Dispose clears, and they read the rep id from the session on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// The favorites of the current user's rep: records of info area FV linked to the record they mark (LinkType,
    /// LinkStatNo, LinkSeqNo), with one flag for each application that shows them (Win, Web, Pda, Mobile, Groupware).
    /// Init must run before any other member is used.
    /// </summary>
    [Export(typeof(IFavoritesService), Scope = "update/Session/CrmBase")]
    internal sealed class FavoritesService : IFavoritesService, IInitAndDisposableService
    {
        private const string FavoritesInfoAreaId = "FV";

        /// <summary>
        /// FavoriteApplications is a flag set, so (applications &amp; a.Key) != 0 picks the fields
        /// of the requested applications. For example, Win|Web selects only the Win and Web fields
        /// in SetFlags, Remove and FindFilter.
        /// </summary>
        private static readonly KeyValuePair<FavoriteApplications, int>[] ApplicationFields =
        {
            new KeyValuePair<FavoriteApplications, int>(FavoriteApplications.Win, FavoriteFieldIds.Win),
            new KeyValuePair<FavoriteApplications, int>(FavoriteApplications.Web, FavoriteFieldIds.Web),
            new KeyValuePair<FavoriteApplications, int>(FavoriteApplications.Pda, FavoriteFieldIds.Pda),
            new KeyValuePair<FavoriteApplications, int>(FavoriteApplications.Mobile, FavoriteFieldIds.Mobile),
            new KeyValuePair<FavoriteApplications, int>(FavoriteApplications.Groupware, FavoriteFieldIds.Groupware),
        };

        /// <summary>
        /// The link fields rebuild the marked RecordUid, and New and Upd give LastWriteTime. Every
        /// application flag is read so that Remove can tell whether any flag is still set after
        /// clearing some.
        /// </summary>
        private static readonly int[] ReadFieldIds =
            new[] { FavoriteFieldIds.LinkType, FavoriteFieldIds.LinkStatNo, FavoriteFieldIds.LinkSeqNo, FavoriteFieldIds.New, FavoriteFieldIds.Upd }
                .Concat(ApplicationFields.Select(a => a.Value)).ToArray();

        /// <summary>
        /// Is null after Dispose, and every member dereferences it.
        /// </summary>
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        private IInfoAreaService Favorites
        {
            get { return _services.GetInfoAreaService(FavoritesInfoAreaId); }
        }

        public T CreateCommand<T>() where T : ICommand
        {
            // Only the find command is supported. The cast through ICommand is what lets the
            // concrete class be returned as the generic T.
            if (typeof(T) != typeof(IFindFavoritesCommand))
            {
                throw new NotSupportedException("A command with the specified type is not supported.");
            }
            return (T)(ICommand)new FindFavoritesCommand(this);
        }

        /// <summary>
        /// Marks the record as a favorite of the applications: the rep's favorite of the record gets their flags, or is
        /// created linked to the record.
        /// </summary>
        public IFavorite Add(RecordUid recordUid, FavoriteApplications applications)
        {
            // Find also throws an ArgumentException when the record itself does not exist, so no
            // favorite is created for a missing record.
            AssertValid(recordUid);
            IBusinessObject favorite = Find(recordUid);
            if (favorite == null)
            {
                var bo = new BusinessObject(Favorites);
                bo.Set(FavoriteFieldIds.RepID, RepId.ToString(System.Globalization.CultureInfo.InvariantCulture));
                SetFlags(bo, applications, true);
                var command = Favorites.CreateCommand<INewCommand>();
                command.BusinessObject = bo;
                // The new favorite is linked to the marked record, and Find locates it later
                // through LinkedTo with this same link.
                command.Links = new List<IBusinessObjectLink> { recordUid.AsLink() };
                favorite = command.Execute().BusinessObject;
            }
            else
            {
                SetFlags(favorite, applications, true);
                favorite.Update();
            }
            // Reads the favorite again so that the result carries the stored link fields and dates
            // rather than the values just set in memory.
            return ToFavorite(Favorites.Read(favorite.RecordId, ReadFieldIds));
        }

        /// <summary>
        /// Takes the applications' flags from the rep's favorite of the record; a favorite left with no flag is deleted.
        /// False when the record is no favorite of these applications.
        /// </summary>
        public bool Remove(RecordUid recordUid, FavoriteApplications applications)
        {
            AssertValid(recordUid);
            IBusinessObject favorite = Find(recordUid);
            // Returns false without writing when none of the requested flags is set. For example,
            // a favorite flagged Win only, with Web requested, returns false.
            if (favorite == null || !ApplicationFields.Any(a => (applications & a.Key) != 0 && favorite.GetBoolean(a.Value)))
            {
                return false;
            }
            SetFlags(favorite, applications, false);
            // Looks at all applications, not only the requested ones. A favorite with Win|Web that
            // loses Web keeps Win and is updated; one that loses both is deleted.
            if (ApplicationFields.Any(a => favorite.GetBoolean(a.Value)))
            {
                favorite.Update();
            }
            else
            {
                favorite.Delete();
            }
            return true;
        }

        private int RepId
        {
            get { return _services.Get<ICrmBaseSession>().User.RepId; }
        }

        private static void AssertValid(RecordUid recordUid)
        {
            if (!recordUid.IsValid)
            {
                throw new ArgumentException("Failed to change favorites! A valid record uid must be specified.", "recordUid");
            }
        }

        /// <summary>
        /// Fields of applications that were not requested stay unchanged.
        /// </summary>
        private static void SetFlags(IBusinessObject favorite, FavoriteApplications applications, bool value)
        {
            foreach (var application in ApplicationFields.Where(a => (applications & a.Key) != 0))
            {
                favorite.Set(application.Value, value);
            }
        }

        /// <summary>The rep's favorite of the record; null when there is none.</summary>
        private IBusinessObject Find(RecordUid recordUid)
        {
            // Reading with no fields only checks that the record exists.
            IBusinessObject record = _services.GetInfoAreaService(recordUid.InfoAreaId).Read(recordUid.RecordId, new int[0]);
            if (record == null)
            {
                throw new ArgumentException("Failed to change favorites! The record " + recordUid + " does not exist.", "recordUid");
            }
            // LimitTo(1) means one favorite per rep and record is used; if several match, only the
            // first one found is changed.
            return Favorites.CreateCommand<IFindCommand>().Where(Filter.Equals(FavoriteFieldIds.RepID, Filter.Value(RepId)))
                .LinkedTo(recordUid.AsLink()).Select(ReadFieldIds).LimitTo(1).Execute().FirstOrDefault();
        }

        private IFilterNode FindFilter(string infoAreaId, FavoriteApplications applications)
        {
            // Builds RepID = rep AND (flag OR flag ...) AND LinkType = info area. For example,
            // Win|Mobile with "FI" gives rep AND (Win OR Mobile) AND LinkType = "FI". When no
            // application is requested, the flag part is left out and all of the rep's favorites
            // match.
            IFilterNode filter = Filter.Equals(FavoriteFieldIds.RepID, Filter.Value(RepId));
            IFilterNode flags = null;
            foreach (var application in ApplicationFields.Where(a => (applications & a.Key) != 0))
            {
                IFilterNode flag = Filter.Equals(application.Value, Filter.Value(true));
                flags = flags == null ? flag : Filter.Combine(BooleanOperator.Or, flags, flag);
            }
            if (flags != null)
            {
                filter = Filter.And(filter, flags);
            }
            return string.IsNullOrEmpty(infoAreaId) ? filter : Filter.And(filter, Filter.Equals(FavoriteFieldIds.LinkType, infoAreaId));
        }

        private static IFavorite ToFavorite(IBusinessObject bo)
        {
            // Upd is used when it is later than DateTime.MinValue; otherwise New is used.
            DateTime updated = bo.GetDate(FavoriteFieldIds.Upd);
            return new Favorite
            {
                RecordUid = RecordUid.From(bo.Get(FavoriteFieldIds.LinkType), RecordId.FromStatNoSeqNo(bo.GetInt32(FavoriteFieldIds.LinkStatNo), bo.GetInt32(FavoriteFieldIds.LinkSeqNo))),
                FavoriteRecordId = bo.RecordId,
                LastWriteTime = updated > DateTime.MinValue ? updated : bo.GetDate(FavoriteFieldIds.New)
            };
        }

        private sealed class Favorite : IFavorite
        {
            public RecordUid RecordUid { get; set; }
            public RecordId FavoriteRecordId { get; set; }
            public DateTime LastWriteTime { get; set; }
        }

        /// <summary>
        /// The rep's favorites of the applications (of one info area, when one is given), the last written first.
        /// </summary>
        private sealed class FindFavoritesCommand : IFindFavoritesCommand
        {
            private readonly FavoritesService _service;

            public FindFavoritesCommand(FavoritesService service)
            {
                _service = service;
                // The defaults are all applications, no info area filter and a large row limit.
                Applications = FavoriteApplications.All;
                MaxRows = 1073741823;
            }

            public FavoriteApplications Applications { get; set; }
            public string InfoAreaId { get; set; }
            public int SkipRows { get; set; }
            public int MaxRows { get; set; }
            public VirtualInfoAreaReadMode VirtualInfoAreaReadMode { get; set; }
            public IList<IFavorite> Results { get; private set; }
            public bool MoreRowsExist { get; private set; }

            void ICommand.Execute()
            {
                Execute();
            }

            public IList<IFavorite> Execute()
            {
                // Every matching row is read before sorting: the latest LastWriteTime comes first,
                // and ties are ordered by record id, descending.
                var favorites = _service.Favorites.CreateCommand<IFindCommand>().Where(_service.FindFilter(InfoAreaId, Applications))
                    .Select(ReadFieldIds).Execute().Select(ToFavorite).OrderByDescending(f => f.LastWriteTime).ThenByDescending(f => f.FavoriteRecordId).ToList();
                // A negative SkipRows counts as 0, and a negative MaxRows means no limit. For
                // example, with 25 favorites, SkipRows 10 and MaxRows 10, the results are items 11
                // to 20.
                Results = favorites.Skip(Math.Max(SkipRows, 0)).Take(MaxRows < 0 ? int.MaxValue : MaxRows).ToList();
                // In that example 25 > 10 + 10, so MoreRowsExist is true. With a negative MaxRows
                // it is always false.
                MoreRowsExist = MaxRows >= 0 && favorites.Count > Math.Max(SkipRows, 0) + MaxRows;
                return Results;
            }
        }
    }
}
