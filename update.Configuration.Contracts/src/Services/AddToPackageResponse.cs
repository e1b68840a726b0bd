namespace update.Configuration.Contracts.Services
{
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using update.Lib.Contracts;
/// <summary>
/// Response parameters for 'Update.Service.AddToPackage()'-operation.
/// 
/// </summary>
[GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
[DataContract(Namespace = "http://schema.update.com/update.eight/data")]
public class AddToPackageResponse : IEquatable<AddToPackageResponse>, ICloneable
{
	
	private Package _package;
	
	#region Constructors
	
	public AddToPackageResponse()
	{
	}
	
	public AddToPackageResponse(Package package)
	{
		_package = package;
	}
	
	public AddToPackageResponse(AddToPackageResponse toClone)
	{
		_package = ObjectTools.Clone(toClone._package);
	}
	#endregion
	
	#region POD/POCO properties
	
	/// <summary>
	/// Updated update package.
	/// </summary>
	[DataMember]
	public Package Package
	{
		get
		{
			return _package;
		}
		set
		{
			_package = value;
		}
	}
	#endregion
	
	#region IEquatable & ICompareable
	
	public bool Equals(AddToPackageResponse other)
	{
		return this.Equals((object) other);
	}
	
	protected bool IsEquals(AddToPackageResponse other)
	{
		return (
			ObjectTools.Equals(_package, other._package));
	}
	
	public override bool Equals(object obj)
	{
		var casted = obj as AddToPackageResponse;
		return (casted != null) && this.IsEquals(casted);
	}
	
	public override int GetHashCode()
	{
		return (
			ObjectTools.GetHashCode(_package));
	}
	#endregion
	#region Apply & ApplyNonNulls
	
	public void Apply(AddToPackageResponse other)
	{
		_package = other._package;
	}
	
	public void ApplyNonNulls(AddToPackageResponse other)
	{
		if (! Object.Equals(other._package, null))
			_package = other._package;
	}
	#endregion
	#region ICloneable
	
	protected virtual object MakeClone()
	{
		return new AddToPackageResponse(this);
	}
	
	/// <summary>
	/// Create a copy of this instance
	/// </summary>
	public AddToPackageResponse Clone()
	{
		return (AddToPackageResponse) this.MakeClone();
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
