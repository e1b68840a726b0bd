namespace update.Configuration.Contracts
{
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Dynamic;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.ServiceModel;
	using System.Xml.Serialization;
	using update.Lib.Contracts;

	#region Class -- Expand
	/// <summary>
	/// Representerar en expand.
	/// </summary>
	[DataContract(Namespace = "http://schema.vendor.example/product.eight/data")]
	[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
	public class Expand : UnitBase, IEquatable<Expand>
	{
		private string _infoAreaId;
		private string _menuName;
		private string _name;
		private string _tableCaptionName;
		private string _fieldGroupName;
		private string _headerGroupName;
		private string _helpId;
		private ExpandCondition[] _conditions;
		private ExpandParentTable[] _parentTables;
		private string _attributeListName;
		private AttributeList _attributeList;
		private string _defaultMenuAction;
		private string _topContextMenu;
		private string _bottomContextMenu;
		private string _navigationContextMenu;
		private string _viewManagerObject;
		private string _breadCrumbInfoAreaId;
		private int _breadCrumbLinkId;
		private string _breadCrumbTableCaptionName;
		private string _breadCrumbRelationName;
		private string _infoAreaDefaultMenuName;
		private string _description;

		/// <summary>
		/// För interna behov av .NET-ramverk
		/// </summary>
		public Expand() { }

		/// <summary>
		/// För av programmet instansierade objekt (används av Logik i Configuration).
		/// </summary>
		public Expand(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string infoAreaId, string menuName, string name, string tableCaptionName, string fieldGroupName, string headerGroupName, string helpId, ExpandCondition[] conditions, ExpandParentTable[] parentTables, string attributeListName, AttributeList attributeList, string defaultMenuAction, string topContextMenu, string bottomContextMenu, string navigationContextMenu, string viewManagerObject, string breadCrumbInfoAreaId, int breadCrumbLinkId, string breadCrumbTableCaptionName, string breadCrumbRelationName, string infoAreaDefaultMenuName, string description)
			: base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
		{
			this._infoAreaId = infoAreaId;
			this._menuName = menuName;
			this._name = name;
			this._tableCaptionName = tableCaptionName;
			this._fieldGroupName = fieldGroupName;
			this._headerGroupName = headerGroupName;
			this._helpId = helpId;
			this._conditions = conditions;
			this._parentTables = parentTables;
			this._attributeListName = attributeListName;
			this._attributeList = attributeList;
			this._defaultMenuAction = defaultMenuAction;
			this._topContextMenu = topContextMenu;
			this._bottomContextMenu = bottomContextMenu;
			this._navigationContextMenu = navigationContextMenu;
			this._viewManagerObject = viewManagerObject;
			this._breadCrumbInfoAreaId = breadCrumbInfoAreaId;
			this._breadCrumbLinkId = breadCrumbLinkId;
			this._breadCrumbTableCaptionName = breadCrumbTableCaptionName;
			this._breadCrumbRelationName = breadCrumbRelationName;
			this._infoAreaDefaultMenuName = infoAreaDefaultMenuName;
			this._description = description;
		}

		/// <summary>
		/// För djupt kopierande.
		/// </summary>
		public Expand(Expand toClone)
			: base(toClone)
		{
			this._infoAreaId = ObjectTools.Clone(toClone._infoAreaId);
			this._menuName = ObjectTools.Clone(toClone._menuName);
			this._name = ObjectTools.Clone(toClone._name);
			this._tableCaptionName = ObjectTools.Clone(toClone._tableCaptionName);
			this._fieldGroupName = ObjectTools.Clone(toClone._fieldGroupName);
			this._headerGroupName = ObjectTools.Clone(toClone._headerGroupName);
			this._helpId = ObjectTools.Clone(toClone._helpId);
			this._conditions = ObjectTools.Clone(toClone._conditions, ObjectTools.Clone);
			this._parentTables = ObjectTools.Clone(toClone._parentTables, ObjectTools.Clone);
			this._attributeListName = ObjectTools.Clone(toClone._attributeListName);
			this._attributeList = ObjectTools.Clone(toClone._attributeList);
			this._defaultMenuAction = ObjectTools.Clone(toClone._defaultMenuAction);
			this._topContextMenu = ObjectTools.Clone(toClone._topContextMenu);
			this._bottomContextMenu = ObjectTools.Clone(toClone._bottomContextMenu);
			this._navigationContextMenu = ObjectTools.Clone(toClone._navigationContextMenu);
			this._viewManagerObject = ObjectTools.Clone(toClone._viewManagerObject);
			this._breadCrumbInfoAreaId = ObjectTools.Clone(toClone._breadCrumbInfoAreaId);
			this._breadCrumbLinkId = ObjectTools.Clone(toClone._breadCrumbLinkId);
			this._breadCrumbTableCaptionName = ObjectTools.Clone(toClone._breadCrumbTableCaptionName);
			this._breadCrumbRelationName = ObjectTools.Clone(toClone._breadCrumbRelationName);
			this._infoAreaDefaultMenuName = ObjectTools.Clone(toClone._infoAreaDefaultMenuName);
			this._description = ObjectTools.Clone(toClone._description);
		}

		#region Properties
		/// <summary>
		/// InfoAreaId som expanden gäller för.
		/// </summary>
		[DataMember]
		public string InfoAreaId
		{
			get { return _infoAreaId; }
			set { _infoAreaId = value; }
		}

		/// <summary>
		/// Namn på den menypunkt expanden gäller för.
		/// </summary>
		[DataMember]
		public string MenuName
		{
			get { return _menuName; }
			set { _menuName = value; }
		}

		/// <summary>
		/// Namn på expanden.
		/// </summary>
		[DataMember]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Namn på tabelltexten som ska visas i översta vänstra hörnet.
		/// </summary>
		[DataMember]
		public string TableCaptionName
		{
			get { return _tableCaptionName; }
			set { _tableCaptionName = value; }
		}

		/// <summary>
		/// Namn på fältgruppen som ska visas för denna expand.
		/// </summary>
		[DataMember]
		public string FieldGroupName
		{
			get { return _fieldGroupName; }
			set { _fieldGroupName = value; }
		}

		/// <summary>
		/// Namn på rubrikgruppen som ska visas för denna expand.
		/// </summary>
		[DataMember]
		public string HeaderGroupName
		{
			get { return _headerGroupName; }
			set { _headerGroupName = value; }
		}

		/// <summary>
		/// Help-Id till hjälpskärmen.
		/// </summary>
		[DataMember]
		public string HelpId
		{
			get { return _helpId; }
			set { _helpId = value; }
		}

		/// <summary>
		/// DataMember eftersom inte bunden att tilldelas SP för att visas, går istället endast att ändra i koden.
		/// </summary>
		[DataMember]
		public ExpandCondition[] Conditions
		{
			get { return _conditions; }
			set { _conditions = value; }
		}

		/// <summary>
		/// DataMember eftersom inte bunden att tilldelas SP för att visas, går istället endast att ändra i koden.
		/// </summary>
		[DataMember]
		public ExpandParentTable[] ParentTables
		{
			get { return _parentTables; }
			set { _parentTables = value; }
		}

		/// <summary>
		/// Namn på attributlistan som ska visas i fliken Attribut.
		/// </summary>
		[DataMember]
		public string AttributeListName
		{
			get { return _attributeListName; }
			set { _attributeListName = value; }
		}

		/// <summary>
		/// Hela attributlistan som ska visas i fliken Attribut.
		/// DataMember eftersom inte bunden att tilldelas SP för att visas, går istället endast att ändra i koden.
		/// </summary>
		[DataMember]
		public AttributeList AttributeList
		{
			get { return _attributeList; }
			set { _attributeList = value; }
		}

		/// <summary>
		/// Men default menu action som ska visas för denna expand.
		/// </summary>
		[DataMember]
		public string DefaultMenuAction
		{
			get { return _defaultMenuAction; }
			set { _defaultMenuAction = value; }
		}

		/// <summary>
		/// Contextmenyn som ska visas i det övre fältet för expanden.
		/// </summary>
		[DataMember]
		public string TopContextMenu
		{
			get { return _topContextMenu; }
			set { _topContextMenu = value; }
		}

		/// <summary>
		/// Contextmenyn som ska visas i det nedre fältet för expanden.
		/// </summary>
		[DataMember]
		public string BottomContextMenu
		{
			get { return _bottomContextMenu; }
			set { _bottomContextMenu = value; }
		}

		/// <summary>
		/// Contextmeny för navigationsmeny.
		/// </summary>
		[DataMember]
		public string NavigationContextMenu
		{
			get { return _navigationContextMenu; }
			set { _navigationContextMenu = value; }
		}

		/// <summary>
		/// Namn på ViewManagerObject.
		/// </summary>
		[DataMember]
		public string ViewManagerObject
		{
			get { return _viewManagerObject; }
			set { _viewManagerObject = value; }
		}

		/// <summary>
		/// InfoAreaId till infoarean som visas i expanden som BreadCrumb.
		/// </summary>
		[DataMember]
		public string BreadCrumbInfoAreaId
		{
			get { return _breadCrumbInfoAreaId; }
			set { _breadCrumbInfoAreaId = value; }
		}

		/// <summary>
		/// LinkId som sätts på tabellen som visas som bread crumb för att kunna ta fram korrekt dataset.
		/// </summary>
		[DataMember]
		public int BreadCrumbLinkId
		{
			get { return _breadCrumbLinkId; }
			set { _breadCrumbLinkId = value; }
		}

		/// <summary>
		/// Tabelltext för den tabell som visas som bread crumb.
		/// </summary>
		[DataMember]
		public string BreadCrumbTableCaptionName
		{
			get { return _breadCrumbTableCaptionName; }
			set { _breadCrumbTableCaptionName = value; }
		}

		/// <summary>
		/// Relation som visas som bread crumb.
		/// </summary>
		[DataMember]
		public string BreadCrumbRelationName
		{
			get { return _breadCrumbRelationName; }
			set { _breadCrumbRelationName = value; }
		}

		/// <summary>
		/// Namn på infoarea default menu (MENU_NAME i INFO_AREA_METHOD tabellen).
		/// </summary>
		[DataMember]
		public string InfoAreaDefaultMenuName
		{
			get { return _infoAreaDefaultMenuName; }
			set { _infoAreaDefaultMenuName = value; }
		}

		/// <summary>
		/// Beskrivning av expanden.
		/// </summary>
		[DataMember]
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}
		#endregion // Properties

		#region Methods
		/// <summary>
		/// Strongly-typed Equals method
		/// </summary>
		public bool Equals(Expand other)
		{
			return this.Equals((object)other);
		}

		/// <summary>
		/// Not publicly available.
		/// Comparer by equality. This method is called by the public Equals method.
		/// </summary>
		protected bool IsEquals(Expand other)
		{
			return base.IsEquals(other)
				&& ObjectTools.Equals<String>(_infoAreaId, other._infoAreaId)
				&& ObjectTools.Equals<String>(_menuName, other._menuName)
				&& ObjectTools.Equals<String>(_name, other._name)
				&& ObjectTools.Equals<String>(_tableCaptionName, other._tableCaptionName)
				&& ObjectTools.Equals<String>(_fieldGroupName, other._fieldGroupName)
				&& ObjectTools.Equals<String>(_headerGroupName, other._headerGroupName)
				&& ObjectTools.Equals<String>(_helpId, other._helpId)
				&& ObjectTools.Equals<ExpandCondition>(_conditions, other._conditions, ObjectTools.Equals<ExpandCondition>)
				&& ObjectTools.Equals<ExpandParentTable>(_parentTables, other._parentTables, ObjectTools.Equals<ExpandParentTable>)
				&& ObjectTools.Equals<String>(_attributeListName, other._attributeListName)
				&& ObjectTools.Equals<AttributeList>(_attributeList, other._attributeList)
				&& ObjectTools.Equals<String>(_defaultMenuAction, other._defaultMenuAction)
				&& ObjectTools.Equals<String>(_topContextMenu, other._topContextMenu)
				&& ObjectTools.Equals<String>(_bottomContextMenu, other._bottomContextMenu)
				&& ObjectTools.Equals<String>(_navigationContextMenu, other._navigationContextMenu)
				&& ObjectTools.Equals<String>(_viewManagerObject, other._viewManagerObject)
				&& ObjectTools.Equals<String>(_breadCrumbInfoAreaId, other._breadCrumbInfoAreaId)
				&& ObjectTools.Equals<int>(_breadCrumbLinkId, other._breadCrumbLinkId)
				&& ObjectTools.Equals<String>(_breadCrumbTableCaptionName, other._breadCrumbTableCaptionName)
				&& ObjectTools.Equals<String>(_breadCrumbRelationName, other._breadCrumbRelationName)
				&& ObjectTools.Equals<String>(_infoAreaDefaultMenuName, other._infoAreaDefaultMenuName)
				&& ObjectTools.Equals<String>(_description, other._description)
				;
		}

		/// <summary>
		/// Publicly available Equals method.
		/// </summary>
		public override bool Equals(object obj)
		{
			Expand c = obj as Expand;
			return c != null && IsEquals(c);
		}

		/// <summary>
		/// Publicly available GetHashCode.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode()
				+ ObjectTools.GetHashCode(_infoAreaId)
				+ ObjectTools.GetHashCode(_menuName)
				+ ObjectTools.GetHashCode(_name)
				+ ObjectTools.GetHashCode(_tableCaptionName)
				+ ObjectTools.GetHashCode(_fieldGroupName)
				+ ObjectTools.GetHashCode(_headerGroupName)
				+ ObjectTools.GetHashCode(_helpId)
				+ ObjectTools.GetHashCode(_conditions, ObjectTools.GetHashCode)
				+ ObjectTools.GetHashCode(_parentTables, ObjectTools.GetHashCode)
				+ ObjectTools.GetHashCode(_attributeListName)
				+ ObjectTools.GetHashCode(_attributeList)
				+ ObjectTools.GetHashCode(_defaultMenuAction)
				+ ObjectTools.GetHashCode(_topContextMenu)
				+ ObjectTools.GetHashCode(_bottomContextMenu)
				+ ObjectTools.GetHashCode(_navigationContextMenu)
				+ ObjectTools.GetHashCode(_viewManagerObject)
				+ ObjectTools.GetHashCode(_breadCrumbInfoAreaId)
				+ ObjectTools.GetHashCode(_breadCrumbLinkId)
				+ ObjectTools.GetHashCode(_breadCrumbTableCaptionName)
				+ ObjectTools.GetHashCode(_breadCrumbRelationName)
				+ ObjectTools.GetHashCode(_infoAreaDefaultMenuName)
				+ ObjectTools.GetHashCode(_description)
				;
		}

		/// <summary>
		/// Copies all non-readonly properties from the other instance onto this instance.
		/// </summary>
		public void Apply(Expand other)
		{
			base.Apply(other);
			this._infoAreaId = other._infoAreaId;
			this._menuName = other._menuName;
			this._name = other._name;
			this._tableCaptionName = other._tableCaptionName;
			this._fieldGroupName = other._fieldGroupName;
			this._headerGroupName = other._headerGroupName;
			this._helpId = other._helpId;
			this._conditions = other._conditions;
			this._parentTables = other._parentTables;
			this._attributeListName = other._attributeListName;
			this._attributeList = other._attributeList;
			this._defaultMenuAction = other._defaultMenuAction;
			this._topContextMenu = other._topContextMenu;
			this._bottomContextMenu = other._bottomContextMenu;
			this._navigationContextMenu = other._navigationContextMenu;
			this._viewManagerObject = other._viewManagerObject;
			this._breadCrumbInfoAreaId = other._breadCrumbInfoAreaId;
			this._breadCrumbLinkId = other._breadCrumbLinkId;
			this._breadCrumbTableCaptionName = other._breadCrumbTableCaptionName;
			this._breadCrumbRelationName = other._breadCrumbRelationName;
			this._infoAreaDefaultMenuName = other._infoAreaDefaultMenuName;
			this._description = other._description;
		}

		/// <summary>
		/// Copies all non-readonly properties, that aren't null on the other instance, onto this instance skipping those that are.
		/// </summary>
		public void ApplyNonNulls(Expand other)
		{
			base.ApplyNonNulls(other);
			if (!ReferenceEquals(other._infoAreaId, null)) { this._infoAreaId = other._infoAreaId; }
			if (!ReferenceEquals(other._menuName, null)) { this._menuName = other._menuName; }
			if (!ReferenceEquals(other._name, null)) { this._name = other._name; }
			if (!ReferenceEquals(other._tableCaptionName, null)) { this._tableCaptionName = other._tableCaptionName; }
			if (!ReferenceEquals(other._fieldGroupName, null)) { this._fieldGroupName = other._fieldGroupName; }
			if (!ReferenceEquals(other._headerGroupName, null)) { this._headerGroupName = other._headerGroupName; }
			if (!ReferenceEquals(other._helpId, null)) { this._helpId = other._helpId; }
			if (!ReferenceEquals(other._conditions, null)) { this._conditions = other._conditions; }
			if (!ReferenceEquals(other._parentTables, null)) { this._parentTables = other._parentTables; }
			if (!ReferenceEquals(other._attributeListName, null)) { this._attributeListName = other._attributeListName; }
			if (!ReferenceEquals(other._attributeList, null)) { this._attributeList = other._attributeList; }
			if (!ReferenceEquals(other._defaultMenuAction, null)) { this._defaultMenuAction = other._defaultMenuAction; }
			if (!ReferenceEquals(other._topContextMenu, null)) { this._topContextMenu = other._topContextMenu; }
			if (!ReferenceEquals(other._bottomContextMenu, null)) { this._bottomContextMenu = other._bottomContextMenu; }
			if (!ReferenceEquals(other._navigationContextMenu, null)) { this._navigationContextMenu = other._navigationContextMenu; }
			if (!ReferenceEquals(other._viewManagerObject, null)) { this._viewManagerObject = other._viewManagerObject; }
			if (!ReferenceEquals(other._breadCrumbInfoAreaId, null)) { this._breadCrumbInfoAreaId = other._breadCrumbInfoAreaId; }
			this._breadCrumbLinkId = other._breadCrumbLinkId;
			if (!ReferenceEquals(other._breadCrumbTableCaptionName, null)) { this._breadCrumbTableCaptionName = other._breadCrumbTableCaptionName; }
			if (!ReferenceEquals(other._breadCrumbRelationName, null)) { this._breadCrumbRelationName = other._breadCrumbRelationName; }
			if (!ReferenceEquals(other._infoAreaDefaultMenuName, null)) { this._infoAreaDefaultMenuName = other._infoAreaDefaultMenuName; }
			if (!ReferenceEquals(other._description, null)) { this._description = other._description; }
		}

		/// <summary>
		/// Returns a clone of the instance.
		/// </summary>
		protected override object MakeClone()
		{
			return new Expand(this);
		}

		/// <summary>
		/// Returns a clone of the instance.
		/// Note that the return type of the generated method is object, this method adds type-safety.
		/// </summary>
		public new Expand Clone()
		{
			return (Expand)this.MakeClone();
		}
		#endregion
	}
	#endregion // Class -- Expand
}
