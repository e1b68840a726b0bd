// Stand-in for the dotless LESS compiler (dotless.Core): evaluation of a parsed stylesheet into
// CSS. Variables are looked up through the enclosing blocks (last definition in a block wins),
// nested selectors are joined (with "&" for the parent), mixins are copied in with their
// arguments, nested @media blocks are written after their parent, and values are computed:
// arithmetic on numbers with units and colours, and the colour functions lighten, darken, fade,
// rgb and rgba, plus percentage, round, ceil, floor and ~"escaped" strings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using dotless.Core.Parser.Infrastructure;
using dotless.Core.Parser.Infrastructure.Nodes;

namespace dotless.Core.Parser.Tree
{
	internal sealed class Evaluator
	{
		private readonly Env _env;
		private readonly StringBuilder _statements = new StringBuilder();
		private readonly HashSet<string> _evaluating = new HashSet<string>();

		public Evaluator(Env env)
		{
			_env = env ?? new Env();
		}

		public string Run(Ruleset root)
		{
			var output = new StringBuilder();
			var frame = new Frame(null, Flatten(root.Rules));
			EvalBody(frame, new List<string>(), output);
			return _statements.ToString() + output;
		}

		private string NewLine
		{
			get { return _env.Compress ? string.Empty : "\n"; }
		}

		/// <summary>
		/// Replaces imports by the rules of the imported file; imports left as statements go to
		/// the top of the CSS.
		/// </summary>
		private List<Node> Flatten(IEnumerable<Node> rules)
		{
			var result = new List<Node>();
			foreach (var node in rules)
			{
				var import = node as Import;
				if (import == null)
					result.Add(node);
				else if (import.Rules != null)
					result.AddRange(Flatten(import.Rules));
				else
					_statements.Append(import.Statement).Append(NewLine);
			}
			return result;
		}

		private void EvalBody(Frame frame, List<string> selectors, StringBuilder output)
		{
			var declarations = new List<string>();
			var nested = new List<Action>();
			Collect(frame, selectors, declarations, nested, output, false);

			if (declarations.Count > 0)
			{
				var separator = _env.Compress ? ";" : ";\n  ";
				var body = string.Join(separator, declarations) + ";";
				if (selectors.Count == 0)
					output.Append(body).Append(NewLine);
				else if (_env.Compress)
					output.Append(string.Join(",", selectors)).Append('{').Append(body).Append('}');
				else
					output.Append(string.Join(",\n", selectors)).Append(" {\n  ").Append(body).Append("\n}\n");
			}

			foreach (var action in nested)
				action();
		}

		private void Collect(Frame frame, List<string> selectors, List<string> declarations, List<Action> nested, StringBuilder output, bool important)
		{
			foreach (var node in frame.Rules)
			{
				var rule = node as Rule;
				if (rule != null)
				{
					if (!rule.IsVariable)
						declarations.Add(rule.Name + (_env.Compress ? ":" : ": ") + EvalExpression(rule.Value, frame) + (important ? " !important" : string.Empty));
					continue;
				}

				var ruleset = node as Ruleset;
				if (ruleset != null)
				{
					nested.Add(() => EvalBody(new Frame(frame, Flatten(ruleset.Rules)), Combine(selectors, ruleset.Selectors.Select(s => Interpolate(s, frame))), output));
					continue;
				}

				var call = node as MixinCall;
				if (call != null)
				{
					ExpandMixin(call, frame, selectors, declarations, nested, output, important);
					continue;
				}

				var directive = node as Directive;
				if (directive != null)
				{
					if (directive.Rules == null)
						_statements.Append(directive.Name).Append(';').Append(NewLine);
					else
						nested.Add(() =>
						{
							var inner = new StringBuilder();
							EvalBody(new Frame(frame, Flatten(directive.Rules)), selectors, inner);
							output.Append(DirectiveName(directive.Name, frame)).Append(_env.Compress ? "{" : " {\n").Append(inner).Append('}').Append(NewLine);
						});
				}
			}
		}

