#pragma warning disable 1591

namespace update.Configuration.Entities
{
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using System.Xml;
	using System.Runtime.CompilerServices;
	using System.Linq;
	using update.Configuration.Contracts;
	using update.Configuration.Contracts.Maintenance;
	using update.Lib;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Annotations;

	// Generated from: ExpandParentTable
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	[ConfigurationEntity("ExpandParentTable")]
	internal class ExpandParentTable : EntityBase
	{
	    #region Construction
	    public ExpandParentTable()
	    {
	    }
	    #endregion         
		
		#region Properties
		public Int32 ExpandParentTableId { get; set; } 		
   		public Int32 ParentTableId { get; set; } 		
   		public Int32 ExpandId { get; set; } 		
   		public String RelationName { get; set; } 		
   		public String TableCaptionName { get; set; } 		
   		public Int32 LinkId { get; set; } 		
        #endregion
        
        #region Xml Serialization
		protected override string XmlElementName { get { return "ExpandParentTable"; } }
		protected override void ReadXmlElement(System.Xml.XmlReader reader)
		{
   		    switch (reader.Name) {
   				case "ExpandParentTableId":
   				{
   					if (reader.IsEmptyElement) {
   						ExpandParentTableId = default(Int32);
   						reader.Read();
   					} else {
   						ExpandParentTableId = reader.ReadElementContentAsInt();
   					}
   				}
   				break;
   				case "ParentTableId":
   				{
   					if (reader.IsEmptyElement) {
   						ParentTableId = default(Int32);
   						reader.Read();
   					} else {
   						ParentTableId = reader.ReadElementContentAsInt();
   					}
   				}
   				break;
   				case "ExpandId":
   				{
   					if (reader.IsEmptyElement) {
   						ExpandId = default(Int32);
   						reader.Read();
   					} else {
   						ExpandId = reader.ReadElementContentAsInt();
   					}
   				}
   				break;
   				case "RelationName":
   				{
   					if (reader.IsEmptyElement) {
   						RelationName = string.Empty;
   						reader.Read();
   					} else {
   						RelationName = reader.ReadElementContentAsString();
   					}
   				}
   				break;
   				case "TableCaptionName":
   				{
   					if (reader.IsEmptyElement) {
   						TableCaptionName = string.Empty;
   						reader.Read();
   					} else {
   						TableCaptionName = reader.ReadElementContentAsString();
   					}
   				}
   				break;
   				case "LinkId":
   				{
   					if (reader.IsEmptyElement) {
   						LinkId = default(Int32);
   						reader.Read();
   					} else {
   						LinkId = reader.ReadElementContentAsInt();
   					}
   				}
   				break;
   				default: base.ReadXmlElement(reader); break;
   			}
		}
	
		protected override void WriteXmlElements(System.Xml.XmlWriter writer)
		{
			base.WriteXmlElements(writer);
		    writer.WriteStartElement("ExpandParentTableId");
   			writer.WriteValue(ExpandParentTableId);
  			writer.WriteEndElement();
		    writer.WriteStartElement("ParentTableId");
   			writer.WriteValue(ParentTableId);
  			writer.WriteEndElement();
		    writer.WriteStartElement("ExpandId");
   			writer.WriteValue(ExpandId);
  			writer.WriteEndElement();			if (RelationName != null) {
			    writer.WriteStartElement("RelationName");
	   			writer.WriteValue(RelationName);
    	  		writer.WriteEndElement();
    		}
    		if (TableCaptionName != null) {
			    writer.WriteStartElement("TableCaptionName");
	   			writer.WriteValue(TableCaptionName);
    	  		writer.WriteEndElement();
    		}
		    writer.WriteStartElement("LinkId");
   			writer.WriteValue(LinkId);
  			writer.WriteEndElement();
		}		
		#endregion

		#region Cloning
        protected override object CreateClone()
        {
			return new ExpandParentTable(this);
        }
        
