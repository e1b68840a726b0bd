// Stand-in for the dotless LESS compiler (dotless.Core): the parsed tree. A stylesheet is a
// Ruleset whose Rules hold variables, declarations, nested rulesets, mixins, imports and
// directives; ToCSS evaluates it into CSS. Written from the calls of update.Web.Base's CssTools.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using dotless.Core.Importers;
using dotless.Core.Parser.Infrastructure;
using dotless.Core.Parser.Infrastructure.Nodes;
using dotless.Core.Plugins;

namespace dotless.Core.Parser.Infrastructure.Nodes
{
	public abstract class Node
	{
		internal virtual void VisitChildren(VisitorPlugin visitor)
		{
		}

		internal static void VisitList(IList<Node> nodes, VisitorPlugin visitor)
		{
			for (var i = 0; i < nodes.Count; i++)
				nodes[i] = visitor.Visit(nodes[i]);
		}
	}
}

namespace dotless.Core.Parser.Tree
{
	public class TextNode : Node
	{
		public TextNode(string value)
		{
			Value = value;
		}

		public string Value { get; set; }
	}

	/// <summary>
	/// url(...) with its text as written, quotes included.
	/// </summary>
	public class Url : Node
	{
		public Url(Node value)
		{
			Value = value;
		}

		public Node Value { get; set; }

		internal override void VisitChildren(VisitorPlugin visitor)
		{
			Value = visitor.Visit(Value);
		}
	}

	/// <summary>
	/// A value as written: text pieces and url() nodes, evaluated when the CSS is written.
	/// </summary>
	public class Expression : Node
	{
		public Expression(List<Node> items)
		{
			Items = items;
		}

		public List<Node> Items { get; private set; }

		internal override void VisitChildren(VisitorPlugin visitor)
		{
			VisitList(Items, visitor);
		}
	}

	/// <summary>
	/// "name: value" inside a block, or a variable when the name starts with "@".
	/// </summary>
	public class Rule : Node
	{
		public Rule(string name, Expression value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; private set; }
		public Expression Value { get; private set; }

		public bool IsVariable
		{
			get { return Name.StartsWith("@"); }
		}

		internal override void VisitChildren(VisitorPlugin visitor)
		{
			Value.VisitChildren(visitor);
		}
	}

	public class Ruleset : Node
	{
		public Ruleset(List<string> selectors, List<Node> rules)
		{
			Selectors = selectors;
			Rules = rules;
		}

		public List<string> Selectors { get; private set; }
		public List<Node> Rules { get; private set; }

		internal override void VisitChildren(VisitorPlugin visitor)
		{
			VisitList(Rules, visitor);
		}

		public string ToCSS(Env env)
		{
			return new Evaluator(env).Run(this);
		}
	}

	/// <summary>
	/// ".name(@a; @b: default) { ... }": rules that are copied where the mixin is called.
	/// </summary>
	public class MixinDefinition : Node
	{
		public MixinDefinition(string name, List<KeyValuePair<string, Expression>> parameters, List<Node> rules)
		{
			Name = name;
			Parameters = parameters;
			Rules = rules;
		}

		public string Name { get; private set; }
		public List<KeyValuePair<string, Expression>> Parameters { get; private set; }
		public List<Node> Rules { get; private set; }

		internal override void VisitChildren(VisitorPlugin visitor)
		{
			VisitList(Rules, visitor);
			foreach (var parameter in Parameters.Where(p => p.Value != null))
				parameter.Value.VisitChildren(visitor);
		}
	}

	public class MixinCall : Node
	{
		public MixinCall(string name, List<Expression> arguments, bool important)
		{
			Name = name;
			Arguments = arguments;
			Important = important;
		}

		public string Name { get; private set; }
		public List<Expression> Arguments { get; private set; }
		public bool Important { get; private set; }

		internal override void VisitChildren(VisitorPlugin visitor)
		{
			foreach (var argument in Arguments)
				argument.VisitChildren(visitor);
		}
	}

	/// <summary>
	/// "@media ..." and other at-rules; Rules is null for a statement such as "@charset".
	/// </summary>
	public class Directive : Node
	{
		public Directive(string name, List<Node> rules)
		{
			Name = name;
			Rules = rules;
		}

		public string Name { get; private set; }
		public List<Node> Rules { get; private set; }

		internal override void VisitChildren(VisitorPlugin visitor)
		{
			if (Rules != null)
				VisitList(Rules, visitor);
		}
	}

	/// <summary>
	/// An @import, read and parsed when it is created; a file that does not exist stays an
	/// @import statement in the CSS.
	/// </summary>
	public class Import : Node
	{
		public Import(Url path, Importer importer, Node features, bool isOnce)
			: this(path, importer, (string)null)
		{
		}

		internal Import(Url path, Importer importer, string currentDirectory)
		{
			Path = path;
			var text = path.Value as TextNode;
			var url = text == null ? string.Empty : text.Value.Trim().Trim('"', '\'');
			var fileName = importer.Resolve(url, currentDirectory);
			if (fileName == null)
			{
				Statement = "@import \"" + url + "\";";
				return;
			}

			importer.Imports.Add(fileName);
			var css = System.IO.Path.GetExtension(fileName).ToLowerInvariant() == ".css";
			if (css && !importer.ImportAllFilesAsLess && !importer.InlineCssFiles)
			{
				Statement = "@import \"" + url + "\";";
				return;
			}

			Rules = new Parser { Importer = importer }.Parse(File.ReadAllText(fileName), fileName).Rules;
		}

		public Url Path { get; private set; }

		internal string Statement { get; private set; }

		internal List<Node> Rules { get; private set; }

		internal override void VisitChildren(VisitorPlugin visitor)
		{
			if (Rules != null)
				VisitList(Rules, visitor);
		}
	}
}
