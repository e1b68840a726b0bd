using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using update.Lib;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Formats;

namespace update.Crm.Formats
{
	/// <summary>
	/// Specifies the header information for a format.
	/// </summary>
	[System.Xml.Serialization.XmlRoot("FormatHeader")]
	public sealed class FormatHeader : IXmlSerializable, IFormatHeader
	{
		/// <summary>
		/// Gets the name of the XML element for a format header.
		/// </summary>
		public const string XmlElementName = "FormatHeader";

		/// <summary>
		/// Gets or sets the attributes of the format.
		/// </summary>
		public FormatAttributes Attributes
		{
			get
			{
				return _attributes;
			}
			set
			{
				// Setting Attributes also refreshes the Lock, Private, QuickQuery and
				// UsedByMailMerge fields, so the bool properties and the flag word stay in step.
				// Local has no flag and is left as it is.
				_attributes		= value;
				this._lock		= (_attributes & FormatAttributes.Lock) != 0;
				this._private	= (_attributes & FormatAttributes.Private) != 0;
				this._quickQuery = (_attributes & FormatAttributes.FormatQuickQueries) != 0;
				this._usedByMailMerge = (_attributes & FormatAttributes.FormatUsedByMailMerge) != 0;
			}
		}
		private FormatAttributes _attributes;

		/// <summary>
		/// Gets or sets the type of the format.
		/// </summary>
		public FormatType FormatType
		{
			get
			{
				return _type;
			}
			set
			{
				this._type = value;
			}
		}
		private FormatType _type;

		/// <summary>
		/// Gets or sets the name of the format.
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}
		private string _name;

		public bool QuickQuery
		{
			get { return this._quickQuery; }
			set
			{
				this._quickQuery = value;
				// The flag bit is set or cleared along with the field, so the attr value written
				// later matches this property.
				if (this._quickQuery)
					this._attributes |= FormatAttributes.FormatQuickQueries;
				else
					this._attributes &= ~FormatAttributes.FormatQuickQueries;
			}
		}
		private bool _quickQuery;

		public bool UsedByMailMerge
		{
			get { return this._usedByMailMerge; }
			set
			{
				this._usedByMailMerge = value;
				if (this._usedByMailMerge)
					this._attributes |= FormatAttributes.FormatUsedByMailMerge;
				else
					this._attributes &= ~FormatAttributes.FormatUsedByMailMerge;
			}
		}
		private bool _usedByMailMerge;

		/// <summary>
		/// Gets or sets a value indicating whether the format is private.
		/// </summary>
		public bool Private
		{
			get
			{
				return this._private;
			}
			set
			{
				this._private = value;
				// Private is kept both as a field and as the Private bit of Attributes; a setter
				// that changed only one of them would let WriteXml emit "attr" and "Private"
				// values that disagree.
				if ( this._private)
					this._attributes |= FormatAttributes.Private;
				else
					this._attributes &= ~FormatAttributes.Private;
			}
		}
		private bool _private;

		/// <summary>
		/// Gets or sets a value indicating if the format is a local format.
		/// </summary>
		public bool Local
		{
			get
			{
				return this._local;
			}
			set
			{
				// Local is never reflected in Attributes; it is persisted only as the optional
				// Local child element.
				this._local = value;
			}
		}
		private bool _local;


		/// <summary>
		/// Gets or sets a value indicating whether the format is locked.
		/// </summary>
		public bool Lock
		{
			get
			{
				return this._lock;
			}
			set
			{
				this._lock = value;
				if ( _lock)
					_attributes |= FormatAttributes.Lock;
				else
					_attributes &= ~FormatAttributes.Lock;
			}
		}
		private bool _lock;

		/// <summary>
		/// Gets or sets the name of the user owning this format.
		/// </summary>
		public string User
		{
			get
			{
				return _user;
			}
			set
			{
				this._user = value;
			}
		}
		private string _user;

		/// <summary>
		/// Gets or sets the date and time of last modification.
		/// </summary>
		public DateTime LastWriteTime { get; set; }

		/// <summary>
		/// Gets or sets the date and time of creation.
		/// </summary>
		public DateTime CreationTime { get; set; }


		#region IXmlSerializable Membres

		public XmlSchema GetSchema()
		{
			return( null);
		}

