/*
 * Defines this assembly's error identifiers as static ErrorUid values, each built by ErrorUid.From
 * from a facility string and an integer code. Nested classes give each area its own facility.
 * Helper methods turn external or HTTP status codes into ErrorUids under derived facilities,
 * keeping them apart from the fixed codes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using update.Lib.Contracts;

namespace update.Crm.Social
{
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "To ease finding error uids with intellisense by writing 'ErrorUids....'!")]
    public static class ErrorUids
    {
        public static readonly string Facility = "update.Crm.Social";

        #region ErrorUids facility 'update.Crm.Social'

        public static readonly ErrorUid Success = ErrorUid.From(Facility, 0);

        #region ErrorUids facility 'update.Crm.Social.Dispatcher'

        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "To ease finding error uids with intellisense by writing 'ErrorUids....'!")]
        [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        public static class Dispatcher
        {
            /// <summary>
            /// Facility here resolves to the nested Dispatcher field, so a code of 5 gives facility
            /// update.Crm.Social.Dispatcher.External with code 5, the integer passed as given.
            /// </summary>
            public static ErrorUid FromDispatcherCode(Int32 statusCode)
            {
                return ErrorUid.From(Facility + ".External", statusCode);
            }

            /// <summary>
            /// The cast takes the enum's numeric value, so HttpStatusCode.NotFound becomes code 404
            /// under update.Crm.Social.Dispatcher.Http.
            /// </summary>
            public static ErrorUid FromHttpStatusCode(HttpStatusCode statusCode)
            {
                return ErrorUid.From(Facility + ".Http", (Int32)(statusCode));
            }

            /// <summary>
            /// Static initializers run in text order, so this must stay above the ErrorUid fields
            /// that read it; below them they would be built with a null facility.
            /// </summary>
            public static readonly String Facility = "update.Crm.Social.Dispatcher";

            /// <summary>
            /// Code 2000 also appears in Community; the differing facility string keeps the two
            /// apart.
            /// </summary>
            public static readonly ErrorUid FailedToSendInvitation = ErrorUid.From(Facility, 2000);
            public static readonly ErrorUid FailedToSendResponse = ErrorUid.From(Facility, 2001);
            public static readonly ErrorUid FailedToSendFeedback = ErrorUid.From(Facility, 2002);
        }

        #endregion ErrorUids facility 'update.Crm.Social.Dispatcher'

        #region ErrorUids facility 'update.Crm.Social.Community'

        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "To ease finding error uids with intellisense by writing 'ErrorUids....'!")]
        [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        public static class Community
        {
            public static ErrorUid FromHttpStatusCode(HttpStatusCode statusCode)
            {
                return ErrorUid.From(Facility + ".Http", ((Int32)(statusCode)));
            }

            public static readonly String Facility = "update.Crm.Social.Community";

            /// <summary>
            /// Int32.MaxValue sets this catch-all apart from the small numbered codes.
            /// </summary>
            public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, Int32.MaxValue);
            public static readonly ErrorUid FailedToCreateInvitation = ErrorUid.From(Facility, 2000);
        }

        #endregion ErrorUids facility 'update.Crm.Social.Community'

        #endregion ErrorUids facility 'update.Crm.Social'
    }
}
