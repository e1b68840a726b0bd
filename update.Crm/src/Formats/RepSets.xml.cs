using System;
using System.Xml.Serialization;
using update.Lib;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace update.Crm.Formats
{
	/// <summary>
	/// Represents a collection of repsets.
	/// </summary>
	public class RepSets : IXmlSerializable
	{
		private readonly IServiceLocator _services;
		private RecordId _formatRecordId;
		private FormatHeader _formatHeader;
		/// <summary>
		/// The items are sorted by name with OrdinalIgnoreCase after each ReadXml; AddOrUpdate
		/// appends without re-sorting.
		/// </summary>
		private readonly List<RepSet> _items = new List<RepSet>();

		private RepSets(IServiceLocator services)
		{
			if (services == null) throw new ArgumentNullException("services");
			_services = services;
		}

		/// <summary>
		/// Gets the collection of rep sets.
		/// </summary>
		public ICollection<RepSet> Items { get { return _items; } }

		#region IXmlSerializable members

		/// <summary>
		/// This method is reserved and should not be used.
		/// </summary>
		/// <returns></returns>
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Reads a list of repsets from an xml reader.
		/// </summary>
		/// <param name="reader">The reader from which to load the list.</param>
		public void ReadXml(XmlReader reader)
		{
			// ReadXml replaces the collection rather than merging into it.
			_items.Clear();

			bool isEmpty = reader.IsEmptyElement;
			reader.ReadStartElement();

			if (isEmpty) return;

			XmlSerializer serializer = new XmlSerializer(typeof(RepSet));
			while (reader.IsStartElement())
			{
				string elementName = reader.Name;
				if (elementName == "RepSet")
				{
					RepSet fs = (RepSet)serializer.Deserialize(reader);
					_items.Add(fs);
				}
				else
				{
					reader.Skip();
				}
			}
			reader.ReadEndElement();

			// A sort only reorders elements. Duplicate names from the XML are all kept.
			_items.Sort(update.Lib.Collections.Comparers.Create<RepSet>(fs => fs.Name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Write the list of repsets to an xml writer.
		/// </summary>
		/// <param name="writer">The writer to which to write.</param>
		public void WriteXml(XmlWriter writer)
		{
			const string xmlElementName = "RepSets";
			writer.WriteStartElement(xmlElementName);

			XmlSerializer serializer = new XmlSerializer(typeof(RepSet));
			var nss = new XmlSerializerNamespaces();
			// The empty prefix and namespace pair suppresses the xsi and xsd declarations
			// XmlSerializer would otherwise add to each RepSet.
			nss.Add(string.Empty, string.Empty);
			foreach (RepSet repSet in _items)
				serializer.Serialize(writer, repSet, nss);

			writer.WriteEndElement();
		}

		#endregion

		/// <summary>
		/// Adds or replaces a repset.
		/// </summary>
		/// <param name="repSet">The repset to add or replace.</param>
		public void AddOrUpdate(RepSet repSet)
		{
			if (repSet == null) throw new ArgumentNullException("repSet");
			if (string.IsNullOrEmpty(repSet.Name)) throw new ArgumentException("The name of the rep set must not be empty.", "repSet");

			// Matching here uses CurrentCulture and is case-sensitive, while ReadXml sorts
			// ignoring case, so names differing only in case are two entries.
			int index = _items.FindIndex(repSetTest => string.Compare(repSetTest.Name, repSet.Name, StringComparison.CurrentCulture) == 0);
			if (index < 0)
				_items.Add(repSet);
			else
				_items[index] = repSet;
		}

		/// <summary>
		/// Removes a repset.
		/// </summary>
		/// <param name="repSetName">The name of the repset to remove.</param>
		/// <returns>A value indicating whether the repset was removed.</returns>
		public bool RemoveByName(string repSetName)
		{
			int index = _items.FindIndex(repSetTest => string.Compare(repSetTest.Name, repSetName, StringComparison.CurrentCulture) == 0);
			if (index < 0) return false;
			_items.RemoveAt(index);
			return true;
		}

		/// <summary>
		/// Saves the collection to the database.
		/// </summary>
		public void Save()
		{
			SaveFormat();
		}
		

		/// <summary>
		/// Creates a new repset collection for the current user.
		/// </summary>
		/// <param name="services">The system's service provider.</param>
		/// <returns>A new repset collection.</returns>
		public static RepSets Create(IServiceLocator services)
		{
			if (services == null) throw new ArgumentNullException("services");
			return Create(services, services.Get<ICrmBaseSession>().User.UserName);
		}

		/// <summary>
		/// Creates a new repset collection for a specified user.
		/// </summary>
		/// <param name="services">The system's service provider.</param>
		/// <param name="userName">The user for which to create a new repset ollection.</param>
		/// <returns>A new repset collection.</returns>
		public static RepSets Create(IServiceLocator services, string userName)
		{
			RepSets repSets = new RepSets(services);
			repSets.Load(userName);
			return repSets;
		}

		private void Load(string userName)
		{
			IFormatsService formatsService = _services.Get<IFormatsService>();
			// The repset format is stored per user under an empty format name, so one user has at
			// most one record of this type.
			Format formatRow = formatsService.Read(new FormatKeyByName
			{
				FormatType = FormatType.RepsetColumns,
				FormatName = string.Empty,
				UserName = userName
			}).As<Format>();
			string formatXml;
			if (formatRow == null)
			{
				// create new
				formatXml = formatsService.CreateContentsAsXml(FormatType.RepsetColumns);
				// RecordId.Invalid marks a format not yet stored. SaveFormat passes it to
				// WriteContents, and Load uses it to decide whether to read the stored header.
				_formatRecordId = RecordId.Invalid;
			}
			else
			{
				formatXml = formatsService.ReadXml(formatRow.RecordId);
				_formatRecordId = formatRow.RecordId;
			}

			// These defaults are used when nothing is stored yet. For an existing record the
			// stored header replaces them.
			_formatHeader = new FormatHeader
			{
				FormatType = FormatType.RepsetColumns,
				User = userName,
				Private = true,
				Local = true
			};

			if (formatXml != null)
			{
				using (var stringReader = new StringReader(formatXml))
				using (var xmlReader = XmlReader.Create(stringReader))
				{
					// The format XML must have a FormatDefinition root element; any other root
					// makes ReadStartElement throw.
					xmlReader.ReadStartElement("FormatDefinition");
					while (xmlReader.IsStartElement())
					{
						string elementName = xmlReader.Name;
						switch (elementName)
						{
							case FormatHeader.XmlElementName:
								if (_formatRecordId.IsValid) // the header must be loaded if data are there already
									_formatHeader.ReadXml(xmlReader);
								else
									xmlReader.Skip();
								break;
							case "RepSets":
							// "ResourceConfiguration" is read the same way as "RepSets"; if both
							// are present, the later one replaces the items of the earlier.
							case "ResourceConfiguration":
								ReadXml(xmlReader);
								break;
							default:
								xmlReader.Skip();
								break;
						}
					}
					xmlReader.ReadEndElement();
				}
			}
		}

		private void SaveFormat()
		{
			if (_formatHeader == null) throw new InvalidOperationException("You have to call 'Load' before calling 'SaveFormat'.");

			string formatDefinition = CreateFormatXml();

			IFormatsService formatsService = _services.Get<IFormatsService>();
			FormatWriteResult result = formatsService.WriteContents(_formatRecordId, formatDefinition, false);
			// The returned id is kept so that later saves update the same record. A null result
			// resets it to Invalid.
			_formatRecordId = result == null ? RecordId.Invalid : result.RecordId;
		}

		private string CreateFormatXml()
		{
			using (StringWriter sw = new StringWriter(CultureInfo.CurrentCulture))
			{
				using (XmlTextWriter writer = new XmlTextWriter(sw))
				{
					writer.WriteStartDocument();
					writer.WriteStartElement("FormatDefinition");
					writer.WriteAttributeString("type", ((int)FormatType.RepsetColumns).ToString(CultureInfo.CurrentCulture));
					// The element written here must stay named FormatDefinition with the
					// FormatHeader before RepSets, since Load expects that root.
					writer.WriteAttributeString("name", FormatType.RepsetColumns.ToString());

					_formatHeader.WriteXml(writer);
					this.WriteXml(writer);

					writer.WriteEndElement();
					writer.WriteEndDocument();
				}
				return sw.ToString();
			}
		}
	}
}
