/*
 * Returns the AssemblyCopyrightAttribute text of a loaded assembly chosen by a full-name prefix.
 * It falls back to the calling assembly when the prefix is null, when no loaded assembly matches,
 * or when the chosen assembly has no such attribute. It returns null when neither assembly has the
 * attribute.
 */
namespace update.Lib {
	using System;
	using System.Linq;
	using System.Reflection;

	public static class Copyright {
		public static string Get(string assemblyFullNamePrefix) {
			var assemblies = AppDomain.CurrentDomain.GetAssemblies();
			// The prefix match is case-sensitive and uses the current culture, and the first
			// matching assembly that GetAssemblies returns wins.
			var assembly = (assemblyFullNamePrefix == null ?
				Assembly.GetCallingAssembly() :
				assemblies.FirstOrDefault(a => a.FullName.StartsWith(assemblyFullNamePrefix, StringComparison.CurrentCulture))) ??
				Assembly.GetCallingAssembly();
			var attribute = GetCopyrightAttribute(assembly) ?? GetCopyrightAttribute(Assembly.GetCallingAssembly());
			return attribute == null ? null : attribute.Copyright;
		}

		private static AssemblyCopyrightAttribute GetCopyrightAttribute(Assembly assembly) {
			return assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false).FirstOrDefault() as AssemblyCopyrightAttribute;
		}
	}
}
