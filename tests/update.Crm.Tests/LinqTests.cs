/*
 * Builds LINQ queries over info areas and hands their expression trees straight to QueryBuilder,
 * checking the formatted statement and the paging; nothing is executed. Skip becomes SkipRows and
 * Take becomes MaxRows. Untyped sources filter by field number through Get, and typed sources
 * filter by property name.
 */
using System;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Data;
using update.Crm.Linq;
using update.Lib.ComponentModel;
using Xunit;

namespace update.Crm.Tests
{
    /// <summary>
    /// LINQ over info areas: the query builder that the query provider runs turns an expression into a query.
    /// </summary>
    public class LinqTests
    {
        public LinqTests()
        {
            // The builder and the formatter are used with an application made current before each
            // test.
            TestApplication.EnsureCurrent();
        }

        [Fact]
        public void WhereSkipAndTakeBecomeFilterAndPaging()
        {
            var services = ServiceContainerFactory.CreateRootContainer();
            // A captured local, so the builder must evaluate the closure to 'x' rather than fail
            // on a member access.
            string name = "x";
            var query = CrmQueryable.InfoArea(services, "FI")
                .Where(bo => bo.Get(2) == name && (bo.Get(3) != "y" || bo.Get(4) == "z"))
                .Skip(5)
                .Take(10);

            var command = new QueryBuilder("FI").Build(query.Expression);

            // Field numbers become F-names, the root gets alias Root, and the parentheses follow
            // the expression's own grouping of an OR under an AND.
            Assert.Equal("select (*) from (FI as Root) where (F2='x' AND (F3<>'y' OR F4='z'))", QueryStatementParser.Format(command.Statement));
            Assert.Equal(10, command.MaxRows);
            Assert.Equal(5, command.SkipRows);
        }

        [Fact]
        public void SkipAndTakeOnTheSourceItselfBecomePaging()
        {
            var query = CrmQueryable.InfoArea(ServiceContainerFactory.CreateRootContainer(), "FI").Skip(5).Take(10);

            // With no Where, the builder still reads Skip and Take from the call chain on the
            // source.
            var command = new QueryBuilder("FI").Build(query.Expression);

            Assert.Equal(10, command.MaxRows);
            Assert.Equal(5, command.SkipRows);
        }

        [Fact]
        public void TypedBusinessObjectsQueryTheirInfoAreaByFieldName()
        {
            var query = CrmQueryable.InfoArea<Company>(ServiceContainerFactory.CreateRootContainer())
                .Where(company => company.Company_ == "Acme");

            // No info area is passed; the builder takes FI from the Company type.
            var command = new QueryBuilder().Build(query.Expression);

            Assert.Equal("select (*) from (FI as Root) where (Company='Acme')", QueryStatementParser.Format(command.Statement));

            // A second Where is joined to the first with AND.
            var chained = new QueryBuilder().Build(query.Where(company => company.City == "Graz").Expression);
            Assert.Equal("select (*) from (FI as Root) where (Company='Acme' AND City='Graz')", QueryStatementParser.Format(chained.Statement));
        }

        [Fact]
        public void UnsupportedExpressionsAreRejected()
        {
            var source = CrmQueryable.InfoArea(ServiceContainerFactory.CreateRootContainer(), "FI");

            // StartsWith has no filter form, so Build throws NotSupportedException instead of
            // dropping the condition.
            Assert.Throws<NotSupportedException>(() => new QueryBuilder("FI").Build(source.Where(bo => bo.Get(2).StartsWith("a")).Expression));
        }
    }
}
