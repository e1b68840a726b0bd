using System;
using System.Globalization;
using update.Crm.Contracts.Data;

namespace update.Crm.Data {
    /// <summary>
    /// Contains information about how many rows the query returned.
    /// </summary>
    public sealed class QueryResultCount: IQueryResultCount {
        private readonly IQueryStatement _statement;

        /// <summary>
        /// The statement may be null, since it is stored without a check.
        /// </summary>
        public QueryResultCount(IQueryStatement statement) {
            _statement = statement;
        }

        public override string ToString() {
            // Invariant culture keeps this text the same on every machine.
            return String.Format(CultureInfo.InvariantCulture, "QueryResultCount; Count: {0}", NumberOfRows);
        }

        /// <summary>
        /// Indicates if there exists more rows than the rows we got.
        /// </summary>
        public bool MoreRowsExist {
            get;
            set;
        }

        /// <summary>
        /// How many rows in the result.
        /// </summary>
        public int NumberOfRows {
            get;
            set;
        }

        public IQueryStatement Statement {
            get {
                return _statement;
            }
        }
    }
}
