namespace update.Configuration.Contracts.Services
{
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using update.Lib.Contracts;
/// <summary>
/// Request parameters for 'Update.Service.ProcessUpdate()'-operation.
/// 
/// </summary>
[GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
[DataContract(Namespace = "http://schema.update.com/update.eight/data")]
public class ProcessUpdateRequest : IEquatable<ProcessUpdateRequest>, ICloneable
{
	
	private bool _onlyTMPTables;
	
	private bool _upgradeProcesses;
	
	private bool _upgradeRoles;
	
	#region Constructors
	
	public ProcessUpdateRequest()
	{
	}
	
	public ProcessUpdateRequest(bool onlyTMPTables, bool upgradeProcesses, bool upgradeRoles)
	{
		_onlyTMPTables = onlyTMPTables;
		_upgradeProcesses = upgradeProcesses;
		_upgradeRoles = upgradeRoles;
	}
	
	public ProcessUpdateRequest(ProcessUpdateRequest toClone)
	{
		_onlyTMPTables = ObjectTools.Clone(toClone._onlyTMPTables);
		_upgradeProcesses = ObjectTools.Clone(toClone._upgradeProcesses);
		_upgradeRoles = ObjectTools.Clone(toClone._upgradeRoles);
	}
	#endregion
	
	#region POD/POCO properties
	
	/// <summary>
	/// Only process tmp tables.
	/// </summary>
	[DataMember]
	public bool OnlyTMPTables
	{
		get
		{
			return _onlyTMPTables;
		}
		set
		{
			_onlyTMPTables = value;
		}
	}
	
	/// <summary>
	/// Update Update processes.
	/// </summary>
	[DataMember]
	public bool UpgradeProcesses
	{
		get
		{
			return _upgradeProcesses;
		}
		set
		{
			_upgradeProcesses = value;
		}
	}
	
	/// <summary>
	/// Update Update roles.
	/// </summary>
	[DataMember]
	public bool UpgradeRoles
	{
		get
		{
			return _upgradeRoles;
		}
		set
		{
			_upgradeRoles = value;
		}
	}
	#endregion
	
	#region IEquatable & ICompareable
	
	public bool Equals(ProcessUpdateRequest other)
	{
		return this.Equals((object) other);
	}
	
	protected bool IsEquals(ProcessUpdateRequest other)
	{
		return (
			ObjectTools.Equals(_onlyTMPTables, other._onlyTMPTables) &&
			ObjectTools.Equals(_upgradeProcesses, other._upgradeProcesses) &&
			ObjectTools.Equals(_upgradeRoles, other._upgradeRoles));
	}
	
	public override bool Equals(object obj)
	{
		var casted = obj as ProcessUpdateRequest;
		return (casted != null) && this.IsEquals(casted);
	}
	
	public override int GetHashCode()
	{
		return (
			ObjectTools.GetHashCode(_onlyTMPTables) +
			ObjectTools.GetHashCode(_upgradeProcesses) +
			ObjectTools.GetHashCode(_upgradeRoles));
	}
	#endregion
	#region Apply & ApplyNonNulls
	
	public void Apply(ProcessUpdateRequest other)
	{
		_onlyTMPTables = other._onlyTMPTables;
		_upgradeProcesses = other._upgradeProcesses;
		_upgradeRoles = other._upgradeRoles;
	}
	
	public void ApplyNonNulls(ProcessUpdateRequest other)
	{
		_onlyTMPTables = other._onlyTMPTables;
		_upgradeProcesses = other._upgradeProcesses;
		_upgradeRoles = other._upgradeRoles;
	}
	#endregion
	#region ICloneable
	
	protected virtual object MakeClone()
	{
		return new ProcessUpdateRequest(this);
	}
	
	/// <summary>
	/// Create a copy of this instance
	/// </summary>
	public ProcessUpdateRequest Clone()
	{
		return (ProcessUpdateRequest) this.MakeClone();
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
