using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;


namespace update.Lib.Web.Css.Sprites
{
	/// <summary>
	/// Size is an immutable pair of integers. Equality compares both Width and Height.
	/// </summary>
	public struct Size
	{
		[SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
		public readonly int Width;
		[SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
		public readonly int Height;

		public Size(int width, int height)
		{
			Width = width;
			Height = height;
		}

		/// <summary>
		/// Both operators go through Equals, so == and != always agree with it.
		/// </summary>
		public static bool operator ==(Size size1, Size size2)
		{
			return size1.Equals(size2);
		}

		public static bool operator !=(Size size1, Size size2)
		{
			return !size1.Equals(size2);
		}

		public bool Equals(Size other)
		{
			return other.Width == Width && other.Height == Height;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			// An exact type check means only a boxed Size can compare equal. Any other object
			// gives false.
			if (obj.GetType() != typeof (Size))
			{
				return false;
			}
			return Equals((Size) obj);
		}

		public override int GetHashCode()
		{
			// The hash is built from both sizes, and multiplying by 397 keeps swapped sizes apart.
			// Width 2 and Height 3 give 794 ^ 3 = 793, while Width 3 and Height 2 give 1191 ^ 2 =
			// 1189.
			return Width*397 ^ Height;
		}
	}
}

namespace update.Lib.Web.Css.Model
{
	public class KeyFrameSelector : ICssSerializable
	{
		public string Identifier { get; set; }
		public string Percentage { get; set; }

		public void WriteCss(ICssWriter writer)
		{
			// When both Identifier and Percentage are set, both are written, identifier first.
			if (Identifier != null)
			{
				writer.WriteIdentifier(Identifier);
			}
			if (Percentage != null)
			{
				writer.WriteIdentifier(Percentage);
			}
		}
	}

	public class KeyFrameRule: RuleBase
	{
		/// <summary>
		/// A list of keyframe selectors
		/// </summary>
		public IList<KeyFrameSelector> Selectors { get; set; }

		public override void WriteCss(ICssWriter writer)
		{
			// Keyframe selectors are joined with commas before the block, as in "from, 50%".
			Selectors.WriteCss(writer, ",");
			writer.WriteRuleStart();
			Declarations.WriteCss(writer);
			Children.WriteCss(writer);
			writer.WriteRuleEnd();
		}
	}

	/// <summary>
	/// Named at rule
	/// </summary>
	public class KeyFramesRule : AtRule
	{
		/// <summary>
		/// Name of the animation effect
		/// </summary>
		public string AnimationName { get; set; }

		/// <summary>
		/// List of key frames
		/// </summary>
		public IList<KeyFrameRule> KeyFrames { get; set; }

		public override string ToString()
		{
			return this.ToCss(CssFormatting.WhiteSpaced);
		}

		public override void WriteCss(ICssWriter writer)
		{
			// Name is written without its "@" sign and gets it prefixed here, so "keyframes" comes
			// out as "@keyframes".
			writer.WriteIdentifier("@" + Name);
			writer.WriteIdentifier(AnimationName);
			writer.WriteRuleStart();

			// With null KeyFrames, an empty block is still written.
			if (KeyFrames != null)
			{
				foreach (var frame in KeyFrames)
				{
					frame.WriteCss(writer);
				}
			}

			writer.WriteRuleEnd();
		}
	}
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// PsuedoClasses are special attributes used in selectors apply to certain states of elements
    /// </summary>
    public class PseudoClass : ICssSerializable
    {
        /// <summary>
        /// Create an empty PseudoClass
        /// </summary>
        public PseudoClass()
        {
        }

