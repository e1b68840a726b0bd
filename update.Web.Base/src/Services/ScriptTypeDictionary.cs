/*
 * Looks up ScriptType objects by their Name with ordinal, case-sensitive keys, and a later type
 * with the same Name replaces an earlier one.
 */
using System.Collections.Generic;
using update.Web.Base.Contracts.Services;

namespace update.Web.Base.Services
{
	class ScriptTypeDictionary : Dictionary<string, ScriptType>
	{
		public ScriptTypeDictionary()
			: base(System.StringComparer.Ordinal)
		{ }

		public ScriptTypeDictionary(IEnumerable<ScriptType> types)
			: this()
		{
			foreach (var type in types)
				this[type.Name] = type;
		}

		public ScriptType TryFindType(string typeName)
		{
			ScriptType scriptType;
			if (TryGetValue(typeName, out scriptType))
				return scriptType;
			// When there is no exact match, the part up to the first ':' is dropped and the lookup
			// retried, so "a:b:C" tries "b:C" and then "C", giving null if none match.
			var index = typeName.IndexOf(':');
			if (index >= 0)
				return TryFindType(typeName.Substring(index + 1));
			return null;
		}
	}
}
