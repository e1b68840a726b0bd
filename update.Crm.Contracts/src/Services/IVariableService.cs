/*
 * Looks up one variable value by name, or all values sharing a name prefix as a string-keyed
 * dictionary.
 */
using System;
using System.Collections.Generic;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Services
{
	public interface IVariableService
	{
		[CanBeNull]
		VariableValue GetVariableValue(string name);

		/// <summary>
		/// Both lookups are CanBeNull, so check their results for null.
		/// </summary>
		[CanBeNull]
		[Obsolete("This method has been deprecated and is only provided for backward compatibility.")]
		IDictionary<string, VariableValue> GetVariableValues(string namePrefix);
	}
}
