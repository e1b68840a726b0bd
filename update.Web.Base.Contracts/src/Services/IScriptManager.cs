using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Web.Base.Contracts.Services
{
	/// <summary>
	/// Describes a <see cref="ScriptType"/> manager that provides access to declared <see cref="ScriptType"/>
	/// found in the local scripts directory, or globalAssemblyCache.
	/// </summary>
	public interface IScriptManager
	{
		/// <summary>
		/// Gets the <see cref="ScriptType"/> located in the scriptsModule directory defined by Update.Config.json.
		/// </summary>
		/// <remarks>The path is the absolute file system path to the directory.</remarks>
		string ScriptsFolder { get; }

		/// <summary>
		/// Invalidates the internal cache.
		/// </summary>
		void InvalidateCache();

		/// <summary>
		/// Gets the JavaScript for reflection types in the scripts directory.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		IEnumerable<string> GetReflectionScripts();

		/// <summary>
		/// Gets a list of <see cref="ScriptType"/> for a given context.
		/// </summary>
		/// <param name="useCompiledScripts">Boolean indicating whether or not to use compiled scripts.</param>
		/// <param name="categoryFilter"> only return certain categories</param>
        /// <param name="scriptVersion">optional force check for compiled version</param>
		/// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="ScriptType"/> objects. Can be empty.</returns>
		[NotNull]
        IEnumerable<ScriptType> GetTypes(bool useCompiledScripts, string categoryFilter = null, string scriptVersion = null);

		/// <summary>
		/// Gets a service given a scripts type.
		/// </summary>
		/// <param name="typeName">The name of the scripts type.</param>
		/// <param name="categoryFilter">filter on categoryname</param>
		/// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="ScriptType"/> objects. Can be empty.</returns>
		/// <remarks>
		/// If no explicit script is defined, the function will produce a ScriptType out of the current smartform.
		/// </remarks>
		[NotNull]
		IEnumerable<ScriptType> GetType(string typeName, string categoryFilter = null);

		/// <summary>
		/// Gets a service given a scripts type.
		/// </summary>
		/// <param name="typeName">The name of the scripts type.</param>
		/// <param name="useCompiledScripts">Boolean indicating whether or not to use compiled scripts.</param>
		/// <param name="categoryFilter">filter on categoryname</param>
		/// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="ScriptType"/> objects. Can be empty.</returns>
		/// <remarks>
		/// If no explicit script is defined, the function will produce a ScriptType out of the current smartform.
		/// </remarks>
		[NotNull]
		IEnumerable<ScriptType> GetType(string typeName, bool useCompiledScripts, string categoryFilter = null);

		/// <summary>
		/// Decides for the current request whether compiled scripts are served.
		/// </summary>
		bool UseCompiledScripts(IServiceLocator services);
	}
}
