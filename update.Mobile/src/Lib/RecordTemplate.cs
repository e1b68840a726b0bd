namespace update.Mobile.Lib
{
	using System;
	using System.Collections.Generic;

	using update.Crm.BusinessObjects;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Extensions;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;

	/// <summary>
	/// Represents a record written to a <see cref="RecordTemplateBuilder"/>.
	/// </summary>
	public class RecordTemplate
	{
		/// <summary>
		/// Initializes a new instance of <see cref="RecordTemplate"/>
		/// </summary>
		/// <param name="alias">The businessobject alias</param>
		/// <param name="infoAreaId">The businessobject InfoArea</param>
		/// <param name="linkId">The linkId that lead folder to this record (normally 1 for the first element, -1 if this is the only element)</param>
		public RecordTemplate(string alias, string infoAreaId, int linkId)
		{
			Alias = alias;
			InfoAreaId = infoAreaId;
			LinkId = linkId;
			Fields = new List<RecordTemplateField>();
			// Parameter names match regardless of case.
			Parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			Children = new List<RecordTemplate>();
		}

		/// <summary>
		/// The InfoArea alias.
		/// </summary>
		public string Alias { get; private set; }

		/// <summary>
		/// The InfoArea.
		/// </summary>
		public string InfoAreaId { get; private set; }

		/// <summary>
		/// The children of this record - (i.e. employees which linked to a *different* company)
		/// </summary>
		public IList<RecordTemplate> Children { get; private set; }

		/// <summary>
		/// A collection of fields that descibes this record
		/// </summary>
		public IList<RecordTemplateField> Fields { get; private set; }

		/// <summary>
		/// Parameters
		/// </summary>
		public IDictionary<string, string> Parameters { get; private set; }

		/// <summary>
		/// The Link Id
		/// </summary>
		public int LinkId { get; private set; }

		/// <summary>
		/// Copies each template field onto the object by field id; a null object is ignored and
		/// children are not applied.
		/// </summary>
		public void ToBusinessObject(IBusinessObject bo)
		{
			if (bo == null)
				return;

			foreach (RecordTemplateField field in Fields.ToEmptyIfNull())
			{
				// Only the field id of the uid is used, so the field is set even if its uid names
				// another info area.
				bo.SetObject(field.Field.FieldId, field.Value);
			}
		}

		public IBusinessObject ToBusinessObject(IServiceLocator services)
		{
			// Creates a new object in the template's info area and fills it with this template's
			// fields only; children and parameters are not applied.
			BusinessObject rec = new BusinessObject(services, InfoAreaId);
			ToBusinessObject(rec);
			return rec;
		}
	}
}
