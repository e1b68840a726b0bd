using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;

using update.Lib;

namespace update.Configuration.Entities
{
	#region Assistance classes

	internal class TextGroupTextCollection : IList<TextGroupText>
	{

		private readonly List<TextGroupText> _texts = new List<TextGroupText>();

		// IEnumerable<TextGroupText> and IEnumerable

		public IEnumerator<TextGroupText> GetEnumerator()
		{
			return _texts.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return ((System.Collections.IEnumerable)_texts).GetEnumerator();
		}

		// ICollection<TextGroupText>

		public void Add(TextGroupText item)
		{
			if (item == null)
				throw new ArgumentNullException("item");
			if (item.Id < 0)
				throw new ArgumentException("The id must not be < 0!", "item");

			AssertCapacity(item.Index + 1);
			_texts[item.Index] = item;
		}

		public void Clear()
		{
			_texts.Clear();
		}

		public bool Contains(TextGroupText item)
		{
			return _texts.Contains(item);
		}

		public void CopyTo(TextGroupText[] array, int arrayIndex)
		{
			_texts.CopyTo(array, arrayIndex);
		}

		public bool Remove(TextGroupText item)
		{
			return _texts.Remove(item);
		}

		public int Count
		{
			get { return _texts.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		// IList<TextGroupText>

		public void Add(TextGroup item)
		{
			if (item == null)
				return;
			if (item.Texts == null)
				return;
			if (item.Texts.Count <= 0)
				return;

			foreach (TextGroupText t in item.Texts)
				Add(t);
		}

		public void Add(IEnumerable<TextGroupText> items)
		{
			if (items == null)
				return;

			foreach (TextGroupText t in items)
			{
				if (t == null)
					continue;

				Add(t);
			}
		}

		public void Add(IEnumerable<TextGroupCustomText> items)
		{
			if (items == null)
				return;

			int defaultTextIndex = -1;

			foreach (TextGroupCustomText lt in items)
			{
				int index = lt.Index;
				AssertCapacity(index + 1);

				if (lt.LanguageId < 0)
				{
					// texts without a language are legacy and always the default text

					TextGroupText existing = _texts[index];
					if (existing != null)
					{
						TextGroupText text = (TextGroupText)existing.Clone();
						text.DefaultText = lt.Text; // set default text
						text.ClearLanguageTexts(); // remove any language-specific texts
						_texts[index] = text;
					}

					defaultTextIndex = index;
					continue;
				}

				if (index == defaultTextIndex && _texts[index] != null)
				{
					// this is a language-specific text to an existing index (the current index is equal to the last default text index)
					_texts[index].SetTextForLanguage(lt.LanguageId, lt.Text);
					continue;
				}

				TextGroupText e = _texts[index];
				if (e != null)
				{
					e = (TextGroupText)e.Clone(); // need to clone, since '_texts' contains also a "shallow copy" of the entity (but we don't want to change an entity's original list of texts)
					e.SetTextForLanguage(lt.LanguageId, lt.Text);
					_texts[index] = e; // overwrite shallow copy
				}
			}
		}

		public int IndexOf(TextGroupText item)
		{
			return _texts.IndexOf(item);
		}

		public void Insert(int index, TextGroupText item)
		{
			if (item != null)
			{
				if (index != item.Index)
					throw new ArgumentException("The insertion index must match property 'Index' of the textgroup text.");
			}

			_texts.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			_texts.RemoveAt(index);
		}

		public TextGroupText this[int index]
		{
			get { return _texts[index]; }
			set
			{
				if (value != null)
				{
					if (value.Index != index)
						throw new ArgumentException("The index of the item must match property 'Index' of the textgroup text.");
				}

				_texts[index] = value;
			}
		}

		public void CloneFrom(IEnumerable<TextGroupText> other)
		{
			if (other == null)
				throw new ArgumentNullException("other");

			_texts.Clear();

			foreach (TextGroupText s in other)
				_texts.Add(s == null ? null : (TextGroupText)s.Clone());
		}

		private void AssertCapacity(int capacity)
		{
			while (_texts.Count < capacity)
				_texts.Add(null);
		}
	}
	#endregion

	#region Timeline

	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("Timeline")]
	internal class Timeline : EntityBase
	{
		public Timeline()
		{
		}

		public string Description { get; set; }

		public IEntityCollection<TimelineInfoArea> InfoAreas { get; set; }

