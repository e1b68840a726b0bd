using System;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Services;
using update.Crm.Services;
using update.Crm.BusinessObjects;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Formats
{
	/// <summary>
	/// Represents a selection format.
	/// </summary>
	public class SelectionFormat
	{
		private readonly IServiceLocator _services;
		private Format _format;

		/// <summary>
		/// Creates a new selection format.
		/// </summary>
		/// <param name="services">The system's service locator.</param>
		public SelectionFormat(IServiceLocator services)
		{
			if (services == null) throw new ArgumentNullException("services");
			_services = services;
		}

		/// <summary>
		/// Gets or sets the format for the selection.
		/// </summary>
		public Format Format
		{
			// The format object is created lazily on first access and cached. Assigning null
			// causes a new one to be made on the next read.
			get { return _format ?? (_format = CreateFormatObject()); }
			set { _format = value; }
		}

		/// <summary>
		/// Writes a xml string to a format.
		/// </summary>
		/// <param name="xml">The selection format xml string.</param>
		public virtual void Write(string xml)
		{
			FormatWriteResult writeResult = _services.Get<IFormatsService>().WriteContents(Format.RecordId, xml, false);
			// The returned id is stored back so that the next Write updates the same record. A
			// null result resets it to Invalid.
			Format.RecordId = (writeResult == null ? RecordId.Invalid : writeResult.RecordId);
		}

		/// <summary>
		/// Creates a selection format object that defines some general format properties.
		/// </summary>
		/// <remarks>
		/// Inheritors could create a derived format that enables making special settings
		/// for the format (e.g. set the description to something qualified by the entity 
		/// of the selection).
		/// </remarks>
		/// <returns>The selection format object the methods for reading and writing.</returns>
		protected virtual Format CreateFormatObject()
		{
			return new Format(_services)
			{
				CatalogValueEncoding = CatalogValueEncoding.Debug,
				FormatType = FormatType.Selection
			};
		}
	}
}