        protected ExpandParentTable(ExpandParentTable obj)
            : base(obj)
        {
		    if (obj == null) {
				throw new ArgumentNullException("obj");
			}
			
			this.ExpandParentTableId = obj.ExpandParentTableId;
			this.ParentTableId = obj.ParentTableId;
			this.ExpandId = obj.ExpandId;
			this.RelationName = obj.RelationName;
			this.TableCaptionName = obj.TableCaptionName;
			this.LinkId = obj.LinkId;
        }
		#endregion
    }
    
	// Generated from: ExpandCondition
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	[ConfigurationEntity("ExpandCondition")]
	internal class ExpandCondition : EntityBase
	{
	    #region Construction
	    public ExpandCondition()
	    {
	    	CatalogValueId = (-1);
	    }
	    #endregion         
		
		#region Properties
		public Int32 ExpandId { get; set; } 		
   		public Int32 ExpandConditionId { get; set; } 		
   		public Int32 FieldId { get; set; } 		
   		public String FieldValue { get; set; } 		
   		public String ComparisonOperator { get; set; } 		
   		public String AlternateExpandName { get; set; } 		
   		public Int32 CatalogValueId { get; set; } 		
        #endregion
        
        #region Xml Serialization
		protected override string XmlElementName { get { return "ExpandCondition"; } }
		protected override void ReadXmlElement(System.Xml.XmlReader reader)
		{
   		    switch (reader.Name) {
   				case "ExpandId":
   				{
   					if (reader.IsEmptyElement) {
   						ExpandId = default(Int32);
   						reader.Read();
   					} else {
   						ExpandId = reader.ReadElementContentAsInt();
   					}
   				}
   				break;
   				case "ExpandConditionId":
   				{
   					if (reader.IsEmptyElement) {
   						ExpandConditionId = default(Int32);
   						reader.Read();
   					} else {
   						ExpandConditionId = reader.ReadElementContentAsInt();
   					}
   				}
   				break;
   				case "FieldId":
   				{
   					if (reader.IsEmptyElement) {
   						FieldId = default(Int32);
   						reader.Read();
   					} else {
   						FieldId = reader.ReadElementContentAsInt();
   					}
   				}
   				break;
   				case "FieldValue":
   				{
   					if (reader.IsEmptyElement) {
   						FieldValue = string.Empty;
   						reader.Read();
   					} else {
   						FieldValue = reader.ReadElementContentAsString();
   					}
   				}
   				break;
   				case "ComparisonOperator":
   				{
   					if (reader.IsEmptyElement) {
   						ComparisonOperator = string.Empty;
   						reader.Read();
   					} else {
   						ComparisonOperator = reader.ReadElementContentAsString();
   					}
   				}
   				break;
   				case "AlternateExpandName":
   				{
   					if (reader.IsEmptyElement) {
   						AlternateExpandName = string.Empty;
   						reader.Read();
   					} else {
   						AlternateExpandName = reader.ReadElementContentAsString();
   					}
   				}
   				break;
   				case "CatalogValueId":
   				{
   					if (reader.IsEmptyElement) {
   						CatalogValueId = default(Int32);
   						reader.Read();
   					} else {
   						CatalogValueId = reader.ReadElementContentAsInt();
   					}
   				}
   				break;
   				default: base.ReadXmlElement(reader); break;
   			}
		}
	