		private void ExpandMixin(MixinCall call, Frame frame, List<string> selectors, List<string> declarations, List<Action> nested, StringBuilder output, bool important)
		{
			var candidates = frame.FindMixins(call.Name);
			if (candidates.Count == 0)
				throw new FormatException(string.Format(CultureInfo.InvariantCulture, "Mixin '{0}' is undefined.", call.Name));

			var arguments = call.Arguments.Select(a => EvalExpression(a, frame)).ToList();
			foreach (var candidate in candidates)
			{
				var definition = candidate as MixinDefinition;
				Frame mixinFrame;
				if (definition != null)
				{
					// Candidates are chosen only by name and by having at least as many parameters
					// as there are arguments, and every candidate that fits is expanded. No guard
					// condition is checked here, whereas dotless copies in a guarded mixin only
					// when its guard holds.
					if (arguments.Count > definition.Parameters.Count)
						continue;
					mixinFrame = new Frame(frame, Flatten(definition.Rules));
					for (var i = 0; i < definition.Parameters.Count; i++)
					{
						var parameter = definition.Parameters[i];
						var value = i < arguments.Count ? arguments[i] : parameter.Value == null ? null : EvalExpression(parameter.Value, frame);
						if (value == null)
							throw new FormatException(string.Format(CultureInfo.InvariantCulture, "Mixin '{0}' misses argument '{1}'.", call.Name, parameter.Key));
						mixinFrame.Variables[parameter.Key] = new KeyValuePair<Expression, Frame>(Text(value), mixinFrame);
					}
					mixinFrame.Variables["@arguments"] = new KeyValuePair<Expression, Frame>(Text(string.Join(" ", arguments)), mixinFrame);
				}
				else
					mixinFrame = new Frame(frame, Flatten(((Ruleset)candidate).Rules));

				Collect(mixinFrame, selectors, declarations, nested, output, important || call.Important);
			}
		}

		/// <summary>
		/// "@media @phone" takes the variable's value after the at-keyword.
		/// </summary>
		private string DirectiveName(string name, Frame frame)
		{
			var space = name.IndexOf(' ');
			return space < 0 ? name : name.Substring(0, space + 1) + SubstituteVariables(Interpolate(name.Substring(space + 1), frame), frame);
		}

		private static Expression Text(string value)
		{
			return new Expression(new List<Node> { new TextNode(value) });
		}

		private static List<string> Combine(List<string> parents, IEnumerable<string> children)
		{
			var result = new List<string>();
			foreach (var child in children)
			{
				if (parents.Count == 0)
					result.Add(child.Replace("&", string.Empty).Trim());
				else
					result.AddRange(parents.Select(parent => child.Contains("&") ? child.Replace("&", parent) : parent + " " + child));
			}
			return result;
		}

		private string EvalExpression(Expression expression, Frame frame)
		{
			var urls = new List<string>();
			var text = new StringBuilder();
			foreach (var item in expression.Items)
			{
				var textNode = item as TextNode;
				if (textNode != null)
				{
					text.Append(textNode.Value);
					continue;
				}

				var url = item as Url;
				if (url != null)
				{
					var value = ((TextNode)url.Value).Value;
					value = value.StartsWith("@") ? LookUp(value, frame) : Interpolate(value, frame);
					text.Append('\u0001').Append(urls.Count).Append('\u0001');
					urls.Add("url(" + value + ")");
				}
			}

			var result = Calculate(SubstituteVariables(Interpolate(text.ToString(), frame), frame));
			return Regex.Replace(result, "\u0001(\\d+)\u0001", m => urls[int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)]);
		}

		private string SubstituteVariables(string text, Frame frame)
		{
			return Regex.Replace(text, @"@@?[\w-]+", m => LookUp(m.Value, frame));
		}

		/// <summary>
		/// "@{name}" inside selectors and strings gives the variable's value without quotes.
		/// </summary>
		private string Interpolate(string text, Frame frame)
		{
			return Regex.Replace(text, @"@\{([\w-]+)\}", m => LookUp("@" + m.Groups[1].Value, frame).Trim('"', '\''));
		}

		private string LookUp(string name, Frame frame)
		{
			if (name.StartsWith("@@"))
				return LookUp("@" + LookUp(name.Substring(1), frame).Trim('"', '\''), frame);

			KeyValuePair<Expression, Frame> variable;
			if (!frame.TryGetVariable(name, out variable))
				throw new FormatException(string.Format(CultureInfo.InvariantCulture, "Variable '{0}' is undefined.", name));
			if (!_evaluating.Add(name))
				throw new FormatException(string.Format(CultureInfo.InvariantCulture, "Recursive variable definition for '{0}'.", name));
			try
			{
				return EvalExpression(variable.Key, variable.Value);
			}
			finally
			{
				_evaluating.Remove(name);
			}
		}

