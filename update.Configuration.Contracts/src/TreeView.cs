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

	#region Class -- TreeView
	/// <summary>
	/// Representerar en trädvy.
	/// </summary>
	[DataContract(Namespace = "http://schema.vendor.example/product.eight/data")]
	[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
	public class TreeView : UnitBase, IEquatable<TreeView>
	{
		private string _infoAreaId;
		private string _name;
		private TreeViewNode[] _nodes;
		private string _attributeListName;
		private AttributeList _attributeList;
		private string _description;

		/// <summary>
		/// För interna behov av .NET-ramverk
		/// </summary>
		public TreeView() { }

		/// <summary>
		/// För av programmet instansierade objekt (används av Logik i Configuration).
		/// </summary>
		public TreeView(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string infoAreaId, string name, TreeViewNode[] nodes, string attributeListName, AttributeList attributeList, string description)
			: base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
		{
			this._infoAreaId = infoAreaId;
			this._name = name;
			this._nodes = nodes;
			this._attributeListName = attributeListName;
			this._attributeList = attributeList;
			this._description = description;
		}

		/// <summary>
		/// För djupt kopierande.
		/// </summary>
		public TreeView(TreeView toClone)
			: base(toClone)
		{
			this._infoAreaId = ObjectTools.Clone(toClone._infoAreaId);
			this._name = ObjectTools.Clone(toClone._name);
			this._nodes = ObjectTools.Clone(toClone._nodes, ObjectTools.Clone);
			this._attributeListName = ObjectTools.Clone(toClone._attributeListName);
			this._attributeList = ObjectTools.Clone(toClone._attributeList);
			this._description = ObjectTools.Clone(toClone._description);
		}

		#region Properties
		/// <summary>
		/// InfoAreaId som trädvyn ska visas för.
		/// </summary>
		[DataMember]
		public string InfoAreaId
		{
			get { return _infoAreaId; }
			set { _infoAreaId = value; }
		}

		/// <summary>
		/// Namn/beskrivning av trädvyn.
		/// </summary>
		[DataMember]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Noder i trädvyn.
		/// DataMember eftersom denna lista inte är bunden att läggas till till verktyget utan denna lista kan fyllas i vid behov.
		/// </summary>
		[DataMember]
		public TreeViewNode[] Nodes
		{
			get { return _nodes; }
			set { _nodes = value; }
		}

		/// <summary>
		/// Namn på attributlistan som visas för denna infoarea.
		/// </summary>
		[DataMember]
		public string AttributeListName
		{
			get { return _attributeListName; }
			set { _attributeListName = value; }
		}

		/// <summary>
		/// Hela attributlistan för aktuell infoarea.
		/// DataMember eftersom denna lista inte är bunden att läggas till till verktyget utan denna lista kan fyllas i vid behov.
		/// </summary>
		[DataMember]
		public AttributeList AttributeList
		{
			get { return _attributeList; }
			set { _attributeList = value; }
		}

		/// <summary>
		/// Beskrivning av trädvyn.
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
		public bool Equals(TreeView other)
		{
			return this.Equals((object)other);
		}

		/// <summary>
		/// Not publicly available.
		/// Comparer by equality. This method is called by the public Equals method.
		/// </summary>
		protected bool IsEquals(TreeView other)
		{
			return base.IsEquals(other)
				&& ObjectTools.Equals<String>(_infoAreaId, other._infoAreaId)
				&& ObjectTools.Equals<String>(_name, other._name)
				&& ObjectTools.Equals<TreeViewNode>(_nodes, other._nodes, ObjectTools.Equals<TreeViewNode>)
				&& ObjectTools.Equals<String>(_attributeListName, other._attributeListName)
				&& ObjectTools.Equals<AttributeList>(_attributeList, other._attributeList)
				&& ObjectTools.Equals<String>(_description, other._description)
				;
		}

		/// <summary>
		/// Publicly available Equals method.
		/// </summary>
		public override bool Equals(object obj)
		{
			TreeView c = obj as TreeView;
			return c != null && IsEquals(c);
		}

		/// <summary>
		/// Publicly available GetHashCode.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode()
				+ ObjectTools.GetHashCode(_infoAreaId)
				+ ObjectTools.GetHashCode(_name)
				+ ObjectTools.GetHashCode(_nodes, ObjectTools.GetHashCode)
				+ ObjectTools.GetHashCode(_attributeListName)
				+ ObjectTools.GetHashCode(_attributeList)
				+ ObjectTools.GetHashCode(_description)
				;
		}

		/// <summary>
		/// Copies all non-readonly properties from the other instance onto this instance.
		/// </summary>
		public void Apply(TreeView other)
		{
			base.Apply(other);
			this._infoAreaId = other._infoAreaId;
			this._name = other._name;
			this._nodes = other._nodes;
			this._attributeListName = other._attributeListName;
			this._attributeList = other._attributeList;
			this._description = other._description;
		}

		/// <summary>
		/// Copies all non-readonly properties, that aren't null on the other instance, onto this instance skipping those that are.
		/// </summary>
		public void ApplyNonNulls(TreeView other)
		{
			base.ApplyNonNulls(other);
			if (!ReferenceEquals(other._infoAreaId, null)) { this._infoAreaId = other._infoAreaId; }
			if (!ReferenceEquals(other._name, null)) { this._name = other._name; }
			if (!ReferenceEquals(other._nodes, null)) { this._nodes = other._nodes; }
			if (!ReferenceEquals(other._attributeListName, null)) { this._attributeListName = other._attributeListName; }
			if (!ReferenceEquals(other._attributeList, null)) { this._attributeList = other._attributeList; }
			if (!ReferenceEquals(other._description, null)) { this._description = other._description; }
		}

		/// <summary>
		/// Returns a clone of the instance.
		/// </summary>
		protected override object MakeClone()
		{
			return new TreeView(this);
		}

		/// <summary>
		/// Returns a clone of the instance.
		/// Note that the return type of the generated method is object, this method adds type-safety.
		/// </summary>
		public new TreeView Clone()
		{
			return (TreeView)this.MakeClone();
		}
		#endregion
	}
	#endregion // Class -- TreeView
}