		protected override void WriteXmlElements(System.Xml.XmlWriter writer)
		{
			base.WriteXmlElements(writer);
		    writer.WriteStartElement("ExpandId");
   			writer.WriteValue(ExpandId);
  			writer.WriteEndElement();
		    writer.WriteStartElement("ExpandConditionId");
   			writer.WriteValue(ExpandConditionId);
  			writer.WriteEndElement();
		    writer.WriteStartElement("FieldId");
   			writer.WriteValue(FieldId);
  			writer.WriteEndElement();			if (FieldValue != null) {
			    writer.WriteStartElement("FieldValue");
	   			writer.WriteValue(FieldValue);
    	  		writer.WriteEndElement();
    		}
    		if (ComparisonOperator != null) {
			    writer.WriteStartElement("ComparisonOperator");
	   			writer.WriteValue(ComparisonOperator);
    	  		writer.WriteEndElement();
    		}
    		if (AlternateExpandName != null) {
			    writer.WriteStartElement("AlternateExpandName");
	   			writer.WriteValue(AlternateExpandName);
    	  		writer.WriteEndElement();
    		}
		    writer.WriteStartElement("CatalogValueId");
   			writer.WriteValue(CatalogValueId);
  			writer.WriteEndElement();
		}		
		#endregion

		#region Cloning
        protected override object CreateClone()
        {
			return new ExpandCondition(this);
        }
        
        protected ExpandCondition(ExpandCondition obj)
            : base(obj)
        {
		    if (obj == null) {
				throw new ArgumentNullException("obj");
			}
			
			this.ExpandId = obj.ExpandId;
			this.ExpandConditionId = obj.ExpandConditionId;
			this.FieldId = obj.FieldId;
			this.FieldValue = obj.FieldValue;
			this.ComparisonOperator = obj.ComparisonOperator;
			this.AlternateExpandName = obj.AlternateExpandName;
			this.CatalogValueId = obj.CatalogValueId;
        }
		#endregion
    }
    
	// Generated from: AttributeList
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	[ConfigurationEntity("AttributeList")]
	internal class AttributeList : EntityBase, IBuildableWithConfig
	{
	    #region IBuildableWithConfig implementation
	    public void Build(update.Configuration.Contracts.IConfiguration config) {
			if (TableId >= 0) {
				string infoAreaId = update.Configuration.Caches.TableCache.Current.TableIdToInfoAreaId(TableId);
				Name = string.Format("{0}.{1}", infoAreaId, RawName);
				return;
			}
			Name = RawName;
		}
	    #endregion

	    #region Construction
	    public AttributeList()
	    {
	    	TableId = (-1);
	    }
	    #endregion         
		
		#region Properties
		public String RawName { get; set; } 		
   		public Int32 TableId { get; set; } 		
   		public String Description { get; set; } 		
			
		public IEntityCollection<AttributeListItem> Attributes { get; set; }
        #endregion
        
        #region Xml Serialization
		protected override string XmlElementName { get { return "AttributeList"; } }
		protected override void ReadXmlElement(System.Xml.XmlReader reader)
		{
   		    switch (reader.Name) {
   				case "RawName":
   				{
   					if (reader.IsEmptyElement) {
   						RawName = string.Empty;
   						reader.Read();
   					} else {
   						RawName = reader.ReadElementContentAsString();
   					}
   				}
   				break;
   				case "TableId":
   				{
   					if (reader.IsEmptyElement) {
   						TableId = default(Int32);
   						reader.Read();
   					} else {
   						TableId = reader.ReadElementContentAsInt();
   					}
   				}
   				break;
   				case "Description":
   				{
   					if (reader.IsEmptyElement) {
   						Description = string.Empty;
   						reader.Read();
   					} else {
   						Description = reader.ReadElementContentAsString();
   					}
   				}
   				break;
				case "AttributeListItemCollection":
				{
				    if (Attributes == null)
				    {
						Attributes = EntityCollection.Create<AttributeListItem>();
					}
					EntityXmlTools.Read(reader, Attributes, null);
				}
   				break;
   				default: base.ReadXmlElement(reader); break;
   			}
		}
	
		protected override void WriteXmlElements(System.Xml.XmlWriter writer)
		{
			base.WriteXmlElements(writer);
			if (RawName != null) {
			    writer.WriteStartElement("RawName");
	   			writer.WriteValue(RawName);
    	  		writer.WriteEndElement();
    		}
		    writer.WriteStartElement("TableId");
   			writer.WriteValue(TableId);
  			writer.WriteEndElement();
    		if (Description != null) {
			    writer.WriteStartElement("Description");
	   			writer.WriteValue(Description);
    	  		writer.WriteEndElement();
    		}
			EntityXmlTools.Write(writer, Attributes);
		}		
		#endregion

