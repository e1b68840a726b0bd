/*
 * Translates a LINQ query over business-object types into one query command. Build first prepares
 * the expression, then walks it from the outermost call inward. VisitMethodCall hands Select,
 * Where, OrderBy, OrderByDescending, Take and Skip to their handlers. The first handler reached
 * fixes the root info area from the source's element type, unless the constructor already set it.
 * The handlers collect the filter, output fields, sort fields, links and row limits into instance
 * fields, which Build then turns into a QueryStatement. These fields are never reset, so a second
 * Build on the same instance adds to what the first left behind.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Lib.Extensions;
using update.Lib.Linq;
using update.Lib.Reflection;
using update.Crm.Contracts.Collections;
using update.Lib.ComponentModel;

namespace update.Crm.Linq
{
    /// <summary>
    /// Walks a LINQ expression tree and collects info area, filter, projection, sort, paging and
    /// links, then Build turns them into one query statement with the root aliased "Root".
    /// </summary>
    public class QueryBuilder : ExpressionVisitor
    {
        /// <summary>
        /// Once this is non-null, BuildFrom is no longer called. An id given to the constructor
        /// therefore takes precedence over the element type's attribute.
        /// </summary>
        private string _fromInfoAreaId;
        private Type _fromType;
        /// <summary>
        /// Holds field ids (int) or field names (string) in the order they were found;
        /// BuildOutputFields rejects any other type.
        /// </summary>
        private IList<object> _outputFields;
        /// <summary>
        /// Null until the first Where is visited; later Where filters are And-combined into it.
        /// </summary>
        private IFilterNode _where;
        private IList<SortField> _sortFields;
        /// <summary>
        /// Filled only through AddLink; each entry becomes a child node directly under the root.
        /// </summary>
        private IList<Link> _links;

        public QueryBuilder()
        {
        }

        /// <summary>
        /// With the info area preset, BuildFrom never runs, so FromType stays null for this
        /// instance.
        /// </summary>
        public QueryBuilder(string fromInfoAreaId)
        {
            _fromInfoAreaId = fromInfoAreaId;
        }

        /// <summary>
        /// With nested Select calls, the inner one is recorded first and the outer one last, so the
        /// outermost lambda ends up here. Output fields from both are still collected.
        /// </summary>
        public LambdaExpression Projector { get; set; }

        /// <summary>
        /// Stays null until a Take is visited; Build then substitutes int.MaxValue.
        /// </summary>
        public int? MaxRows { get; set; }

        public int? SkipRows { get; set; }

        public FilterBuilder FilterBuilder { get; set; }

        /// <summary>
        /// Set only by BuildFrom, from the query source's element type.
        /// </summary>
        public Type FromType { get { return _fromType; } }

        public IQueryCommand Build(Expression expression)
        {
            // Local values captured in the query are evaluated first, so Take, Skip and Get
            // arguments arrive as constants.
            expression = Prepare(expression);
            // The visit starts at the outermost call; each handler then visits its source, which
            // reaches the inner calls.
            Visit(expression);

            // Reached when the chain had no handled call and the constructor gave no id, for
            // example a bare source expression.
            if (_fromInfoAreaId == null)
                throw new InvalidOperationException("Failed to build query. Missing select clause!");

            var statement = new QueryStatement();
            // The sort fields read this alias back from statement.Root.
            statement.From(_fromInfoAreaId).As("Root");

            if (_where != null)
                statement.Root.Where(_where);

            // Links, output fields and sort fields are added only after the root and its filter
            // exist.
            BuildLinks(statement);
            BuildOutputFields(statement);
            BuildSortFields(statement);

            // No Take means no row limit (int.MaxValue) and no Skip means starting at row 0.
            return new QueryCommand(statement) { MaxRows = MaxRows ?? int.MaxValue, SkipRows = SkipRows ?? 0 };
        }        

        /// <summary>
        /// Each link hangs off the root node, which is never replaced in the loop, so links are
        /// siblings and not a chain.
        /// </summary>
        private void BuildLinks(IQueryStatement statement)
        {
            if (_links == null)
                return;

            var node = statement.Root;

            foreach (var link in _links)
            {
                var destinationNode = node.With(link.DestinationInfoAreaId);

                if (link.Alias != null)
                   destinationNode.As(link.Alias);

                // Every linked info area selects all its fields.
                destinationNode.Select("*");
            }
        }

        /// <summary>
        /// Int entries are used as field ids directly; string entries are converted to ids through
        /// the root info area's schema.
        /// </summary>
        private void BuildSortFields(IQueryStatement statement)
        {
            if (_sortFields == null)
                return;

            var alias = statement.Root.Alias;
            // The schema is looked up lazily, only once a sort field is given by name, and then
            // reused for the rest.
            IInfoAreaSchema areaSchema = null;

            foreach (var sortField in _sortFields)
            {
                if (sortField.NameOrId is int)
                {
                    statement.SortFields.Add(new QuerySortField(alias, (int)sortField.NameOrId) { SortOrder = sortField.SortOrder });
                }
                else if (sortField.NameOrId is string)
                {
                    // If the root info area is missing from the database schema, the first
                    // name-based sort field fails with an ArgumentException.
                    if (areaSchema == null && !Application.Current.Get<IDatabaseService>().Schema.TryGetInfoArea(statement.Root.InfoAreaId, out areaSchema))
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to build query. Invalid info area id '{0}'.", statement.Root.InfoAreaId));

                    // Maps the field name to its numeric id within the root info area.
                    var fieldId = areaSchema.ToFieldId((string)sortField.NameOrId);
                    statement.SortFields.Add(new QuerySortField(alias, fieldId) { SortOrder = sortField.SortOrder });
                }
                else
                {
                    throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to build query. Sort fields of type '{0}' are not supported.", sortField.GetType()));
                }
            }
        }

        /// <summary>
        /// Ints select by field id and strings by field name. Any other constant passed to a Get
        /// call in the projection fails here, at Build time.
        /// </summary>
        private void BuildOutputFields(IQueryStatement statement)
        {
            if (_outputFields != null)
            {
                foreach (var outputField in _outputFields)
                {
                    if (outputField is int)
                    {
                        statement.Root.Select((int)outputField);
                    }
                    else if (outputField is string)
                    {
                        statement.Root.Select((string)outputField);
                    }
                    else
                    {
                        throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to build query. Output fields of type '{0}' are not supported.", outputField.GetType()));
                    }
                }
            }
            else
            {
                // Without a projection naming fields, all root fields are selected.
                statement.Root.Select("*");
            }
        }

        /// <summary>
        /// Dispatch goes by method name only. Any other name just has its object and arguments
        /// visited, so inner calls in its source are still handled.
        /// </summary>
        protected override Expression VisitMethodCall(MethodCallExpression node)
        {
            switch (node.Method.Name)
            {
                case "Select":
                    return VisitSelect(node);

                case "Where":
                    return VisitWhere(node);

                case "OrderBy":
                    return VisitOrderBy(node, Contracts.Data.SortOrder.Ascending);

                case "OrderByDescending":
                    return VisitOrderBy(node, Contracts.Data.SortOrder.Descending);

                case "Take":
                    return VisitTake(node);

                case "Skip":
                    return VisitSkip(node);
            }

            return base.VisitMethodCall(node);
        }

        /// <summary>
        /// Arguments[0] is the source sequence and Arguments[1] is the count.
        /// </summary>
        protected virtual Expression VisitTake(MethodCallExpression node)
        {
            var arg1 = node.Arguments[0];

            // Only the first handler reached fixes the root; later ones skip this.
            if (_fromInfoAreaId == null)
                BuildFrom(arg1);

            // Take and Skip accept only constant counts; a count computed from the row would fail
            // here.
            var arg2 = node.Arguments[1].Unquote() as ConstantExpression;

            if (arg2 == null)
                throw new NotSupportedException("Failed to build query. Only constant expressions are supported as 'Take' expression.");

            // A later Take in the chain overwrites an earlier one instead of combining them; Skip
            // works the same way.
            MaxRows = (int)arg2.Value;

            // Visiting on reaches inner calls. With source.Take(10).Take(5), Take(5) is set first
            // and Take(10) then overwrites it, leaving MaxRows at 10.
            return base.VisitMethodCall(node);
        }

        protected virtual Expression VisitSkip(MethodCallExpression node)
        {
            var arg1 = node.Arguments[0];

            if (_fromInfoAreaId == null)
                BuildFrom(arg1);

            var arg2 = node.Arguments[1].Unquote() as ConstantExpression;

            if (arg2 == null)
                throw new NotSupportedException("Failed to build query. Only constant expressions are supported as 'Skip' expression.");

            SkipRows = (int)arg2.Value;

            return base.VisitMethodCall(node);
        }

        protected virtual Expression VisitOrderBy(MethodCallExpression node, SortOrder sortOrder = SortOrder.Ascending)
        {
            // Despite its name, this holds the source sequence expression, not a Type.
            var type = node.Arguments[0];

            if (_fromInfoAreaId == null)
                BuildFrom(type);

            // Arguments[1] is the key selector.
            var lambda = node.Arguments[1].Unquote() as LambdaExpression;

            if (lambda == null)
                throw new NotSupportedException("Failed to build query. Only lambda expressions are supported as order by expression.");

            // Gathers the names of members read from the selector's parameter.
            var sortFieldVisitor = new OrderByVisitor(lambda.Parameters[0]);
            sortFieldVisitor.Visit(lambda);

            // An order-by lambda that names no member of the parameter adds no sort field.
            if (sortFieldVisitor.SortFields == null)
                return base.VisitMethodCall(node);

            // Every name gets the same order. For x => new { x.A, x.B }, both A and B sort in the
            // given direction.
            var sortFields = sortFieldVisitor.SortFields.Select(
                p => new SortField { NameOrId = p, SortOrder = sortOrder });

            // Sort fields are appended in visit order, so a second OrderBy adds to the first
            // instead of replacing it.
            AddSortFields(sortFields);

            return base.VisitMethodCall(node);
        }

        /// <summary>
        /// For source.Where(a).Where(b), Where(b) is visited first and stored alone; Where(a) then
        /// yields And(a, b).
        /// </summary>
        protected virtual Expression VisitWhere(MethodCallExpression node)
        {
            if (_fromInfoAreaId == null)
                BuildFrom(node.Arguments[0]);

            // The cast expects the predicate to be a lambda.
            var predicate = (LambdaExpression)node.Arguments[1].Unquote();
            // Each Where is combined with the filter built so far.
            var filter = BuildFilter(predicate);
            _where = _where == null ? filter : Filters.Filter.And(filter, _where);

            return base.VisitMethodCall(node);
        }

        /// <summary>
        /// Arguments[1] of the visited call is the projection lambda handed to BuildProjector.
        /// </summary>
        protected virtual Expression VisitSelect(MethodCallExpression node)
        {
            if (_fromInfoAreaId == null)
                BuildFrom(node.Arguments[0]);

            // The source is visited first, so inner calls in the chain are handled before this
            // projection is recorded.
            var visitedProjection = base.VisitMethodCall(node);

            var methodCall = visitedProjection as MethodCallExpression;

            if (methodCall == null)
                throw new NotSupportedException("Failed to build query. Unsupported 'Select' expression. Expected method call!");

            var projection = (LambdaExpression)methodCall.Arguments[1].Unquote();
            BuildProjector(projection);

            return visitedProjection;
        }

        /// <summary>
        /// Overridable hook; every Where gets a new builder from here.
        /// </summary>
        protected virtual FilterBuilder CreateFilterBuilder()
        {
            return new FilterBuilder();
        }

        /// <summary>
        /// Setting Source to the lambda parameter lets the builder tell row members apart from
        /// other expressions in the body.
        /// </summary>
        private IFilterNode BuildFilter(LambdaExpression predicate)
        {
            var builder = CreateFilterBuilder();
            builder.Source = predicate.Parameters[0];

            return builder.Build(predicate.Body);
        }

        /// <summary>
        /// FindIEnumerable locates IEnumerable&lt;T&gt; on the source type, such as
        /// IQueryable&lt;T&gt;, and T is taken from it.
        /// </summary>
        private void BuildFrom(Expression from)
        {
            // The element type of the query source must carry a BusinessObjectAttribute; its info
            // area id becomes the query's root.
            var elementType = from.Type.FindIEnumerable().GetGenericArguments()[0];

            // If several BusinessObjectAttribute instances are found, only the first is used.
            var businessObjectAttribute = elementType.AllAttributes<BusinessObjectAttribute>()
                .FirstOrDefault();

            if (businessObjectAttribute == null)
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to build query. Type '{0}' is not a valid business object!", elementType));

            _fromType = elementType;
            _fromInfoAreaId = businessObjectAttribute.InfoAreaId;
        }

        /// <summary>
        /// Output fields are added to this builder as a side effect of visiting the body; the
        /// lambda itself is stored unchanged.
        /// </summary>
        private void BuildProjector(LambdaExpression projector)
        {
            var builder = new ProjectionVisitor(this, projector.Parameters[0]);
            builder.Visit(projector.Body);

            Projector = projector;
        }

        /// <summary>
        /// Sort fields keep arrival order; the first call copies the sequence into a new list.
        /// </summary>
        protected void AddSortFields(IEnumerable<SortField> sortFields)
        {
            if (_sortFields == null)
                _sortFields = new List<SortField>(sortFields);
            else
                _sortFields.AddRange(sortFields);
        }

        /// <summary>
        /// Duplicates are not filtered, so a field named twice in a projection is selected twice.
        /// </summary>
        protected virtual object AddOutputField(object outputField)
        {
            // Null field ids or names are ignored and not added to the output.
            if (outputField == null)
                return null;

            if (_outputFields == null)
                _outputFields = new List<object>();

            _outputFields.Add(outputField);

            return outputField;
        }

        /// <summary>
        /// The argument is cast to Link, so any other non-null type throws InvalidCastException.
        /// </summary>
        protected virtual Link AddLink(object link)
        {
            if (link == null)
                return null;

            if (_links == null)
                _links = new List<Link>();

            var value = (Link)link;
            _links.Add(value);

            return value;
        }

        /// <summary>
        /// Scans a projection body for fields read from the row parameter and reports each one to
        /// the owning builder.
        /// </summary>
        private class ProjectionVisitor : ExpressionVisitor
        {
            private readonly QueryBuilder _builder;
            private readonly Expression _source;

            public ProjectionVisitor(QueryBuilder builder, Expression source)
            {
                _builder = builder;
                _source = source;
            }

            protected override Expression VisitMember(MemberExpression node)
            {
                // Only members accessed directly on the lambda parameter count as fields; deeper
                // member chains add nothing.
                if (node.Expression == _source)
                    _builder.AddOutputField(node.Member.Name);

                // The base visit descends into the inner expression. In p.Company.Name, the inner
                // p.Company is still reached and recorded as Company.
                return base.VisitMember(node);
            }

            /// <summary>
            /// Two forms are recognised: an instance Get on the row, and a static method whose name
            /// starts with Get, taking the row first and the field second.
            /// </summary>
            protected override Expression VisitMethodCall(MethodCallExpression node)
            {
                // An instance call such as row.Get(x) must have a constant argument, or building
                // fails.
                if (node.Object == _source && node.Method.Name == "Get")
                {
                    var arg1 = node.Arguments[0].Unquote();

                    if (arg1 is ConstantExpression)
                    {
                        var fieldIdOrName = ((ConstantExpression)arg1).Value;
                        _builder.AddOutputField(fieldIdOrName);
                    }
                    else
                    {
                        throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to build query. Unsupported argument type '{0}' to .Get(...) expression.", arg1.Type));
                    }
                }
                else if (node.Object == null && node.Method.Name.StartsWith("Get", StringComparison.CurrentCulture) && node.Arguments.Count >= 2)
                {
                    // The static form only counts when the row parameter is its first argument;
                    // otherwise the call is just visited further.
                    if (node.Arguments[0] != _source)
                        return base.VisitMethodCall(node);

                    // ReSharper disable AssignNullToNotNullAttribute
                    var arg1 = node.Arguments[1].Unquote() as ConstantExpression;

                    // Unlike the instance form, a non-constant field argument here is skipped
                    // without error.
                    if (arg1 == null)
                        return base.VisitMethodCall(node);

                    var fieldIdOrName = arg1.Value;
                    _builder.AddOutputField(fieldIdOrName);
                    // ReSharper restore AssignNullToNotNullAttribute
                }

                // Visiting continues, so Get calls nested in the arguments are also found.
                return base.VisitMethodCall(node);
            }
        }

        /// <summary>
        /// NameOrId holds an int field id or a string field name; BuildSortFields rejects anything
        /// else.
        /// </summary>
        protected class SortField
        {
            public object NameOrId { get; set; }

            public SortOrder SortOrder { get; set; }
        }

        /// <summary>
        /// A linked info area and an optional alias for its node.
        /// </summary>
        protected class Link
        {
            public string DestinationInfoAreaId { get; set; }

            public string Alias { get; set; }
        }

        /// <summary>
        /// Member names gathered here are strings, so in BuildSortFields they always go through the
        /// schema lookup.
        /// </summary>
        private class OrderByVisitor : ExpressionVisitor
        {
            private readonly Expression _source;
            /// <summary>
            /// Stays null when no member of the parameter is read; VisitOrderBy uses that null to
            /// add nothing.
            /// </summary>
            public IList<object> SortFields { get; private set; }

            public OrderByVisitor(Expression source)
            {
                _source = source;
            }

            /// <summary>
            /// For x =&gt; x.Company.Name, the outer access does not match. The base visit then
            /// reaches x.Company, which adds Company.
            /// </summary>
            protected override Expression VisitMember(MemberExpression node)
            {
                if (node.Expression == _source)
                    AddSortField(node.Member.Name);

                return base.VisitMember(node);
            }

            private void AddSortField(object name)
            {
                if (SortFields == null)
                    SortFields = new List<object>();

                SortFields.Add(name);
            }
        }

        private static Expression Prepare(Expression expression)
        {
            expression = expression.PartialEvaluate();

            // Reducible nodes are reduced once so the visitor sees simpler node types.
            if (expression.CanReduce)
                expression = expression.Reduce();

            // The prepared tree is what Build visits.
            return expression;
        }
    }
}
