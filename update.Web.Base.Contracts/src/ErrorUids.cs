/*
 * Groups web-layer error identifiers by facility, each built by ErrorUid.From from a facility
 * string and a numeric code. Default and Sessions both use 0x7FFFFFFF for unspecified errors and
 * 1000 for their first specific error, while Channels numbers its codes from 2000.
 */
using update.Lib.Contracts;

namespace update.Web.Base.Contracts
{
    public static class ErrorUids
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class Default
        {
            /// <summary>
            /// Static readonly fields initialize in textual order, so Facility must stay above the
            /// ErrorUid fields that read it, or they would be built from null.
            /// </summary>
            public static readonly string Facility = "update.Web";
            /// <summary>0x7FFFFFFF (2147483647): Any unspecified server error.</summary>
            public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, 0x7FFFFFFF);

            public static readonly ErrorUid InvalidModuleJson = ErrorUid.From(Facility, 1000);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class Sessions
        {
            public static readonly string Facility = "update.Web.Sessions";
            /// <summary>0x7FFFFFFF (2147483647): Any unspecified server error.</summary>
            public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, 0x7FFFFFFF);

            public static readonly ErrorUid SessionExpired = ErrorUid.From(Facility, 1000);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        public static class Channels
        {
            public static readonly string Facility = "update.Web.Channels";

            /// <summary>
            /// Channels codes are 2000 and 2001; a new code here needs a number not yet used in
            /// this facility.
            /// </summary>
            public static readonly ErrorUid ChannelTransactionAborted = ErrorUid.From(Facility, 2000);
            public static readonly ErrorUid BadRequest = ErrorUid.From(Facility, 2001);
        }
    }
}
