/*
 * Flattens a parsed style sheet in place and returns it. An optional import step runs first. Then
 * each top-level rule is rewritten so that nested child rules become sibling rules with combined
 * selectors, mix-in references become the mix-in's declarations, variables are substituted and
 * arithmetic on numbers and colors is evaluated. Compile(bool) is the entry point; it calls the
 * per-rule overloads, which compile declarations, which in turn recurse through identifiers.
 * Variable and mix-in lookups read the sheet's Variables and MixIns lists, so those lists are
 * cleared only after every rule is compiled. Unknown names go through Warning, which throws only
 * when IsLenient is false.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Lib.Web.Css.Model;

#endregion

namespace update.Lib.Web.Css
{
    public class CssCompiler
    {
        /// <summary>
        /// The sheet is changed in place, and Compile returns this same instance rather than a
        /// copy.
        /// </summary>
        private readonly StyleSheet _styleSheet;

        public CssCompiler(StyleSheet styleSheet)
        {
            if (styleSheet == null) throw new ArgumentNullException("styleSheet");

            _styleSheet = styleSheet;
            // Lenient by default, so unknown variables and mix-ins produce warnings instead of
            // exceptions.
            IsLenient = true;
        }

        /// <summary>
        /// When set, Compile first runs an import pass through CssImporter with this resolver; when
        /// null, no import happens.
        /// </summary>
        public Func<CssUrlResolverContext, string> ImportUrlResolver { get; set; }

        public Func<string, string> UrlResolver { get; set; }

        /// <summary>
        /// Receives every warning message before the lenient check decides whether to throw.
        /// </summary>
        public Action<string> WarningAction { get; set; }

        public bool IsLenient { get; set; }

        public StyleSheet StyleSheet { get { return _styleSheet; } }

        [NotNull]
        public StyleSheet Compile(bool keepVariablesAndMixIns = false)
        {
            // Import runs before rule compilation, so imported content is in the sheet before any
            // variable or mix-in lookup.
            if (ImportUrlResolver != null) Import();

            if (_styleSheet.Rules != null)
            {
                var rules = new List<Rule>();
                // One top-level rule can expand into several (itself followed by its flattened
                // descendants), so a new list is built instead of editing the old one.
                foreach (var rule in _styleSheet.Rules) rules.AddRange(Compile(rule));
                _styleSheet.Rules = rules;
            }

            if (!keepVariablesAndMixIns)
            {
                _styleSheet.MixIns = null;
                _styleSheet.Variables = null;
            }

            return _styleSheet;
        }

        /// <summary>
        /// Compiles the rule's own declarations, plus the nested rules of a media rule or the
        /// frames of a keyframes rule. It then yields the rule, followed by each nested child as a
        /// separate rule. Because this is an iterator, the step that clears Children runs only when
        /// the caller enumerates to the end, as AddRange does.
        /// </summary>
        private IEnumerable<Rule> Compile(Rule rule)
        {
            Compile((RuleBase) rule);
            if (rule is MediaRule) Compile((MediaRule) rule);
            if (rule is KeyFramesRule) Compile((KeyFramesRule) rule);

            // The parent is yielded before its children, so a rule a containing b comes out as a,
            // then a b.
            yield return rule;

            if (rule.Children != null)
            {
                foreach (var child in rule.Children)
                    foreach (Rule childRule in CompileChildRule((Rule) child))
                    {
                        // Each flattened child's declarations are compiled here, because
                        // CompileChildRule is static and only rebuilds selectors.
                        Compile((RuleBase) childRule);
                        yield return childRule;
                    }

                // Cleared only after every child has been flattened, so the output contains no
                // nesting.
                rule.Children = null;
            }
        }

        /// <summary>
        /// For one nested rule, builds a chain from the first selector of each ancestor Rule and
        /// combines each of the child's selectors with it. It yields a new Rule that shares the
        /// child's declarations, then recurses into the child's own children.
        /// </summary>
        private static IEnumerable<Rule> CompileChildRule(Rule child)
        {
            if (child.Parent != null)
            {
                Selector childSelector = child.Selectors[0];

                // The nesting disappears after flattening, so a nested-descendant link becomes a
                // plain descendant link.
                if (childSelector.ParentLinkType == ParentSelectorLinkType.NestedDescendant)
                    childSelector.ParentLinkType = ParentSelectorLinkType.Descendant;

                IEnumerable<RuleBase> parents = child.Parents().Reverse();
                Selector parent = null;

                foreach (RuleBase parentRule in parents)
                {
                    // Ancestors that are not Rule, or that have no selectors, add nothing to the
                    // chain.
                    var r = parentRule as Rule;
                    if (r != null && r.Selectors != null)
                    {
                        Selector s = r.Selectors[0];
                        if (parent == null)
                            parent = s.CloneChain();
                        else
                            parent.Last().Next = s.CloneChain();
                    }
                }

                var selectors = new List<Selector>();
                foreach (Selector s in child.Selectors)
                    if (s.Chain().Any(x => x.ParentLinkType == ParentSelectorLinkType.Parent))
                    {
                        Selector clonedChild = s.CloneChain();
                        // A fresh clone for each selector gives each output selector its own
                        // chain, since splicing changes the links.
                        Selector clonedParent = parent == null ? null : parent.CloneChain();

                        Selector it = clonedChild;
                        Selector itParent = null;
                        while (it != null)
                        {
                            if (it.ParentLinkType == ParentSelectorLinkType.Parent)
                            {
                                // If the reference is not the first link, the link before it is
                                // pointed at the parent chain. In both branches, the reference
                                // node is merged into the parent chain's last link.
                                if (itParent != null)
                                {
                                    itParent.Next = clonedParent;
                                    CombineWithParentSelector(clonedParent.Last(), it);
                                    break;
                                }
                                CombineWithParentSelector(clonedParent.Last(), it);
                                // A reference in first position makes the parent chain the head of
                                // the result.
                                clonedChild = clonedParent;
                                break;
                            }
                            itParent = it;
                            it = it.Next;
                        }

                        selectors.Add(clonedChild);
                    }
                    else
                    {
                        Selector cloned = parent.CloneChain();
                        // The child selector itself, not a clone, is attached after the cloned
                        // parent chain, so parent a and child b give a b.
                        cloned.Last().Next = s;
                        selectors.Add(cloned);
                    }

                // A child with no declarations produces no rule of its own, but its children are
                // still flattened below.
                if (child.Declarations != null)
                {
                    var childRule = new Rule
                    {
                        Selectors = selectors,
                        Declarations = child.Declarations
                    };
                    yield return childRule;
                }
            }

            // Grandchildren rebuild their full ancestor chain from Parents() in the recursive
            // call, so they are not prefixed again here.
            if (child.Children != null)
            {
                foreach (var rb in child.Children)
                    foreach (Rule rule in CompileChildRule((Rule) rb))
                        yield return rule;
            }
        }

        /// <summary>
        /// Merges a parent-reference node into the last link of the parent chain. If the node names
        /// a tag, class or id, it is linked after the parent as a descendant instead. Otherwise its
        /// pseudo-classes, pseudo-elements and attributes are added to the parent, so a with a
        /// reference node :hover gives a:hover, and the node's successor follows the parent
        /// directly.
        /// </summary>
        private static Selector CombineWithParentSelector(Selector parent, Selector child)
        {
            if (child.Tag != null || child.Class != null || child.Id != null)
            {
                parent.Next = child;
                child.ParentLinkType = ParentSelectorLinkType.Descendant;
                return parent;
            }

            if (child.PseudoClasses != null)
            {
                // When the parent has no list, the child's list object itself is assigned, so both
                // selectors then refer to the same list.
                if (parent.PseudoClasses == null)
                    parent.PseudoClasses = child.PseudoClasses;
                else
                    parent.PseudoClasses.AddRange(child.PseudoClasses);
            }

            if (child.PseudoElements != null)
            {
                if (parent.PseudoElements == null)
                    parent.PseudoElements = child.PseudoElements;
                else
                    parent.PseudoElements.AddRange(child.PseudoElements);
            }

            if (child.Attributes != null)
            {
                if (parent.Attributes == null)
                    parent.Attributes = child.Attributes;
                else
                    parent.Attributes.AddRange(child.Attributes);
            }

            parent.Next = child.Next;
            return parent;
        }

        /// <summary>
        /// Builds a new declaration list. A mix-in reference expands into zero or more
        /// declarations; every other declaration is compiled one-to-one.
        /// </summary>
        private void Compile(RuleBase rule)
        {
            if (rule.Declarations != null)
            {
                var declarations = new List<DeclarationBase>();
                foreach (DeclarationBase declaration in rule.Declarations)
                    if (declaration is MixInDeclaration)
                        declarations.AddRange(Compile((MixInDeclaration) declaration));
                    else
                        declarations.Add(Compile(declaration));
                rule.Declarations = declarations;
            }
        }

        private void Compile(MediaRule rule)
        {
            // A media rule's inner rules are flattened exactly like top-level rules.
            if(rule.Rules == null)
                return;

            var rules = new List<Rule>();
            foreach (Rule r in rule.Rules) rules.AddRange(Compile(r));
            rule.Rules = rules;
        }

        private void Compile(KeyFramesRule rule)
        {
            if (rule.KeyFrames == null)
                return;

            foreach (var kf in rule.KeyFrames)
                Compile(kf);
        }

        private void Compile(KeyFrameRule rule)
        {
            if (rule.Declarations == null)
                return;

            // Each frame declaration goes through Compile(DeclarationBase), so it is compiled
            // one-to-one without the mix-in expansion done in Compile(RuleBase).
            rule.Declarations = rule.Declarations.Select(Compile).ToList();
        }

        /// <summary>
        /// Dispatches on identifier kind. Expressions are evaluated and variables substituted, and
        /// either can yield several identifiers. List items are compiled in place. Function
        /// arguments are compiled first, then the function goes to a CssFunctions handler
        /// registered under its name. Any other identifier is yielded unchanged.
        /// </summary>
        private IEnumerable<Identifier> Compile(Identifier identifier)
        {
            var expression = identifier as ExpressionIdentifier;
            if (expression != null)
                foreach (Identifier i in Compile(expression))
                    yield return i;
            else
            {
                var variableIdentifier = identifier as VariableIdentifier;
                if (variableIdentifier != null)
                    foreach (Identifier i in Compile(variableIdentifier))
                        yield return i;
                else
                {
                    var idl = identifier as IdentifierList;
                    if (idl != null)
                    {
                        for (int j = 0; j < idl.Items.Count; j++)
                            idl.Items[j] = ToIdendifier(Compile(idl.Items[j]));

                        yield return idl;
                        yield break;
                    }

                    var function = identifier as FunctionIdentifier;
                    if (function != null)
                        function.Arguments =
                            function.Arguments.Select(
                                argument => Compile(argument).First())
                                    .ToList();

                    if (function != null)
                    {
                        CssFunctions.CssFunction cssf = CssFunctions.Get(function.Value);
                        // A known function is replaced by its handler's result; the handler
                        // receives this compiler along with the function.
                        if (cssf != null)
                            yield return cssf(this, function);
                        else
                            yield return function;
                    }
                    else
                        yield return identifier;
                }
            }
        }

        /// <summary>
        /// Enumerates the sequence once. It returns null when the sequence is empty, the single
        /// element when there is one, and otherwise a new IdentifierList holding every element in
        /// order.
        /// </summary>
        private static Identifier ToIdendifier(IEnumerable<Identifier> sequence)
        {
            IEnumerator<Identifier> enumerator = sequence.GetEnumerator();
            if (!enumerator.MoveNext())
                return null;

            Identifier first = enumerator.Current;
            if (!enumerator.MoveNext())
                return first;

            var il = new IdentifierList();
            il.Items.Add(first);

            do
            {
                // Current already holds the second element here, because the second MoveNext
                // succeeded.
                il.Items.Add(enumerator.Current);
            } while (enumerator.MoveNext());

            return il;
        }

        private IEnumerable<DeclarationBase> Compile(MixInDeclaration declaration)
        {
            string name = declaration.Identifier.Value;
            MixInRule mixin = _styleSheet.MixIns == null ? null : _styleSheet.MixIns.Where(v => v.Name == name).LastOrDefault();
            if (mixin == null)
            {
                // In lenient mode the reference yields no declarations, so it is dropped from the
                // rule.
                Warning(string.Format("Ignoring reference to unknown mix in '{0}'.", name));
            }
            else
            {
                // The mix-in's declarations are replaced in place on every reference, so nested
                // mix-ins and variables inside it resolve. Each one is then compiled again into a
                // fresh Declaration for this rule.
                Compile((RuleBase) mixin);

                if (mixin.Declarations != null)
                    foreach (DeclarationBase d in mixin.Declarations)
                        yield return Compile(d);
            }
        }

        /// <summary>
        /// Always returns a new Declaration, even for plain values, keeping the name and the value
        /// separator. Each value identifier may expand into several.
        /// </summary>
        private DeclarationBase Compile(DeclarationBase declaration)
        {
            var identifiers = new IdentifierCollection();
            if (declaration.Values != null)
            {
                identifiers.Separator = declaration.Values.Separator;
                foreach (Identifier identifier in declaration.Values)
                    identifiers.AddRange(Compile(identifier));
            }

            return new Declaration
            {
                Identifier = declaration.Identifier,
                Values = identifiers
            };
        }

        private IEnumerable<Identifier> Compile(VariableIdentifier variable)
        {
            string name = variable.Value;
            VariableRule v = _styleSheet.Variables == null ? null : _styleSheet.Variables.Where(x => x.Name == name).LastOrDefault();
            if (v != null)
                foreach (Identifier id in Compile(v))
                    yield return id;
            else
            {
                Warning(string.Format("Undefined variable '{0}'.", name));
                // In lenient mode an empty Identifier stands where the variable was.
                yield return new Identifier();
            }
        }

        private IEnumerable<Identifier> Compile(VariableRule variableRule)
        {
            // The variable's value is compiled at every use, so values that refer to other
            // variables or contain expressions resolve recursively.
            return Compile(variableRule.Value);
        }

        /// <summary>
        /// With no operator or no right operand, the compiled left side, which may be several
        /// identifiers, is returned as is. Otherwise only the first identifier of each side is
        /// used. Both are written back into the expression before evaluation, so when Evaluate
        /// returns null the expression is returned with its operands already resolved.
        /// </summary>
        private IEnumerable<Identifier> Compile(ExpressionIdentifier expression)
        {
            var left = Compile(expression.LeftValue).ToList();
            string op = expression.Operator;
            if (op == null)
                return left;

            if (expression.RightValue == null)
                return left;

            var right = Compile(expression.RightValue).ToList();
            expression.LeftValue = left.First();
            expression.RightValue = right.First();
            Identifier value = Evaluate(expression.LeftValue, op, expression.RightValue);
            return value == null ? new Identifier[] {expression} : new[] {value};
        }

        /// <summary>
        /// Handles three operand pairs: number with number, color with color, and color with
        /// number. Any other pair, such as a number followed by a color, returns null.
        /// </summary>
        private static Identifier Evaluate(Identifier leftValue, string @operator, Identifier rightValue)
        {
            var leftNumber = leftValue as NumberIdentifier;
            var rightNumber = rightValue as NumberIdentifier;
            var leftColor = leftValue as ColorIdentifier;
            var rightColor = rightValue as ColorIdentifier;

            if (leftNumber != null && rightNumber != null)
            {
                // Units are compared ordinally and only when both are present, so px with PX
                // throws. 10px with 2 passes, and the result takes the unit px from whichever side
                // has one.
                if (leftNumber.Unit != null && rightNumber.Unit != null && string.CompareOrdinal(leftNumber.Unit, rightNumber.Unit) != 0)
                    throw new CssException(string.Format(
                        System.Globalization.CultureInfo.InvariantCulture,
                        "Failed to evaluate expression on numbers. Units '{0}' and '{1}' do not match!",
                        leftNumber.Unit, rightNumber.Unit));

                double left = CssConverter.ToDouble(leftNumber.Value);
                double right = CssConverter.ToDouble(rightNumber.Value);
                double value = CssArithmetic.Evaluate(left, @operator, right);
                return new NumberIdentifier
                {
                    Value = CssConverter.ToString(value),
                    Unit = leftNumber.Unit ?? rightNumber.Unit
                };
            }

            if (leftColor != null && rightColor != null)
            {
                var left = CssConverter.ToColor(leftColor.Value);
                var right = CssConverter.ToColor(rightColor.Value);
                var value = CssArithmetic.Evaluate(left, @operator, right);
                return new ColorIdentifier {Value = CssConverter.ToString(value)};
            }

            if(leftColor != null && rightNumber != null)
            {
                // The number combined with a color must have no unit, so a color with 10% throws.
                if (rightNumber.Unit != null)
                    throw new CssException("Failed to evaluate expression on number and color. Units are not supported!");

                var left = CssConverter.ToColor(leftColor.Value);
                var right = CssConverter.ToDouble(rightNumber.Value);
                var value = CssArithmetic.Evaluate(left, @operator, right);
                return new ColorIdentifier {Value = CssConverter.ToString(value)};

            }

            return null;
        }

        private void Import()
        {
            var importer = new CssImporter(_styleSheet) {UrlResolver = ImportUrlResolver};
            importer.Import();
        }

        private void Warning(string message)
        {
            if (WarningAction != null)
                WarningAction(message);

            // The message is delivered first and then thrown, so WarningAction also sees the
            // messages that abort compilation in strict mode.
            if (!IsLenient)
                throw new CssException(message);
        }
    }
}
