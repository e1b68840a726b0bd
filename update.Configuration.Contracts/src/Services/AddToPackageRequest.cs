namespace update.Configuration.Contracts.Services
{
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using update.Lib.Contracts;
/// <summary>
/// Request parameters for 'Update.Service.AddToPackage()'-operation.
/// 
/// </summary>
[GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
[DataContract(Namespace = "http://schema.update.com/update.eight/data")]
public class AddToPackageRequest : IEquatable<AddToPackageRequest>, ICloneable
{
	
	private Package _package;
	
	private PackageUnit[] _unitsToAdd;
	
	#region Constructors
	
	public AddToPackageRequest()
	{
	}
	
	public AddToPackageRequest(Package package, PackageUnit[] unitsToAdd)
	{
		_package = package;
		_unitsToAdd = unitsToAdd;
	}
	
	public AddToPackageRequest(AddToPackageRequest toClone)
	{
		_package = ObjectTools.Clone(toClone._package);
		_unitsToAdd = ObjectTools.Clone(toClone._unitsToAdd, ObjectTools.Clone);
	}
	#endregion
	
	#region POD/POCO properties
	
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
	
	[DataMember]
	public PackageUnit[] UnitsToAdd
	{
		get
		{
			return _unitsToAdd;
		}
		set
		{
			_unitsToAdd = value;
		}
	}
	#endregion
	
	#region IEquatable & ICompareable
	
	public bool Equals(AddToPackageRequest other)
	{
		return this.Equals((object) other);
	}
	
	protected bool IsEquals(AddToPackageRequest other)
	{
		return (
			ObjectTools.Equals(_package, other._package) &&
			ObjectTools.Equals(_unitsToAdd, other._unitsToAdd, ObjectTools.Equals));
	}
	
	public override bool Equals(object obj)
	{
		var casted = obj as AddToPackageRequest;
		return (casted != null) && this.IsEquals(casted);
	}
	
	public override int GetHashCode()
	{
		return (
			ObjectTools.GetHashCode(_package) +
			ObjectTools.GetHashCode(_unitsToAdd, ObjectTools.GetHashCode));
	}
	#endregion
	#region Apply & ApplyNonNulls
	
	public void Apply(AddToPackageRequest other)
	{
		_package = other._package;
		_unitsToAdd = other._unitsToAdd;
	}
	
	public void ApplyNonNulls(AddToPackageRequest other)
	{
		if (! Object.Equals(other._package, null))
			_package = other._package;
		if (! Object.Equals(other._unitsToAdd, null))
			_unitsToAdd = other._unitsToAdd;
	}
	#endregion
	#region ICloneable
	
	protected virtual object MakeClone()
	{
		return new AddToPackageRequest(this);
	}
	
	/// <summary>
	/// Create a copy of this instance
	/// </summary>
	public AddToPackageRequest Clone()
	{
		return (AddToPackageRequest) this.MakeClone();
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
