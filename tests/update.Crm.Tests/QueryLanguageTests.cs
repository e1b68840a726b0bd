/*
 * Checks that query statements, update statements and filters parse into their object models and
 * format back to text. Most cases parse a text, format it, and compare the result with a
 * normalized expected text. Many of them also format that output again to show it stays the same.
 * Malformed input is checked through both TryParse and Parse. The constructor makes sure a current
 * CRM base application exists before any parser runs.
 */
using System;
using System.Linq;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Data;
using update.Crm.Filters;
using update.Lib.Contracts.Exceptions;
using Xunit;

namespace update.Crm.Tests
{
    /// <summary>
    /// The text languages of the CRM base: query statements, update statements and filters.
    /// </summary>
    public class QueryLanguageTests
    {
        public QueryLanguageTests()
        {
            TestApplication.EnsureCurrent();
        }

        [Fact]
        public void QueryStatementParsesAndFormatsBackToTheSameText()
        {
            var statement = QueryStatementParser.Parse(
                "select (Name, 2, P.LastName, 'P.First Name') from (FI as F limited to 10 rows flags 4) where (F1='x' AND F2 > 3) " +
                "with (KP as P using link 3) where (F4='y') orderby (Name descending, P.4)");

            // Formatting normalizes the text. "limited to ... rows" moves before "as F", and
            // "using link 3" moves before "as P". The operand 3 becomes the quoted '3', and the
            // spaces around ">" are dropped.
            const string expected = "select (Name, 2, P.LastName, 'P.First Name') from (FI limited to 10 rows as F flags 4) where (F1='x' AND F2>'3') " +
                                    "with (KP using link 3 as P) where (F4='y') orderby (Name descending, P.4)";
            Assert.Equal(expected, QueryStatementParser.Format(statement));
            // The normalized text is a fixed point: parsing it and formatting again yields it
            // unchanged.
            Assert.Equal(expected, QueryStatementParser.Format(QueryStatementParser.Parse(expected)));

            // The single with-join hangs under the root, and it carries its link type and link id.
            var join = statement.Root.Children.Single();
            Assert.Equal(QueryLinkType.With, join.LinkType);
            Assert.Equal(3, join.LinkId);
            Assert.Equal(10, statement.Root.MaxRows);
            Assert.Equal(SortOrder.Descending, statement.SortFields[0].SortOrder);
            // The third output field, P.LastName, keeps its alias P.
            Assert.Equal("P", statement.OutputFields[2].Alias);
        }

        [Fact]
        public void JoinsNestUnderTheirParentAliasInAnyOrder()
        {
            // The grandchild names its parent before the parent's join is read.
            var statement = QueryStatementParser.Parse("select (Name) from (FI) plus (P.MA) without (KP as P)");

            // On output, the plus join follows the without join of its parent P, whatever order
            // the input used.
            Assert.Equal("select (Name) from (FI) without (KP as P) plus (P.MA)", QueryStatementParser.Format(statement));

            const string flagged = "select (Name) from (FI) with (KP as P flags 4 additionalFlags 2)";
            Assert.Equal(flagged, QueryStatementParser.Format(QueryStatementParser.Parse(flagged)));
        }

        [Fact]
        public void ClonedStatementKeepsItsSortFlags()
        {
            const string text = "select (Name) from (FI) orderby (Name flags 4, 2 descending flags 1)";
            // Both the flags and the descending order of each sort field survive Clone.
            Assert.Equal(text, QueryStatementParser.Format((IQueryStatement)QueryStatementParser.Parse(text).Clone()));
        }

        /// <summary>
        /// The cases are: a where with no from, trailing text, a join naming an alias X that is
        /// never defined, and an info area name with an underscore.
        /// </summary>
        [Theory]
        [InlineData("select (Name) where (F1='x')")]
        [InlineData("select (Name) from (FI) junk")]
        [InlineData("select (Name) from (FI) with (X.KP)")]
        [InlineData("select (Name) from (FI_1)")]
        public void MalformedQueryStatementsAreRejected(string text)
        {
            IQueryStatement parsed;
            // The same text makes TryParse return false and makes Parse throw ParseException.
            Assert.False(QueryStatementParser.TryParse(text, out parsed));
            Assert.Throws<ParseException>(() => QueryStatementParser.Parse(text));
        }

        [Fact]
        public void NamedLinksAreNotSupported()
        {
            IQueryStatement parsed;
            // A link given by name makes even TryParse throw NotSupportedException, rather than
            // return false.
            Assert.Throws<NotSupportedException>(() => QueryStatementParser.TryParse("select (Name) from (FI using link Main)", out parsed));
        }

        [Fact]
        public void UpdateStatementParsesAndFormatsBackToTheSameText()
        {
            // The doubled quote in 'O''Neil' escapes a single quote. Fields are given either by id
            // (7) or by name (Name).
            const string text = "update (FI;x000000000000000c) set (7='O''Neil', Name='c') where (F3='x') linked to (KP;x0000000000000005) using link 2";

            var statement = UpdateStatementParser.Parse(text);

            Assert.Equal(text, UpdateStatementParser.Format(statement));
            Assert.Equal(7, statement.Set[0].FieldId);
            // The stored value holds one quote; Format doubles it again on output.
            Assert.Equal("O'Neil", statement.Set[0].Value);
            Assert.Equal("c", statement.Set[1].Value);
            Assert.Equal(2, statement.Links.Single().LinkId);
            // Empty text gives no statement rather than an exception.
            Assert.Null(UpdateStatementParser.Parse(""));
        }

        /// <summary>
        /// The first case shows AND and OR grouping left to right. The second shows that terms side
        /// by side are joined with AND. Operator spacing is dropped, numbers are quoted, and like
        /// is written LIKE.
        /// </summary>
        [Theory]
        [InlineData("F1='a' OR F2='b' AND F3='c'", "(F1='a' OR F2='b') AND F3='c'")]
        [InlineData("F1='a' (F2 = F3 OR F4 <> 'd')", "F1='a' AND (F2=F3 OR F4<>'d')")]
        [InlineData("SUM(F2) > 3", "SUM(F2)>'3'")]
        [InlineData("Name <= 'O''Neil'", "Name<='O''Neil'")]
        [InlineData("F1 like 'a*'", "F1 LIKE 'a*'")]
        public void FiltersParseIntoTrees(string text, string expected)
        {
            Assert.Equal(expected, FilterParser.Parse(text).ToString());
        }

        [Fact]
        public void FilterOperatorsAndErrors()
        {
            // "[]" tests for an empty value, so the leaf has no right value; "][" is its negation.
            var empty = (FilterLeafNode)FilterParser.Parse("F1 []");
            Assert.Equal(ComparisonOperator.EmptySet, empty.Operator);
            Assert.Null(empty.RValue);
            Assert.Equal(ComparisonOperator.NotEmptySet, ((FilterLeafNode)FilterParser.Parse("F1 ][")).Operator);
            Assert.Equal(ComparisonOperator.Like, ((FilterLeafNode)FilterParser.Parse("F1 like 'a*'")).Operator);

            // A leading AND and a comparison with no operator are both rejected.
            Assert.Throws<ParseException>(() => FilterParser.Parse("AND F1='a'"));
            Assert.Throws<ParseException>(() => FilterParser.Parse("F1 'a'"));
        }
    }
}