		private string Calculate(string text)
		{
			return new Calculator(text, _env.Compress).Run();
		}

		private sealed class Frame
		{
			private readonly Frame _parent;

			public Frame(Frame parent, List<Node> rules)
			{
				_parent = parent;
				Rules = rules;
				Variables = new Dictionary<string, KeyValuePair<Expression, Frame>>(StringComparer.Ordinal);
				foreach (var rule in rules.OfType<Rule>().Where(r => r.IsVariable))
					Variables[rule.Name] = new KeyValuePair<Expression, Frame>(rule.Value, this);
			}

			public List<Node> Rules { get; private set; }

			public Dictionary<string, KeyValuePair<Expression, Frame>> Variables { get; private set; }

			public bool TryGetVariable(string name, out KeyValuePair<Expression, Frame> variable)
			{
				for (var frame = this; frame != null; frame = frame._parent)
				{
					if (frame.Variables.TryGetValue(name, out variable))
						return true;
				}
				variable = default(KeyValuePair<Expression, Frame>);
				return false;
			}

			/// <summary>
			/// Mixin definitions and rulesets of that selector in the nearest block that has any.
			/// </summary>
			public List<Node> FindMixins(string name)
			{
				for (var frame = this; frame != null; frame = frame._parent)
				{
					var found = frame.Rules.Where(n =>
					{
						var definition = n as MixinDefinition;
						var ruleset = n as Ruleset;
						return definition != null ? definition.Name == name : ruleset != null && ruleset.Selectors.Contains(name);
					}).ToList();
					if (found.Count > 0)
						return found;
				}
				return new List<Node>();
			}
		}
	}

	/// <summary>
	/// Computes the arithmetic and functions of one value.
	/// </summary>
	internal sealed class Calculator
	{
		private static readonly Regex _token = new Regex(
			@"\G(?:(?<ws>\s+)|(?<str>~?""[^""]*""|~?'[^']*')|(?<num>(?:\d+\.?\d*|\.\d+)(?:%|[a-zA-Z]+)?)|(?<color>#[0-9a-fA-F]{3,8}\b)|(?<fn>[a-zA-Z_-][\w-]*\()|(?<open>\()|(?<close>\))|(?<comma>,)|(?<op>[-+*/])|(?<ident>[!a-zA-Z_-][\w.-]*)|(?<other>.))",
			RegexOptions.Compiled | RegexOptions.Singleline);

		private readonly string _text;
		private readonly bool _compress;
		private int _pos;

		public Calculator(string text, bool compress)
		{
			_text = text;
			_compress = compress;
		}

		public string Run()
		{
			return Format(Evaluate(ReadList(), false));
		}

		private List<Item> ReadList()
		{
			var items = new List<Item>();
			while (_pos < _text.Length)
			{
				var match = _token.Match(_text, _pos);
				if (match.Groups["close"].Success)
					return items;
				_pos += match.Length;
				if (match.Groups["ws"].Success)
					items.Add(Item.Space);
				else if (match.Groups["comma"].Success)
					items.Add(Item.Comma);
				else if (match.Groups["str"].Success)
					items.Add(new Item { Raw = match.Value.StartsWith("~") ? match.Value.Substring(2, match.Value.Length - 3) : match.Value });
				else if (match.Groups["num"].Success && !IsPartOfWord(match.Index))
					items.Add(Item.Number(match.Value));
				else if (match.Groups["color"].Success)
					items.Add(Item.FromHex(match.Value));
				else if (match.Groups["op"].Success)
					items.Add(new Item { Op = match.Value[0] });
				else if (match.Groups["fn"].Success || match.Groups["open"].Success)
				{
					var inner = ReadList();
					if (_pos < _text.Length)
						_pos++;
					items.Add(match.Groups["fn"].Success
						? Function(match.Value.Substring(0, match.Value.Length - 1), inner)
						: Group(inner));
				}
				else
					items.Add(new Item { Raw = match.Value });
			}
			return items;
		}

		private bool IsPartOfWord(int index)
		{
			return index > 0 && (char.IsLetter(_text[index - 1]) || _text[index - 1] == '-' && index > 1 && char.IsLetter(_text[index - 2]));
		}

		private Item Group(List<Item> inner)
		{
			var values = Evaluate(inner, true);
			return values.Count == 1 ? values[0] : new Item { Raw = "(" + Format(values) + ")" };
		}

		private Item Function(string name, List<Item> inner)
		{
			var arguments = Split(inner).Select(a => Evaluate(a.SkipWhile(i => i == Item.Space).Reverse().SkipWhile(i => i == Item.Space).Reverse().ToList(), true)).ToList();
			var single = arguments.Select(a => a.Count == 1 ? a[0] : null).ToList();
			Func<int, double> number = i => single[i].Value;
			switch (name.ToLowerInvariant())
			{
				case "lighten":
					return single[0].Lighten(number(1) / 100);
				case "darken":
					return single[0].Lighten(-number(1) / 100);
				case "fade":
					return single[0].WithAlpha(number(1) / 100);
				case "rgb":
					return Item.FromRgb(number(0), number(1), number(2), 1);
				case "rgba":
					if (single.Count == 2)
						return single[0].WithAlpha(number(1));
					return Item.FromRgb(number(0), number(1), number(2), number(3));
				case "percentage":
					return new Item { IsNumber = true, Value = number(0) * 100, Unit = "%" };
				case "round":
				case "ceil":
				case "floor":
					var value = name == "round" ? Math.Round(number(0), MidpointRounding.AwayFromZero) : name == "ceil" ? Math.Ceiling(number(0)) : Math.Floor(number(0));
					return new Item { IsNumber = true, Value = value, Unit = single[0].Unit };
				// Any other function, including dotless's own colour functions such as saturate,
				// spin or mix, is written back out as text with its arguments evaluated, whereas
				// dotless computes a colour for those.
				default:
					return new Item { Raw = name + "(" + string.Join(_compress ? "," : ", ", arguments.Select(Format)) + ")" };
			}
		}

		private static IEnumerable<List<Item>> Split(List<Item> items)
		{
			var current = new List<Item>();
			foreach (var item in items)
			{
				if (item == Item.Comma)
				{
					yield return current;
					current = new List<Item>();
				}
				else
					current.Add(item);
			}
			yield return current;
		}

		/// <summary>
		/// "*" and then "+" and "-" are applied between values; "/" only inside parentheses, where
		/// CSS shorthands such as "12px/1.5" cannot occur. "+" and "-" need spaces on both sides or
		/// on neither, so "10px -5px" stays a list of two values.
		/// </summary>
		private static List<Item> Evaluate(List<Item> items, bool inParentheses)
		{
			items = items.ToList();
			foreach (var operators in new[] { inParentheses ? "*/" : "*", "+-" })
			{
				for (var i = 0; i < items.Count; i++)
				{
					if (items[i].Op == '\0' || operators.IndexOf(items[i].Op) < 0)
						continue;
					var spaceBefore = i > 0 && items[i - 1] == Item.Space;
					var spaceAfter = i + 1 < items.Count && items[i + 1] == Item.Space;
					var left = spaceBefore ? i - 2 : i - 1;
					var right = spaceAfter ? i + 2 : i + 1;
					if (left < 0 || right >= items.Count || !items[left].IsValue || !items[right].IsValue)
						continue;
					if ((items[i].Op == '+' || items[i].Op == '-') && spaceBefore != spaceAfter)
						continue;
					var result = items[left].Apply(items[i].Op, items[right]);
					items.RemoveRange(left, right - left + 1);
					items.Insert(left, result);
					i = left;
				}
			}
			return items;
		}

		private string Format(List<Item> items)
		{
			var builder = new StringBuilder();
			foreach (var item in items)
			{
				if (item == Item.Space)
				{
					if (builder.Length > 0 && builder[builder.Length - 1] != ' ')
						builder.Append(' ');
				}
				else if (item == Item.Comma)
				{
					while (builder.Length > 0 && builder[builder.Length - 1] == ' ')
						builder.Length--;
					builder.Append(_compress ? "," : ", ");
				}
				else
					builder.Append(item);
			}
			return builder.ToString().Trim();
		}

		private sealed class Item
		{
			public static readonly Item Space = new Item();
			public static readonly Item Comma = new Item();

			public string Raw;
			public char Op;
			public bool IsNumber;
			public double Value;
			public string Unit;
			public bool IsColor;
			public double R, G, B, A = 1;

			public bool IsValue
			{
				get { return IsNumber || IsColor; }
			}

			public static Item Number(string text)
			{
				var match = Regex.Match(text, @"^([\d.]+)(.*)$");
				return new Item { IsNumber = true, Value = double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture), Unit = match.Groups[2].Value };
			}

			public static Item FromHex(string text)
			{
				var hex = text.Substring(1);
				if (hex.Length == 3)
					hex = string.Concat(hex.Select(c => new string(c, 2)));
				if (hex.Length != 6)
					return new Item { Raw = text };
				Func<int, double> part = i => int.Parse(hex.Substring(i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				return new Item { IsColor = true, R = part(0), G = part(2), B = part(4) };
			}

			public static Item FromRgb(double r, double g, double b, double a)
			{
				return new Item { IsColor = true, R = r, G = g, B = b, A = a };
			}

			public Item Apply(char op, Item other)
			{
				Func<double, double, double> f;
				switch (op)
				{
					case '+': f = (x, y) => x + y; break;
					case '-': f = (x, y) => x - y; break;
					case '*': f = (x, y) => x * y; break;
					default: f = (x, y) => x / y; break;
				}

				if (IsNumber && other.IsNumber)
					return new Item { IsNumber = true, Value = f(Value, other.Value), Unit = string.IsNullOrEmpty(Unit) ? other.Unit : Unit };
				var color = IsColor ? this : other;
				var operand = IsColor ? other : this;
				Func<double, double, double> channel = (c, o) => IsColor ? f(c, o) : f(o, c);
				return FromRgb(
					channel(color.R, operand.IsColor ? operand.R : operand.Value),
					channel(color.G, operand.IsColor ? operand.G : operand.Value),
					channel(color.B, operand.IsColor ? operand.B : operand.Value),
					color.A);
			}

			public Item Lighten(double amount)
			{
				double h, s, l;
				ToHsl(out h, out s, out l);
				return FromHsl(h, s, Math.Max(0, Math.Min(1, l + amount)), A);
			}

			public Item WithAlpha(double alpha)
			{
				return FromRgb(R, G, B, alpha);
			}

			private void ToHsl(out double h, out double s, out double l)
			{
				double r = R / 255, g = G / 255, b = B / 255;
				double max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b));
				l = (max + min) / 2;
				h = s = 0;
				if (max == min)
					return;
				var d = max - min;
				s = l > 0.5 ? d / (2 - max - min) : d / (max + min);
				h = max == r ? (g - b) / d + (g < b ? 6 : 0) : max == g ? (b - r) / d + 2 : (r - g) / d + 4;
				h /= 6;
			}

			private static Item FromHsl(double h, double s, double l, double a)
			{
				if (s == 0)
					return FromRgb(l * 255, l * 255, l * 255, a);
				var q = l < 0.5 ? l * (1 + s) : l + s - l * s;
				var p = 2 * l - q;
				Func<double, double> hue = t =>
				{
					if (t < 0) t += 1;
					if (t > 1) t -= 1;
					if (t < 1.0 / 6) return p + (q - p) * 6 * t;
					if (t < 0.5) return q;
					if (t < 2.0 / 3) return p + (q - p) * (2.0 / 3 - t) * 6;
					return p;
				};
				return FromRgb(hue(h + 1.0 / 3) * 255, hue(h) * 255, hue(h - 1.0 / 3) * 255, a);
			}

			public override string ToString()
			{
				if (Raw != null)
					return Raw;
				if (Op != '\0')
					return Op.ToString();
				if (IsNumber)
					return Math.Round(Value, 8).ToString("0.########", CultureInfo.InvariantCulture) + Unit;
				Func<double, int> c = v => (int)Math.Round(Math.Max(0, Math.Min(255, v)), MidpointRounding.AwayFromZero);
				if (A < 1)
					return string.Format(CultureInfo.InvariantCulture, "rgba({0}, {1}, {2}, {3})", c(R), c(G), c(B), Math.Round(A, 4));
				return string.Format(CultureInfo.InvariantCulture, "#{0:x2}{1:x2}{2:x2}", c(R), c(G), c(B));
			}
		}
	}
}
