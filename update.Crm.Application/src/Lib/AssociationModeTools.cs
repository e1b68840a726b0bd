/*
 * In the no-association and no-affiliation modes, edits a list-type field control in place so that
 * list attributes flagged to show only for affiliations or associations become mandatory
 * attributes; other modes and non-list controls come back unchanged, and a null control throws.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Crm.Contracts;

namespace update.Crm.Lib
{
	public static class AssociationModeTools
	{
		public static FieldControl ApplyToFieldControl( FieldControl fieldControl, QueryAssociationMode associationMode )
		{
			if( fieldControl == null )
				throw new System.ArgumentNullException("fieldControl");
			
			if( fieldControl.ControlType != FieldControlType.List )
				return fieldControl;

			// Deferred query that the foreach below runs; it scans only the first panel and skips
			// fields that already carry a Mandatory attribute.
			var fieldAttributes =
				from field in fieldControl.Panels[0].Fields
				where field.Attributes != null && field.Attributes.All(a => a.AttributeId != FieldAttributeId.Mandatory)
				from attrib in field.Attributes
				where attrib.AttributeId == FieldAttributeId.List
				let info = attrib.AdditionalInfo
				where info != null && (info.Contains("showOnlyForAffiliations=true") || info.Contains("showOnlyForAssociations=true"))
				select attrib;

			switch( associationMode)
			{
				case QueryAssociationMode.NoAssociation:
				case QueryAssociationMode.NoAffiliation:
					foreach (var attrib in fieldAttributes)
					{
						attrib.AttributeId = FieldAttributeId.Mandatory;
						attrib.AdditionalInfo = "2";
					}
					break;
			}
			return fieldControl;
		}
	}
}
