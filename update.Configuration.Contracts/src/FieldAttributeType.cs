#pragma warning disable 1591

namespace update.Configuration.Contracts
{
	using System.Runtime.Serialization;
	using System;
	using update.Configuration.Contracts;
	using Object = update.Lib.Contracts.ObjectTools;

	[DataContract(Namespace = "http://schema.update.com/update.eight/data")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	public class FieldAttributeType : UnitBase, System.IEquatable<FieldAttributeType>
	{
		
		private int _id;
		
		private string _name;
		
		private string _additionalLabel;
		
		private string _label;
		
		public FieldAttributeType()
		{
		}
		
		public FieldAttributeType(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, int id, string name, string additionalLabel, string label) : 
				base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
		{
			this._id = id;
			this._name = name;
			this._additionalLabel = additionalLabel;
			this._label = label;
		}
		
		public FieldAttributeType(FieldAttributeType toClone) : 
				base(toClone)
		{
			this._id = Object.Clone(toClone._id);
			this._name = Object.Clone(toClone._name);
			this._additionalLabel = Object.Clone(toClone._additionalLabel);
			this._label = Object.Clone(toClone._label);
		}
		
		[DataMember()]
		public int Id
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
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
		public string AdditionalLabel
		{
			get
			{
				return this._additionalLabel;
			}
			set
			{
				this._additionalLabel = value;
			}
		}
		
		[DataMember()]
		public string Label
		{
			get
			{
				return this._label;
			}
			set
			{
				this._label = value;
			}
		}
		
		public bool Equals(FieldAttributeType other)
		{
			return this.Equals((object)other);
		}
		
		protected bool IsEquals(FieldAttributeType other)
		{
			return 
				base.IsEquals(other) && 
				Object.Equals(this._id, other._id) && 
				Object.Equals(this._name, other._name) && 
				Object.Equals(this._additionalLabel, other._additionalLabel) && 
				Object.Equals(this._label, other._label) && 
				true;
		}
		
		public override bool Equals(object obj)
		{
			FieldAttributeType casted = obj as FieldAttributeType;
			return casted != null && IsEquals(casted);
		}
		
		public override int GetHashCode()
		{
			return 
				base.GetHashCode() +
				Object.GetHashCode(this._id) +
				Object.GetHashCode(this._name) +
				Object.GetHashCode(this._additionalLabel) +
				Object.GetHashCode(this._label) +
				 0;
		}
		
		public void Apply(FieldAttributeType other)
		{
			base.Apply(other);
			this._id = other._id;
			this._name = other._name;
			this._additionalLabel = other._additionalLabel;
			this._label = other._label;
		}
		
		public void ApplyNonNulls(FieldAttributeType other)
		{
			base.ApplyNonNulls(other);
			this._id = other._id;
			if ((object.Equals(other._name, null) == false))
			{
				this._name = other._name;
			}
			if ((object.Equals(other._additionalLabel, null) == false))
			{
				this._additionalLabel = other._additionalLabel;
			}
			if ((object.Equals(other._label, null) == false))
			{
				this._label = other._label;
			}
		}
		
		protected override object MakeClone()
		{
			return new FieldAttributeType(this);
		}
		
		/// <summary>
		/// Creates a deep copy of this object and its members.
		/// </summary>
		public new FieldAttributeType Clone()
		{
			return (FieldAttributeType)this.MakeClone();
		}
	}
}

#pragma warning restore 1591
