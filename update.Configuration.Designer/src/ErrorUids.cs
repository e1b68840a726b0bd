/*
 * Defines the designer's error identifiers, each built by ErrorUid.From from a facility string and
 * a number.
 */
namespace update.Configuration.Designer
{
    using System.Diagnostics.CodeAnalysis;
    using update.Lib;
    using update.Lib.Contracts;

    public static class ErrorUids
    {
        #region Fields

        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible",
            Justification = "To ease finding error uids with intellisense by writing 'ErrorUIds....'!")]
        public static class Default
        {
            /// <summary>
            /// The facility is the namespace of ErrorUids, read at type initialization, so moving
            /// the class to another namespace changes the facility of every identifier below.
            /// </summary>
            public static readonly string Facility =
                    typeof(ErrorUids).Namespace;

            /// <summary>
            /// Uses int.MaxValue as its code, far above the small codes used by the others.
            /// </summary>
            public static readonly ErrorUid Unspecified =
                    ErrorUid.From(Facility, 0x7fffffff);
            public static readonly ErrorUid AccessDenied =
                    ErrorUid.From(Facility, 2);
            public static readonly ErrorUid NoConfiguration =
                    ErrorUid.From(Facility, 2000);
        }
        #endregion
    }
}
