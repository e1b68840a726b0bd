// Stand-in for the dotless LESS compiler (dotless.Core): the parser. It reads the LESS that
// update.Web.Base's themes use: variables, nested rulesets with "&", mixins (with or without
// parameters), @import, @media and other at-rules, and both comment styles.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using dotless.Core.Importers;
using dotless.Core.Parser.Infrastructure.Nodes;
using dotless.Core.Parser.Tree;

namespace dotless.Core.Parser
{
	public class Parser
	{
		private string _text;
		private int _pos;
		private string _directory;

		public bool Debug { get; set; }

		public Importer Importer { get; set; }

		public Ruleset Parse(string input, string fileName)
		{
			_text = input ?? string.Empty;
			_pos = 0;
			_directory = fileName == null ? null : Path.GetDirectoryName(Path.GetFullPath(fileName));
			var rules = ParseBlock();
			if (_pos < _text.Length)
				throw Error("Unexpected '}'");
			return new Ruleset(new List<string>(), rules);
		}

		private List<Node> ParseBlock()
		{
			var rules = new List<Node>();
			while (true)
			{
				SkipWhiteSpaceAndComments();
				if (_pos >= _text.Length || _text[_pos] == '}')
					return rules;
				if (_text[_pos] == ';')
				{
					_pos++;
					continue;
				}

				char terminator;
				var start = _pos;
				var statement = ReadStatement(out terminator).Trim();
				if (terminator == '{')
				{
					_pos++;
					var body = ParseBlock();
					Expect('}');
					rules.Add(CreateBlock(statement, body));
				}
				else
				{
					if (terminator == ';')
						_pos++;
					if (statement.Length == 0)
						throw Error("Empty statement", start);
					rules.Add(CreateStatement(statement));
				}
			}
		}

		private Node CreateBlock(string head, List<Node> body)
		{
			if (head.StartsWith("@"))
				return new Directive(head, body);

			var paren = head.IndexOf('(');
			if ((head.StartsWith(".") || head.StartsWith("#")) && paren > 0 && head.EndsWith(")") && IsMixinName(head.Substring(0, paren).Trim()))
			{
				var parameters = SplitArguments(head.Substring(paren + 1, head.LastIndexOf(')') - paren - 1))
					.Select(p =>
					{
						var colon = p.IndexOf(':');
						return colon < 0
							? new KeyValuePair<string, Expression>(p.Trim(), null)
							: new KeyValuePair<string, Expression>(p.Substring(0, colon).Trim(), ParseValue(p.Substring(colon + 1)));
					})
					.Where(p => p.Key.Length > 0)
					.ToList();
				return new MixinDefinition(head.Substring(0, paren).Trim(), parameters, body);
			}

			return new Ruleset(SplitTopLevel(head, ',').Select(s => Normalize(s)).ToList(), body);
		}

		private Node CreateStatement(string statement)
		{
			if (statement.StartsWith("@import", StringComparison.OrdinalIgnoreCase))
			{
				var target = statement.Substring("@import".Length).Trim();
				if (target.StartsWith("url(", StringComparison.OrdinalIgnoreCase))
					target = target.Substring(4, target.LastIndexOf(')') - 4);
				return new Import(new Url(new TextNode(target.Trim())), Importer, _directory);
			}

			var colon = FindTopLevel(statement, ':');
			if (statement.StartsWith("@") && colon > 0)
				return new Rule(statement.Substring(0, colon).Trim(), ParseValue(statement.Substring(colon + 1)));
			if (statement.StartsWith("@"))
				return new Directive(statement, null);

			if (statement.StartsWith(".") || statement.StartsWith("#"))
			{
				var important = statement.EndsWith("!important");
				var call = important ? statement.Substring(0, statement.Length - "!important".Length).Trim() : statement;
				var paren = call.IndexOf('(');
				var name = paren < 0 ? call : call.Substring(0, paren).Trim();
				if (IsMixinName(name))
				{
					var arguments = paren < 0
						? new List<Expression>()
						: SplitArguments(call.Substring(paren + 1, call.LastIndexOf(')') - paren - 1)).Select(ParseValue).ToList();
					return new MixinCall(name, arguments, important);
				}
			}

			if (colon <= 0)
				throw Error("Expected a declaration 'name: value'");
			return new Rule(statement.Substring(0, colon).Trim(), ParseValue(statement.Substring(colon + 1)));
		}

		/// <summary>
		/// Splits a value into text pieces and url() nodes.
		/// </summary>
		internal static Expression ParseValue(string value)
		{
			var items = new List<Node>();
			value = value.Trim();
			var start = 0;
			for (var i = 0; i < value.Length; i++)
			{
				if (value[i] == '"' || value[i] == '\'')
				{
					i = SkipQuoted(value, i);
					continue;
				}
				if (string.Compare(value, i, "url(", 0, 4, StringComparison.OrdinalIgnoreCase) == 0 && (i == 0 || !char.IsLetterOrDigit(value[i - 1]) && value[i - 1] != '-'))
				{
					if (i > start)
						items.Add(new TextNode(value.Substring(start, i - start)));
					var end = FindClosingParen(value, i + 3);
					items.Add(new Url(new TextNode(value.Substring(i + 4, end - i - 4).Trim())));
					start = end + 1;
					i = end;
				}
			}
			if (start < value.Length)
				items.Add(new TextNode(value.Substring(start)));
			return new Expression(items);
		}

