using update.Configuration.Entities;
using update.Configuration.Exceptions;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace update.Configuration.Schema
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[XmlRoot("Column")]
	public class ColumnSchema
	{
		[XmlAttribute("name")]
		public string Name { get; set; }

		[XmlAttribute("sqlName")]
		public string SqlName { get; set; }

		[XmlAttribute("netType")]
		public string NetType { get; set; }

		[XmlAttribute("sqlType")]
		public string SqlType
		{
			get { return _sqlType; }
			set
			{
				_sqlType = value;
				UpdateDefaultValue();
			}
		}

		[XmlAttribute("sqlTable")]
		public string SqlTable { get; set; }

		[XmlAttribute("sqlLen")]
		public string SqlLen { get; set; }

		[XmlAttribute("sqlIdentity")]
		public bool SqlIdentity { get; set; }

		[XmlAttribute("trimTrailingBlanks")]
		public bool TrimTrailingBlanks { get; set; }

		[XmlElement("DefaultValue")]
		public string DefaultValueText
		{
			get { return _defaultValueText; }
			set
			{
				_defaultValueText = value;
				UpdateDefaultValue();
			}
		}

		[XmlIgnore]
		public object DefaultValue { get; private set; }

		[XmlAttribute("isXmlAttribute")]
		public bool IsXmlAttribute
		{
			get
			{
				if (!_isXmlAttribute.HasValue)
				{
					_isXmlAttribute = Name == "Id" || Name == "Name" || Name == "SubName" || Name == "ConfigId" || Name == "VerticalId";
				}
				return _isXmlAttribute.Value;
			}
			set { _isXmlAttribute = value; }
		}

		public override string ToString()
		{
			return string.Format("Name: {0}", Name);
		}

		private void UpdateDefaultValue()
		{
			string sqlType = SqlType;
			if(sqlType=="int")
			{
				DefaultValue = Convert.ToInt32(_defaultValueText);
			}
			else
			{
				DefaultValue = _defaultValueText;
			}
		}

		private string _defaultValueText;
		private bool? _isXmlAttribute;
		private string _sqlType;
	}

	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[XmlRoot("DataModel")]
	public class DatabaseSchema
	{
		static DatabaseSchema()
		{
			var xmlSerializer = new XmlSerializer(typeof(DatabaseSchema),
				"http://schema.vendor.example/crm/configuration/datamodel");

			const string SchemaResource = "update.Configuration.Schema.ConfigurationDatabaseSchema.xml";
			Assembly configurationAssembly = typeof(ConfigurationApplication).Assembly;
			using (Stream configurationStream = configurationAssembly.GetManifestResourceStream(SchemaResource))
			{
				TestConfigurationStream(configurationStream);
				_instance = (DatabaseSchema)xmlSerializer.Deserialize(configurationStream);
				_instance.Init();
			}
		}

		private static void TestConfigurationStream(Stream configurationStream)
		{
			if (configurationStream == null)
			{
				throw new ConfigurationException("Missing configuration datamodel.");
			}
		}

		public static DatabaseSchema Instance
		{
			get { return _instance; }
		}

		[XmlArrayItem("Table")]
		public List<TableSchema> Tables { get; set; }

		public TableSchema TryGetByName(string tableName)
		{
			TableSchema tableSchema;
			_tablesByName.TryGetValue(tableName, out tableSchema);
			return tableSchema;
		}

		public TableSchema TryGetBySqlName(string sqlTableName)
		{
			TableSchema tableSchema;
			_tablesBySqlName.TryGetValue(sqlTableName, out tableSchema);
			return tableSchema;
		}

		public TableSchema TryGetByType(Type type)
		{
			var customAttributes = type.GetCustomAttributes(typeof(ConfigurationEntityAttribute), false);
			if (customAttributes == null || !customAttributes.Any())
			{
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
					"Type '{0}' is not a configuration entity. Missing attribute [ConfigurationEntity]!", type.Name));
			}
			ConfigurationEntityAttribute attribute = TestIfAttributeIsConfigurationEntityAttribute(customAttributes[0], type);

			return TryGetByName(attribute.TableName);
		}

		private ConfigurationEntityAttribute TestIfAttributeIsConfigurationEntityAttribute(object attribute, Type typeChecked)
		{
			var configurationEntityAttribute = attribute as ConfigurationEntityAttribute;
			if (configurationEntityAttribute == null)
			{
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
					"Type '{0}' is not a configuration entity. Missing attribute [ConfigurationEntity]!", typeChecked.Name));
			}

			return configurationEntityAttribute;
		}

		public Type TryGetTypeByTableName(string tableName)
		{
			Type type;
			_typesByName.TryGetValue(tableName, out type);
			return type;
		}

		private void Init()
		{
			_tablesBySqlName.Clear();
			foreach (TableSchema table in Tables)
			{
				if (table.SqlName != null)
				{
					_tablesBySqlName[table.SqlName] = table;
				}
			}

			_tablesByName.Clear();
			foreach (TableSchema table in Tables)
			{
				if (table.Name != null)
				{
					_tablesByName[table.Name] = table;
				}
			}

			_typesByName.Clear();
			foreach (Type type in typeof (DatabaseSchema).Assembly.GetTypes())
			{
				var customAttributes = type.GetCustomAttributes(typeof(ConfigurationEntityAttribute), false);
				if (customAttributes.Length == 1)
				{
					_typesByName[((ConfigurationEntityAttribute) customAttributes[0]).TableName] = type;
				}
			}
		}

		private static readonly DatabaseSchema _instance;
		private readonly IDictionary<string, TableSchema> _tablesByName = new Dictionary<string, TableSchema>(StringComparer.Ordinal);
		private readonly IDictionary<string, TableSchema> _tablesBySqlName = new Dictionary<string, TableSchema>(StringComparer.OrdinalIgnoreCase);
		private readonly IDictionary<string, Type> _typesByName = new Dictionary<string, Type>(StringComparer.Ordinal);
	}
}
