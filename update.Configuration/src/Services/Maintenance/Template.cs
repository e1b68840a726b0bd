using System;
using System.Collections.Generic;
using System.Xml;
using update.Configuration.Entities;
using update.Lib.Extensions;

namespace update.Configuration.Services.Maintenance {
	/// <summary>
	/// Template describing a configuration that should be created or fields are added
	/// </summary>
	internal sealed class Template {
		private readonly ConfigurationInfo _info;
		private readonly List<Template> _children = new List<Template>();
		private readonly List<TemplateTable> _tables = new List<TemplateTable>();

		#region Constructor

		private Template(XmlReader reader) {
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}
			
			_info = new ConfigurationInfo();

			// Read element.
			bool isEmpty = reader.IsEmptyElement;
			reader.ReadStartElement("Configuration");
			if (isEmpty) {
				return;
			}

			// Unknown child elements are skipped so that templates with extra sections still load.
			while (reader.IsStartElement()) {
				switch (reader.LocalName) {
					case "ConfigurationInfo":
						_info.ReadXml(reader);
						break;
					case "ConfigurationData":
						ReadConfigurationData(reader);
						break;
					default:
						// Skip element.
						reader.Skip();
						break;
				}
			}

			reader.ReadEndElement();
		}
		
		private void ReadConfigurationData(XmlReader reader) {
			// Read element.
			bool isEmpty = reader.IsEmptyElement;
			reader.ReadStartElement("ConfigurationData");
			if (isEmpty) {
				return;
			}
			while (reader.IsStartElement()) {
				switch (reader.LocalName) {
					case "Configuration":
						ParentConfigurationName = reader.GetAttribute("parentName");
						reader.Skip();
						break;
					case "Vertical":
						// A missing or non-numeric verticalId becomes -1.
						VerticalId = reader.GetAttribute("verticalId").TryParseInt32(-1);
						reader.Skip();
						break;
					case "Tables":
						ReadTables(reader);
						break;
					default:
						// Skip element.
						reader.Skip();
						break;
				}
			}
			reader.ReadEndElement();
		}
		
		private void ReadTables(XmlReader reader) {
			// Read element.
			bool isEmpty = reader.IsEmptyElement;
			reader.ReadStartElement("Tables");
			if (isEmpty) {
				return;
			}
			
			while (reader.IsStartElement()) {
				switch (reader.LocalName) {
					case "Table":
						Tables.Add(TemplateTable.Create(reader));
						break;
					default:
						// Skip element.
						reader.Skip();
						break;
				}
			}
			reader.ReadEndElement();
		}
		
		/// <summary>
		/// Creates new Template instance
		/// </summary>
		public static Template Create(XmlReader reader) {
			return new Template(reader);
		}
		#endregion

		/// <summary>
		/// Gets or sets the vertical ID used in multi-tenant environments.
		/// </summary>
		public int VerticalId { get; private set; }

		/// <summary>
		/// Returns the name of the configuration to be created
		/// </summary>
		public string ConfigurationName {
			get { return _info.Name; }
		}

		/// <summary>
		/// Indicates if the configuration is updateable.
		/// </summary>
		public bool IsUpdateable {
			get { return _info.Updateable; }
		}

		/// <summary>
		/// Returns the OFY_-configuration name
		/// </summary>
		public string OfflineConfigurationName {
			get { return _info.OfflineConfigName; }
		}

		/// <summary>
		/// If string is not null this configuration is based on the configuration with this name
		/// </summary>
		public string? ParentConfigurationName { get; private set; }

		/// <summary>
		/// Destination configuration id to add fields into
		/// </summary>
		public int DestinationConfigId { get; set; }

		/// <summary>
		/// Returns the static tables data
		/// </summary>
		public IList<TemplateTable> Tables {
			get { return _tables; }
		}

		/// <summary>
		/// Contains all child templates
		/// </summary>
		public IList<Template> Children {
			get { return _children;	}
		}

		/// <summary>
		/// Builds the children collection based on all names not null children configuration name
		/// </summary>
		public void BuildChildren(IDictionary<string, Template> templatesByName) {
			Children.Clear();
			foreach (Template item in templatesByName.Values) {
				// Matching is by name with string equality, so root templates with a null parent
				// name are never added; a cycle of names would recurse without end.
				if (item.ParentConfigurationName != ConfigurationName) {
					continue;
				}

				Children.Add(item);
				// recursively build children
				item.BuildChildren(templatesByName);
			}
		}
	}
}
