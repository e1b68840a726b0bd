/*
 * Reads a link definition from an XML element: its name, its destination info area id, and one
 * source/destination field index pair per fieldMap child. The pairs are kept as two parallel
 * arrays of equal length, where equal positions form a pair; without fieldMap children both arrays
 * are empty.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Xml;
#endregion
namespace update.Crm.Schema {
	public class CustomLinkSchema {
		public CustomLinkSchema ( XmlElement nodeLink ) {
			if ( nodeLink == null )
				throw new ArgumentNullException ( "nodeLink" );
			Name = nodeLink.GetAttribute ( "name" );
			DestinationInfoAreaId = nodeLink.GetAttribute ( "destinationInfoAreaId" );
			var sourceFieldIds = new List<int> ();
			var destinationFieldIds = new List<int> ();
			// evaluate fieldmap
			XmlNodeList fieldMapList = nodeLink.SelectNodes ( "fieldMap" );
			if ( fieldMapList != null ) {
				foreach ( XmlElement nodeFieldMap in fieldMapList ) {
					// GetAttribute returns an empty string for a missing attribute, and
					// XmlConvert.ToInt32 rejects that with a FormatException, so every fieldMap
					// needs both indexes.
					sourceFieldIds.Add ( XmlConvert.ToInt32 ( nodeFieldMap.GetAttribute ( "sourceFieldIndex" ) ) );
					destinationFieldIds.Add ( XmlConvert.ToInt32 ( nodeFieldMap.GetAttribute ( "destinationFieldIndex" ) ) );
				}
			}
			SourceFieldIds = sourceFieldIds.ToArray ();
			DestinationFieldIds = destinationFieldIds.ToArray ();
		}
		public string Name { get; private set; }
		public string DestinationInfoAreaId { get; private set; }
		public int[] SourceFieldIds { get; private set; }
		public int[] DestinationFieldIds { get; private set; }
	}
}