		#region Cloning
        protected override object CreateClone()
        {
			return new AttributeList(this);
        }
        
        protected AttributeList(AttributeList obj)
            : base(obj)
        {
		    if (obj == null) {
				throw new ArgumentNullException("obj");
			}
			
			this.RawName = obj.RawName;
			this.TableId = obj.TableId;
			this.Description = obj.Description;
			if (obj.Attributes != null) {
				this.Attributes = (IEntityCollection<AttributeListItem>)obj.Attributes.Clone();
			}
        }
		#endregion
    }
    
	// Generated from: Catalog
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	[ConfigurationEntity("Catalog")]
	internal class Catalog : EntityBase
	{
	    #region Construction
	    public Catalog()
	    {
	    	ParentId = (-1);
	    	Values = new CatalogValueCollection(this);
	    }
	    
	    private update.Configuration.Contracts.Maintenance.CatalogSyncMode _currentSyncMode;
	    #endregion
	    
	    #region Child methodes
	    public CatalogValueCollection Values { get; protected set; }
	    
		public Action<CatalogValue> Added { get; set; }
		
		public Action<CatalogValue> Removed { get; set; }
	    #endregion  
	    
	    #region Hierarchy
	    public bool IsHierarchical
	    {
	    	get { return ParentId >= 0; }
	    }
	    #endregion
	    
	    #region SyncMode
	    public CatalogSyncMode SyncMode
	    {
    		get { return (CatalogSyncMode)SyncMode_; }
    		set { SyncMode_ = (Int32)value; }
    	}
    	
	    public CatalogSyncMode CurrentSyncMode
	    {
    		get { 
    			if (SyncMode != CatalogSyncMode.Auto) {
    				return SyncMode;
    			} else {
    				if (_currentSyncMode == CatalogSyncMode.Auto) {
    					_currentSyncMode = DetermineCurrentSyncMode();
    				}
    			  	return _currentSyncMode;
    			}
    		}
    		private set { _currentSyncMode = value; }
    	}
    	
    	public bool IsBase
    	{
    		get { return (VerticalId == 0) && (Id >= 20000); }
    	}
	    #endregion
		
		public override string ToString()
		{
			if (IsHierarchical) {
				return ParentId + "/" + Id;
			} else {
				return Id.ToString(CultureInfo.InvariantCulture);
			}
		}
		
		#region Value event
		public void OnValueAdd(CatalogValue value)
		{
			CurrentSyncMode = CatalogSyncMode.Auto;
			if (Added != null) {
				Added(value);
			}
		}
		
		public void OnValueRemove(CatalogValue value)
		{
			CurrentSyncMode = CatalogSyncMode.Auto;
			if (Removed != null) {
				Removed(value);
			}
		}
		#endregion
		
		#region Helpers
		public static int ToCatalogId([NotNull] Field field)
		{
			if (field == null) {
				throw new ArgumentNullException("field");
			}
		    return ((field.BaseCatalogNo > 0) ? field.BaseCatalogNo : field.CatalogNo);
		}
		
		private CatalogSyncMode DetermineCurrentSyncMode()
		{
			var values = Values;
			if (values.Count == 0) {
				// Als er nog geen waarden zijn, doen we net alsof we al in Full mode waren
				// Dat voorkomt onnodig gedoe en eventuele ongewenste dataverwijdering op het
				//  moment dat de waarden in gebruik worden genomen
				return CatalogSyncMode.Full;
			} else {
				bool isFull = values.Any(value => string.IsNullOrEmpty(value.ExternalKey));
				return (isFull ? CatalogSyncMode.Full : CatalogSyncMode.Partial);
			}
		}
		#endregion
		
