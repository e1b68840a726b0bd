/*
 * Translates the LINQ expression trees the data service produces into this system's queries.
 * VisitMethodCall looks for calls to the data service accessor methods. It records each plain
 * property as an output field and each navigation property as a link with a fresh alias, then
 * rewrites the call to the matching ODataValueProvider method so the tree can run against business
 * objects. Filter conditions go through the nested ODataFilterBuilder, which turns property reads
 * into field filters by field id. Every step expects the ResourceProperty to arrive as a constant,
 * possibly quoted, in the accessor call's second argument.
 */
#region Using Directives

using System;
using System.Data.Services;
using System.Data.Services.Providers;
using System.Linq.Expressions;
using System.Reflection;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Filters;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Linq;
using update.Crm.Schema;
using update.Lib.Linq;
using ExpressionType = System.Linq.Expressions.ExpressionType;

#endregion

namespace update.Crm.WebServices.OData
{
    /// <summary>
    /// Rewrites data service expressions into the system's queries: requested fields become output
    /// fields, navigation properties become links with their own aliases.
    /// </summary>
    public class ODataQueryBuilder : QueryBuilder
    {
        /// <summary>
        /// The data service methods are looked up once per type by reflection, and VisitMethodCall
        /// and the filter builder compare node.Method against them, so the GetValue and
        /// GetSequenceValue lookups pin the (object, ResourceProperty) overload.
        /// </summary>
        static readonly MethodInfo _convertMethodInfo = typeof(DataServiceProviderMethods).GetMethod("Convert", BindingFlags.Static | BindingFlags.Public);
        /// <summary>
        /// GetSequenceValue is generic, so this holds the open definition and call sites are
        /// matched through GetGenericMethodDefinition.
        /// </summary>
        static readonly MethodInfo _getSequenceValueMethodInfo = typeof(DataServiceProviderMethods).GetMethod("GetSequenceValue", BindingFlags.Static | BindingFlags.Public, null, new[] { typeof(object), typeof(ResourceProperty) }, null);
        static readonly MethodInfo _getValueMethodInfo = typeof(DataServiceProviderMethods).GetMethod("GetValue", BindingFlags.Static | BindingFlags.Public, null, new[] { typeof(object), typeof(ResourceProperty) }, null);
        /// <summary>
        /// These are the replacement targets. Expression.Call fails if their parameters do not fit
        /// the arguments VisitMethodCall passes, e.g. GetLinkedValue receives the instance, the
        /// quoted property and the alias string.
        /// </summary>
        static readonly MethodInfo _getValueReplacementMethodInfo = typeof(ODataValueProvider).GetMethod("GetValue", BindingFlags.Static | BindingFlags.Public);
		static readonly MethodInfo _getLinkedValueReplacementMethodInfo = typeof(ODataValueProvider).GetMethod("GetLinkedValue", BindingFlags.Static | BindingFlags.Public);
        static readonly MethodInfo _typeIsMethodInfo = typeof(DataServiceProviderMethods).GetMethod("TypeIs", BindingFlags.Static | BindingFlags.Public);
        static readonly MethodInfo _typeIsReplacementMethodInfo = typeof(ODataValueProvider).GetMethod("TypeIs", BindingFlags.Static | BindingFlags.Public);

        /// <summary>
        /// Aliases start at "t1" and rise per link; an instance should serve one query so aliases
        /// stay unique.
        /// </summary>
        private int _nextAliasId = 1;

        /// <summary>
        /// The base builder gets this through CreateFilterBuilder for filter expressions. It
        /// changes only how GetValue reads become filter values and leaves every other node to
        /// FilterBuilder.
        /// </summary>
        private class ODataFilterBuilder : FilterBuilder
        {
            protected override IFilterValue BuildValue(Expression expression)
            {
                if (expression.NodeType == ExpressionType.Call)
                {
                    var methodCallExpression = (MethodCallExpression) expression;
                    
                    if (methodCallExpression.Method == _getValueMethodInfo)
                    {
                        // Assumes the second argument is a quoted constant ResourceProperty; a
                        // filter on it becomes a field filter by field id.
                        var fieldId = ((ResourceProperty)((ConstantExpression)methodCallExpression.Arguments[1].Unquote()).Value).GetFieldId();

                        return Filter.Field(fieldId);
                    }
                }

                return base.BuildValue(expression);
            }
        }

        public ODataQueryBuilder(string infoAreaId) : base(infoAreaId)
        {
        }

