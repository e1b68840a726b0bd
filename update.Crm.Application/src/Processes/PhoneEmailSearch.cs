/*
 * Looks up records by phone number or e-mail address and turns the matches into a result set.
 * PhoneSearch.Find passes the instance's FuzzySearch, MaxRows and SkipRows to
 * FindPhoneNumberOrEmail, which asks IPhoneService for matches and pages them into record UIDs.
 * Those UIDs then go to BuildResults, which reads them in one ReadManyCommand using the Templates
 * property. Templates must be set before Find reaches BuildResults.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Lib;
using update.Lib.Contracts.Services;
using System.Collections.Generic;
using update.Lib.Extensions;

namespace update.Crm.Processes
{
    abstract public class PhoneEmailSearchBase
    {
        #region Inner Types

        /// <summary>
        /// Carries one page of matched UIDs, plus the phone service's similarity flag and a
        /// more-rows flag, from FindPhoneNumberOrEmail to the caller that builds results.
        /// </summary>
        protected class FindResults
        {
            #region Properties

            public RecordUid[] RecordUids
            {
                get;
                set;
            }

            public bool SimilarResults
            {
                get;
                set;
            }

            public bool MoreRowsExist
            {
                get;
                set;
            }

            #endregion
        }

        #endregion

        #region Construction

        /// <summary>
        /// Defaults are internal catalog values, fuzzy matching on and ten rows per page.
        /// VirtualInfoAreaReadMode keeps its type's default.
        /// </summary>
        protected PhoneEmailSearchBase()
        {
            CatalogValueEncoding = CatalogValueEncoding.InternalValue;
            FuzzySearch = true;
            MaxRows = 10;
        }

        #endregion

        #region Properties

        public CatalogValueEncoding CatalogValueEncoding
        {
            get;
            set;
        }

        public VirtualInfoAreaReadMode VirtualInfoAreaReadMode
        {
            get;
            set;
        }

        public bool FuzzySearch
        {
            get;
            set;
        }

        public int MaxRows
        {
            get;
            set;
        }

        public int SkipRows
        {
            get;
            set;
        }

        public IList<BusinessObjectTemplate> Templates
        {
            get;
            set;
        }

        /// <summary>
        /// Accesses db and projects data from given uids into a result set according to *Templates*.
        /// </summary>
        /// <param name="services">Services.</param>
        /// <param name="uids">Uids.</param>
        protected virtual IQueryResultSet BuildResults(IServiceLocator services, RecordUid[] uids)
        {
            if (Templates == null)
                throw new InvalidOperationException("You need to specify property 'Templates' before you can start the phone-/email-search.");
            // Builds one RecordId array per template, holding the UIDs whose info area matches
            // that template's. UIDs that match no template are never read and are left out of the
            // result.
            var recordIdList = new RecordId[Templates.Count][];
            var ti = 0;
            var ui = 0;
            var mapToUI = new Dictionary<RecordUid, int>();
            foreach (var t in Templates)
            {
                var iaId = t.InfoArea.InfoAreaId;
                var l = new List<RecordId>();
                foreach (var x in uids.Where(uid => uid.InfoAreaId == iaId))
                {
                    l.Add(x.RecordId);
                    // ui counts records across all templates in the order they are appended,
                    // giving each UID's position in the flattened read result. For example, with
                    // templates [FI, KP] and uids [KP1, FI1, FI2], the map is FI1→0, FI2→1, KP1→2.
                    mapToUI[x] = ui++;
                }
                recordIdList[ti++] = l.ToArray();
            }
            var readManyCmd = new ReadManyCommand(services) {
                Templates	= Templates,
                RecordIds	= recordIdList,
                CatalogValueEncoding = CatalogValueEncoding,
                VirtualInfoAreaReadMode = VirtualInfoAreaReadMode,
            };
            var boss = readManyCmd.Execute();
            // A read that returns nothing yields null, not an empty set, so PhoneSearch.Find can
            // pass a null ResultSet through.
            if (boss == null || 0 >= boss.Count)
                return null;
            var rs = new QueryResultSet(Templates.ToQueryStatement());
            // Rows are added in the order of the incoming uids, not in template order. In the
            // example above, rows come out as boss[2], boss[0], boss[1], keeping the phone
            // service's match order.
            foreach (var uid in uids)
            {
                if (mapToUI.TryGetValue(uid, out ui))
                {
                    var bo = boss[ui];
                    rs.Rows.Add(bo);
                }
            }
            return rs;
        }

        protected virtual FindResults FindPhoneNumberOrEmail(IServiceLocator services, string phoneNumberOrEmail, bool isEmail, bool fuzzySearch, int maxRows, int skipRows)
        {
            if (services == null)
                throw new ArgumentNullException("services");
            if (maxRows <= 0)
                throw new ArgumentException("The maximum number of records must be > 0.");
            var phoneService = services.Get<IPhoneService>();
            var fr = new TelephoneFindRequest
            {
                FindType = isEmail ? TelephoneFindType.Email : TelephoneFindType.Phone,
                SearchFor = phoneNumberOrEmail,
                EnableFuzzySearch = fuzzySearch
            };
            var fres = phoneService.Find(fr);
            if (fres == null || fres.Matches == null || fres.Matches.Length == 0)
                return null;

            // Paging is applied to the service's match list. For example, 25 matches with skipRows
            // 10 and maxRows 10 yield matches 11 to 20.
            var uids = fres.Matches.Skip(skipRows).Take(maxRows).Select(found => found.ToRecordUid()).ToArray();
            return new FindResults {
                RecordUids = uids,
                SimilarResults = fres.SimilarResults,
                MoreRowsExist = fres.Matches.Length > SkipRows + MaxRows
            };
        }
        
        #endregion
    }

    public class PhoneSearch : PhoneEmailSearchBase
    {
        public virtual PhoneEmailSearchResults Find(IServiceLocator services, string phoneNumber)
        {
            if (phoneNumber == null)
                throw new ArgumentNullException("phoneNumber");
            var results = FindPhoneNumberOrEmail(services, phoneNumber, false, FuzzySearch, MaxRows, SkipRows);
            // No matches gives an empty result set built from an empty statement, so callers get a
            // non-null ResultSet in this case.
            if (results == null)
                return new PhoneEmailSearchResults { ResultSet = new QueryResultSet(new QueryStatement()) };
            return new PhoneEmailSearchResults {
                ResultSet		= BuildResults(services, results.RecordUids),
                SimilarResults	= results.SimilarResults,
                MoreRowsExist	= results.MoreRowsExist
            };
        }
    }
}