        #region Properties
        public Int32 ParentId { get; set; } 		
   		public DateTime CompleteDate { get; set; } 		
   		public Int32 SyncMode_ { get; set; } 		
   		public Int32 CatalogNoVertical { get; set; } 		
        #endregion
        
        #region Xml Serialization
		protected override string XmlElementName { get { return "Catalog"; } }
		protected override void ReadXmlElement(System.Xml.XmlReader reader)
		{
   		    switch (reader.Name) {
   				case "ParentId":
   				{
   					if (reader.IsEmptyElement) {
   						ParentId = default(Int32);
   						reader.Read();
   					} else {
   						ParentId = reader.ReadElementContentAsInt();
   					}
   				}
   				break;
   				case "CompleteDate":
   				{
   					if (reader.IsEmptyElement) {
   						CompleteDate = DateTime.MinValue;
   						reader.Read();
   					} else {
   						CompleteDate = reader.ReadElementContentAsDateTime();
   					}
   				}
   				break;
   				case "SyncMode_":
   				{
   					if (reader.IsEmptyElement) {
   						SyncMode_ = default(Int32);
   						reader.Read();
   					} else {
   						SyncMode_ = reader.ReadElementContentAsInt();
   					}
   				}
   				break;
   				case "CatalogNoVertical":
   				{
   					if (reader.IsEmptyElement) {
   						CatalogNoVertical = default(Int32);
   						reader.Read();
   					} else {
   						CatalogNoVertical = reader.ReadElementContentAsInt();
   					}
   				}
   				break;
				case "CatalogValueCollection": 
				{
					EntityXmlTools.Read(reader, Values, null);
				}
   				break;
   				default: base.ReadXmlElement(reader); break;
   			}
		}
	
		protected override void WriteXmlElements(System.Xml.XmlWriter writer)
		{
			base.WriteXmlElements(writer);
		    writer.WriteStartElement("ParentId");
   			writer.WriteValue(ParentId);
  			writer.WriteEndElement();
		    writer.WriteStartElement("CompleteDate");
   			writer.WriteValue(CompleteDate);
  			writer.WriteEndElement();
		    writer.WriteStartElement("SyncMode_");
   			writer.WriteValue(SyncMode_);
  			writer.WriteEndElement();
		    writer.WriteStartElement("CatalogNoVertical");
   			writer.WriteValue(CatalogNoVertical);
  			writer.WriteEndElement();
			EntityXmlTools.Write(writer, Values);
		}		
		#endregion

		#region Cloning
        protected override object CreateClone()
        {
			return new Catalog(this);
        }
        
        protected Catalog(Catalog obj)
            : base(obj)
        {
		    if (obj == null) {
				throw new ArgumentNullException("obj");
			}
			
			this.ParentId = obj.ParentId;
			this.CompleteDate = obj.CompleteDate;
			this.SyncMode_ = obj.SyncMode_;
			this.CatalogNoVertical = obj.CatalogNoVertical;
			this.Values = new CatalogValueCollection(this);
			foreach (var value in obj.Values) {
				this.Values.Add((CatalogValue)value.Clone());
			}
        }
		#endregion
    }
    
	// Generated from: CatalogValue
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	[ConfigurationEntity("CatalogValue")]
	internal class CatalogValue : EntityBase
	{
	    #region Construction
	    public CatalogValue()
	    {
	    }
	    #endregion 	
	    
		public override string ToString()
		{
			string text = CatalogId + "/" + CrmCode;
			if (TenantNo > 0) {
				text += "[" + TenantNo + "]";
			}
			if (DefaultText != null) {
				text += "/" + DefaultText;
			}
			return text;
		}        
		
		#region Properties
		public Int32 CatalogId { get; set; } 		
   		public String DefaultText { get; set; } 		
   		public Int32 TenantNo { get; set; } 		
   		public Int32 ParentId { get; set; } 		
   		public Int32 CrmCode { get; set; } 		
   		public String ExternalKey { get; set; } 		
   		public String Text { get; set; } 		
        #endregion
        
