/*
 * Defines the error identifiers for this web project, each built from the Facility name and a
 * numeric code.
 */
using System;
using update.Lib.Contracts;
using update.Mobile.Web;

namespace update.Mobile.Web
{
	public static class ErrorUids
	{
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
		public static class Default
		{
			public static readonly string Facility = "update.Mobile.Web";
			/// <summary>
			/// Int32.MaxValue keeps the unspecified error apart from numbered codes such as 1000.
			/// </summary>
			public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, Int32.MaxValue);
			public static readonly ErrorUid InvalidApplicationType = ErrorUid.From(Facility, 1000);
		}
	}
}