		protected override string XmlElementName
		{
			get
			{
				return "Timeline";
			}
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "Description":
					if (reader.IsEmptyElement)
					{
						this.Description = string.Empty;
						reader.Read();
					}
					else
					{
					this.Description = reader.ReadElementContentAsString();
					}
					break;
				case "TimelineInfoAreaCollection":
					if (this.InfoAreas == null)
					{
						this.InfoAreas = EntityCollection.Create<TimelineInfoArea>();
					}
					EntityXmlTools.Read<TimelineInfoArea>(reader, this.InfoAreas, null);
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);
			if (this.Description != null)
			{
				writer.WriteStartElement("Description");
				writer.WriteValue(Description);
				writer.WriteEndElement();
			}
			EntityXmlTools.Write<TimelineInfoArea>(writer, this.InfoAreas);
		}

		protected override object CreateClone()
		{
			return new Timeline(this);
		}

		protected Timeline(Timeline obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			this.Description = obj.Description;
			if (obj.InfoAreas != null)
			{
				this.InfoAreas = (IEntityCollection<TimelineInfoArea>)obj.InfoAreas.Clone();
			}
		}
	}

	#endregion

	#region TimelineInfoAreaCriteria

	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("TimelineInfoAreaCriteria")]
	internal class TimelineInfoAreaCriteria : EntityBase
	{
		public TimelineInfoAreaCriteria()
		{
			this.CatalogValueIdFrom = -1;
		}

		public int TimelineId { get; set; }

		public int InfoAreaId { get; set; }

		public string CriteraType { get; set; }

		public string ImageName { get; set; }

		public string Style { get; set; }

		public int FieldId { get; set; }

		public string ComparisonOperator { get; set; }

		public string ValueFrom { get; set; }

		public string ValueTo { get; set; }

		public int CatalogValueIdFrom { get; set; }

		protected override string XmlElementName
		{
			get
			{
				return "TimelineInfoAreaCriteria";
			}
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "TimelineId":
					if (reader.IsEmptyElement)
					{
						this.TimelineId = 0;
						reader.Read();
					}
					else
					{
					this.TimelineId = reader.ReadElementContentAsInt();
					}
					break;
				case "InfoAreaId":
					if (reader.IsEmptyElement)
					{
						this.InfoAreaId = 0;
						reader.Read();
					}
					else
					{
					this.InfoAreaId = reader.ReadElementContentAsInt();
					}
					break;
				case "CriteraType":
					if (reader.IsEmptyElement)
					{
						this.CriteraType = string.Empty;
						reader.Read();
					}
					else
					{
					this.CriteraType = reader.ReadElementContentAsString();
					}
					break;
				case "ImageName":
					if (reader.IsEmptyElement)
					{
						this.ImageName = string.Empty;
						reader.Read();
					}
					else
					{
					this.ImageName = reader.ReadElementContentAsString();
					}
					break;
				case "Style":
					if (reader.IsEmptyElement)
					{
						this.Style = string.Empty;
						reader.Read();
					}
					else
					{
					this.Style = reader.ReadElementContentAsString();
					}
					break;
				case "FieldId":
					if (reader.IsEmptyElement)
					{
						this.FieldId = 0;
						reader.Read();
					}
					else
					{
					this.FieldId = reader.ReadElementContentAsInt();
					}
					break;
				case "ComparisonOperator":
					if (reader.IsEmptyElement)
					{
						this.ComparisonOperator = string.Empty;
						reader.Read();
					}
					else
					{
					this.ComparisonOperator = reader.ReadElementContentAsString();
					}
					break;
				case "ValueFrom":
					if (reader.IsEmptyElement)
					{
						this.ValueFrom = string.Empty;
						reader.Read();
					}
					else
					{
					this.ValueFrom = reader.ReadElementContentAsString();
					}
					break;
				case "ValueTo":
					if (reader.IsEmptyElement)
					{
						this.ValueTo = string.Empty;
						reader.Read();
					}
					else
					{
					this.ValueTo = reader.ReadElementContentAsString();
					}
					break;
				case "CatalogValueIdFrom":
					if (reader.IsEmptyElement)
					{
						this.CatalogValueIdFrom = 0;
						reader.Read();
					}
					else
					{
					this.CatalogValueIdFrom = reader.ReadElementContentAsInt();
					}
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);
			writer.WriteStartElement("TimelineId");
			writer.WriteValue(TimelineId);
			writer.WriteEndElement();
			writer.WriteStartElement("InfoAreaId");
			writer.WriteValue(InfoAreaId);
			writer.WriteEndElement();
			if (this.CriteraType != null)
			{
				writer.WriteStartElement("CriteraType");
				writer.WriteValue(CriteraType);
				writer.WriteEndElement();
			}
			if (this.ImageName != null)
			{
				writer.WriteStartElement("ImageName");
				writer.WriteValue(ImageName);
				writer.WriteEndElement();
			}
			if (this.Style != null)
			{
				writer.WriteStartElement("Style");
				writer.WriteValue(Style);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("FieldId");
			writer.WriteValue(FieldId);
			writer.WriteEndElement();
			if (this.ComparisonOperator != null)
			{
				writer.WriteStartElement("ComparisonOperator");
				writer.WriteValue(ComparisonOperator);
				writer.WriteEndElement();
			}
			if (this.ValueFrom != null)
			{
				writer.WriteStartElement("ValueFrom");
				writer.WriteValue(ValueFrom);
				writer.WriteEndElement();
			}
			if (this.ValueTo != null)
			{
				writer.WriteStartElement("ValueTo");
				writer.WriteValue(ValueTo);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("CatalogValueIdFrom");
			writer.WriteValue(CatalogValueIdFrom);
			writer.WriteEndElement();
		}

		protected override object CreateClone()
		{
			return new TimelineInfoAreaCriteria(this);
		}

		protected TimelineInfoAreaCriteria(TimelineInfoAreaCriteria obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			this.TimelineId = obj.TimelineId;
			this.InfoAreaId = obj.InfoAreaId;
			this.CriteraType = obj.CriteraType;
			this.ImageName = obj.ImageName;
			this.Style = obj.Style;
			this.FieldId = obj.FieldId;
			this.ComparisonOperator = obj.ComparisonOperator;
			this.ValueFrom = obj.ValueFrom;
			this.ValueTo = obj.ValueTo;
			this.CatalogValueIdFrom = obj.CatalogValueIdFrom;
		}
	}

	#endregion

	#region TimelineInfoArea

	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("TimelineInfoArea")]
	internal class TimelineInfoArea : EntityBase
	{
		public TimelineInfoArea()
		{
			this.LinkId = -1;
		}

		public int TimelineId { get; set; }

		public int TableId { get; set; }

		public int DateFieldId { get; set; }

		public string FilterName { get; set; }

		public int LinkId { get; set; }

		public IEntityCollection<TimelineInfoAreaCriteria> Criteria { get; set; }

		protected override string XmlElementName
		{
			get
			{
				return "TimelineInfoArea";
			}
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "TimelineId":
					if (reader.IsEmptyElement)
					{
						this.TimelineId = 0;
						reader.Read();
					}
					else
					{
					this.TimelineId = reader.ReadElementContentAsInt();
					}
					break;
				case "TableId":
					if (reader.IsEmptyElement)
					{
						this.TableId = 0;
						reader.Read();
					}
					else
					{
					this.TableId = reader.ReadElementContentAsInt();
					}
					break;
				case "DateFieldId":
					if (reader.IsEmptyElement)
					{
						this.DateFieldId = 0;
						reader.Read();
					}
					else
					{
					this.DateFieldId = reader.ReadElementContentAsInt();
					}
					break;
				case "FilterName":
					if (reader.IsEmptyElement)
					{
						this.FilterName = string.Empty;
						reader.Read();
					}
					else
					{
					this.FilterName = reader.ReadElementContentAsString();
					}
					break;
				case "LinkId":
					if (reader.IsEmptyElement)
					{
						this.LinkId = 0;
						reader.Read();
					}
					else
					{
					this.LinkId = reader.ReadElementContentAsInt();
					}
					break;
				case "TimelineInfoAreaCriteriaCollection":
					if (this.Criteria == null)
					{
						this.Criteria = EntityCollection.Create<TimelineInfoAreaCriteria>();
					}
					EntityXmlTools.Read<TimelineInfoAreaCriteria>(reader, this.Criteria, null);
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);
			writer.WriteStartElement("TimelineId");
			writer.WriteValue(TimelineId);
			writer.WriteEndElement();
			writer.WriteStartElement("TableId");
			writer.WriteValue(TableId);
			writer.WriteEndElement();
			writer.WriteStartElement("DateFieldId");
			writer.WriteValue(DateFieldId);
			writer.WriteEndElement();
			if (this.FilterName != null)
			{
				writer.WriteStartElement("FilterName");
				writer.WriteValue(FilterName);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("LinkId");
			writer.WriteValue(LinkId);
			writer.WriteEndElement();
			EntityXmlTools.Write<TimelineInfoAreaCriteria>(writer, this.Criteria);
		}

		protected override object CreateClone()
		{
			return new TimelineInfoArea(this);
		}

		protected TimelineInfoArea(TimelineInfoArea obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			this.TimelineId = obj.TimelineId;
			this.TableId = obj.TableId;
			this.DateFieldId = obj.DateFieldId;
			this.FilterName = obj.FilterName;
			this.LinkId = obj.LinkId;
			if (obj.Criteria != null)
			{
				this.Criteria = (IEntityCollection<TimelineInfoAreaCriteria>)obj.Criteria.Clone();
			}
		}
	}

	#endregion

	#region TreeView

	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("TreeView")]
	internal class TreeView : EntityBase
	{
		public TreeView()
		{
			this.TableId = -1;
		}

		public int TableId { get; set; }

		public string AttributeListName { get; set; }

		public string Description { get; set; }

		public IEntityCollection<TreeViewNode> Nodes { get; set; }

		protected override string XmlElementName
		{
			get
			{
				return "TreeView";
			}
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "TableId":
					if (reader.IsEmptyElement)
					{
						this.TableId = 0;
						reader.Read();
					}
					else
					{
					this.TableId = reader.ReadElementContentAsInt();
					}
					break;
				case "AttributeListName":
					if (reader.IsEmptyElement)
					{
						this.AttributeListName = string.Empty;
						reader.Read();
					}
					else
					{
					this.AttributeListName = reader.ReadElementContentAsString();
					}
					break;
				case "Description":
					if (reader.IsEmptyElement)
					{
						this.Description = string.Empty;
						reader.Read();
					}
					else
					{
					this.Description = reader.ReadElementContentAsString();
					}
					break;
				case "TreeViewNodeCollection":
					if (this.Nodes == null)
					{
						this.Nodes = EntityCollection.Create<TreeViewNode>();
					}
					EntityXmlTools.Read<TreeViewNode>(reader, this.Nodes, null);
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);
			writer.WriteStartElement("TableId");
			writer.WriteValue(TableId);
			writer.WriteEndElement();
			if (this.AttributeListName != null)
			{
				writer.WriteStartElement("AttributeListName");
				writer.WriteValue(AttributeListName);
				writer.WriteEndElement();
			}
			if (this.Description != null)
			{
				writer.WriteStartElement("Description");
				writer.WriteValue(Description);
				writer.WriteEndElement();
			}
			EntityXmlTools.Write<TreeViewNode>(writer, this.Nodes);
		}

		protected override object CreateClone()
		{
			return new TreeView(this);
		}

		protected TreeView(TreeView obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			this.TableId = obj.TableId;
			this.AttributeListName = obj.AttributeListName;
			this.Description = obj.Description;
			if (obj.Nodes != null)
			{
				this.Nodes = (IEntityCollection<TreeViewNode>)obj.Nodes.Clone();
			}
		}
	}

	#endregion

	#region Query

	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("Query")]
	internal class Query : EntityBase, IHasProcessId, ILazyLoadableEntity
	{
		public const Int32 OptionReadOnly = 0x100;
		public const Int32 OptionInvisibleInList = 0x200;
		public const Int32 OptionClientQuery = 0x400;
		public const Int32 OptionShowAtStart = 0x800;
		public const Int32 OptionEnableHints = 0x1000;
		public const Int32 OptionDisabledHints = 0x2000;

		public Query()
		{
			this.TableId = -1;
			this.ProcessId = -1;
			this.TextGroupId = -1;
			this.TextId = -1;
		}

		public int TableId { get; set; }

		public int Options { get; set; }

		public DateTime CreationTime { get; set; }

		public DateTime LastWriteTime { get; set; }

		public string UserName { get; set; }

		public int ProcessId { get; set; }

		public int TextGroupId { get; set; }

		public int TextId { get; set; }

		public string Description { get; set; }

    public int MigrationVersion { get; set; }

		public IEntityCollection<QueryInfoArea> InfoAreas { get; set; }

		protected override string XmlElementName
		{
			get
			{
				return "Query";
			}
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "TableId":
					if (reader.IsEmptyElement)
					{
						this.TableId = 0;
						reader.Read();
					}
					else
					{
					this.TableId = reader.ReadElementContentAsInt();
					}
					break;
				case "Options":
					if (reader.IsEmptyElement)
					{
						this.Options = 0;
						reader.Read();
					}
					else
					{
					this.Options = reader.ReadElementContentAsInt();
					}
					break;
				case "CreationTime":
					if (reader.IsEmptyElement)
					{
						this.CreationTime = DateTime.MinValue;
						reader.Read();
					}
					else
					{
					this.CreationTime = reader.ReadElementContentAsDateTime();
					}
					break;
				case "LastWriteTime":
					if (reader.IsEmptyElement)
					{
						this.LastWriteTime = DateTime.MinValue;
						reader.Read();
					}
					else
					{
					this.LastWriteTime = reader.ReadElementContentAsDateTime();
					}
					break;
				case "UserName":
					if (reader.IsEmptyElement)
					{
						this.UserName = string.Empty;
						reader.Read();
					}
					else
					{
					this.UserName = reader.ReadElementContentAsString();
					}
					break;
				case "ProcessId":
					if (reader.IsEmptyElement)
					{
						this.ProcessId = 0;
						reader.Read();
					}
					else
					{
					this.ProcessId = reader.ReadElementContentAsInt();
					}
					break;
				case "TextGroupId":
					if (reader.IsEmptyElement)
					{
						this.TextGroupId = 0;
						reader.Read();
					}
					else
					{
					this.TextGroupId = reader.ReadElementContentAsInt();
					}
					break;
				case "TextId":
					if (reader.IsEmptyElement)
					{
						this.TextId = 0;
						reader.Read();
					}
					else
					{
					this.TextId = reader.ReadElementContentAsInt();
					}
					break;
				case "Description":
					if (reader.IsEmptyElement)
					{
						this.Description = string.Empty;
						reader.Read();
					}
					else
					{
					this.Description = reader.ReadElementContentAsString();
					}
					break;
				case "MigrationVersion":
                    if (reader.IsEmptyElement)
					{
						this.MigrationVersion = 0;
						reader.Read();
					}
					else
					{
                        Int32 migrationVersion = 0;
                        if (Int32.TryParse(reader.ReadElementContentAsString(), out migrationVersion)) MigrationVersion = migrationVersion;
                        else this.MigrationVersion = 0;
					}
					break;
				case "QueryInfoAreaCollection":
					if (this.InfoAreas == null)
					{
						this.InfoAreas = EntityCollection.Create<QueryInfoArea>();
					}
					EntityXmlTools.Read<QueryInfoArea>(reader, this.InfoAreas, null);
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);
			writer.WriteStartElement("TableId");
			writer.WriteValue(TableId);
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
			if (this.UserName != null)
			{
				writer.WriteStartElement("UserName");
				writer.WriteValue(UserName);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("ProcessId");
			writer.WriteValue(ProcessId);
			writer.WriteEndElement();
			writer.WriteStartElement("TextGroupId");
			writer.WriteValue(TextGroupId);
			writer.WriteEndElement();
			writer.WriteStartElement("TextId");
			writer.WriteValue(TextId);
			writer.WriteEndElement();
			if (this.Description != null)
			{
				writer.WriteStartElement("Description");
				writer.WriteValue(Description);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("MigrationVersion");
			writer.WriteValue(MigrationVersion);
			writer.WriteEndElement();
			EntityXmlTools.Write<QueryInfoArea>(writer, this.InfoAreas);
		}

		protected override object CreateClone()
		{
			return new Query(this);
		}

		protected Query(Query obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			this.TableId = obj.TableId;
			this.Options = obj.Options;
			this.CreationTime = obj.CreationTime;
			this.LastWriteTime = obj.LastWriteTime;
			this.UserName = obj.UserName;
			this.ProcessId = obj.ProcessId;
			this.TextGroupId = obj.TextGroupId;
			this.TextId = obj.TextId;
			this.Description = obj.Description;
			this.MigrationVersion = obj.MigrationVersion;
			if (obj.InfoAreas != null)
			{
				this.InfoAreas = (IEntityCollection<QueryInfoArea>)obj.InfoAreas.Clone();
			}
		}

		#region ILazyLoadableEntity

		public bool IsLoaded
		{
			get { return this.InfoAreas != null; }
		}

		#endregion
		
		public void InheritIds()
		{
			if (this.InfoAreas == null)
				return;

			foreach (var i in this.InfoAreas)
				i.InheritIds(this);
		}
	}

	#endregion

	#region QueryFilterValue


	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("QueryFilterValue")]
	internal class QueryFilterValue : EntityBase
	{
		public QueryFilterValue()
		{
			this.NumericValue = -1;
			this.CatalogValueId = -1;
			this.FieldId = -1;
		}

		public int QueryId { get; set; }

		public int QueryInfoAreaId { get; set; }

		public int QueryFilterId { get; set; }

		public int QueryFilterValueId { get; set; }

		public string Value { get; set; }

		public bool IsParameter { get; set; }

		public int NumericValue { get; set; }

		public int CatalogValueId { get; set; }

		public int FieldId { get; set; }

		protected override string XmlElementName
		{
			get
			{
				return "QueryFilterValue";
			}
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "QueryId":
					if (reader.IsEmptyElement)
					{
						this.QueryId = 0;
						reader.Read();
					}
					else
					{
					this.QueryId = reader.ReadElementContentAsInt();
					}
					break;
				case "QueryInfoAreaId":
					if (reader.IsEmptyElement)
					{
						this.QueryInfoAreaId = 0;
						reader.Read();
					}
					else
					{
					this.QueryInfoAreaId = reader.ReadElementContentAsInt();
					}
					break;
				case "QueryFilterId":
					if (reader.IsEmptyElement)
					{
						this.QueryFilterId = 0;
						reader.Read();
					}
					else
					{
					this.QueryFilterId = reader.ReadElementContentAsInt();
					}
					break;
				case "QueryFilterValueId":
					if (reader.IsEmptyElement)
					{
						this.QueryFilterValueId = 0;
						reader.Read();
					}
					else
					{
					this.QueryFilterValueId = reader.ReadElementContentAsInt();
					}
					break;
				case "Value":
					if (reader.IsEmptyElement)
					{
						this.Value = string.Empty;
						reader.Read();
					}
					else
					{
					this.Value = reader.ReadElementContentAsString();
					}
					break;
				case "IsParameter":
					if (reader.IsEmptyElement)
					{
						this.IsParameter = false;
						reader.Read();
					}
					else
					{
					this.IsParameter = reader.ReadElementContentAsBoolean();
					}
					break;
				case "NumericValue":
					if (reader.IsEmptyElement)
					{
						this.NumericValue = 0;
						reader.Read();
					}
					else
					{
					this.NumericValue = reader.ReadElementContentAsInt();
					}
					break;
				case "CatalogValueId":
					if (reader.IsEmptyElement)
					{
						this.CatalogValueId = 0;
						reader.Read();
					}
					else
					{
					this.CatalogValueId = reader.ReadElementContentAsInt();
					}
					break;
				case "FieldId":
					if (reader.IsEmptyElement)
					{
						this.FieldId = 0;
						reader.Read();
					}
					else
					{
					this.FieldId = reader.ReadElementContentAsInt();
					}
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);
			writer.WriteStartElement("QueryId");
			writer.WriteValue(QueryId);
			writer.WriteEndElement();
			writer.WriteStartElement("QueryInfoAreaId");
			writer.WriteValue(QueryInfoAreaId);
			writer.WriteEndElement();
			writer.WriteStartElement("QueryFilterId");
			writer.WriteValue(QueryFilterId);
			writer.WriteEndElement();
			writer.WriteStartElement("QueryFilterValueId");
			writer.WriteValue(QueryFilterValueId);
			writer.WriteEndElement();
			if (this.Value != null)
			{
				writer.WriteStartElement("Value");
				writer.WriteValue(Value);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("IsParameter");
			writer.WriteValue(IsParameter);
			writer.WriteEndElement();
			writer.WriteStartElement("NumericValue");
			writer.WriteValue(NumericValue);
			writer.WriteEndElement();
			writer.WriteStartElement("CatalogValueId");
			writer.WriteValue(CatalogValueId);
			writer.WriteEndElement();
			writer.WriteStartElement("FieldId");
			writer.WriteValue(FieldId);
			writer.WriteEndElement();
		}

		protected override object CreateClone()
		{
			return new QueryFilterValue(this);
		}

		protected QueryFilterValue(QueryFilterValue obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			this.QueryId = obj.QueryId;
			this.QueryInfoAreaId = obj.QueryInfoAreaId;
			this.QueryFilterId = obj.QueryFilterId;
			this.QueryFilterValueId = obj.QueryFilterValueId;
			this.Value = obj.Value;
			this.IsParameter = obj.IsParameter;
			this.NumericValue = obj.NumericValue;
			this.CatalogValueId = obj.CatalogValueId;
			this.FieldId = obj.FieldId;
		}
	}

	#endregion

}
