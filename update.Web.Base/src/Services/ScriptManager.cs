/*
 * Loads script module definitions once from every definition file below the scripts folder and
 * caches them until InvalidateCache clears the cache. Each public query reads through Modules,
 * optionally filters by category, and can swap each type's scripts for a single compiler URI.
 * GetType builds a dependency-ordered list through the mutually recursive AddType and AddModule.
 * Those two walk module dependencies and the types that list a type in "types" before placing the
 * type itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Services;
using update.Web.Base.Extensions;

namespace update.Web.Base.Services
{
	/// <summary>
	/// Reads the script modules declared by the scriptsModule-def.json files below the scripts
	/// folder ({"name", "dependsOn", "entries": [script types]}); script paths are relative to the
	/// definition file. A type is returned together with what it needs, in load order: the types of
	/// the modules it depends on, the types that name it in "types", then the type itself. Compiled
	/// scripts are one bundle per type, served by the scripts compiler.
	/// </summary>
	[Export(typeof(IScriptManager))]
	public class ScriptManager : IScriptManager
	{
		public const string ModuleDefinitionFileName = "scriptsModule-def.json";

		public const string CompilerUri = WebConstants.ScriptsFolderUri + ".compiler";

		/// <summary>
		/// Null until first use and again after InvalidateCache; the Modules property reloads it on
		/// the next access.
		/// </summary>
		private IList<ScriptModule> _modules;

		public string ScriptsFolder
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scripts"); }
		}

		public void InvalidateCache()
		{
			_modules = null;
		}

		public IEnumerable<string> GetReflectionScripts()
		{
			return GetTypes(false, "reflection").AllScripts().ToList();
		}

		public IEnumerable<ScriptType> GetTypes(bool useCompiledScripts, string categoryFilter = null, string scriptVersion = null)
		{
			// Types come back module by module, in file-path order, with each module's types in
			// dictionary enumeration order.
			return Select(Modules.SelectMany(m => m.Types.Values), useCompiledScripts, categoryFilter, scriptVersion);
		}

		public IEnumerable<ScriptType> GetType(string typeName, string categoryFilter = null)
		{
			return GetType(typeName, false, categoryFilter);
		}

		public IEnumerable<ScriptType> GetType(string typeName, bool useCompiledScripts, string categoryFilter = null)
		{
			var modules = Modules;
			var types = new ScriptTypeDictionary(modules.SelectMany(m => m.Types.Values));
			var result = new List<ScriptType>();
			// A null from TryFindType makes AddType return at once, so the result is empty.
			AddType(modules, types, types.TryFindType(typeName), result);
			return Select(result, useCompiledScripts, categoryFilter, null);
		}

		public bool UseCompiledScripts(IServiceLocator services)
		{
			// The services argument is not consulted; scripts are compiled whenever debugging is
			// disabled.
			return !WebConfiguration.IsDebuggingEnabled;
		}

		private IList<ScriptModule> Modules
		{
			get
			{
				var modules = _modules;
				if (modules == null)
					_modules = modules = LoadModules();
				return modules;
			}
		}

		private static IEnumerable<ScriptType> Select(IEnumerable<ScriptType> types, bool useCompiledScripts, string categoryFilter, string scriptVersion)
		{
			// A null filter keeps every type; otherwise categories are compared
			// case-insensitively. ToList runs the query once so callers do not re-run it.
			return types
				.Where(t => categoryFilter == null || string.Equals(t.Category, categoryFilter, StringComparison.OrdinalIgnoreCase))
				.Select(t => useCompiledScripts ? ToCompiled(t, scriptVersion) : t)
				.ToList();
		}

		private static ScriptType ToCompiled(ScriptType type, string scriptVersion)
		{
			// For example, type "grid" with version "x" yields CompilerUri + "?type=grid&v=x".
			// With no version, the "&v=" part is left out.
			var uri = CompilerUri + "?type=" + Uri.EscapeDataString(type.Name) + (scriptVersion == null ? string.Empty : "&v=" + Uri.EscapeDataString(scriptVersion));
			return new ScriptType { Name = type.Name, Category = type.Category, DependsOn = type.DependsOn, Types = type.Types, Scripts = new[] { uri } };
		}

		private static void AddType(IList<ScriptModule> modules, ScriptTypeDictionary types, ScriptType type, IList<ScriptType> result)
		{
			// A type already in the result stops the walk here, which is what lets cyclic
			// references between types end.
			if (type == null || result.Contains(type))
				return;
			// Added before its dependencies are walked, so cycles end; moved behind them below.
			result.Add(type);
			// Dependencies go first. For example, if A depends on module M holding B, and C lists
			// "A" in its types, the result grows to [A,B] and then [A,B,C]. Moving A last then
			// gives [B,C,A].
			foreach (var moduleName in type.DependsOn ?? new string[0])
				AddModule(modules, types, moduleName, result);
			foreach (var dependent in types.Values.Where(t => t.Types != null && t.Types.Contains(type.Name)))
				AddType(modules, types, dependent, result);
			result.Remove(type);
			result.Add(type);
		}

		private static void AddModule(IList<ScriptModule> modules, ScriptTypeDictionary types, string moduleName, IList<ScriptType> result)
		{
			var module = modules.FirstOrDefault(m => string.Equals(m.Name, moduleName, StringComparison.Ordinal));
			if (module == null)
				return;
			foreach (var dependency in module.DependsOn ?? new string[0])
			{
				// A module naming itself in dependsOn is skipped.
				if (dependency != moduleName)
					AddModule(modules, types, dependency, result);
			}
			foreach (var type in module.Types.Values)
				AddType(modules, types, type, result);
		}

		private IList<ScriptModule> LoadModules()
		{
			var folder = ScriptsFolder;
			var modules = new List<ScriptModule>();
			if (!Directory.Exists(folder))
				return modules;

			// The paths are sorted ordinally so the order of modules, and thus of GetTypes, is the
			// same on every run.
			foreach (var fileName in Directory.GetFiles(folder, ModuleDefinitionFileName, SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
			{
				ModuleDefinition definition;
				try
				{
					using (var reader = new StreamReader(fileName))
						definition = (ModuleDefinition)new JsonDeserializer().Deserialize(new JsonReader(reader), typeof(ModuleDefinition));
				}
				catch (Exception ex)
				{
					// Corrupting-state exceptions are rethrown unchanged. Every other read or
					// parse failure becomes a BusinessLogicException that names the file.
					if (ex.IsCorruptingState())
						throw;
					throw new BusinessLogicException(Contracts.ErrorUids.Default.InvalidModuleJson, string.Format(CultureInfo.InvariantCulture, "Failed to read script module definition '{0}'.", fileName), ex);
				}

				// For example, folder "...\scripts" and file
				// "...\scripts\crm\core\scriptsModule-def.json" give "crm/core", so the prefix is
				// ScriptsFolderUri + "crm/core/". A definition directly in the scripts folder gets
				// no subfolder.
				var relativeFolder = Path.GetDirectoryName(fileName).Substring(folder.Length).Replace('\\', '/').Trim('/');
				var uriPrefix = WebConstants.ScriptsFolderUri + (relativeFolder.Length == 0 ? string.Empty : relativeFolder + "/");
				var module = new ScriptModule
				{
					Name = definition.Name ?? relativeFolder,
					DependsOn = definition.DependsOn,
					ModuleDefinitionFileName = fileName,
					Types = new Dictionary<string, ScriptType>(StringComparer.Ordinal)
				};
				foreach (var type in definition.Entries ?? new ScriptType[0])
				{
					type.Scripts = ToUris(uriPrefix, type.Scripts);
					type.EnterpriseScripts = ToUris(uriPrefix, type.EnterpriseScripts);
					// Keyed by exact name, so a later entry with the same name replaces an earlier
					// one in the same module.
					module.Types[type.Name] = type;
				}
				modules.Add(module);
			}
			return modules;
		}

		private static string[] ToUris(string uriPrefix, string[] scripts)
		{
			// "~/" paths and absolute URLs ("://") are kept as they are; every other path is made
			// relative to the definition's folder. A null array stays null.
			return scripts == null ? null : scripts.Select(s => s.StartsWith("~/") || s.Contains("://") ? s : uriPrefix + s).ToArray();
		}

		private sealed class ModuleDefinition
		{
			public string Name { get; set; }
			public string[] DependsOn { get; set; }
			public ScriptType[] Entries { get; set; }
		}
	}
}
