/*
 * Holds one catalog value as the pair of its value uid and display text; CatalogField derives from
 * it.
 */
using System.Diagnostics.CodeAnalysis;
using update.Crm;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Lib.Extensions;
using update.Mobile.Extensions;

namespace update.Mobile.Models.Fields
{
	/// <summary>
	/// Katalogfeldwert
	/// </summary>
	public class CatalogFieldValue
	{
		public CatalogValueUid Uid { get; set; }
		public string Text { get; set; }
	}
}
