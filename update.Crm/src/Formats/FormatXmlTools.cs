using System;
using System.Xml;

namespace update.Crm.Formats
{
	/// <summary>
	/// Provides helpers for reading and writing enumeration flags as xml elements.
	/// </summary>
	public static class FormatXmlTools
	{
		private static readonly string _xmlTrueString = XmlConvert.ToString(true);
		
		/// <summary>
		/// Reads the child elements of an xml node and converts them to an enumeration value.
		/// </summary>
		/// <param name="nodeFlags">The xml node of which to read.</param>
		/// <param name="enumType">The enumeration to which to convert.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns></returns>
		public static int ReadEnumFlags( XmlNode nodeFlags, Type enumType, int defaultValue)
		{
			if ( null == enumType)
				throw new ArgumentNullException("enumType");

			// defaultValue is the starting value, and recognised flags are only OR-ed into it, so
			// its bits can never be cleared here.
			int returnValue = defaultValue;
			if ( nodeFlags == null || !nodeFlags.HasChildNodes) 
				return returnValue;
			
			foreach( XmlNode node in nodeFlags)
			{
				// Only element children count. Text, comments and whitespace between them are
				// ignored.
				if ( node.NodeType != System.Xml.XmlNodeType.Element)
					continue;

				string	sFlag		= node.LocalName;
				// Element names that are not defined in the enum are skipped rather than throwing.
				// The match is on LocalName and is case-sensitive.
				if( Enum.IsDefined( enumType, sFlag))
				{
					// The enum is assumed to be int-based, since the parsed value is unboxed as
					// int.
					int flag	= (int) Enum.Parse( enumType, sFlag);
					returnValue|= flag;
				}
			}
			return( returnValue);
		}

		/// <summary>
		/// Writes the values of an enumeration to an Xml writer.
		/// </summary>
		/// <param name="writer">The writer to use.</param>
		/// <param name="enumType">The enumeration from which to read.</param>
		/// <param name="value">The enum value.</param>
		public static void WriteEnumFlags( XmlWriter writer, Type enumType, int value)
		{
			if ( writer == null)
				throw new ArgumentNullException("writer");

			if ( null == enumType)
				throw new ArgumentNullException("enumType");
			
			// For zero nothing is written, so a read falls back to its default value.
			if ( value == 0)
				return;	// no flags driven ON
		
			foreach( int i in Enum.GetValues(enumType))
			{
				// Any enum member sharing a bit with value is written, so a combined member such
				// as one equal to 3 also appears when only bit 1 is set.
				if ( 0 != (i & value))
					writer.WriteElementString( Enum.GetName(enumType, i), _xmlTrueString);
			}
		}
	}
}
