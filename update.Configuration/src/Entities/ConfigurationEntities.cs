#pragma warning disable 1591

namespace update.Configuration.Entities
{
	using System;
	using System.IO;
	using System.Xml;
	using System.Collections.Generic;
	using System.CodeDom.Compiler;

#pragma warning disable 660, 661

	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("Analysis")]
	internal class Analysis : EntityBase, IHasProcessId
	{
		/// <summary>
		/// Sets the given ID to this entity and all of its subordinates.
		/// </summary>
		/// <param name="id">The new ID.</param>
		public void SetId(int id)
		{
			Id = id;
			IEntityCollection<AnalysisValue> values = Values;
			if (values != null)
			{
				foreach (AnalysisValue subordinate in values)
				{
					subordinate.AnalysisId = id;
				}
			}
			IEntityCollection<AnalysisDefaultValue> defaultValues = DefaultValues;
			if (defaultValues != null)
			{
				foreach (AnalysisDefaultValue subordinate in defaultValues)
				{
					subordinate.AnalysisId = id;
				}
			}
			IEntityCollection<AnalysisTable> tables = Tables;
			if (tables != null)
			{
				foreach (AnalysisTable subordinate in tables)
				{
					subordinate.AnalysisId = id;
					if (subordinate.Fields != null)
					{
						foreach (AnalysisField field in subordinate.Fields)
						{
							field.AnalysisId = id;
						}
					}
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the Analysis type.
		/// </summary>
		public Analysis()
		{
			ProcessId = -1;
		}

		/// <summary>
		/// Gets or sets the query name.
		/// </summary>
		public string QueryName { get; set; }

		/// <summary>
		/// Gets or sets the max bars.
		/// </summary>
		public int MaxBars { get; set; }

		/// <summary>
		/// Gets or sets the default type.
		/// </summary>
		public string DefaultType { get; set; }

		/// <summary>
		/// Gets or sets the flags.
		/// </summary>
		public int Flags { get; set; }

		/// <summary>
		/// Gets or sets the options.
		/// </summary>
		public int Options { get; set; }

		/// <summary>
		/// Gets or sets the creation time.
		/// </summary>
		public DateTime CreationTime { get; set; }

		/// <summary>
		/// Gets or sets the last write time.
		/// </summary>
		public DateTime LastWriteTime { get; set; }

		/// <summary>
		/// Gets or sets the user name.
		/// </summary>
		public string UserName { get; set; }

		/// <summary>
		/// Gets or sets the process id.
		/// </summary>
		public int ProcessId { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the migration version.
		/// </summary>
		public int MigrationVersion { get; set; }

		/// <summary>
		/// Gets or sets the values.
		/// </summary>
		public IEntityCollection<AnalysisValue> Values { get; set; }

		/// <summary>
		/// Gets or sets the default values.
		/// </summary>
		public IEntityCollection<AnalysisDefaultValue> DefaultValues { get; set; }

		/// <summary>
		/// Gets or sets the tables.
		/// </summary>
		public IEntityCollection<AnalysisTable> Tables { get; set; }

		/// <summary>
		/// Gets the XML element name for this type.
		/// </summary>
		protected override string XmlElementName
		{
			get { return "Analysis"; }
		}

		/// <summary>
		/// Read a XML element from the reader.
		/// </summary>
		/// <param name="reader">The reader object.</param>
		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "QueryName":
					if (reader.IsEmptyElement)
					{
						QueryName = string.Empty;
						reader.Read();
					}
					else
					{
						QueryName = reader.ReadElementContentAsString();
					}
					break;
				case "MaxBars":
					if (reader.IsEmptyElement)
					{
						MaxBars = 0;
						reader.Read();
					}
					else
					{
						MaxBars = reader.ReadElementContentAsInt();
					}
					break;
				case "DefaultType":
					if (reader.IsEmptyElement)
					{
						DefaultType = string.Empty;
						reader.Read();
					}
					else
					{
						DefaultType = reader.ReadElementContentAsString();
					}
					break;
				case "Flags":
					if (reader.IsEmptyElement)
					{
						Flags = 0;
						reader.Read();
					}
					else
					{
						Flags = reader.ReadElementContentAsInt();
					}
					break;
				case "Options":
					if (reader.IsEmptyElement)
					{
						Options = 0;
						reader.Read();
					}
					else
					{
						Options = reader.ReadElementContentAsInt();
					}
					break;
				case "CreationTime":
					if (reader.IsEmptyElement)
					{
						CreationTime = DateTime.MinValue;
						reader.Read();
					}
					else
					{
						CreationTime = reader.ReadElementContentAsDateTime();
					}
					break;
				case "LastWriteTime":
					if (reader.IsEmptyElement)
					{
						LastWriteTime = DateTime.MinValue;
						reader.Read();
					}
					else
					{
						LastWriteTime = reader.ReadElementContentAsDateTime();
					}
					break;
				case "UserName":
					if (reader.IsEmptyElement)
					{
						UserName = string.Empty;
						reader.Read();
					}
					else
					{
						UserName = reader.ReadElementContentAsString();
					}
					break;
				case "ProcessId":
					if (reader.IsEmptyElement)
					{
						ProcessId = 0;
						reader.Read();
					}
					else
					{
						ProcessId = reader.ReadElementContentAsInt();
					}
					break;
				case "Description":
					if (reader.IsEmptyElement)
					{
						Description = string.Empty;
						reader.Read();
					}
					else
					{
						Description = reader.ReadElementContentAsString();
					}
					break;
				case "MigrationVersion":
					if (reader.IsEmptyElement)
					{
						MigrationVersion = 0;
						reader.Read();
						break;
					}
					else
					{
						int migrationVersion = 0;
						if (int.TryParse(reader.ReadElementContentAsString(), out migrationVersion))
						{
							MigrationVersion = migrationVersion;
						}
						else
						{
							MigrationVersion = 0;
						}
						break;
					}
				case "AnalysisValueCollection":
					if (Values == null)
						Values = EntityCollection.Create<AnalysisValue>();
					EntityXmlTools.Read<AnalysisValue>(reader, Values);
					break;
				case "AnalysisDefaultValueCollection":
					if (DefaultValues == null)
						DefaultValues = EntityCollection.Create<AnalysisDefaultValue>();
					EntityXmlTools.Read<AnalysisDefaultValue>(reader, DefaultValues);
					break;
				case "AnalysisTableCollection":
					if (Tables == null)
						Tables = EntityCollection.Create<AnalysisTable>();
					EntityXmlTools.Read<AnalysisTable>(reader, Tables);
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		/// <summary>
		/// Write XML elements to the writer.
		/// </summary>
		/// <param name="writer">The writer object.</param>
		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);
			if (QueryName != null)
			{
				writer.WriteStartElement("QueryName");
				writer.WriteValue(QueryName);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("MaxBars");
			writer.WriteValue(MaxBars);
			writer.WriteEndElement();
			if (DefaultType != null)
			{
				writer.WriteStartElement("DefaultType");
				writer.WriteValue(DefaultType);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("Flags");
			writer.WriteValue(Flags);
			writer.WriteEndElement();
			writer.WriteStartElement("Options");
			writer.WriteValue(Options);
			writer.WriteEndElement();
			writer.WriteStartElement("CreationTime");
			writer.WriteValue(CreationTime);
			writer.WriteEndElement();
			writer.WriteStartElement("LastWriteTime");
			writer.WriteValue(LastWriteTime);
			writer.WriteEndElement();
			if (UserName != null)
			{
				writer.WriteStartElement("UserName");
				writer.WriteValue(UserName);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("ProcessId");
			writer.WriteValue(ProcessId);
			writer.WriteEndElement();
			if (Description != null)
			{
				writer.WriteStartElement("Description");
				writer.WriteValue(Description);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("MigrationVersion");
			writer.WriteValue(MigrationVersion);
			writer.WriteEndElement();
			EntityXmlTools.Write(writer, Values);
			EntityXmlTools.Write(writer, DefaultValues);
			EntityXmlTools.Write(writer, Tables);
		}

		/// <summary>
		/// Creates a clone of this object (shallow).
		/// </summary>
		/// <returns>The cloned object.</returns>
		protected override object CreateClone()
		{
			return new Analysis(this);
		}

		/// <summary>
		/// Initializes a new instance of the Analysis type
		/// using the values of another instance.
		/// </summary>
		/// <param name="obj">The object that stores the values to copy.</param>
		/// <exception cref="ArgumentNullException"><paramref name="obj"/> is a null reference.</exception>
		protected Analysis(Analysis obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			QueryName = obj.QueryName;
			MaxBars = obj.MaxBars;
			DefaultType = obj.DefaultType;
			Flags = obj.Flags;
			Options = obj.Options;
			CreationTime = obj.CreationTime;
			LastWriteTime = obj.LastWriteTime;
			UserName = obj.UserName;
			ProcessId = obj.ProcessId;
			Description = obj.Description;
			MigrationVersion = obj.MigrationVersion;
			if (obj.Values != null)
			{
				Values = (IEntityCollection<AnalysisValue>)obj.Values.Clone();
			}
			if (obj.DefaultValues != null)
			{
				DefaultValues = (IEntityCollection<AnalysisDefaultValue>)obj.DefaultValues.Clone();
			}
			if (obj.Tables != null)
			{
				Tables = (IEntityCollection<AnalysisTable>)obj.Tables.Clone();
			}
		}
	}
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("ActionArgument")]
	internal class ActionArgument : EntityBase
	{
		[update.Lib.Contracts.Volatile]
		public override int VerticalId { get { return base.VerticalId; } set { base.VerticalId = value; } }

		/// <summary>
		/// Initializes a new instance of the ActionArgument type.
		/// </summary>
		public ActionArgument()
		{
			ArgumentDirection = 1;
		}

		/// <summary>
		/// Gets or sets the action id.
		/// </summary>
		public int ActionId { get; set; }

		/// <summary>
		/// Gets or sets the argument name.
		/// </summary>
		public string ArgumentName { get; set; }

		/// <summary>
		/// Gets or sets the argument value.
		/// </summary>
		public string ArgumentValue { get; set; }

		/// <summary>
		/// Gets or sets the argument direction.
		/// </summary>
		public int ArgumentDirection { get; set; }

		/// <summary>
		/// Gets or sets the data provider.
		/// </summary>
		public string DataProvider { get; set; }

		/// <summary>
		/// Gets the XML element name for this type.
		/// </summary>
		protected override string XmlElementName
		{
			get { return "ActionArgument"; }
		}

		/// <summary>
		/// Read a XML element from the reader.
		/// </summary>
		/// <param name="reader">The reader object.</param>
		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "ActionId":
					if (reader.IsEmptyElement)
					{
						ActionId = 0;
						reader.Read();
					}
					else
					{
						ActionId = reader.ReadElementContentAsInt();
					}
					break;
				case "ArgumentName":
					if (reader.IsEmptyElement)
					{
						ArgumentName = string.Empty;
						reader.Read();
					}
					else
					{
						ArgumentName = reader.ReadElementContentAsString();
					}
					break;
				case "ArgumentValue":
					if (reader.IsEmptyElement)
					{
						ArgumentValue = string.Empty;
						reader.Read();
					}
					else
					{
						ArgumentValue = reader.ReadElementContentAsString();
					}
					break;
				case "ArgumentDirection":
					if (reader.IsEmptyElement)
					{
						ArgumentDirection = 0;
						reader.Read();
					}
					else
					{
						ArgumentDirection = reader.ReadElementContentAsInt();
					}
					break;
				case "DataProvider":
					if (reader.IsEmptyElement)
					{
						DataProvider = string.Empty;
						reader.Read();
					}
					else
					{
						DataProvider = reader.ReadElementContentAsString();
					}
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		/// <summary>
		/// Write XML elements to the writer.
		/// </summary>
		/// <param name="writer">The writer object.</param>
		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);
			writer.WriteStartElement("ActionId");
			writer.WriteValue(ActionId);
			writer.WriteEndElement();
			if (ArgumentName != null)
			{
				writer.WriteStartElement("ArgumentName");
				writer.WriteValue(ArgumentName);
				writer.WriteEndElement();
			}
			if (ArgumentValue != null)
			{
				writer.WriteStartElement("ArgumentValue");
				writer.WriteValue(ArgumentValue);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("ArgumentDirection");
			writer.WriteValue(ArgumentDirection);
			writer.WriteEndElement();
			if (DataProvider != null)
			{
				writer.WriteStartElement("DataProvider");
				writer.WriteValue(DataProvider);
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Creates a clone of this object (shallow).
		/// </summary>
		/// <returns>The cloned object.</returns>
		protected override object CreateClone()
		{
			return new ActionArgument(this);
		}

		/// <summary>
		/// Initializes a new instance of the ActionArgument type
		/// using the values of another instance.
		/// </summary>
		/// <param name="obj">The object that stores the values to copy.</param>
		/// <exception cref="ArgumentNullException"><paramref name="obj"/> is a null reference.</exception>
		protected ActionArgument(ActionArgument obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			ActionId = obj.ActionId;
			ArgumentName = obj.ArgumentName;
			ArgumentValue = obj.ArgumentValue;
			ArgumentDirection = obj.ArgumentDirection;
			DataProvider = obj.DataProvider;
		}
	}
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("ActionTemplateFlag")]
	internal class ActionTemplateFlag : EntityBase
	{
		[update.Lib.Contracts.Volatile]
		public override int VerticalId { get { return base.VerticalId; } set { base.VerticalId = value; } }

		/// <summary>
		/// Initializes a new instance of the ActionTemplateFlag type.
		/// </summary>
		public ActionTemplateFlag()
		{
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the application call.
		/// </summary>
		public bool ApplicationCall { get; set; }

		/// <summary>
		/// Gets or sets the wizard call.
		/// </summary>
		public bool WizardCall { get; set; }

		/// <summary>
		/// Gets or sets the context call.
		/// </summary>
		public bool ContextCall { get; set; }

		/// <summary>
		/// Gets the XML element name for this type.
		/// </summary>
		protected override string XmlElementName
		{
			get { return "ActionTemplateFlag"; }
		}

		/// <summary>
		/// Read a XML element from the reader.
		/// </summary>
		/// <param name="reader">The reader object.</param>
		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "Description":
					if (reader.IsEmptyElement)
					{
						Description = string.Empty;
						reader.Read();
					}
					else
					{
						Description = reader.ReadElementContentAsString();
					}
					break;
				case "ApplicationCall":
					if (reader.IsEmptyElement)
					{
						ApplicationCall = false;
						reader.Read();
					}
					else
					{
						ApplicationCall = reader.ReadElementContentAsBoolean();
					}
					break;
				case "WizardCall":
					if (reader.IsEmptyElement)
					{
						WizardCall = false;
						reader.Read();
					}
					else
					{
						WizardCall = reader.ReadElementContentAsBoolean();
					}
					break;
				case "ContextCall":
					if (reader.IsEmptyElement)
					{
						ContextCall = false;
						reader.Read();
					}
					else
					{
						ContextCall = reader.ReadElementContentAsBoolean();
					}
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		/// <summary>
		/// Write XML elements to the writer.
		/// </summary>
		/// <param name="writer">The writer object.</param>
		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);
			if (Description != null)
			{
				writer.WriteStartElement("Description");
				writer.WriteValue(Description);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("ApplicationCall");
			writer.WriteValue(ApplicationCall);
			writer.WriteEndElement();
			writer.WriteStartElement("WizardCall");
			writer.WriteValue(WizardCall);
			writer.WriteEndElement();
			writer.WriteStartElement("ContextCall");
			writer.WriteValue(ContextCall);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Creates a clone of this object (shallow).
		/// </summary>
		/// <returns>The cloned object.</returns>
		protected override object CreateClone()
		{
			return new ActionTemplateFlag(this);
		}

		/// <summary>
		/// Initializes a new instance of the ActionTemplateFlag type
		/// using the values of another instance.
		/// </summary>
		/// <param name="obj">The object that stores the values to copy.</param>
		/// <exception cref="ArgumentNullException"><paramref name="obj"/> is a null reference.</exception>
		protected ActionTemplateFlag(ActionTemplateFlag obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			Description = obj.Description;
			ApplicationCall = obj.ApplicationCall;
			WizardCall = obj.WizardCall;
			ContextCall = obj.ContextCall;
		}
	}
	internal class EntityReaderColumnMapping
	{
		/// <summary>
		/// Gets or sets the index of the column on the database reader. 
		/// </summary>
		public int ColumnIndex { get; set; }

		/// <summary>
		/// Gets or sets the schema info for the column.
		/// </summary>
		public Schema.ColumnSchema Column { get; set; }

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "ColumnIndex: {0}, Column: {1}", ColumnIndex, Column);
		}
	}
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("Process")]
	internal class Process : EntityBase, IHasProcessId
	{
		public const string ItemTypeDataProvider = "data-provider";
		public const string ItemTypeStorage = "storage";
		public const string ItemTypeMetric = "metric";
		public const string ItemTypePhase = "phase";
		public const string ItemTypeConditionActivate = "condition-activate";
		public const string ItemTypeConditionCanActivate = "condition-can-activate";

		public static string ItemTypeToActionOwnerType(string itemType)
		{
			if (itemType == null) return null;
			return "process-" + itemType;
		}

		/// <summary>
		/// Initializes a new instance of the Process type.
		/// </summary>
		public Process()
		{
			HelpTextGroupId = -1;
			HelpTextId = -1;
			ProcessId = -1;
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the flags.
		/// </summary>
		public int Flags { get; set; }

		/// <summary>
		/// Gets or sets the step name.
		/// </summary>
		public string StepName { get; set; }

		/// <summary>
		/// Gets or sets the help text group id.
		/// </summary>
		public int HelpTextGroupId { get; set; }

		/// <summary>
		/// Gets or sets the help text id.
		/// </summary>
		public int HelpTextId { get; set; }

		/// <summary>
		/// Gets or sets the process id.
		/// </summary>
		public int ProcessId { get; set; }

		/// <summary>
		/// Gets or sets the header.
		/// </summary>
		public string Header { get; set; }

		/// <summary>
		/// Gets or sets the items.
		/// </summary>
		public IEntityCollection<ProcessItem> Items { get; set; }

		/// <summary>
		/// Gets the XML element name for this type.
		/// </summary>
		protected override string XmlElementName
		{
			get { return "Process"; }
		}

		/// <summary>
		/// Read a XML element from the reader.
		/// </summary>
		/// <param name="reader">The reader object.</param>
		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "Description":
					if (reader.IsEmptyElement)
					{
						Description = string.Empty;
						reader.Read();
					}
					else
					{
						Description = reader.ReadElementContentAsString();
					}
					break;
				case "Flags":
					if (reader.IsEmptyElement)
					{
						Flags = 0;
						reader.Read();
					}
					else
					{
						Flags = reader.ReadElementContentAsInt();
					}
					break;
				case "StepName":
					if (reader.IsEmptyElement)
					{
						StepName = string.Empty;
						reader.Read();
					}
					else
					{
						StepName = reader.ReadElementContentAsString();
					}
					break;
				case "HelpTextGroupId":
					if (reader.IsEmptyElement)
					{
						HelpTextGroupId = 0;
						reader.Read();
					}
					else
					{
						HelpTextGroupId = reader.ReadElementContentAsInt();
					}
					break;
				case "HelpTextId":
					if (reader.IsEmptyElement)
					{
						HelpTextId = 0;
						reader.Read();
					}
					else
					{
						HelpTextId = reader.ReadElementContentAsInt();
					}
					break;
				case "ProcessId":
					if (reader.IsEmptyElement)
					{
						ProcessId = 0;
						reader.Read();
					}
					else
					{
						ProcessId = reader.ReadElementContentAsInt();
					}
					break;
				case "Header":
					if (reader.IsEmptyElement)
					{
						Header = string.Empty;
						reader.Read();
					}
					else
					{
						Header = reader.ReadElementContentAsString();
					}
					break;
				case "ProcessItemCollection":
					if (Items == null)
						Items = EntityCollection.Create<ProcessItem>();
					EntityXmlTools.Read<ProcessItem>(reader, Items);
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		/// <summary>
		/// Write XML elements to the writer.
		/// </summary>
		/// <param name="writer">The writer object.</param>
		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);
			if (Description != null)
			{
				writer.WriteStartElement("Description");
				writer.WriteValue(Description);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("Flags");
			writer.WriteValue(Flags);
			writer.WriteEndElement();
			if (StepName != null)
			{
				writer.WriteStartElement("StepName");
				writer.WriteValue(StepName);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("HelpTextGroupId");
			writer.WriteValue(HelpTextGroupId);
			writer.WriteEndElement();
			writer.WriteStartElement("HelpTextId");
			writer.WriteValue(HelpTextId);
			writer.WriteEndElement();
			writer.WriteStartElement("ProcessId");
			writer.WriteValue(ProcessId);
			writer.WriteEndElement();
			if (Header != null)
			{
				writer.WriteStartElement("Header");
				writer.WriteValue(Header);
				writer.WriteEndElement();
			}
			EntityXmlTools.Write(writer, Items);
		}

		/// <summary>
		/// Creates a clone of this object (shallow).
		/// </summary>
		/// <returns>The cloned object.</returns>
		protected override object CreateClone()
		{
			return new Process(this);
		}

		/// <summary>
		/// Initializes a new instance of the Process type
		/// using the values of another instance.
		/// </summary>
		/// <param name="obj">The object that stores the values to copy.</param>
		/// <exception cref="ArgumentNullException"><paramref name="obj"/> is a null reference.</exception>
		protected Process(Process obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			Description = obj.Description;
			Flags = obj.Flags;
			StepName = obj.StepName;
			HelpTextGroupId = obj.HelpTextGroupId;
			HelpTextId = obj.HelpTextId;
			ProcessId = obj.ProcessId;
			Header = obj.Header;
			if (obj.Items != null)
			{
				Items = (IEntityCollection<ProcessItem>)obj.Items.Clone();
			}
		}
	}
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("ActionTemplateArgumentType")]
	internal class ActionTemplateArgumentType : EntityBase
	{
		[update.Lib.Contracts.Volatile]
		public override int VerticalId { get { return base.VerticalId; } set { base.VerticalId = value; } }

		/// <summary>
		/// Initializes a new instance of the ActionTemplate_ArgumentType type.
		/// </summary>
		public ActionTemplateArgumentType()
		{
		}
 
		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		public string Description { get; set; }
 
		/// <summary>
		/// Gets or sets the label1.
		/// </summary>
		public string Label1 { get; set; }
 
		/// <summary>
		/// Gets or sets the label2.
		/// </summary>
		public string Label2 { get; set; }
 
		/// <summary>
		/// Gets or sets the label value.
		/// </summary>
		public string LabelValue { get; set; }
 
		/// <summary>
		/// Gets or sets whether the value must be entered.
		/// </summary>
		public bool Must { get; set; }
 
		/// <summary>
		/// Gets or sets whether this value is fixed.
		/// </summary>
		public int IsFixed { get; set; }
 
		/// <summary>
		/// Gets or sets the reference (foreign key) in the other context.
		/// </summary>
		public string Reference { get; set; }

		/// <summary>
		/// Gets the XML element name for this type.
		/// </summary>
		protected override string XmlElementName
		{
			get { return "ActionTemplateArgumentType"; }
		}
 
		/// <summary>
		/// Read a XML element from the reader.
		/// </summary>
		/// <param name="reader">The reader object.</param>
		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "Description":
					if (reader.IsEmptyElement)
					{
						Description = string.Empty;
						reader.Read();
					}
					else
					{
						Description = reader.ReadElementContentAsString();
					}
					break;
				case "Label1":
					if (reader.IsEmptyElement)
					{
						Label1 = string.Empty;
						reader.Read();
					}
					else
					{
						Label1 = reader.ReadElementContentAsString();
					}
					break;
				case "Label2":
					if (reader.IsEmptyElement)
					{
						Label2 = string.Empty;
						reader.Read();
					}
					else
					{
						Label2 = reader.ReadElementContentAsString();
					}
					break;
				case "LabelValue":
					if (reader.IsEmptyElement)
					{
						LabelValue = string.Empty;
						reader.Read();
					}
					else
					{
						LabelValue = reader.ReadElementContentAsString();
					}
					break;
				case "Must":
					if (reader.IsEmptyElement)
					{
						Must = false;
						reader.Read();
					}
					else
					{
						Must = reader.ReadElementContentAsBoolean();
					}
					break;
				case "IsFixed":
					if (reader.IsEmptyElement)
					{
						IsFixed = 0;
						reader.Read();
					}
					else
					{
						IsFixed = reader.ReadElementContentAsInt();
					}
					break;
				case "Reference":
					if (reader.IsEmptyElement)
					{
						Reference = string.Empty;
						reader.Read();
					}
					else
					{
						Reference = reader.ReadElementContentAsString();
					}
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			}
		}
 
		/// <summary>
		/// Write XML elements to the writer.
		/// </summary>
		/// <param name="writer">The writer object.</param>
		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);
			if (Description != null)
			{
				writer.WriteStartElement("Description");
				writer.WriteValue(Description);
				writer.WriteEndElement();
			}
			if (Label1 != null)
			{
				writer.WriteStartElement("Label1");
				writer.WriteValue(Label1);
				writer.WriteEndElement();
			}
			if (Label2 != null)
			{
				writer.WriteStartElement("Label2");
				writer.WriteValue(Label2);
				writer.WriteEndElement();
			}
			if (LabelValue != null)
			{
				writer.WriteStartElement("LabelValue");
				writer.WriteValue(LabelValue);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("Must");
			writer.WriteValue(Must);
			writer.WriteEndElement();
			writer.WriteStartElement("IsFixed");
			writer.WriteValue(IsFixed);
			writer.WriteEndElement();
			if (Reference != null)
			{
				writer.WriteStartElement("Reference");
				writer.WriteValue(Reference);
				writer.WriteEndElement();
			}
		}
 
		/// <summary>
		/// Creates a clone of this object (shallow).
		/// </summary>
		/// <returns>The cloned object.</returns>
		protected override object CreateClone()
		{
			return new ActionTemplateArgumentType(this);
		}
 
		/// <summary>
		/// Initializes a new instance of the ActionTemplate_ArgumentType type
		/// using the values of another instance.
		/// </summary>
		/// <param name="obj">The object that stores the values to copy.</param>
		/// <exception cref="ArgumentNullException"><paramref name="obj"/> is a null reference.</exception>
		protected ActionTemplateArgumentType(ActionTemplateArgumentType obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			Description = obj.Description;
			Label1 = obj.Label1;
			Label2 = obj.Label2;
			LabelValue = obj.LabelValue;
			Must = obj.Must;
			IsFixed = obj.IsFixed;
			Reference = obj.Reference;
		}
	}
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("Image")]
	internal class Image : EntityBase
	{
		[update.Lib.Contracts.Volatile]
		public override int VerticalId { get { return base.VerticalId; } set { base.VerticalId = value; } }

		/// <summary>
		/// Initializes a new instance of the Image type.
		/// </summary>
		public Image()
		{
			TextGroupId = -1;
			TextId = -1;
		}

		/// <summary>
		/// Gets or sets the file name.
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		/// Gets or sets the text group id.
		/// </summary>
		public int TextGroupId { get; set; }

		/// <summary>
		/// Gets or sets the text id.
		/// </summary>
		public int TextId { get; set; }

		/// <summary>
		/// Gets the XML element name for this type.
		/// </summary>
		protected override string XmlElementName
		{
			get { return "Image"; }
		}

		/// <summary>
		/// Read a XML element from the reader.
		/// </summary>
		/// <param name="reader">The reader object.</param>
		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "FileName":
					if (reader.IsEmptyElement)
					{
						FileName = string.Empty;
						reader.Read();
					}
					else
					{
						FileName = reader.ReadElementContentAsString();
					}
					break;
				case "TextGroupId":
					if (reader.IsEmptyElement)
					{
						TextGroupId = 0;
						reader.Read();
					}
					else
					{
						TextGroupId = reader.ReadElementContentAsInt();
					}
					break;
				case "TextId":
					if (reader.IsEmptyElement)
					{
						TextId = 0;
						reader.Read();
					}
					else
					{
						TextId = reader.ReadElementContentAsInt();
					}
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		/// <summary>
		/// Write XML elements to the writer.
		/// </summary>
		/// <param name="writer">The writer object.</param>
		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);
			if (FileName != null)
			{
				writer.WriteStartElement("FileName");
				writer.WriteValue(FileName);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("TextGroupId");
			writer.WriteValue(TextGroupId);
			writer.WriteEndElement();
			writer.WriteStartElement("TextId");
			writer.WriteValue(TextId);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Creates a clone of this object (shallow).
		/// </summary>
		/// <returns>The cloned object.</returns>
		protected override object CreateClone()
		{
			return new Image(this);
		}

		/// <summary>
		/// Initializes a new instance of the Image type
		/// using the values of another instance.
		/// </summary>
		/// <param name="obj">The object that stores the values to copy.</param>
		/// <exception cref="ArgumentNullException"><paramref name="obj"/> is a null reference.</exception>
		protected Image(Image obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			FileName = obj.FileName;
			TextGroupId = obj.TextGroupId;
			TextId = obj.TextId;
		}
	}

	#region Entity collections

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	internal static class EntityCollection
	{
		private sealed class DefaultEntityCollection<T> : EntityCollection<T>
			where T : EntityBase, new()
		{
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static EntityCollection()
		{
			_creators[typeof(Header)] = () => new HeaderCollection();
			_creators[typeof(Link)] = () => new LinkCollection();
			_creators[typeof(MenuItem)] = () => new MenuItemCollection();
			_creators[typeof(SearchAndList)] = () => new SearchAndListCollection();
		}

		private static readonly IDictionary<Type, Func<object>> _creators = new Dictionary<Type, Func<object>>();

		public static IEntityCollection<T> Create<T>()
			where T : EntityBase, new()
		{
			Func<object> creator;
			if (_creators.TryGetValue(typeof(T), out creator))
				return (IEntityCollection<T>)creator();
			return new DefaultEntityCollection<T>();
		}

		public static IEntityCollection<T> Create<T>(IEnumerable<T> initialEntities)
			where T : EntityBase, new()
		{
			IEntityCollection<T> entities = Create<T>();
			if (initialEntities != null)
			{
				foreach (T entity in initialEntities)
				{
					entities.Add(entity);
				}
			}
			return entities;
		}

		public static IEntityCollection<T> Wrap<T>(IEnumerable<T> initialEntities)
			where T : EntityBase, new()
		{
			return initialEntities == null ? null : Create<T>(initialEntities);
		}

		public static IEntityCollection Create(Type type)
		{
			Func<object> creator;
			if (!_creators.TryGetValue(type, out creator))
			{
				lock (_creators)
				{
					creator = update.Lib.Reflection.ReflectionTools.BuildInstanceCreator(typeof(DefaultEntityCollection<>).MakeGenericType(type));
					_creators[type] = creator;
				}
			}
			return (IEntityCollection)creator();
		}

		public static IEntityCollection Create(Type type, IEnumerable<EntityBase> initialEntities)
		{
			IEntityCollection entities = Create(type);
			if (initialEntities != null)
			{
				foreach (EntityBase entity in initialEntities)
				{
					entities.Add(entity);
				}
			}
			return entities;
		}
	}

	#endregion
}

#pragma warning restore 1591
