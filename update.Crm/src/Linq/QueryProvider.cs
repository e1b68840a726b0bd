/*
 * Acts as the LINQ query provider for CRM queryables. CreateQuery wraps an expression tree in a
 * CrmQueryable of the matching element type. Execute turns the tree into a CRM query, runs it
 * against the service locator and shapes the rows into business objects. After the query is built,
 * the builder's FromType and Projector decide whether the rows are converted to a specific
 * business object type and then projected through a compiled Select. The generic Enumerable
 * methods this needs are located once by reflection and held in static fields.
 */
#region

using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using update.Crm.Collections;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.InfoAreaServices;
using update.Lib.Contracts.Services;
using update.Lib.Reflection;

#endregion

namespace update.Crm.Linq
{
  public class QueryProvider : IQueryProvider
  {
    /// <summary>
    /// Generic method definitions, closed at run time in BuildResults because the element and
    /// result types are only known from the builder.
    /// </summary>
    private static readonly MethodInfo _castMethod = typeof(Enumerable).GetMethod("Cast", new[] {typeof(System.Collections.IEnumerable)});

    private static readonly MethodInfo _asMethod =
      typeof(Crm.Extensions.EnumerableExtensions).GetMethod("As", new[] {typeof(System.Collections.Generic.IEnumerable<IBusinessObject>)});

    private static readonly MethodInfo _selectMethod = GetSelectMethodInfo();

    private readonly IServiceLocator _services;

    public QueryProvider(IServiceLocator services)
    {
      if (services == null)
      {
        throw new ArgumentNullException("services");
      }

      this._services = services;
    }

    public QueryBuilder Builder { get; set; }

    public IQueryable CreateQuery(Expression expression)
    {
      // The element type is the first generic argument of the type that FindIEnumerable returns
      // for the expression. It selects which CrmQueryable is created through its public
      // (QueryProvider, Expression) constructor.
      Type argumentType = expression.Type.FindIEnumerable().GetGenericArguments()[0];
      Type type = typeof(CrmQueryable<>).MakeGenericType(argumentType);

      object[] args =
        {
          this, expression
        };

      ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public, null,
                                                 new[]
                                                   {
                                                     typeof(QueryProvider), typeof(Expression)
                                                   }, null);

      return (IQueryable) ctor.Invoke(args);
    }

    public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
    {
      return new CrmQueryable<TElement>(this, expression);
    }

    public object Execute(Expression expression)
    {
      // Without a preset Builder, a new QueryBuilder is made for each call. Its FromType and
      // Projector are only filled in by Build, so BuildResults must run after Build with the same
      // instance.
      QueryBuilder builder = this.Builder ?? new QueryBuilder();
      IQueryResultSet resultSet = builder.Build(expression).Execute(this._services);

      return BuildResults(resultSet, builder);
    }

    public TResult Execute<TResult>(Expression expression)
    {
      // The untyped result is cast directly, so a TResult that does not match the shaped sequence
      // throws InvalidCastException.
      return (TResult) Execute(expression);
    }

    protected virtual object BuildResults(IQueryResultSet resultSet, QueryBuilder builder)
    {
      object businessObjects = BuildBusinessObjects(resultSet);

      if (builder.FromType != null && builder.FromType != typeof(IBusinessObject))
      {
        MethodInfo genericMethod = _asMethod.MakeGenericMethod(builder.FromType);
        businessObjects = genericMethod.Invoke(null, new[] {businessObjects});
      }

      LambdaExpression projector = builder.Projector;

      if (projector == null)
      {
        return businessObjects;
      }

      // Example: a projector x => x.Name with a parameter of type T and a string result gives
      // Cast<T> over the rows, followed by Select<T, string> with the compiled delegate.
      Delegate transformer = projector.Compile();
      Type transformerArgument = projector.Parameters[0].Type;
      Type transformerResult = projector.ReturnType;

      MethodInfo castMethod = _castMethod.MakeGenericMethod(transformerArgument);
      MethodInfo selectMethod = _selectMethod.MakeGenericMethod(transformerArgument, transformerResult);

      object query = castMethod.Invoke(null, new[] {businessObjects});
      return selectMethod.Invoke(null, new[] {query, transformer});
    }

    protected virtual object BuildBusinessObjects(IQueryResultSet resultSet)
    {
      IQueryStatement statement = resultSet.Statement;
      return new ResultSetListView(resultSet, statement.Root.Alias);
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    private static MethodInfo GetSelectMethodInfo()
    {
      // Enumerable declares two Select overloads. The one whose selector type has two generic
      // arguments, Func<TSource, TResult>, is kept, which excludes the indexed Func<TSource, int,
      // TResult> form.
      var selectMethod = typeof(Enumerable).GetMethods().Where(m =>
                                                                 {
                                                                   if (m.Name != "Select")
                                                                   {
                                                                     return false;
                                                                   }

                                                                   ParameterInfo[] arguments = m.GetParameters();
                                                                   Type[] genericArguments = arguments[1].ParameterType.GetGenericArguments();

                                                                   return arguments[1].ParameterType.IsGenericType && genericArguments.Length == 2;
                                                                 }).FirstOrDefault();
      return selectMethod;
    }
  }
}
