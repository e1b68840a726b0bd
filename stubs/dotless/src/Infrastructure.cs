// Stand-in for the dotless LESS compiler (dotless.Core), which the package mirror does not serve:
// the loggers, path resolver, file reader, importer settings, environment and visitor plug-in
// types that update.Web.Base's CssTools uses. Written from those callers.
using System;
using System.Collections.Generic;
using System.IO;
using dotless.Core.Parser.Infrastructure.Nodes;

namespace dotless.Core.Loggers
{
	public enum LogLevel
	{
		Info = 1,
		Debug,
		Warn,
		Error
	}

	public interface ILogger
	{
		void Log(LogLevel level, string message);
		void Info(string message);
		void Info(string message, params object[] args);
		void Debug(string message);
		void Debug(string message, params object[] args);
		void Warn(string message);
		void Warn(string message, params object[] args);
		void Error(string message);
		void Error(string message, params object[] args);
	}
}

namespace dotless.Core.Input
{
	public interface IPathResolver
	{
		string GetFullPath(string path);
	}

	/// <summary>
	/// Reads imported files through the path resolver.
	/// </summary>
	public class FileReader
	{
		public FileReader(IPathResolver pathResolver)
		{
			PathResolver = pathResolver;
		}

		public IPathResolver PathResolver { get; private set; }

		public bool DoesFileExist(string fileName)
		{
			return File.Exists(PathResolver.GetFullPath(fileName));
		}

		public string GetFileContents(string fileName)
		{
			return File.ReadAllText(PathResolver.GetFullPath(fileName));
		}
	}
}

namespace dotless.Core.Importers
{
	using dotless.Core.Input;

	/// <summary>
	/// Resolves @import statements; Imports lists every file that was read, as full paths.
	/// </summary>
	public class Importer
	{
		public Importer(FileReader fileReader)
		{
			FileReader = fileReader;
			Imports = new List<string>();
		}

		public FileReader FileReader { get; private set; }
		public bool InlineCssFiles { get; set; }
		public bool IsUrlRewritingDisabled { get; set; }
		public bool ImportAllFilesAsLess { get; set; }
		public List<string> Imports { get; private set; }

		/// <summary>
		/// Maps an import URL ("a/b.less", a "file://" URI or a full path) to a file path; null
		/// when the file does not exist.
		/// </summary>
		internal string Resolve(string url, string currentDirectory)
		{
			string path;
			if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
				path = new Uri(url).LocalPath;
			else
			{
				path = Uri.UnescapeDataString(url).Replace('/', Path.DirectorySeparatorChar);
				if (!Path.IsPathRooted(path) && currentDirectory != null)
					path = Path.Combine(currentDirectory, path);
			}
			path = FileReader.PathResolver.GetFullPath(path);
			return File.Exists(path) ? Path.GetFullPath(path) : null;
		}
	}
}

namespace dotless.Core.Parser.Infrastructure
{
	using dotless.Core.Loggers;

	public class Env
	{
		public bool Compress { get; set; }
		public bool Debug { get; set; }
		public ILogger Logger { get; set; }
		public bool KeepFirstSpecialComment { get; set; }
		public bool DisableVariableRedefines { get; set; }
	}
}

namespace dotless.Core.Plugins
{
	public enum VisitorPluginType
	{
		BeforeEvaluation,
		AfterEvaluation
	}

	/// <summary>
	/// Walks a parsed tree; Execute may replace each node and decides whether its children are
	/// visited.
	/// </summary>
	public abstract class VisitorPlugin
	{
		public abstract VisitorPluginType AppliesTo { get; }

		public abstract Node Execute(Node node, out bool visitDeeper);

		public Node Visit(Node node)
		{
			if (node == null)
				return null;
			bool visitDeeper;
			var result = Execute(node, out visitDeeper);
			if (visitDeeper && result != null)
				result.VisitChildren(this);
			return result;
		}
	}
}
