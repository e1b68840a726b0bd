/*
 * Holds the fixed ErrorUid values this configuration layer reports, grouped by facility: each
 * nested class has a Facility string, and ErrorUid.From pairs it with a numeric code. Default
 * reuses the library's AccessDenied and NotFound codes under its own facility and adds codes 2001
 * to 2008, while Database defines only Unspecified.
 */
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
	// Attn: ErrorUids are unique across all facilities!
	public static class ErrorUids
	{
		[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
		public static class Default
		{
			/// <summary>
			/// Static initializers run in textual order, so Facility must stay above the fields
			/// that pass it to ErrorUid.From, or they would receive null.
			/// </summary>
			public static readonly string Facility = "update.Configuration";

			public static readonly ErrorUid AccessDenied = ErrorUid.From(Facility, update.Lib.Contracts.ErrorUids.Default.AccessDenied.Code);
			public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, int.MaxValue);
			public static readonly ErrorUid NotFound = ErrorUid.From(Facility, update.Lib.Contracts.ErrorUids.Default.NotFound.Code);
			public static readonly ErrorUid AnalysisReadOnly = ErrorUid.From(Facility, 2001);
			public static readonly ErrorUid QueryReadOnly = ErrorUid.From(Facility, 2002);
			public static readonly ErrorUid ReadOnly = ErrorUid.From(Facility, 2003);
			public static readonly ErrorUid InvalidUnitContents = ErrorUid.From(Facility, 2004);
			public static readonly ErrorUid DuplicateLanguageName = ErrorUid.From(Facility, 2005);
			public static readonly ErrorUid CyclicLanguageHierarchy = ErrorUid.From(Facility, 2006);
			public static readonly ErrorUid MissingDataModelField = ErrorUid.From(Facility, 2007);
			public static readonly ErrorUid ReadOnlyFile = ErrorUid.From(Facility, 2008);
		}

		[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
		public static class Database
		{
			public static readonly string Facility = "update.Configuration.Database";

			public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, int.MaxValue);
		}
	}
}