        /// <summary>
        /// Handles the four data service methods and hands any other call to the base visitor.
        /// </summary>
        protected override Expression VisitMethodCall(MethodCallExpression node)
        {
            if (node.Method == _getValueMethodInfo)
            {
                // The instance is visited first so that accessor calls nested inside it are
                // rewritten and registered as well.
                var instance = Visit(node.Arguments[0]);
                var resourceProperty = GetResourceProperty(node.Arguments[1]);

                // Each navigation access adds a new link and alias, so reading the same link twice
                // joins it twice.
                if (resourceProperty != null && resourceProperty.IsLinkField())
                {
                    var link = AddLink(node.Arguments[1]);

                    // The alias is set on the Link returned by the base builder and also passed
                    // into the replacement call as a constant, so the value provider can find the
                    // joined record; the first link of a query uses "t1".
                    link.Alias = NewAlias();
                    
                    return Expression.Call(_getLinkedValueReplacementMethodInfo, instance, node.Arguments[1], Expression.Constant(link.Alias));
                }

                // Non-link properties, and property arguments that are not a constant
                // ResourceProperty, go to AddOutputField, which decides whether a field id is
                // added.
                AddOutputField(node.Arguments[1]);
                
                return Expression.Call(_getValueReplacementMethodInfo, instance, node.Arguments[1]);
            }
            else
            if (node.Method.IsGenericMethod && (node.Method.GetGenericMethodDefinition() == _getSequenceValueMethodInfo))
            {
                AddOutputField(node.Arguments[1]);
                
                // The replacement returns object, so it is converted back to the generic return
                // type the expression expects.
                return Expression.Convert( Expression.Call(_getValueReplacementMethodInfo, node.Arguments[0], node.Arguments[1]), node.Method.ReturnType);
            }
            else
            if (node.Method == _typeIsMethodInfo)
            {
                // TypeIs is redirected with its original arguments, since every entity type shares
                // the BusinessObject CLR type and a plain type test cannot tell them apart.
                return Expression.Call(_typeIsReplacementMethodInfo, node.Arguments[0], node.Arguments[1]);
            }
            else 
            if (node.Method == _convertMethodInfo)
            {
                // Conversions are dropped and only the operand is visited, so the expression keeps
                // the operand's type.
                return Visit(node.Arguments[0]);
            }
            else
            {

                return base.VisitMethodCall(node);
            }
        }

        /// <summary>
        /// Plugs ODataFilterBuilder into the base builder so filter conditions use the same field
        /// ids as output fields.
        /// </summary>
        protected override FilterBuilder CreateFilterBuilder()
        {
            return new ODataFilterBuilder();
        }

        /// <summary>
        /// Key and navigation properties add no output field; a resource property that is not
        /// selectable returns null.
        /// </summary>
        protected override object AddOutputField(object outputField)
        {
            if (outputField == null)
            {
                return null;
            }

            // An expression is unwrapped to its ResourceProperty. A plain field with id 7 adds
            // field id 7 to the base builder, while RecordId or a navigation property returns null
            // and adds nothing.
            var expression = outputField as Expression;

            if (expression != null)
            {
                var resourceProperty = GetResourceProperty(expression);

                if (resourceProperty != null)
                {
                    if (IsOutputField(resourceProperty))
                    {
                        return base.AddOutputField(resourceProperty.GetFieldId());
                    }

                    return null;
                }
            }

            // A bare ResourceProperty is never passed on, so the base builder receives field ids
            // or other values but never a ResourceProperty.
            if (outputField is ResourceProperty)
            {
                return null;
            }

            return base.AddOutputField(outputField);
        }

        /// <summary>
        /// Replaces a navigation property with a Link to its destination info area. Anything else,
        /// including a property without an association set, reaches the base builder unchanged.
        /// </summary>
        protected override Link AddLink(object link)
        {
            var expression = link as Expression;

            if (expression != null)
            {
                var resourceProperty = GetResourceProperty(expression);

                if (resourceProperty != null)
                {
                    var associationSet = resourceProperty.GetAssociationSet();

                    if (associationSet != null)
                    {
                        // End2 is the destination of a forward link, so the join goes to that info
                        // area.
                        var infoAreaId = associationSet.End2.ResourceType.GetInfoAreaId();

                        link = new Link
                                   {
                                       DestinationInfoAreaId = infoAreaId
                                   };
                    }
                }
            }

            return base.AddLink(link);
        }

        #region Non-public methods

        /// <summary>
        /// Returns null for anything other than a constant, quoted or not, that holds a
        /// ResourceProperty.
        /// </summary>
        static ResourceProperty GetResourceProperty(Expression expression)
        {
            var constantExpression = expression.Unquote() as ConstantExpression;

            return constantExpression != null ? (constantExpression.Value as ResourceProperty) : null;
        }

        /// <summary>
        /// Post-increment returns the current id and then advances the counter, so after two links
        /// _nextAliasId is 3.
        /// </summary>
        private String NewAlias()
        {
            return String.Format("t{0}", _nextAliasId++);
        }

        /// <summary>
        /// Excludes everything that cannot be read as a plain column: the key, navigation
        /// properties on either end, and negative field ids.
        /// </summary>
        private static bool IsOutputField(ResourceProperty resourceProperty)
        {
            if (resourceProperty == null)
            {
                return false;
            }

            if (resourceProperty.IsRecordId())
            {
                return false;
            }

            if (resourceProperty.GetAssociationSet() != null)
            {
                return false;
            }

            // Reverse links carry -99 but are already stopped by the association check, so this
            // test only matters for other properties with a negative id.
            return resourceProperty.GetFieldId() >= 0;
        }

        #endregion
    }
}
