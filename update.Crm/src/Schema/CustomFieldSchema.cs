/*
 * Reads one field definition from an XML element into the inherited field properties and answers
 * label lookups by language. From checks the arguments and the required index and name attributes,
 * then sets length, data type, labels, must-field and catalog values, rights and attributes. A
 * label without a language attribute becomes the default Label. Labels that carry a language go
 * through AddLabel into a lazily created dictionary, which GetLabel searches and Clone passes on.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using System.Collections;
using update.Lib.Contracts;
using update.Lib.Xml;
#endregion
namespace update.Crm.Schema {
	internal class CustomFieldSchema : FieldSchemaBase {
		/// <summary>
		/// Properties are assigned only after index and name both pass, so a bad index or name
		/// leaves the instance untouched. A parse failure further down still leaves the earlier
		/// properties set.
		/// </summary>
		public void From ( string infoAreaId, XmlNode nodeField ) {
			if ( infoAreaId == null )
				throw new ArgumentNullException ( "infoAreaId" );
			if ( nodeField == null )
				throw new ArgumentNullException ( "nodeField" );
			// read the basic properties
			XmlAttribute attribute = nodeField.Attributes["index"];
			if ( attribute == null || 0 >= attribute.Value.Length )
				throw new ArgumentException ( String.Format ( CultureInfo.InvariantCulture,
					"missing or empty attribute 'index' on element <{0} />", nodeField.LocalName ) );
			int fieldId = int.Parse ( attribute.Value, CultureInfo.CurrentCulture );
			attribute = nodeField.Attributes["name"];
			if ( attribute == null || 0 >= attribute.Value.Length )
				throw new ArgumentException ( String.Format ( CultureInfo.InvariantCulture,
					"missing or empty attribute 'name' on element <{0} />", nodeField.LocalName ) );
			var name = attribute.Value;

			// and update the properties
			InfoAreaId = infoAreaId;
			FieldId = fieldId;
			Name = name;
			int length = int.Parse ( nodeField.GetElementText ( "length" ), CultureInfo.CurrentCulture );
			Length = length;
			// The first character of the fieldtype text is cast to FieldDataType, so its character
			// code becomes the enum value.
			FieldDataType fieldType = (FieldDataType) nodeField.RequireElementText ( "fieldtype" )[0];
			DataType = fieldType;

			// evaluate all labels
			foreach ( XmlNode labelNode in nodeField.SelectNodes ( "label" ) ) {
				var value = labelNode.InnerText;
				var languageCodeString = labelNode.GetAttributeValue ( "language", null );
				if ( languageCodeString == null ) {
					// Several labels without a language overwrite one another, so the last one
					// wins.
					Label = value;
				} else {
					var code = (LanguageCode) int.Parse ( languageCodeString, CultureInfo.CurrentCulture );
					AddLabel ( new LanguageUid ( code ), value );
				}
			}

			// read the more advanced properties
			bool mustfield = bool.Parse ( nodeField.GetElementText ( "mustfield", bool.FalseString ) );
			MustField = mustfield;
			CatalogNo = int.Parse ( nodeField.GetElementText ( "catalognumber" ), CultureInfo.CurrentCulture );
			CatalogParentFieldId = int.Parse ( nodeField.GetElementText ( "catalogparentfield", "-1" ), CultureInfo.CurrentCulture );

			// read field-level rights
			RightsFlags rights = RightsFlags.None;
			bool viewRight = bool.Parse ( nodeField.GetElementText ( "viewright", bool.TrueString ) );
			bool newRight = bool.Parse ( nodeField.GetElementText ( "newright", bool.TrueString ) );
			bool updateRight = bool.Parse ( nodeField.GetElementText ( "updateright", bool.TrueString ) );
			bool deleteRight = bool.Parse ( nodeField.GetElementText ( "deleteright", bool.TrueString ) );
			bool newCatalogRight = bool.Parse ( nodeField.GetElementText ( "newcatalogright", bool.FalseString ) );
			if ( viewRight ) rights |= RightsFlags.View;
			if ( newRight ) rights |= RightsFlags.New;
			if ( updateRight ) rights |= RightsFlags.Update;
			if ( deleteRight ) rights |= RightsFlags.Delete;
			if ( newCatalogRight ) rights |= RightsFlags.NewCatalog;
			Rights = rights;

			// read the field attributes
			string fieldAttributes = nodeField.GetElementText ( "attributes" );
			// Enum.Parse accepts one or more comma-separated member names and throws on an unknown
			// name. An absent or empty element keeps the current Attributes value.
			if ( !String.IsNullOrEmpty ( fieldAttributes ) )
				Attributes = (FieldAttributes) Enum.Parse ( typeof ( FieldAttributes ), fieldAttributes );
		}
		
		public override object Clone () {
			var copy = new CustomFieldSchema ();
			CopyTo ( copy );
			// The copy receives the same dictionary instance, so once that dictionary exists,
			// labels added through either object are seen by both.
			copy._labels = _labels;
			return copy;
		}
		public virtual string GetLabel ( update.Lib.Contracts.LanguageUid language ) {
			// An invalid language, or an object with no language labels, gets the default Label,
			// which can be null here, unlike the fallback below.
			if ( !language.IsValid || _labels == null )
				return base.Label;
			string label;
			if ( _labels.TryGetValue ( language, out label ) )
				return label;
			// If the exact language has no label, any entry with the same language code is used;
			// if none matches, the default label is returned, or an empty string when there is none.
			var kvp = _labels.FirstOrDefault ( l => l.Key.Code == language.Code );
			return kvp.Value ?? base.Label ?? string.Empty;
		}
		internal virtual void AddLabel ( LanguageUid language, string label ) {
			if ( _labels == null )
				_labels = new Dictionary<LanguageUid, string> ();
			// The indexer replaces an existing entry, so a repeated language keeps its last label.
			_labels[language] = label;
		}
		System.Collections.Generic.IDictionary<LanguageUid, string> _labels;
	}
}
