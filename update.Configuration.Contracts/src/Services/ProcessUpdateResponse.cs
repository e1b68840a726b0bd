namespace update.Configuration.Contracts.Services
{
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using update.Lib.Contracts;
/// <summary>
/// Response parameters for 'Update.Service.ProcessUpdate()'-operation.
/// 
/// </summary>
[GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
[DataContract(Namespace = "http://schema.update.com/update.eight/data")]
public class ProcessUpdateResponse : IEquatable<ProcessUpdateResponse>, ICloneable
{
	
	private Protocol _protocol;
	
	#region Constructors
	
	public ProcessUpdateResponse()
	{
	}
	
	public ProcessUpdateResponse(Protocol protocol)
	{
		_protocol = protocol;
	}
	
	public ProcessUpdateResponse(ProcessUpdateResponse toClone)
	{
		_protocol = ObjectTools.Clone(toClone._protocol);
	}
	#endregion
	
	#region POD/POCO properties
	
	/// <summary>
	/// Full Update.
	/// </summary>
	[DataMember]
	public Protocol Protocol
	{
		get
		{
			return _protocol;
		}
		set
		{
			_protocol = value;
		}
	}
	#endregion
	
	#region IEquatable & ICompareable
	
	public bool Equals(ProcessUpdateResponse other)
	{
		return this.Equals((object) other);
	}
	
	protected bool IsEquals(ProcessUpdateResponse other)
	{
		return (
			ObjectTools.Equals(_protocol, other._protocol));
	}
	
	public override bool Equals(object obj)
	{
		var casted = obj as ProcessUpdateResponse;
		return (casted != null) && this.IsEquals(casted);
	}
	
	public override int GetHashCode()
	{
		return (
			ObjectTools.GetHashCode(_protocol));
	}
	#endregion
	#region Apply & ApplyNonNulls
	
	public void Apply(ProcessUpdateResponse other)
	{
		_protocol = other._protocol;
	}
	
	public void ApplyNonNulls(ProcessUpdateResponse other)
	{
		if (! Object.Equals(other._protocol, null))
			_protocol = other._protocol;
	}
	#endregion
	#region ICloneable
	
	protected virtual object MakeClone()
	{
		return new ProcessUpdateResponse(this);
	}
	
	/// <summary>
	/// Create a copy of this instance
	/// </summary>
	public ProcessUpdateResponse Clone()
	{
		return (ProcessUpdateResponse) this.MakeClone();
	}
	
	#endregion
	#region ICloneable - Members
	
	object ICloneable.Clone()
	{
		return this.MakeClone();
	}
	#endregion
}
}
