using System.Web.Compilation;
using System.CodeDom;
using System.Web.UI;

namespace update.Configuration.Designer.CodeExpressions {
    /// <summary>
    /// Implements an expression builder that parses an expression (e.g. &lt;%: Code.Hello() %&gt;) and returns a snippet of code (e.g. Hello())
    /// </summary>
    [ExpressionPrefix("Code")]
    public class CodeExpressionBuilder : ExpressionBuilder {


        /// <summary>
        /// Gets a class-code snippet representing the expression
        /// </summary>
        public override CodeExpression GetCodeExpression(BoundPropertyEntry entry, object parsedData, ExpressionBuilderContext context) {
            // The expression text is emitted into the generated page code verbatim, so it must be
            // valid C# in the page's context.
            return new CodeSnippetExpression(entry.Expression);
        }
    }
}
