/*
 * Declares the error identifiers of the update.Web facility as static ErrorUid values, each built
 * by ErrorUid.From from the facility name and a code. Codes 1000 to 1005 run in sequence,
 * Unspecified uses int.MaxValue, and AccessDenied reuses the code of the library's own
 * AccessDenied error under this facility.
 */
using System.Diagnostics.CodeAnalysis;

namespace update.Web
{
    public static class ErrorUids
    {
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible",
            Justification = "To ease finding error uids with intellisense by writing 'ErrorUids....'!")]
        public static class Default
        {
            /// <summary>
            /// Static readonly initializers run in textual order, so Facility must stay above the
            /// fields that read it; if it were placed below them, they would see null.
            /// </summary>
            public static readonly string Facility = "update.Web";

            /// <summary>
            /// int.MaxValue keeps this code apart from the numbered codes starting at 1000.
            /// </summary>
            public static readonly update.Lib.Contracts.ErrorUid Unspecified =
                update.Lib.Contracts.ErrorUid.From(Facility, int.MaxValue);

            public static readonly update.Lib.Contracts.ErrorUid AccessDenied =
                update.Lib.Contracts.ErrorUid.From(Facility, update.Lib.Contracts.ErrorUids.Default.AccessDenied.Code);

            public static readonly update.Lib.Contracts.ErrorUid CheckForNewRecords =
                update.Lib.Contracts.ErrorUid.From(Facility, 1000);

            public static readonly update.Lib.Contracts.ErrorUid OfflineSynchronizationServicePackMismatch =
                update.Lib.Contracts.ErrorUid.From(Facility, 1001);

            public static readonly update.Lib.Contracts.ErrorUid OfflineServerNotFound =
                update.Lib.Contracts.ErrorUid.From(Facility, 1002);

            public static readonly update.Lib.Contracts.ErrorUid BadRequest =
                update.Lib.Contracts.ErrorUid.From(Facility, 1003);

            [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mmco",
                Justification = "mmco is a module of our win product.")]
            public static readonly update.Lib.Contracts.ErrorUid OfflineSynchronizationRunningMmco =
                update.Lib.Contracts.ErrorUid.From(Facility, 1004);

            public static readonly update.Lib.Contracts.ErrorUid CookiesWrong =
                update.Lib.Contracts.ErrorUid.From(Facility, 1005);
        }
    }
}
