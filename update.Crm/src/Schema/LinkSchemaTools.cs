/*
 * Picks particular links from an info area's linked info areas and renders a link as readable
 * text. Each finder walks the links in the order GetLinkedInfoAreas returns them, skips generic
 * links, and returns the first link that passes its test, or null. CreateDisplayName resolves each
 * link field to a field label through the session's database schema.
 */
#region Using directives
using System;
using System.Globalization;
using System.Text;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
#endregion
namespace update.Crm.Schema {
	public static class LinkSchemaTools {
		public static ILinkSchema FindChildLink ( this IInfoAreaSchema schema, bool enableRightsCheck ) {
			if ( schema == null )
				throw new ArgumentNullException ( "schema" );
			foreach ( ILinkSchema linkSchema in schema.GetLinkedInfoAreas ( enableRightsCheck ) ) {
				if ( LinkIds.IsGenericLink ( linkSchema.LinkId ) )
					continue;
				// The first non-generic link that is n-to-one with a Child relation wins, so the
				// enumeration order decides between several candidates.
				if ( linkSchema.LinkType != InfoAreaLinkType.NToOne ) continue;
				if ( linkSchema.RelationType != InfoAreaRelationType.Child )
					continue;
				return linkSchema;
			}
			return null;
		}
		public static ILinkSchema FindSelfLink ( IInfoAreaSchema schema, bool enableRightsCheck ) {
			if ( schema == null )
				throw new ArgumentNullException ( "schema" );
			// Only links to the schema's own info area are requested, so any non-generic result is
			// a self link.
			foreach ( ILinkSchema linkSchema in schema.GetLinkedInfoAreas ( schema.InfoAreaId, enableRightsCheck ) ) {
				if ( LinkIds.IsGenericLink ( linkSchema.LinkId ) )
					continue;
				return linkSchema;
			}
			return null;
		}
		public static ILinkSchema FindParentLink ( this IInfoAreaSchema schema, bool enableRightsCheck ) {
			if ( schema == null )
				throw new ArgumentNullException ( "schema" );
			// This sequence is enumerated twice. A Parent relation found in the first pass wins;
			// only without one does the second pass accept a link that is not default or auto,
			// points from the info area to itself, is one-to-n or zero-to-n, and has a Child
			// relation.
			var linkedInfoAreas = schema.GetLinkedInfoAreas ( enableRightsCheck );
			foreach ( ILinkSchema linkSchema in linkedInfoAreas ) {
				if ( LinkIds.IsGenericLink ( linkSchema.LinkId ) )
					continue;
				if ( linkSchema.RelationType != InfoAreaRelationType.Parent )
					continue;
				return linkSchema;
			}
			// search any non dup or auto link
			foreach ( ILinkSchema linkSchema in linkedInfoAreas ) {
				// ignore generic, dup or auto links
				if ( LinkIds.IsGenericLink ( linkSchema.LinkId ) )
					continue;
				if ( LinkIds.IsDefaultOrAuto ( linkSchema.LinkId ) )
					continue;
				if ( linkSchema.SourceInfoAreaId != linkSchema.DestinationInfoAreaId )
					continue;
				// only 1-n links are available
				if ( linkSchema.LinkType != InfoAreaLinkType.OneToN && linkSchema.LinkType != InfoAreaLinkType.ZeroToN )
					continue;
				// link of type child must be kind of a 1-n or 0-n relation
				if ( linkSchema.RelationType != InfoAreaRelationType.Child )
					continue;
				return linkSchema;
			}
			return null;
		}
		public static string CreateDisplayName ( ICrmBaseSession session, ILinkSchema link ) {
			if ( session == null )
				throw new ArgumentNullException ( "session" );
			if ( link == null )
				throw new ArgumentNullException ( "link" );

			var sbT = new StringBuilder ();
			var sbS = new StringBuilder ();
			// Without link fields both lists stay empty, giving "4.  -> " for link id 4.
			if ( link.LinkFields == null ) {
				return string.Format ( CultureInfo.InvariantCulture, "{0}. {1} -> {2}", link.LinkId, sbT, sbS );
			}
			foreach ( DataModelLinkField linkField in link.LinkFields ) {
				if ( sbT.Length > 0 )
					sbT.Append ( ',' );
				// A negative field id marks a fixed value, which is quoted instead of looked up.
				// For example, a target label Company followed by target value 7 gives
				// "Company,'7'".
				if ( linkField.TargetFieldId >= 0 ) {
					sbT.Append ( session.DatabaseSchema[linkField.TargetInfoAreaId][linkField.TargetFieldId].Label );
				} else {
					sbT.Append ( '\'' );
					sbT.Append ( linkField.TargetValue );
					sbT.Append ( '\'' );
				}
				if ( sbS.Length > 0 )
					sbS.Append ( ',' );
				if ( linkField.SourceFieldId >= 0 ) {
					sbS.Append ( session.DatabaseSchema[linkField.SourceInfoAreaId][linkField.SourceFieldId].Label );
				} else {
					sbS.Append ( '\'' );
					sbS.Append ( linkField.SourceValue );
					sbS.Append ( '\'' );
				}
			}
			return string.Format ( CultureInfo.InvariantCulture, "{0}. {1} -> {2}", link.LinkId, sbT, sbS );
		}
	}
}
