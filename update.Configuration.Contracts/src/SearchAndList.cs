#pragma warning disable 1591

namespace update.Configuration.Contracts
{
	using System.Runtime.Serialization;
	using System;
	using update.Configuration.Contracts;
	using Object = update.Lib.Contracts.ObjectTools;

	[DataContract(Namespace = "http://schema.update.com/update.eight/data")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	public class SearchAndList : UnitBase, System.IEquatable<SearchAndList>
	{
		
		private string _name;
		
		private string _fieldGroupName;
		
		private string _headerGroupName;
		
		private string _menuName;
		
		private string _defaultActionMenuName;
		
		private string _helpId;
		
		private string _infoAreaId;
		
		private SearchAndList[] _children;
		
		private Action _defaultAction;
		
		private string _attributeListName;

		private AttributeList _attributeList;

		private string _topContextMenu;
		
		private string _bottomContextMenu;
		
		private string _navigationContextMenu;
		
		private string _viewManagerObject;
		
		private string _filterName;
		
		private string _description;
		
		public SearchAndList()
		{
		}
		
		public SearchAndList(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string name, string fieldGroupName, string headerGroupName, string menuName, string defaultActionMenuName, string helpId, string infoAreaId, SearchAndList[] children, Action defaultAction, string attributeListName, AttributeList attributeList, string topContextMenu, string bottomContextMenu, string navigationContextMenu, string viewManagerObject, string filterName, string description) : 
				base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
		{
			this._name = name;
			this._fieldGroupName = fieldGroupName;
			this._headerGroupName = headerGroupName;
			this._menuName = menuName;
			this._defaultActionMenuName = defaultActionMenuName;
			this._helpId = helpId;
			this._infoAreaId = infoAreaId;
			this._children = children;
			this._defaultAction = defaultAction;
			this._attributeListName = attributeListName;
			this._attributeList = attributeList;
			this._topContextMenu = topContextMenu;
			this._bottomContextMenu = bottomContextMenu;
			this._navigationContextMenu = navigationContextMenu;
			this._viewManagerObject = viewManagerObject;
			this._filterName = filterName;
			this._description = description;
		}
		
		public SearchAndList(SearchAndList toClone) : 
				base(toClone)
		{
			this._name = Object.Clone(toClone._name);
			this._fieldGroupName = Object.Clone(toClone._fieldGroupName);
			this._headerGroupName = Object.Clone(toClone._headerGroupName);
			this._menuName = Object.Clone(toClone._menuName);
			this._defaultActionMenuName = Object.Clone(toClone._defaultActionMenuName);
			this._helpId = Object.Clone(toClone._helpId);
			this._infoAreaId = Object.Clone(toClone._infoAreaId);
			this._children = Object.Clone(toClone._children, Object.Clone<SearchAndList>);
			this._defaultAction = Object.Clone(toClone._defaultAction);
			this._attributeListName = Object.Clone(toClone._attributeListName);
			this._attributeList = Object.Clone(toClone._attributeList);
			this._topContextMenu = Object.Clone(toClone._topContextMenu);
			this._bottomContextMenu = Object.Clone(toClone._bottomContextMenu);
			this._navigationContextMenu = Object.Clone(toClone._navigationContextMenu);
			this._viewManagerObject = Object.Clone(toClone._viewManagerObject);
			this._filterName = Object.Clone(toClone._filterName);
			this._description = Object.Clone(toClone._description);
		}
		
		[DataMember()]
		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}
		
		[DataMember()]
		public string FieldGroupName
		{
			get
			{
				return this._fieldGroupName;
			}
			set
			{
				this._fieldGroupName = value;
			}
		}
		
		[DataMember()]
		public string HeaderGroupName
		{
			get
			{
				return this._headerGroupName;
			}
			set
			{
				this._headerGroupName = value;
			}
		}
		
		[DataMember()]
		public string MenuName
		{
			get
			{
				return this._menuName;
			}
			set
			{
				this._menuName = value;
			}
		}
		
		[DataMember()]
		public string DefaultActionMenuName
		{
			get
			{
				return this._defaultActionMenuName;
			}
			set
			{
				this._defaultActionMenuName = value;
			}
		}
		
		[DataMember()]
		public string HelpId
		{
			get
			{
				return this._helpId;
			}
			set
			{
				this._helpId = value;
			}
		}
		
		[DataMember()]
		public string InfoAreaId
		{
			get
			{
				return this._infoAreaId;
			}
			set
			{
				this._infoAreaId = value;
			}
		}
		
		[DataMember()]
		public SearchAndList[] Children
		{
			get
			{
				return this._children;
			}
			set
			{
				this._children = value;
			}
		}
		
		[DataMember()]
		public Action DefaultAction
		{
			get
			{
				return this._defaultAction;
			}
			set
			{
				this._defaultAction = value;
			}
		}
		
		[DataMember()]
		public string AttributeListName
		{
			get
			{
				return this._attributeListName;
			}
			set
			{
				this._attributeListName = value;
			}
		}
		
		[DataMember()]
		public AttributeList AttributeList
		{
			get
			{
				return this._attributeList;
			}
			set
			{
				this._attributeList = value;
			}
		}
		
		[DataMember()]
		public string TopContextMenu
		{
			get
			{
				return this._topContextMenu;
			}
			set
			{
				this._topContextMenu = value;
			}
		}
		
		[DataMember()]
		public string BottomContextMenu
		{
			get
			{
				return this._bottomContextMenu;
			}
			set
			{
				this._bottomContextMenu = value;
			}
		}
		
		[DataMember()]
		public string NavigationContextMenu
		{
			get
			{
				return this._navigationContextMenu;
			}
			set
			{
				this._navigationContextMenu = value;
			}
		}
		
		[DataMember()]
		public string ViewManagerObject
		{
			get
			{
				return this._viewManagerObject;
			}
			set
			{
				this._viewManagerObject = value;
			}
		}
		
		[DataMember()]
		public string FilterName
		{
			get
			{
				return this._filterName;
			}
			set
			{
				this._filterName = value;
			}
		}
		
		[DataMember()]
		public string Description
		{
			get
			{
				return this._description;
			}
			set
			{
				this._description = value;
			}
		}
		
		public bool Equals(SearchAndList other)
		{
			return this.Equals((object)other);
		}
		
		protected bool IsEquals(SearchAndList other)
		{
			return 
				base.IsEquals(other) && 
				Object.Equals(this._name, other._name) && 
				Object.Equals(this._fieldGroupName, other._fieldGroupName) && 
				Object.Equals(this._headerGroupName, other._headerGroupName) && 
				Object.Equals(this._menuName, other._menuName) && 
				Object.Equals(this._defaultActionMenuName, other._defaultActionMenuName) && 
				Object.Equals(this._helpId, other._helpId) && 
				Object.Equals(this._infoAreaId, other._infoAreaId) && 
				Object.Equals(this._children, other._children, Object.Equals<SearchAndList>) && 
				Object.Equals(this._defaultAction, other._defaultAction) && 
				Object.Equals(this._attributeListName, other._attributeListName) && 
				Object.Equals(this._attributeList, other._attributeList) && 
				Object.Equals(this._topContextMenu, other._topContextMenu) && 
				Object.Equals(this._bottomContextMenu, other._bottomContextMenu) && 
				Object.Equals(this._navigationContextMenu, other._navigationContextMenu) && 
				Object.Equals(this._viewManagerObject, other._viewManagerObject) && 
				Object.Equals(this._filterName, other._filterName) && 
				Object.Equals(this._description, other._description) && 
				true;
		}
		
		public override bool Equals(object obj)
		{
			SearchAndList casted = obj as SearchAndList;
			return casted != null && IsEquals(casted);
		}
		
		public override int GetHashCode()
		{
			return 
				base.GetHashCode() +
				Object.GetHashCode(this._name) +
				Object.GetHashCode(this._fieldGroupName) +
				Object.GetHashCode(this._headerGroupName) +
				Object.GetHashCode(this._menuName) +
				Object.GetHashCode(this._defaultActionMenuName) +
				Object.GetHashCode(this._helpId) +
				Object.GetHashCode(this._infoAreaId) +
				Object.GetHashCode(this._children, Object.GetHashCode<SearchAndList>) +
				Object.GetHashCode(this._defaultAction) +
				Object.GetHashCode(this._attributeListName) +
				Object.GetHashCode(this._attributeList) +
				Object.GetHashCode(this._topContextMenu) +
				Object.GetHashCode(this._bottomContextMenu) +
				Object.GetHashCode(this._navigationContextMenu) +
				Object.GetHashCode(this._viewManagerObject) +
				Object.GetHashCode(this._filterName) +
				Object.GetHashCode(this._description) +
				 0;
		}
		
		public void Apply(SearchAndList other)
		{
			base.Apply(other);
			this._name = other._name;
			this._fieldGroupName = other._fieldGroupName;
			this._headerGroupName = other._headerGroupName;
			this._menuName = other._menuName;
			this._defaultActionMenuName = other._defaultActionMenuName;
			this._helpId = other._helpId;
			this._infoAreaId = other._infoAreaId;
			this._children = other._children;
			this._defaultAction = other._defaultAction;
			this._attributeListName = other._attributeListName;
			this._attributeList = other._attributeList;
			this._topContextMenu = other._topContextMenu;
			this._bottomContextMenu = other._bottomContextMenu;
			this._navigationContextMenu = other._navigationContextMenu;
			this._viewManagerObject = other._viewManagerObject;
			this._filterName = other._filterName;
			this._description = other._description;
		}
		
		public void ApplyNonNulls(SearchAndList other)
		{
			base.ApplyNonNulls(other);
			if ((object.Equals(other._name, null) == false))
			{
				this._name = other._name;
			}
			if ((object.Equals(other._fieldGroupName, null) == false))
			{
				this._fieldGroupName = other._fieldGroupName;
			}
			if ((object.Equals(other._headerGroupName, null) == false))
			{
				this._headerGroupName = other._headerGroupName;
			}
			if ((object.Equals(other._menuName, null) == false))
			{
				this._menuName = other._menuName;
			}
			if ((object.Equals(other._defaultActionMenuName, null) == false))
			{
				this._defaultActionMenuName = other._defaultActionMenuName;
			}
			if ((object.Equals(other._helpId, null) == false))
			{
				this._helpId = other._helpId;
			}
			if ((object.Equals(other._infoAreaId, null) == false))
			{
				this._infoAreaId = other._infoAreaId;
			}
			if ((object.Equals(other._children, null) == false))
			{
				this._children = other._children;
			}
			if ((object.Equals(other._defaultAction, null) == false))
			{
				this._defaultAction = other._defaultAction;
			}
			if ((object.Equals(other._attributeListName, null) == false))
			{
				this._attributeListName = other._attributeListName;
			}
			if ((object.Equals(other._attributeList, null) == false))
			{
				this._attributeList = other._attributeList;
			}
			if ((object.Equals(other._topContextMenu, null) == false))
			{
				this._topContextMenu = other._topContextMenu;
			}
			if ((object.Equals(other._bottomContextMenu, null) == false))
			{
				this._bottomContextMenu = other._bottomContextMenu;
			}
			if ((object.Equals(other._navigationContextMenu, null) == false))
			{
				this._navigationContextMenu = other._navigationContextMenu;
			}
			if ((object.Equals(other._viewManagerObject, null) == false))
			{
				this._viewManagerObject = other._viewManagerObject;
			}
			if ((object.Equals(other._filterName, null) == false))
			{
				this._filterName = other._filterName;
			}
			if ((object.Equals(other._description, null) == false))
			{
				this._description = other._description;
			}
		}
		
		protected override object MakeClone()
		{
			return new SearchAndList(this);
		}
		
		/// <summary>
		/// Creates a deep copy of this object and its members.
		/// </summary>
		public new SearchAndList Clone()
		{
			return (SearchAndList)this.MakeClone();
		}
	}
}

#pragma warning restore 1591