		/// <summary>
		/// Reads a format header from an xml reader.
		/// </summary>
		/// <param name="reader">The reader from which to read.</param>
		public void ReadXml( XmlReader reader)
		{
			if ( reader == null)
				throw new ArgumentNullException("reader");

			// Clear runs first so that values from an earlier read do not survive when this
			// element omits an attribute or child. Clear also resets _lock, _quickQuery and
			// _usedByMailMerge, so those read back as false unless "attr" or a child element
			// sets them.
			this.Clear();
			
			// A missing "type" attribute passes null to XmlConvert.ToInt32, which throws, so every
			// header must carry a type.
			FormatType	= (FormatType) System.Xml.XmlConvert.ToInt32(reader.GetAttribute("type"));
			// IsEmptyElement is captured before the MoveToAttribute calls, because afterwards the
			// reader sits on an attribute rather than on the element.
			bool		isEmpty = reader.IsEmptyElement;
			if ( reader.MoveToAttribute("new"))
				CreationTime = DateTools.FromYYYYMMDD( reader.ReadContentAsString());
			if ( reader.MoveToAttribute("upd"))
				LastWriteTime = DateTools.FromYYYYMMDD( reader.ReadContentAsString());
			if ( reader.MoveToAttribute("attr"))
				Attributes = (FormatAttributes) reader.ReadContentAsInt();

			// ReadStartElement moves back from the attribute to the element and consumes it; for
			// an empty element it consumes the whole element.
			reader.ReadStartElement();
			
			if ( isEmpty)	// empty element <FormatHeader .../>
				return;

			while ( reader.IsStartElement())
			{
				switch (reader.Name)
				{
					case "Name" :
						_name = reader.ReadElementString();
						break;
					case "User" :
						_user = reader.ReadElementString();
						break;
					case "Local" :
						_local = XmlConvert.ToBoolean( reader.ReadElementString());
						break;
					case "Lock" :
						_lock = XmlConvert.ToBoolean( reader.ReadElementString());
						break;
					case "Private" :
						_private = XmlConvert.ToBoolean( reader.ReadElementString());
						break;
					// Unknown child elements are skipped so that the reader still reaches the end
					// tag.
					default :
						reader.Skip();
						break;
				}
			}
			reader.ReadEndElement();
		}

		/// <summary>
		/// Writes a format header to an xml writer.
		/// </summary>
		/// <param name="writer">The writer to use.</param>
		public void WriteXml( XmlWriter writer)
		{
			writer.WriteStartElement( XmlElementName);

			writer.WriteAttributeString( "type", XmlConvert.ToString( (int) _type));
			// DateTime.MinValue means "not set", which is the value Clear assigns. Such dates are
			// left out rather than written.
			if (CreationTime != DateTime.MinValue)
				writer.WriteAttributeString("new", DateTools.ToYYYYMMDD(CreationTime));
			if (LastWriteTime != DateTime.MinValue)
				writer.WriteAttributeString("upd", DateTools.ToYYYYMMDD(LastWriteTime));
			writer.WriteAttributeString("attr", XmlConvert.ToString((int)Attributes));

			writer.WriteElementString( "Name", _name);
			// Private, Local and Lock are written only when true, because a missing element reads
			// back as false after Clear.
			if ( _private)
				writer.WriteElementString( "Private", XmlConvert.ToString( _private));
			if ( _local)
				writer.WriteElementString( "Local", XmlConvert.ToString( _local));
			if ( _lock)
				writer.WriteElementString( "Lock", XmlConvert.ToString( _lock));
			writer.WriteElementString( "User", _user);

			writer.WriteEndElement();
		}

		#endregion

		/// <summary>
		/// Reinitialize the format header.
		/// </summary>
		public void Clear()
		{
			_type		= 0;
			_name		= null;
			_private	= false;
			_local		= false;
			_lock		= false;
			_quickQuery	= false;
			_usedByMailMerge = false;
			_user		= null;
			_attributes	= FormatAttributes.None;

			LastWriteTime = DateTime.MinValue;
			CreationTime = DateTime.MinValue;
		}

		/// <summary>
		/// Loads a FormatHeader from an xml node.
		/// </summary>
		/// <param name="node"></param>
		public void Load( XmlNode node)
		{
			if ( node == null)
				return;

			// MoveToContent places the reader on the element itself, which ReadXml expects.
			using ( XmlNodeReader reader = new XmlNodeReader(node)) 
			{
				reader.MoveToContent();
				ReadXml( reader);
			}
		}
	}
}