		private static bool IsMixinName(string name)
		{
			return name.Length > 1 && name.Skip(1).All(c => char.IsLetterOrDigit(c) || c == '-' || c == '_');
		}

		internal static List<string> SplitArguments(string text)
		{
			var separator = FindTopLevel(text, ';') >= 0 ? ';' : ',';
			return SplitTopLevel(text, separator).Where(a => a.Trim().Length > 0).ToList();
		}

		internal static List<string> SplitTopLevel(string text, char separator)
		{
			var parts = new List<string>();
			var start = 0;
			int index;
			while ((index = FindTopLevel(text, separator, start)) >= 0)
			{
				parts.Add(text.Substring(start, index - start));
				start = index + 1;
			}
			parts.Add(text.Substring(start));
			return parts;
		}

		/// <summary>
		/// Index of the character outside quotes, parentheses and brackets, or -1.
		/// </summary>
		internal static int FindTopLevel(string text, char c, int start = 0)
		{
			var depth = 0;
			for (var i = start; i < text.Length; i++)
			{
				var ch = text[i];
				if (ch == '"' || ch == '\'')
					i = SkipQuoted(text, i);
				else if (ch == '(' || ch == '[')
					depth++;
				else if (ch == ')' || ch == ']')
					depth--;
				else if (ch == c && depth == 0)
					return i;
			}
			return -1;
		}

		private static int SkipQuoted(string text, int i)
		{
			var quote = text[i];
			for (i++; i < text.Length && text[i] != quote; i++)
			{
				if (text[i] == '\\')
					i++;
			}
			return i;
		}

		private static int FindClosingParen(string text, int open)
		{
			var depth = 0;
			for (var i = open; i < text.Length; i++)
			{
				if (text[i] == '"' || text[i] == '\'')
					i = SkipQuoted(text, i);
				else if (text[i] == '(')
					depth++;
				else if (text[i] == ')' && --depth == 0)
					return i;
			}
			throw new FormatException("Missing ')' in '" + text + "'.");
		}

		private static string Normalize(string selector)
		{
			return string.Join(" ", selector.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
		}

		/// <summary>
		/// Reads up to the next ';', '{' or '}' outside quotes and parentheses, dropping comments.
		/// </summary>
		private string ReadStatement(out char terminator)
		{
			var builder = new StringBuilder();
			var depth = 0;
			while (_pos < _text.Length)
			{
				var c = _text[_pos];
				if (c == '"' || c == '\'')
				{
					var end = SkipQuoted(_text, _pos);
					builder.Append(_text, _pos, Math.Min(end + 1, _text.Length) - _pos);
					_pos = end + 1;
					continue;
				}
				if (c == '/' && _pos + 1 < _text.Length && (_text[_pos + 1] == '*' || _text[_pos + 1] == '/' && !IsInUrl(builder)))
				{
					SkipComment();
					builder.Append(' ');
					continue;
				}
				if (c == '(')
					depth++;
				else if (c == ')')
					depth--;
				else if (depth == 0 && (c == ';' || c == '{' || c == '}'))
				{
					terminator = c;
					return builder.ToString();
				}
				builder.Append(c);
				_pos++;
			}
			terminator = '\0';
			return builder.ToString();
		}

		private static bool IsInUrl(StringBuilder builder)
		{
			var text = builder.ToString();
			var url = text.LastIndexOf("url(", StringComparison.OrdinalIgnoreCase);
			return url >= 0 && text.IndexOf(')', url) < 0;
		}

		private void SkipWhiteSpaceAndComments()
		{
			while (_pos < _text.Length)
			{
				if (char.IsWhiteSpace(_text[_pos]))
					_pos++;
				else if (_text[_pos] == '/' && _pos + 1 < _text.Length && (_text[_pos + 1] == '*' || _text[_pos + 1] == '/'))
					SkipComment();
				else
					return;
			}
		}

		private void SkipComment()
		{
			if (_text[_pos + 1] == '/')
			{
				var end = _text.IndexOf('\n', _pos);
				_pos = end < 0 ? _text.Length : end + 1;
			}
			else
			{
				var end = _text.IndexOf("*/", _pos + 2, StringComparison.Ordinal);
				if (end < 0)
					throw Error("Missing '*/'");
				_pos = end + 2;
			}
		}

		private void Expect(char c)
		{
			SkipWhiteSpaceAndComments();
			if (_pos >= _text.Length || _text[_pos] != c)
				throw Error("Expected '" + c + "'");
			_pos++;
		}

		/// <summary>
		/// Syntax errors come out as a FormatException that names the line in this stub, unlike
		/// dotless, which throws its own ParserException.
		/// </summary>
		private Exception Error(string message, int? position = null)
		{
			var pos = Math.Min(position ?? _pos, _text.Length);
			var line = _text.Take(pos).Count(c => c == '\n') + 1;
			return new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} on line {1}.", message, line));
		}
	}
}
