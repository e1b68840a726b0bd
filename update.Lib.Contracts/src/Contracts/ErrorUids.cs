/*
 * Holds the library's error identifiers as static fields, grouped into nested static classes that
 * each have their own facility string. ErrorUid.From builds every identifier from its class's
 * facility and a number. The same number under two facilities is therefore not the same pairing.
 * Every class uses int.MaxValue for its Unspecified entry.
 */
using System.Diagnostics.CodeAnalysis;

namespace update.Lib.Contracts {
    /// <summary>
    /// This class provides all error UIDs for the Lib assembly.
    /// </summary>
    public static class ErrorUids {
        /// <summary>Default error codes.</summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class Default {
            /// <summary>
            /// Static initializers run in textual order, so Facility must stay above the fields
            /// that read it. If it were moved below them, they would be built from a null facility.
            /// </summary>
            public static readonly string Facility = "update.Lib";

            /// <summary>
            /// int.MaxValue marks the unspecified case in every facility, well apart from the small
            /// numbered codes below it.
            /// </summary>
            public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, int.MaxValue);
            public static readonly ErrorUid NotFound = ErrorUid.From(Facility, 1);
            public static readonly ErrorUid AccessDenied = ErrorUid.From(Facility, 2);
            public static readonly ErrorUid Aborted = ErrorUid.From(Facility, 3);
            public static readonly ErrorUid NotAuthenticated = ErrorUid.From(Facility, 4);
            public static readonly ErrorUid Setup = ErrorUid.From(Facility, 5);
            public static readonly ErrorUid Cryptography = ErrorUid.From(Facility, 6);
        }
        /// <summary>Error codes for the log.</summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class Log {
            /// <summary>
            /// Like Default.Facility, this must be declared before the field that uses it.
            /// </summary>
            public static readonly string Facility = "update.Lib.Log";

            public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, int.MaxValue);
        }
        /// <summary>Error codes for the settings.</summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        public static class Settings {
            public static readonly string Facility = "update.Lib.Settings";

            /// <summary>
            /// Reuses Default.Cryptography's number (6) under the settings facility, so the two
            /// codes stay equal if Default's number changes. Reading Default.Cryptography here
            /// makes Default's static fields initialize first.
            /// </summary>
            public static readonly ErrorUid Cryptography = ErrorUid.From(Facility, Default.Cryptography.Code);
            public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, int.MaxValue);
        }
        /// <summary>Error codes for the parser framework.</summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class Parser {
            public static readonly string Facility = "update.Lib.Parser";

            public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, int.MaxValue);
        }
        /// <summary>Error codes for the reporting assembly.</summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "This type contains the error uids for the namespace. It's name SHOULD therefore match that of the namespace.")]
        public static class Reporting {
            public static readonly string Facility = "update.Lib.Reporting";

            public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, int.MaxValue);
        }
        /// <summary>Error codes for wamp messages.</summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "This type contains the error uids for the namespace. It's name SHOULD therefore match that of the namespace.")]
        public static class Wamp {
            /// <summary>
            /// This facility string adds a Web segment that the class name lacks. The string, not
            /// the class name, goes into each identifier below.
            /// </summary>
            public static readonly string Facility = "update.Lib.Web.Wamp";

            public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, int.MaxValue);
            /// <summary>
            /// Wamp codes start at 2000, separate from the 1 to 6 range in Default, and run
            /// consecutively through 2002.
            /// </summary>
            public static readonly ErrorUid ErrorMessage = ErrorUid.From(Facility, 2000);
            public static readonly ErrorUid InvalidArguments = ErrorUid.From(Facility, 2001);
            public static readonly ErrorUid InvalidProcedure = ErrorUid.From(Facility, 2002);
        }
    }
}