        #region Xml Serialization
		protected override string XmlElementName { get { return "CatalogValue"; } }
		protected override void ReadXmlElement(System.Xml.XmlReader reader)
		{
   		    switch (reader.Name) {
   				case "CatalogId":
   				{
   					if (reader.IsEmptyElement) {
   						CatalogId = default(Int32);
   						reader.Read();
   					} else {
   						CatalogId = reader.ReadElementContentAsInt();
   					}
   				}
   				break;
   				case "DefaultText":
   				{
   					if (reader.IsEmptyElement) {
   						DefaultText = string.Empty;
   						reader.Read();
   					} else {
   						DefaultText = reader.ReadElementContentAsString();
   					}
   				}
   				break;
   				case "TenantNo":
   				{
   					if (reader.IsEmptyElement) {
   						TenantNo = default(Int32);
   						reader.Read();
   					} else {
   						TenantNo = reader.ReadElementContentAsInt();
   					}
   				}
   				break;
   				case "ParentId":
   				{
   					if (reader.IsEmptyElement) {
   						ParentId = default(Int32);
   						reader.Read();
   					} else {
   						ParentId = reader.ReadElementContentAsInt();
   					}
   				}
   				break;
   				case "CrmCode":
   				{
   					if (reader.IsEmptyElement) {
   						CrmCode = default(Int32);
   						reader.Read();
   					} else {
   						CrmCode = reader.ReadElementContentAsInt();
   					}
   				}
   				break;
   				case "ExternalKey":
   				{
   					if (reader.IsEmptyElement) {
   						ExternalKey = string.Empty;
   						reader.Read();
   					} else {
   						ExternalKey = reader.ReadElementContentAsString();
   					}
   				}
   				break;
   				case "Text":
   				{
   					if (reader.IsEmptyElement) {
   						Text = string.Empty;
   						reader.Read();
   					} else {
   						Text = reader.ReadElementContentAsString();
   					}
   				}
   				break;
   				default: base.ReadXmlElement(reader); break;
   			}
		}
	
		protected override void WriteXmlElements(System.Xml.XmlWriter writer)
		{
			base.WriteXmlElements(writer);
		    writer.WriteStartElement("CatalogId");
   			writer.WriteValue(CatalogId);
  			writer.WriteEndElement();			if (DefaultText != null) {
			    writer.WriteStartElement("DefaultText");
	   			writer.WriteValue(DefaultText);
    	  		writer.WriteEndElement();
    		}
		    writer.WriteStartElement("TenantNo");
   			writer.WriteValue(TenantNo);
  			writer.WriteEndElement();
		    writer.WriteStartElement("ParentId");
   			writer.WriteValue(ParentId);
  			writer.WriteEndElement();
		    writer.WriteStartElement("CrmCode");
   			writer.WriteValue(CrmCode);
  			writer.WriteEndElement();			if (ExternalKey != null) {
			    writer.WriteStartElement("ExternalKey");
	   			writer.WriteValue(ExternalKey);
    	  		writer.WriteEndElement();
    		}
    		if (Text != null) {
			    writer.WriteStartElement("Text");
	   			writer.WriteValue(Text);
    	  		writer.WriteEndElement();
    		}
		}		
		#endregion

		#region Cloning
        protected override object CreateClone()
        {
			return new CatalogValue(this);
        }
        
        protected CatalogValue(CatalogValue obj)
            : base(obj)
        {
		    if (obj == null) {
				throw new ArgumentNullException("obj");
			}
			
			this.CatalogId = obj.CatalogId;
			this.DefaultText = obj.DefaultText;
			this.TenantNo = obj.TenantNo;
			this.ParentId = obj.ParentId;
			this.CrmCode = obj.CrmCode;
			this.ExternalKey = obj.ExternalKey;
			this.Text = obj.Text;
        }
		#endregion
    }
}
#pragma warning restore 1591
