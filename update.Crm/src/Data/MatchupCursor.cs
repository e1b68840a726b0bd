/*
 * Runs a matchup for one business object through a write cursor and collects the outcome as a list
 * of matchup responses. The public Execute delegates to the base class and then returns Result,
 * which the overridden cursor Execute fills. The cursor flags are adjusted so that deleted records
 * are read only when ReadDeletedRecords is set.
 */
using System.Collections.Generic;
using update.Crm.Contracts;
using System.Linq;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Services;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using MatchupResponse = update.Crm.Contracts.InfoAreaServices.MatchupResponse;

namespace update.Crm.Data {
    /// <summary>
    /// Used to execute matchup using a write cursor.
    /// </summary>
    internal class MatchupCursor : CursorBase {
        public MatchupCursor(IServiceLocator services): base(services) {
        }

        /// <summary>
        /// Uses external matchup instead of 'local' matchup.
        /// </summary>
        public bool UseExternalMatchup {
            get;
            set;
        }

        public bool ReadDeletedRecords {
            get;
            set;
        }

        public IList<MatchupResponse> Result {
            get;
            private set;
        }

        /// <summary>
        /// Result is not reset here, so it holds whatever the last cursor execution stored.
        /// </summary>
        public IList<MatchupResponse> Execute(IBusinessObject bo) {
            base.Execute(bo);
            return Result;
        }

        /// <summary>
        /// Execute matchup.
        /// 
        /// Uses the external matchup of the cursor if <see cref="UseExternalMatchup"/> is set,
        /// otherwise the local matchup, which yields a single proposal.
        /// </summary>
        protected override void Execute(IWriteCursor cursor, IBusinessObject bo) {
            // External matchup may yield several scored proposals, and their info area indexes are
            // mapped to ids. Local matchup yields one record id, which is wrapped as a single
            // response with score 1 in the object's own info area.
            if (UseExternalMatchup) {
                Core.Contracts.MatchupResponse[] responses = cursor.ExternalMatchup();
                Result = BuildResponses(responses).ToList();
            }
            else {
                long recordId = cursor.Matchup();
                Result = new[] {
                    new MatchupResponse {
                        Uid = RecordUid.From(bo.InfoArea.InfoAreaId, RecordId.FromInt64(recordId)),
                        Score = 1
                    }
                };
            }
        }

        /// <summary>
        /// Starts from the base flags and forces the ReadDeletedRecords bit on or off to match the
        /// property, so the base value of that bit is never kept.
        /// </summary>
        protected override CursorFlags CreateCursorFlags(IBusinessObject bo) {
            CursorFlags flags = base.CreateCursorFlags(bo);
            if (ReadDeletedRecords) {
                flags |= CursorFlags.ReadDeletedRecords;
            }
            else {
                flags &= ~CursorFlags.ReadDeletedRecords;
            }
            return flags;
        }

        /// <summary>
        /// Converts responses lazily, and a null array gives an empty sequence. The schema is read
        /// when enumeration starts, which the ToList in Execute triggers at once.
        /// </summary>
        private static IEnumerable<MatchupResponse> BuildResponses(IEnumerable<Core.Contracts.MatchupResponse> responses) {
            if (responses == null) {
                yield break;
            }
            IDatabaseSchema schema = DatabaseService.Current.Schema;
            foreach (Core.Contracts.MatchupResponse response in responses) {
                yield return new MatchupResponse {
                    Uid = RecordUid.From(schema.ToInfoAreaId(response.InfoAreaIndex), RecordId.FromInt64(response.RecordId)),
                    Score = response.Score,
                    Text1 = response.Text1,
                    Text2 = response.Text2
                };
            }
        }
    }
}
