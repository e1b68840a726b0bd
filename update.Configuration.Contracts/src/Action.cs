#pragma warning disable 1591

namespace update.Configuration.Contracts
{
	using System.Runtime.Serialization;
	using System;
	using update.Configuration.Contracts;
	using Object = update.Lib.Contracts.ObjectTools;

	[DataContract(Namespace = "http://schema.update.com/update.eight/data")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	public class Action : System.IEquatable<Action>, System.ICloneable
	{
		
		private string _name;
		
		private string _templateName;
		
		private string _target;
		
		private ActionArgument[] _arguments;
		
		private int _id;
		
		private ActionFlags _flags;
		
		private ProcessState _state;
		
		private string _ownerType;
		
		public Action()
		{
		}
		
		public Action(string name, string templateName, string target, ActionArgument[] arguments, int id, ActionFlags flags, ProcessState state, string ownerType)
		{
			this._name = name;
			this._templateName = templateName;
			this._target = target;
			this._arguments = arguments;
			this._id = id;
			this._flags = flags;
			this._state = state;
			this._ownerType = ownerType;
		}
		
		public Action(Action toClone)
		{
			this._name = Object.Clone(toClone._name);
			this._templateName = Object.Clone(toClone._templateName);
			this._target = Object.Clone(toClone._target);
			this._arguments = Object.Clone(toClone._arguments, Object.Clone<ActionArgument>);
			this._id = Object.Clone(toClone._id);
			this._flags = Object.Clone(toClone._flags);
			this._state = Object.Clone(toClone._state);
			this._ownerType = Object.Clone(toClone._ownerType);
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
		public string TemplateName
		{
			get
			{
				return this._templateName;
			}
			set
			{
				this._templateName = value;
			}
		}
		
		[DataMember()]
		public string Target
		{
			get
			{
				return this._target;
			}
			set
			{
				this._target = value;
			}
		}
		
		[DataMember()]
		public ActionArgument[] Arguments
		{
			get
			{
				return this._arguments;
			}
			set
			{
				this._arguments = value;
			}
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
		public ActionFlags Flags
		{
			get
			{
				return this._flags;
			}
			set
			{
				this._flags = value;
			}
		}
		
		[DataMember()]
		public ProcessState State
		{
			get
			{
				return this._state;
			}
			set
			{
				this._state = value;
			}
		}
		
		[DataMember()]
		public string OwnerType
		{
			get
			{
				return this._ownerType;
			}
			set
			{
				this._ownerType = value;
			}
		}
		
		public bool Equals(Action other)
		{
			return this.Equals((object)other);
		}
		
		protected bool IsEquals(Action other)
		{
			return 
				Object.Equals(this._name, other._name) && 
				Object.Equals(this._templateName, other._templateName) && 
				Object.Equals(this._target, other._target) && 
				Object.Equals(this._arguments, other._arguments, Object.Equals<ActionArgument>) && 
				Object.Equals(this._id, other._id) && 
				Object.Equals(this._flags, other._flags) && 
				Object.Equals(this._state, other._state) && 
				Object.Equals(this._ownerType, other._ownerType) && 
				true;
		}
		
		public override bool Equals(object obj)
		{
			Action casted = obj as Action;
			return casted != null && IsEquals(casted);
		}
		
		public override int GetHashCode()
		{
			return 
				Object.GetHashCode(this._name) +
				Object.GetHashCode(this._templateName) +
				Object.GetHashCode(this._target) +
				Object.GetHashCode(this._arguments, Object.GetHashCode<ActionArgument>) +
				Object.GetHashCode(this._id) +
				Object.GetHashCode(this._flags) +
				Object.GetHashCode(this._state) +
				Object.GetHashCode(this._ownerType) +
				 0;
		}
		
		public void Apply(Action other)
		{
			this._name = other._name;
			this._templateName = other._templateName;
			this._target = other._target;
			this._arguments = other._arguments;
			this._id = other._id;
			this._flags = other._flags;
			this._state = other._state;
			this._ownerType = other._ownerType;
		}
		
		public void ApplyNonNulls(Action other)
		{
			if ((object.Equals(other._name, null) == false))
			{
				this._name = other._name;
			}
			if ((object.Equals(other._templateName, null) == false))
			{
				this._templateName = other._templateName;
			}
			if ((object.Equals(other._target, null) == false))
			{
				this._target = other._target;
			}
			if ((object.Equals(other._arguments, null) == false))
			{
				this._arguments = other._arguments;
			}
			this._id = other._id;
			if ((object.Equals(other._flags, null) == false))
			{
				this._flags = other._flags;
			}
			if ((object.Equals(other._state, null) == false))
			{
				this._state = other._state;
			}
			if ((object.Equals(other._ownerType, null) == false))
			{
				this._ownerType = other._ownerType;
			}
		}
		
		protected virtual object MakeClone()
		{
			return new Action(this);
		}
		
		/// <summary>
		/// Creates a deep copy of this object and its members.
		/// </summary>
		public Action Clone()
		{
			return (Action)this.MakeClone();
		}
		
		object System.ICloneable.Clone()
		{
			return this.MakeClone();
		}
	}
}

#pragma warning restore 1591
