#region Using Directives

using System.Diagnostics.CodeAnalysis;

using update.Lib.Contracts;

#endregion

namespace update.Launcher.Contracts
{
    /// <summary>
    /// Error identifiers grouped by facility. Each code is unique only within its facility string,
    /// so 2000 repeats safely across groups.
    /// </summary>
    public static class ErrorUids
    {
        /// <summary>
        /// Nested public classes give callers the ErrorUids.Patch.ApplyFailed style of access; the
        /// analyzer warning is suppressed for that reason.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class Default
        {
            /// <summary>
            /// Facility for launcher-wide errors. Changing this string changes the identity of
            /// every ErrorUid in this group.
            /// </summary>
            public static readonly string Facility = "update.Launcher";

            /// <summary>
            /// No aporta información específica.
            /// </summary>
            public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, 0x7FFFFFFF);

            /// <summary>
            /// El launcher no acepta al cliente.
            /// </summary>
            public static readonly ErrorUid ClientNotAccepted = ErrorUid.From(Facility, 2000);
        }

        /// <summary>
        /// Errors raised while downloading patch files.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class Download
        {
            /// <summary>
            /// Facility names share the "update.Launcher" prefix, followed by a per-area suffix.
            /// </summary>
            public static readonly string Facility = "update.Launcher.Download";

            /// <summary>
            /// No aporta información específica.
            /// </summary>
            public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, 0x7FFFFFFF);

            /// <summary>
            /// No se ha podido verificar un fichero descargado.
            /// </summary>
            public static readonly ErrorUid VerificationFailed = ErrorUid.From(Facility, 2000);
        }

        /// <summary>
        /// Named like the Patch namespace, so inside that namespace refer to it with its full name
        /// to avoid ambiguity.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        public static class Patch
        {
            /// <summary>
            /// Unspecified uses 0x7FFFFFFF (int.MaxValue) in every group, so specific codes
            /// starting at 2000 never collide with it.
            /// </summary>
            public static readonly string Facility = "update.Launcher.Patch";

            /// <summary>
            /// No aporta información específica.
            /// </summary>
            public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, 0x7FFFFFFF);

            /// <summary>
            /// Se ha interrumpido la aplicación de un parche.
            /// </summary>
            public static readonly ErrorUid ApplyAborted = ErrorUid.From(Facility, 2000);

            /// <summary>
            /// No se ha podido aplicar un parche.
            /// </summary>
            public static readonly ErrorUid ApplyFailed = ErrorUid.From(Facility, 2001);

            /// <summary>
            /// La versión del cliente Windows es demasiado antigua.
            /// </summary>
            public static readonly ErrorUid VersionTooLow = ErrorUid.From(Facility, 2002);

            /// <summary>
            /// La versión en el servidor es demasiado antigua.
            /// </summary>
            public static readonly ErrorUid ServerVersionTooLow = ErrorUid.From(Facility, 2003);

            /// <summary>
            /// El certificado necesario para validar un parche no ha sido encontrado.
            /// </summary>
            public static readonly ErrorUid CertificateMissing = ErrorUid.From(Facility, 2004);

            /// <summary>
            /// El certificado proporcionado no es valido.
            /// </summary>
            public static readonly ErrorUid CertificateNotTrusted = ErrorUid.From(Facility, 2005);

            /// <summary>
            /// El EXE del parche ha devuelto un valor invalido.
            /// </summary>
            public static readonly ErrorUid InvalidExitCode = ErrorUid.From(Facility, 2006);
        }


        /// <summary>
        /// Errors from the local SQLite store that holds manifests, patches and patch messages.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sqlite",
            Justification = "SqLite is the correct name of the product used.")]
        public static class Sqlite
        {
            /// <summary>
            /// The facility spells "SQLite" while the class is Sqlite; match on the string, not the
            /// class name.
            /// </summary>
            public static readonly string Facility = "update.Launcher.SQLite";

            /// <summary>
            /// No aporta información específica.
            /// </summary>
            public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, 0x7FFFFFFF);

            /// <summary>
            /// No se ha podido insertar un manifiesto.
            /// </summary>
            public static readonly ErrorUid ManifestInsertFailed = ErrorUid.From(Facility, 2000);

            /// <summary>
            /// No se ha podido insertar un parche.
            /// </summary>
            public static readonly ErrorUid PatchInsertFailed = ErrorUid.From(Facility, 2001);

            /// <summary>
            /// No se ha podido insertar un mensaje asociado a un parche.
            /// </summary>
            public static readonly ErrorUid PatchMessageInsertFailed = ErrorUid.From(Facility, 2002);
        }
    }
}