        /// <summary>
        /// Create a PseudoClass with the specified name
        /// </summary>
        /// <param name="name">Name of the pseudo class without the ':'
        /// <para>:anchor -> "anchor"</para></param>
        public PseudoClass(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Gets or sets the name of the pseudo class without the ':'
        /// <para>:anchor -> "anchor"</para>
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the Argument of a function pseudo class
        /// <para>:methodName(Argument) -> "Argument"</para>
        /// </summary>
        public string Argument { get; set; }

        public override string ToString()
        {
            return this.ToCss(CssFormatting.WhiteSpaced);
        }

        public virtual void WriteCss(ICssWriter writer)
        {
            writer.WriteIdentifier(Name);
            // Parentheses are written only when Argument is not null, so a plain pseudo class has
            // none.
            if (Argument != null)
            {
                writer.WriteFunctionArgumentStart();
                writer.WriteIdentifier(Argument);
                writer.WriteFunctionArgumentEnd();
            }
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Represents a identifier that is merely a separator
    /// </summary>
    public class SeparatorIdentifier : Identifier
    {
        /// <summary>
        /// Create a SeperatorIdentifier
        /// </summary>
        public SeparatorIdentifier()
        {
            // The default value is a single space. It is written as a separator, not as an
            // identifier.
            Value = " ";
        }

        public override void WriteCss(ICssWriter writer)
        {
            writer.WriteSeparator(Value);
        }
    }

    /// <summary>
    /// Represents a list of identifiers separated by <see cref="Separator"/>
    /// </summary>
    public class IdentifierList : Identifier
    {
        /// <summary>
        /// Create an Identifierlist separated by space
        /// </summary>
        public IdentifierList()
        {
            Items = new List<Identifier>();
            // New lists default to space separation and start with an empty, non-null Items list.
            Separator = " ";
        }

        /// <summary>
        /// String that separates items in list
        /// </summary>
        public string Separator { get; set; }
        /// <summary>
        /// List of Identifiers that built the value
        /// </summary>
        public IList<Identifier> Items { get; private set; }

        public override string ToString()
        {
            return this.ToCss(CssFormatting.WhiteSpaced);
        }

        public override void WriteCss(ICssWriter writer)
        {
            Items.WriteCss(writer, Separator);
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Represents a rule that has a name and isn't part of a selection
    /// </summary>
    public class AtRule : Rule
    {
        /// <summary>
        /// Gets or sets the name of the at rule
        /// </summary>
        public string Name { get; set; }

        public override string ToString()
        {
            return this.ToCss(CssFormatting.WhiteSpaced);
        }

        public override void WriteCss(ICssWriter writer)
        {
            // The same "@" prefix rule applies here. The body is written the same way as for an
            // ordinary rule.
            writer.WriteIdentifier("@" + Name);
            WriteCssBody(writer);
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Reprsesent the attribute portion of a selector
    /// <para>Surround with bracket to increase readability</para>[someAtrib=value]
    /// </summary>
    public class AttributeSelector : ICssSerializable
    {
        /// <summary>
        /// Gets or sets the value on the left of the operator
        /// </summary>
        public Identifier LeftValue { get; set; }
        /// <summary>
        /// Gets or sets the operator symbol   
        /// </summary>
        public string Operator { get; set; }
        /// <summary>
        /// Gets or sets the value on the right operator
        /// </summary>
        public Identifier RightValue { get; set; }

        public override string ToString()
        {
            return this.ToCss(CssFormatting.WhiteSpaced);
        }

        public void WriteCss(ICssWriter writer)
        {
            // The brackets are always written. Each part inside them is optional and skipped when
            // null.
            writer.WriteAttributeSelectorStart();
            if (LeftValue != null)
            {
                LeftValue.WriteCss(writer);
            }
            if (Operator != null)
            {
                writer.WriteOperator(Operator);
            }
            if (RightValue != null)
            {
                RightValue.WriteCss(writer);
            }
            writer.WriteAttributeSelectorEnd();
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Represents a color identifier in either rgb hex, rgb, rgba, hsl, hsla or a color name
    /// </summary>
    public class ColorIdentifier : Identifier
    {
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// A Comment that is ether single line '//', or block '/* /'
    /// </summary>
    public class Comment : Identifier
    {
        public override void WriteCss(ICssWriter writer)
        {
            if (SingleLine)
            {
                writer.WriteComment(Value);
            }
            else
            {
                writer.WriteString(Value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Comment"/> is multiline.
        /// <para>If true: //Comment</para>
        /// <para>if false: /*Comment*/</para>
        /// </summary>
        /// <value>
        /// <c>true</c> if single line; otherwise, <c>false</c>.
        /// </value>
        public bool SingleLine { get; set; }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Extension methods for <see cref="ICssSerializable"/>
    /// </summary>
    public static class CssSerializableExtensions
    {
        /// <summary>
        /// Write the css representation of a list of ICssSerializable
        /// </summary>
        /// <typeparam name="T">Type of ICssSerializable</typeparam>
        /// <param name="items">List of ICssSerializable</param>
        /// <param name="writer">css writer to use</param>
        public static void WriteCss<T>(this IEnumerable<T> items, ICssWriter writer) where T : ICssSerializable
        {
            items.WriteCss(writer, null);
        }

        /// <summary>
        /// Write the css representation of a list of ICssSerializable seperated by a string
        /// </summary>
        /// <typeparam name="T">Type of ICssSerializable</typeparam>
        /// <param name="items">List of ICssSerializable</param>
        /// <param name="writer">Css writer to use</param>
        /// <param name="separator">sting to use for seperation</param>
        public static void WriteCss<T>(this IEnumerable<T> items, ICssWriter writer, string separator) where T : ICssSerializable
        {
            // A null list writes nothing, so callers can pass optional lists such as Declarations
            // or Children without checking them.
            if (items == null)
            {
                return; 
            }

            // The separator goes before every item except the first. A null separator writes the
            // items back to back.
            var first = true;
            foreach (var item in items)
            {
                if (first)
                {
                    first = false;
                }
                else if (separator != null)
                {
                    writer.WriteSeparator(separator); 
                }
                item.WriteCss(writer);
            }
        }

        /// <summary>
        /// Write the css representation of a list of strings
        /// </summary>
        /// <param name="items">list to write</param>
        /// <param name="writer">css writer to use</param>
        public static void WriteCss(this IEnumerable<string> items, ICssWriter writer)
        {
            items.WriteCss(writer, null);
        }

        /// <summary>
        /// Write the css representation of a list of strings seperated by a string
        /// </summary>
        /// <param name="items">list to write</param>
        /// <param name="writer">css writer to use</param>
        /// <param name="separator">string to use to seperate</param>
        public static void WriteCss(this IEnumerable<string> items, ICssWriter writer, string separator)
        {
            // A null list writes nothing here too.
            if (items == null)
            {
                return;
            }

            // This uses the same first-item rule as the generic overload, but each string is
            // written as an identifier.
            var first = true;
            foreach (var item in items)
            {
                if (first)
                {
                    first = false;
                }
                else if (separator != null)
                {
                    writer.WriteSeparator(separator);
                }
                writer.WriteIdentifier(item);
            }
        }

        /// <summary>
        /// Convert an ICssSerializable object to css
        /// </summary>
        /// <param name="serializable">
        /// The object to convert
        /// </param>
        /// <returns>
        /// The Serializable as text
        /// </returns>
        public static string ToCss(this ICssSerializable serializable)
        {
            StringBuilder sb = new StringBuilder();
            // Disposing the writer before reading the builder makes sure all of its output has
            // reached sb.
            using (CssWriter writer = new CssWriter(new StringWriter(sb)))
            {
                serializable.WriteCss(writer);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Convert an ICssSeralizable object to css
        /// </summary>
        /// <param name="serializable">
        /// The object to convert
        /// </param>
        /// <param name="formatting">
        /// The formatting to use for the css
        /// </param>
        /// <returns>
        /// The Serializable as text
        /// </returns>
        public static string ToCss(this ICssSerializable serializable, CssFormatting formatting)
        {
            StringBuilder sb = new StringBuilder();
            // The writer is closed before sb is read, so its output has reached the builder when
            // the text is taken.
            CssWriter writer = new CssWriter(new StringWriter(sb));
            {
                // Formatting is set before any output is written, so it applies to the whole
                // object.
                writer.Formatting = formatting;
                serializable.WriteCss(writer);
            }
            writer.Close();

            return sb.ToString();
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Represents a sigle declaration within a rule
    /// </summary>
    public class Declaration : DeclarationBase
    {
        public override void WriteCss(ICssWriter writer)
        {
            if (Identifier != null)
            {
                Identifier.WriteCss(writer);
            }
            // The colon and the semicolon are written even when Identifier is null. A null Values
            // list writes nothing between them.
            writer.WriteSeparator(":");
            Values.WriteCss(writer);
            writer.WriteSeparator(";");
        }
    }

    /// <summary>
    /// Base class for a declaration within a rule
    /// </summary>
    public abstract class DeclarationBase : ICssSerializable
    {
        public abstract void WriteCss(ICssWriter writer);

        /// <summary>
        /// Gets or sets the identifier of the declaration
        /// </summary>
        public Identifier Identifier { get; set; }

        /// <summary>
        /// Gets or sets the list of values of the declaration
        /// </summary>
        public IdentifierCollection Values { get; set; }

        public override string ToString()
        {
            return this.ToCss(CssFormatting.WhiteSpaced);
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// An expression that takes the form 'LeftValue operator RightValue'
    /// </summary>
    public class ExpressionIdentifier : Identifier
    {
        /// <summary>
        /// Gets or sets the value left of the operator
        /// </summary>
        public Identifier LeftValue { get; set; }

        /// <summary>
        /// Gets or sets the operator in use
        /// </summary>
        public string Operator { get; set; }

        /// <summary>
        /// Gets or sets the value right of the operator
        /// </summary>
        public Identifier RightValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ExpressionIdentifier" /> is enclosed in parenthesis.
        /// </summary>
        /// <value>
        ///   <c>true</c> if enclosed in parenthesis; otherwise, <c>false</c>.
        /// </value>
        public bool EncloseInParenthesis { get; set; }

        public override void WriteCss(ICssWriter writer)
        {
            if (EncloseInParenthesis)
            {
                writer.WriteExpressionStart();
            }

            // A nested expression operand is always wrapped in parentheses here, whatever its own
            // EncloseInParenthesis flag says. If that flag is also set, the operand gets a second
            // pair.
            var tempValue = LeftValue as ExpressionIdentifier;
            if (tempValue != null)
            {
                writer.WriteExpressionStart();
                tempValue.WriteCss(writer);
                writer.WriteExpressionEnd();
            }
            else if (LeftValue != null)
            {
                LeftValue.WriteCss(writer);
            }

            if (Operator != null)
            {
                writer.WriteOperator(Operator);
            }

            // This follows the same rule as the left side, so nesting is kept on output without
            // relying on operator precedence.
            var tempIdentifier = RightValue as ExpressionIdentifier;
            if (tempIdentifier != null)
            {
                writer.WriteExpressionStart();
                tempIdentifier.WriteCss(writer);
                writer.WriteExpressionEnd();
            }
            else if (RightValue != null)
            {
                RightValue.WriteCss(writer);
            }

            if (EncloseInParenthesis)
            {
                writer.WriteExpressionEnd();
            }
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// A function identifier
    /// </summary>
    /// <seealso cref="update.Lib.Web.Css.Model.Identifier" />
    public class FunctionIdentifier : Identifier
    {
        /// <summary>
        /// Gets or sets the arguments for the function.
        /// </summary>
        /// <value>
        /// The arguments.
        /// </value>
        public IList<Identifier> Arguments { get; set; }

        /// <summary>
        /// Writes the CSS.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public override void WriteCss(ICssWriter writer)
        {
            writer.WriteIdentifier(Value);
            writer.WriteFunctionArgumentStart();
            // Arguments are comma-separated, and a null list still gives an empty "()".
            Arguments.WriteCss(writer, ",");
            writer.WriteFunctionArgumentEnd();
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Represents an Identifier in css
    /// </summary>
    public class Identifier : ICssSerializable
    {
        /// <summary>
        /// Intalize to null value
        /// </summary>
        public Identifier()
        {
        }

        /// <summary>
        /// Intialize to the specified value
        /// <para>Value is where the raw value of the Identifer is stored</para>
        /// </summary>
        /// <param name="value"></param>
        public Identifier(string value)
        {
            Value = value;
        }
        /// <summary>
        /// Gets or sets the value of the identifier
        /// <para>For complex identifiers this may be multiple identiers such as "123s"</para>
        /// </summary>
        public string Value { get; set; }

        public override string ToString()
        {
            return this.ToCss(CssFormatting.WhiteSpaced);
        }

        public virtual void WriteCss(ICssWriter writer)
        {
            // A null Value writes a comment marker in place of an identifier, so the rest of the
            // output keeps its shape.
            if (Value == null)
            {
                writer.WriteComment("unknown value");
            }
            else
            {
                writer.WriteIdentifier(Value);
            }
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// A specific Collection of identifiers
    /// </summary>
    public class IdentifierCollection : Collection<Identifier>, ICssSerializable
    {
        /// <summary>
        /// Gets or sets the seperator used to separate identifier values
        /// </summary>
        public string Separator { get; set; }

        public override string ToString()
        {
            return this.ToCss(CssFormatting.WhiteSpaced);
        }

        public void WriteCss(ICssWriter writer)
        {
            // This holds the previously written item so the spacing rule can look at both sides of
            // each gap. It stays null before the first item, so no leading space is written.
            Identifier last = null;
            foreach (Identifier identifier in this)
            {
                // A single space goes only between two neighbouring identifiers that are both
                // ordinary. Next to a SeparatorIdentifier nothing extra is added, so [a, sep, b]
                // comes out as "a", the separator's value, then "b", with no doubled spaces. The
                // Separator property is not consulted here.
                if (last != null && !(last is SeparatorIdentifier) && !(identifier is SeparatorIdentifier))
                {
                    writer.WriteSeparator(" ");
                }
                identifier.WriteCss(writer);
                last = identifier;
            }
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Represents a !important declaration
    /// </summary>
    public class ImportantIdentifier : Identifier
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportantIdentifier"/> class.
        /// </summary>
        public ImportantIdentifier() : base("important")
        {
        }

        public override void WriteCss(ICssWriter writer)
        {
            // The Value set by the constructor is not used, and the fixed text "!important" is
            // always written.
            writer.WriteIdentifier("!important");
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Represents an import statement
    /// </summary>
    public class ImportRule : AtRule
    {
        /// <summary>
        /// Gets or sets the URL to import
        /// </summary>
        /// <value>
        /// The URL.
        /// </value>
        public Identifier Url { get; set; }

        /// <summary>
        /// Gets or sets the media types this applies to
        /// </summary>
        public IList<string> MediaTypes { get; set; }

        public override void WriteCss(ICssWriter writer)
        {
            writer.WriteIdentifier("@import");
            writer.WriteIdentifier("url");
            writer.WriteFunctionArgumentStart();
            if (Url != null)
            {
                Url.WriteCss(writer);
            }
            writer.WriteFunctionArgumentEnd();
            // Media types follow the url(...) part, separated by commas. A null list adds nothing
            // before the closing semicolon.
            MediaTypes.WriteCss(writer, ",");
            writer.WriteSeparator(";");
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Represents a media rule
    /// </summary>
    public class MediaRule : AtRule
    {
        public IList<string> MediaTypes { get; set; }

        /// <summary>
        /// Gets or sets the child rules
        /// </summary>
        public IList<Rule> Rules { get; set; }

        public override void WriteCss(ICssWriter writer)
        {
            writer.WriteIdentifier("@media");
            // Media types are joined by commas. A null Rules list gives an empty block.
            MediaTypes.WriteCss(writer, ",");
            writer.WriteRuleStart();
            Rules.WriteCss(writer);
            writer.WriteRuleEnd();
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Represents a mixin declaration
    /// </summary>
    public class MixInDeclaration : DeclarationBase
    {
        public override void WriteCss(ICssWriter writer)
        {
            // The "=" prefix marks a mixin. Arguments are written in parentheses only when Values
            // is not null.
            writer.WriteIdentifier("=" + Identifier.Value);
            if (Values != null)
            {
                writer.WriteFunctionArgumentStart();
                Values.WriteCss(writer);
                writer.WriteFunctionArgumentEnd();
            }
            writer.WriteSeparator(";");
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Represents a mixin rule
    /// </summary>
    public class MixInRule : RuleBase
    {
        /// <summary>
        /// Gets or sets the name of the mixin
        /// </summary>
        public string Name { get; set; }

        public IList<VariableIdentifier> Arguments { get; set; }

        public override void WriteCss(ICssWriter writer)
        {
            // Mixin arguments are joined by commas. Without Arguments, the name goes straight on
            // to the block.
            writer.WriteIdentifier("=" + Name);
            if (Arguments != null)
            {
                writer.WriteFunctionArgumentStart();
                Arguments.WriteCss(writer, ",");
                writer.WriteFunctionArgumentEnd();
            }
            writer.WriteRuleStart();
            Declarations.WriteCss(writer);
            writer.WriteRuleEnd();
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Represents an identifier that has a number and unit such as 15px or 5%
    /// </summary>
    public class NumberIdentifier : Identifier
    {
        /// <summary>
        /// Gets or sets the unit to use with the value
        /// </summary>
        public string Unit { get; set; }

        public override void WriteCss(ICssWriter writer)
        {
            // Value and Unit are passed separately, so the writer decides how they are joined, as
            // in 15 and "px".
            writer.WriteDimension(Value, Unit);
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// A css rule
    /// </summary>
    public class Rule : RuleBase
    {
        /// <summary>
        /// Gets or sets the selectors for this rule
        /// </summary>
        public IList<Selector> Selectors { get; set; }

        public override void WriteCss(ICssWriter writer)
        {
            Selectors.WriteCss(writer, ",");
            WriteCssBody(writer);
        }

        protected void WriteCssBody(ICssWriter writer)
        {
            writer.WriteRuleStart();
            Declarations.WriteCss(writer);
            Children.WriteCss(writer);
            writer.WriteRuleEnd();
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    public abstract class RuleBase : ICssSerializable
    {
        public abstract void WriteCss(ICssWriter writer);

        public RuleBase Parent { get; set; }
        /// <summary>
        /// Gets or sets the declarations for this rule
        /// </summary>
        public IList<DeclarationBase> Declarations { get; set; }
        /// <summary>
        /// Gets or sets the child rules
        /// </summary>
        public IList<RuleBase> Children { get; set; }

        public override string ToString()
        {
            return this.ToCss(CssFormatting.WhiteSpaced);
        }

        public IEnumerable<RuleBase> Parents()
        {
            if (Parent != null)
            {
                yield return Parent;
                // Parents are yielded nearest first, then each ancestor up to the root, by
                // recursion. A rule without a Parent yields nothing.
                foreach (var sib in Parent.Parents())
                {
                    yield return sib;
                }
            }
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Represents a css selector
    /// </summary>
    public class Selector : ICssSerializable, ICloneable
    {
        public Selector()
        {
            PseudoClasses = new List<PseudoClass>();
            PseudoElements = new List<string>();
        }

        /// <summary>
        /// Gets or sets the parent link type
        /// </summary>
        public ParentSelectorLinkType ParentLinkType { get; set; }

        /// <summary>
        /// Gets or sets the tag name of the element e.g. 'p'
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// Gets or sets the Class name of the element e.g. '.Class'
        /// </summary>
        public string Class { get; set; }

        /// <summary>
        /// Gets or sets the Id of the element e.g. '#Id'
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// A list of Attribute selectors
        /// </summary>
        public IList<AttributeSelector> Attributes { get; set; }

        /// <summary>
        /// The next selector in the chain
        /// </summary>
        public Selector Next { get; set; }

        /// <summary>
        /// A list of PsuedoClass Selectors
        /// </summary>
        public IList<PseudoClass> PseudoClasses { get; set; }

        /// <summary>
        /// A list of pseudo element selectors
        /// </summary>
        public IList<string> PseudoElements { get; set; }

        /// <summary>
        /// Gets an enumberable chain of this selector
        /// </summary>
        public IEnumerable<Selector> Chain(Func<Selector, bool> predicate = null)
        {
            var curr = this;
            // The predicate only filters what is yielded. The walk still steps through every link
            // until Next is null.
            while (curr != null)
            {
                if (predicate == null || predicate(curr))
                {
                    yield return curr;
                }
                curr = curr.Next;
            }
        }


        /// <summary>
        /// This follows Next to the end of the chain by recursion and returns the final link. A
        /// single selector returns itself.
        /// </summary>
        public Selector Last()
        {
            if (Next != null)
            {
                return Next.Last();
            }
            return this;
        }

        public override string ToString()
        {
            return this.ToCss(CssFormatting.WhiteSpaced);
        }

        public object Clone()
        {
            // The clone gets new PseudoClasses and PseudoElements lists, but those lists hold the
            // same items. Attributes and Next are the same references as on the source.
            return new Selector
            {
                Tag = Tag,
                Id = Id,
                Class = Class,
                ParentLinkType = ParentLinkType,
                Attributes = Attributes,
                PseudoClasses = PseudoClasses == null ? null : new List<PseudoClass>(PseudoClasses),
                PseudoElements = PseudoElements == null ? null : new List<string>(PseudoElements),
                Next = Next
            };
        }

        public Selector CloneChain()
        {
            var top = (Selector) Clone();
            var clone = top;
            // Clone alone leaves Next pointing into the source chain. This loop replaces each Next
            // with a fresh copy, so the new chain can be relinked without touching the original
            // links.
            for (var curr = Next; curr != null; curr = curr.Next)
            {
                var part = (Selector) curr.Clone();
                clone.Next = part;
                clone = part;
            }
            return top;
        }

        public void WriteCss(ICssWriter writer)
        {
            switch (ParentLinkType)
            {
                case ParentSelectorLinkType.Child:
                    writer.WriteOperator(">");
                    break;
                case ParentSelectorLinkType.AdjacentSibling:
                    writer.WriteOperator("+");
                    break;
                case ParentSelectorLinkType.Sibling:
                    writer.WriteOperator("~");
                    break;
                case ParentSelectorLinkType.NestedDescendant: // use '/' to make it readable, css uses " "
                    writer.WriteOperator("/");
                    break;
                case ParentSelectorLinkType.Parent:
                    writer.WriteIdentifier("&");
                    break;
            }

            // The combined selector text is written only when at least one of tag, class or id is
            // set, so a selector made only of attributes or pseudo parts writes just those.
            if (Tag != null || Class != null || Id != null)
            {
                writer.WriteSelector(Tag, Class, Id);
            }

            Attributes.WriteCss(writer);

            if (PseudoElements != null)
            {
                foreach (var element in PseudoElements)
                {
                    writer.WriteIdentifier("::" + element);
                }
            }

            if (PseudoClasses != null)
            {
                foreach (var sudo in PseudoClasses)
                {
                    writer.WriteIdentifier(":" + sudo);
                }
            }

            // The rest of the chain is written by recursion, one call per link, so the call depth
            // equals the chain length.
            if (Next != null)
            {
                ParentSelectorLinkType link = Next.ParentLinkType;
                // A descendant link has no operator in the switch above, so the space written here
                // is what marks it. Every other link type writes its own symbol when the next
                // selector is written.
                if (link == ParentSelectorLinkType.Descendant)
                {
                    writer.WriteSeparator(" ");
                }
                Next.WriteCss(writer);
            }
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Represents a string literal such as a font family
    /// </summary>
    public class StringIdentifier : Identifier
    {
        public override void WriteCss(ICssWriter writer)
        {
            // The value is handed to the writer as a string literal, not as a bare identifier.
            writer.WriteString(Value);
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// StyleSheet is the root of all css object models
    /// </summary>
    public class StyleSheet : ICssSerializable
    {
        /// <summary>
        /// Gets or sets the Variable rules for the stylesheet
        /// </summary>
        public IList<VariableRule> Variables { get; set; }
        /// <summary>
        /// Gets or sets the MixIns for the stylesheet
        /// </summary>
        public IList<MixInRule> MixIns { get; set; }
        /// <summary>
        /// Gets or sets list of rules
        /// </summary>
        public IList<Rule> Rules { get; set; }

        public override string ToString()
        {
            return this.ToCss(CssFormatting.WhiteSpaced);
        }

        public void WriteCss(ICssWriter writer)
        {
            // Variables come out first, then mixins, then rules, so the definitions appear ahead
            // of the rules that follow them.
            Variables.WriteCss(writer);
            MixIns.WriteCss(writer);
            Rules.WriteCss(writer);
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Represents a valid url indentifer 
    /// <para>An address specified within url()</para>
    /// </summary>
    public class UriIdentifier : Identifier
    {
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Represents a variable in less scss that is referenced.
    /// </summary>
    public class VariableIdentifier : Identifier
    {
        public override void WriteCss(ICssWriter writer)
        {
            writer.WriteIdentifier(Value);
        }
    }
}

namespace update.Lib.Web.Css.Model
{
    /// <summary>
    /// Represents a variable in less/scss that is declared
    /// </summary>
    public class VariableRule : ICssSerializable
    {
        /// <summary>
        /// Gets or sets the name of the variable
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the value of the variable
        /// </summary>
        public Identifier Value { get; set; }

        public override string ToString()
        {
            return this.ToCss(CssFormatting.WhiteSpaced);
        }

        public void WriteCss(ICssWriter writer)
        {
            writer.WriteIdentifier(Name);
            // Variables are written as name = value; a null Value leaves only the name, the
            // operator and the semicolon.
            writer.WriteOperator("=");
            if (Value != null)
            {
                Value.WriteCss(writer);
            }
            writer.WriteSeparator(";");
        }
    }
}
namespace update.Lib.Parse
{
	/// <summary>
	/// These are static helpers for turning hexadecimal text into numbers and bytes.
	/// </summary>
	public static class ParserTools
	{
		/// <summary>
		/// Converts the specified string of hexadecimal digits into an array of bytes.
		/// </summary>
		/// <param name="hex">The string of hexadecimal digit, such as "A7001A".</param>
		/// <returns>An array of bytes if <c>hex</c> was successfully decoded; <c>null</c> if <c>hex</c> is <c>null</c>.</returns>
		/// <exception cref="ArgumentException">Thrown if argument <c>hex</c> contains invalid hexadecimal digits.</exception>
		public static byte[] FromHexString(string hex)
		{
			// A null input gives a null result instead of an exception.
			if (hex == null)
			{
				return null;
			}
			// An empty string gives an empty array rather than null. Null is kept for a null
			// argument only.
			if (0 >= hex.Length)
			{
				return new byte[0];
			}
			// Every byte needs two digits, so an odd length such as "ABC" is rejected before any
			// array is allocated.
			if (hex.Length % 2 != 0)
			{
				throw new ArgumentException("The string provided is not a valid hex string.");
			}

			// The length is known to be even here, so the division is exact. Six digits give three
			// bytes.
			var bytes = new byte[hex.Length / 2];

			for (var i = 0; i < hex.Length; i += 2)
			{
				// Each pair of digits makes one byte: the first digit is the high four bits and
				// the second the low four. For "A7" that is (10 << 4) + 7 = 167. Shifting i right
				// by one turns the character index into the byte index, so characters 4 and 5 fill
				// bytes[2].
				bytes[i >> 1] = (byte)((FromHexChar(hex[i]) << 4) + FromHexChar(hex[i + 1]));
			}

			return bytes;
		}

		/// <summary>
		/// Converts a hexadecimal digit into its numeric value.
		/// </summary>
		/// <param name="hex">The hex digit to convert.</param>
		/// <returns>An integer value [0,15].</returns>
		/// <exception cref="ArgumentException">Thrown if argument <paramref name="hex"/> is not a valid hexadecimal digit.</exception>
		public static int FromHexChar(char hex)
		{
			// Upper and lower case letters both map to 10 to 15, so "ff" and "FF" decode the same.
			if ((hex >= 'A') && (hex <= 'F'))
				return hex - 'A' + 10;

			if ((hex >= 'a') && (hex <= 'f'))
				return hex - 'a' + 10;

			if ((hex >= '0') && (hex <= '9'))
				return hex - '0';

			// Any character outside 0-9, a-f and A-F ends the whole conversion with this
			// exception. The message is formatted with the invariant culture so its text does not
			// depend on the current locale.
			throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "'{0}' is not a valid hexadecimal character", hex));
		}
	}
}
