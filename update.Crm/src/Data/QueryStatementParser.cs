/*
 * Turns a query statement of the form "select (fields) from (info area options) where (filter)
 * join (...) orderby (sort fields)" into an IQueryStatement, and writes such a statement back out
 * as text in the same form. Parsing runs in two stages: ReadSelect splits the text into clause
 * groups and keeps each group's raw text and starting position in a QueryParsed.
 * QueryStatementBuilder then re-tokenizes each group with its own tokenizer to create the root
 * node, the joins, the output fields and the sort fields. The Application.IsEnterpriseVersion flag
 * chooses between standard and enterprise tokenizers, and the sub-tokenizers are created lazily
 * and cached in static fields. Format walks the node tree depth-first through
 * QueryStatementWriter, emitting the clauses in the order ReadSelect expects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using update.Crm.Base.Queries;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Parse;
using update.Lib.Extensions;
using ITokenReader=update.Lib.Contracts.Parse.ITokenReader;
using Tokenizer=update.Lib.Parse.Tokenizer;
using EnterpriseTokenizer=update.Lib.Enterprise.Parse.Tokenizer;

namespace update.Crm.Data
{
    public static partial class QueryStatementParser
    {
        /// <summary>
        /// Returns false only for FormatException and ParseException. Other exceptions still
        /// propagate, such as ArgumentNullException for a null statement or NotSupportedException
        /// for a non-numeric link name.
        /// </summary>
        public static bool TryParse(string statement, out IQueryStatement parsed)
        {
            // Assigned before the try so the out value is null on every false return, because
            // Parse throws before its result is assigned.
            parsed=null;
            try{
                parsed=Parse(statement);
            }catch(FormatException){
                return false;
            }catch(ParseException){
                return false;
            }
            return true;
        }
        [NotNull]
        public static IQueryStatement Parse([NotNull]string statement)
        {
            if(statement==null)
                throw new ArgumentNullException("statement");
            Tokenizer tokenizer;
            // Both tokenizer variants register the same clause keywords, so the grammar below does
            // not depend on which one is chosen.
            if(!update.Lib.ComponentModel.Application.IsEnterpriseVersion)
                tokenizer=new QueryTokenizer();
            else
                tokenizer=new EnterpriseQueryTokenizer();
            QueryParsed parsed;
            // The reader only lives for the clause split; QueryParsed keeps raw group strings with
            // positions, which later stages tokenize again on their own.
            using(var reader=tokenizer.CreateReader(new StringReader(statement))){
                parsed=new QueryParsed();
                ReadSelect(parsed, reader);
            }
            // Validate must run before CreateStatement, because the builder dereferences From and
            // its InfoAreaId without any checks.
            Validate(parsed);
            return CreateStatement(parsed);
        }
        /// <summary>
        /// Returns null for a null statement. The text is written in the clause order that
        /// ReadSelect reads, so the result can be given back to Parse.
        /// </summary>
        public static string Format(IQueryStatement statement)
        {
            if(statement==null)
                return null;
            using(var writer=new StringWriter(CultureInfo.CurrentCulture)){
                var statementWriter=new QueryStatementWriter(writer);
                WriteSelect(statementWriter, statement);
                statementWriter.Close();
                return writer.ToString();
            }
        }
        private static void Validate(QueryParsed query)
        {
            if(query==null)
                throw new ArgumentNullException("query");
            // Guards the builder, which starts the statement from From.InfoAreaId and assumes it
            // is present.
            if(query.From==null || string.IsNullOrEmpty(query.From.InfoAreaId))
                throw new ParseException("Missing from clause in query expression.");
        }
        [NotNull]
        private static QueryStatement CreateStatement(QueryParsed query)
        {
            var statement=new QueryStatement();
            var builder=new QueryStatementBuilder();
            builder.Build(statement, query);
            return statement;
        }
        /// <summary>
        /// Every name of QueryLinkType. Reading uses them as join keywords, matched ignoring case
        /// through IsFunction, and ToJoinFunction maps a link type back to one of them.
        /// </summary>
        private static readonly string[] _joinFunctions=Enum.GetNames(typeof(QueryLinkType));

        /// <summary>
        /// The position is taken before ReadGroup consumes the group, so it marks where the from
        /// arguments begin in the full statement.
        /// </summary>
        private static QueryFromParsed ReadFromArguments(ITokenReader reader)
        {
            int position=reader.LinePos;
            int linePos=reader.CharPos;
            return ReadFromArguments(new PositionedString(reader.ReadGroup(false), position, linePos));
        }

        /// <summary>
        /// Reads "([parentAlias.]infoAreaId [using link n] [limited to n rows] [as alias] [flags f]
        /// [additionalFlags f])", the form that QueryStatementWriter writes.
        /// </summary>
        private static QueryFromParsed ReadFromArguments(PositionedString value)
        {
            var from=new QueryFromParsed();
            using(var reader=CreateReader(value, FromTokenizerInstance)){
                reader.Read(TokenType.GroupStart);
                // The token may carry a parent alias prefix. LastIndexOf splits at the final dot,
                // so "p.X1" gives ParentAlias "p" and InfoAreaId "X1", and a dotted prefix stays
                // whole as the alias.
                var infoAreaToken=reader.Read(TokenType.Identifier, TokenType.Number);
                string infoAreaId=infoAreaToken.Value;
                int dot=infoAreaId.LastIndexOf('.');
                if(dot>=0){
                    from.ParentAlias=infoAreaId.Substring(0, dot);
                    infoAreaId=infoAreaId.Substring(dot+1);
                }
                // An info area id must be one or more ASCII letters or digits, so "X1" passes and
                // "X_1" fails with a ParseException pointing at the token.
                if(!FromTokenizer.IsInfoAreaId(infoAreaId))
                    throw new ParseException(string.Format(CultureInfo.InvariantCulture, "Failed to parse query statement! '{0}' is not an info area id.", infoAreaId), infoAreaToken);
                from.InfoAreaId=infoAreaId;
                // Options may appear in any order until the closing parenthesis; an option given
                // twice keeps its last value.
                while(!reader.Is(TokenType.GroupEnd)){
                    var token=reader.Read(TokenType.Function, TokenType.Identifier);
                    // Lowercased invariantly so "additionalFlags" in any case reaches the
                    // "additionalflags" case.
                    switch(token.Value.ToLowerInvariant()){
                        case "using":
                            // "using" must be followed by the "link" keyword. The link name is
                            // kept as raw text here, and ApplyLinkName later accepts only digits.
                            reader.Read(TokenType.Function, QueryTokenizer.IsFunction("link"));
                            from.LinkName=reader.Read(TokenType.Number, TokenType.Identifier).Value;
                            break;
                        case "limited":
                            reader.Read(TokenType.Function, QueryTokenizer.IsFunction("to"));
                            // Read(TokenType.Number) requires a number token before int.Parse
                            // runs, so "limited to 50 rows" sets MaxRows to 50. A missing "rows"
                            // keyword fails on the next Read.
                            from.MaxRows=int.Parse(reader.Read(TokenType.Number).Value, NumberStyles.Integer, CultureInfo.CurrentCulture);
                            reader.Read(TokenType.Function, QueryTokenizer.IsFunction("rows"));
                            break;
                        case "as":
                            from.Alias=reader.Read(TokenType.Identifier, TokenType.Number).Value;
                            break;
                        case "flags":
                            from.Flags=reader.Read(TokenType.Number, TokenType.Identifier).Value;
                            break;
                        case "additionalflags":
                            from.AdditionalFlags=reader.Read(TokenType.Number, TokenType.Identifier).Value;
                            break;
                        default:
                            throw new ParseException(string.Format(CultureInfo.InvariantCulture, "Failed to parse query statement! Unexpected '{0}'.", token.Value), token);
                    }
                }
                reader.Read(TokenType.GroupEnd);
            }
            return from;
        }

        /// <summary>
        /// Clauses are read in a fixed order: select, an optional field group, a mandatory from, an
        /// optional where, any number of joins, then an optional orderby. A clause out of that
        /// order, such as orderby before where, is left unread and fails the end-of-statement
        /// check.
        /// </summary>
        private static void ReadSelect(QueryParsed query, ITokenReader reader)
        {
            reader.Read(TokenType.Function, QueryTokenizer.IsFunction("select"));
            // Without a field group Select stays null, and the builder then adds no output fields.
            if(reader.Is(TokenType.Group))
                query.Select=ReadGroup(reader);
            ReadFrom(query, reader);
            if(reader.Is(TokenType.Function, QueryTokenizer.IsFunction("where")))
                query.Where=ReadWhere(reader);
            // Each join keyword must be one of the QueryLinkType names; the loop stops at the
            // first token that is not.
            while(reader.Is(TokenType.Function, QueryTokenizer.IsFunction(_joinFunctions)))
                ReadJoin(query, reader);
            if(reader.Is(TokenType.Function, QueryTokenizer.IsFunction("orderby")))
                ReadOrderBy(query, reader);
            // Peek returning null at the end of input is accepted just like an explicit
            // end-of-statement token.
            var last=reader.Peek();
            if(last!=null && last.TokenType!=TokenType.EndOfStatement)
                throw new ParseException(string.Format(CultureInfo.InvariantCulture, "Failed to parse query statement! Expected end of statement but had '{0}'.", last), last);
        }

        /// <summary>
        /// Empty group text yields null, so an empty where or orderby group is treated as if the
        /// clause were absent.
        /// </summary>
        private static PositionedString ReadGroup(ITokenReader reader)
        {
            int position=reader.LinePos;
            int linePos=reader.CharPos;
            string value=reader.ReadGroup(false);
            if(string.IsNullOrEmpty(value))
                return null;
            return new PositionedString(value, position, linePos);
        }
        /// <summary>
        /// The join keyword is stored verbatim and converted later by QueryTools.ParseQueryLinkType
        /// in BuildJoin. Each join may carry its own where group.
        /// </summary>
        private static void ReadJoin(QueryParsed query, ITokenReader reader)
        {
            var functionToken=reader.Read(TokenType.Function, QueryTokenizer.IsFunction(_joinFunctions));
            var join=new QueryJoinParsed{JoinType=functionToken.Value, From=ReadFromArguments(reader)};
            if(reader.Is(TokenType.Function, QueryTokenizer.IsFunction("where")))
                join.Where=ReadWhere(reader);
            // Joins are kept in source order; resolving their parent aliases is left to
            // BuildJoins, which tolerates any order.
            query.Joins.Add(join);
        }
        private static void ReadFrom(QueryParsed query, ITokenReader reader)
        {
            reader.Read(TokenType.Function, QueryTokenizer.IsFunction("from"));
            query.From=ReadFromArguments(reader);
        }
        private static PositionedString ReadWhere(ITokenReader reader)
        {
            reader.Read(TokenType.Function, QueryTokenizer.IsFunction("where"));
            return ReadGroup(reader);
        }
        private static void ReadOrderBy(QueryParsed query, ITokenReader reader)
        {
            reader.Read(TokenType.Function, QueryTokenizer.IsFunction("orderby"));
            query.OrderBy=ReadGroup(reader);
        }

        /// <summary>
        /// The root filter is written right after the from clause and before the joins, and the
        /// sort fields come last. This mirrors the clause order ReadSelect requires.
        /// </summary>
        private static void WriteSelect(QueryStatementWriter writer, IQueryStatement statement)
        {
            writer.WriteSelect();
            writer.Write(statement.OutputFields, statement.Root.Alias);
            var root=statement.Root;
            writer.WriteFrom(root);
            writer.Write(root.Filter);
            WriteJoins(writer, root);
            writer.Write(statement.SortFields, statement.Root.Alias);
        }
        /// <summary>
        /// Pre-order depth-first, so every join is written after its parent node's join and each
        /// child's filter follows that child immediately.
        /// </summary>
        private static void WriteJoins(QueryStatementWriter writer, IQueryNode parentNode)
        {
            if(parentNode.Children==null)
                return;
            foreach(var child in parentNode.Children){
                writer.WriteJoin(child);
                if(child.Filter!=null)
                    writer.Write(child.Filter);
                WriteJoins(writer, child);
            }
        }
        private static string ToJoinFunction(QueryLinkType linkType)
        {
            // Several link type names share one value, so the keyword is the first join name that
            // reads back as this link type, not whatever name ToString picks.
            string name=_joinFunctions.FirstOrDefault(joinFunction => QueryTools.ParseQueryLinkType(joinFunction)==linkType) ?? linkType.ToString();
            // Lowercasing is cosmetic for reading, since IsFunction compares keywords ignoring
            // case.
            return name.ToLower(CultureInfo.CurrentCulture);
        }
        /// <summary>
        /// The sub-reader gets the group's recorded position along with its text, so it can relate
        /// its positions to the full statement.
        /// </summary>
        private static ITokenReader CreateReader(PositionedString value, Tokenizer tokenizer)
        {
            return tokenizer.CreateReader(new StringReader(value.Value), value);
        }

        /// <summary>
        /// Each of the three sub-tokenizers is built on first use and then cached in a static
        /// field, so the enterprise or standard choice made at that moment holds for the rest of
        /// the process.
        /// </summary>
        private static Tokenizer FromTokenizerInstance { get{
            return _fromTokenizer ?? (_fromTokenizer=CreateFromTokenizer());
        } }
        private static Tokenizer OutputFieldTokenizerInstance { get{
            return _outputFieldTokenizer ?? (_outputFieldTokenizer=CreateOutputFieldTokenizer());
        } }
        private static Tokenizer SortFieldTokenizerInstance { get{
            return _sortFieldTokenizer ?? (_sortFieldTokenizer=CreateSortFieldTokenizer());
        } }
        private static Tokenizer CreateFromTokenizer()
        {
            if(!update.Lib.ComponentModel.Application.IsEnterpriseVersion)
                return new FromTokenizer();
            return new EnterpriseFromTokenizer();
        }
        private static Tokenizer CreateOutputFieldTokenizer()
        {
            if(!update.Lib.ComponentModel.Application.IsEnterpriseVersion)
                return new OutputFieldTokenizer();
            return new EnterpriseOutputFieldTokenizer();
        }
        private static Tokenizer CreateSortFieldTokenizer()
        {
            if(!update.Lib.ComponentModel.Application.IsEnterpriseVersion)
                return new SortFieldTokenizer();
            return new EnterpriseSortFieldTokenizer();
        }
        private static Tokenizer _fromTokenizer;
        private static Tokenizer _outputFieldTokenizer;
        private static Tokenizer _sortFieldTokenizer;

        /// <summary>
        /// Matches keywords case-insensitively. "flags" and "additionalFlags" are registered as
        /// identifiers and the others as functions, which matches ReadFromArguments accepting
        /// either token type and switching on the value.
        /// </summary>
        private class FromTokenizer : Tokenizer
        {
            public FromTokenizer()
            {
                CaseSensitive=false;
                AddToken("using", TokenType.Function);
                AddToken("link", TokenType.Function);
                AddToken("limited", TokenType.Function);
                AddToken("to", TokenType.Function);
                AddToken("rows", TokenType.Function);
                AddToken("flags", TokenType.Identifier);
                AddToken("additionalFlags", TokenType.Identifier);
            }
            /// <summary>
            /// Shared by the standard and enterprise paths, since ReadFromArguments calls it
            /// whichever tokenizer produced the token.
            /// </summary>
            public static bool IsInfoAreaId(string value)
            {
                return _rexInfoAreaId.IsMatch(value);
            }
            /// <summary>
            /// Anchored at both ends with case ignored, so it matches only a non-empty run of ASCII
            /// letters and digits.
            /// </summary>
            private static readonly Regex _rexInfoAreaId=new Regex("^[A-Z0-9]+$", RegexOptions.IgnoreCase|RegexOptions.Compiled|RegexOptions.Singleline|RegexOptions.CultureInvariant);
        }

        private class EnterpriseFromTokenizer : EnterpriseTokenizer
        {
            public EnterpriseFromTokenizer()
            {
                CaseSensitive=false;
                AddToken("using", TokenType.Function);
                AddToken("link", TokenType.Function);
                AddToken("limited", TokenType.Function);
                AddToken("to", TokenType.Function);
                AddToken("rows", TokenType.Function);
                AddToken("flags", TokenType.Identifier);
                AddToken("additionalFlags", TokenType.Identifier);
            }
        }

        /// <summary>
        /// Registers "*" as an operator so that "alias.*" arrives as the identifier "alias."
        /// followed by "*", which ReadFieldText joins again.
        /// </summary>
        private class OutputFieldTokenizer : Tokenizer
        {
            public OutputFieldTokenizer()
            {
                AddToken("*", TokenType.Operator);
            }
            protected override bool IsIdentifier(string value)
            {
                return _rexIdentifier.IsMatch(value);
            }
            protected override bool IsNumber(string value)
            {
                return _rexNumber.IsMatch(value);
            }
            /// <summary>
            /// Needs at least two characters, with a letter, digit, underscore or dot first and
            /// hyphens allowed after it. "my-field" matches, while a single "a" does not count as
            /// an identifier here.
            /// </summary>
            private static readonly Regex _rexIdentifier=new Regex("^[\\p{L}_.0-9][\\p{L}_.0-9-]+$", RegexOptions.Compiled|RegexOptions.Singleline);
            /// <summary>
            /// Digits only, so "12" is a number token and the builder's IsDigit branch turns it
            /// into a field id.
            /// </summary>
            private static readonly Regex _rexNumber=new Regex("^[0-9]+$", RegexOptions.Compiled|RegexOptions.Singleline);
        }
        private class EnterpriseOutputFieldTokenizer : EnterpriseTokenizer
        {
            public EnterpriseOutputFieldTokenizer()
            {
                AddToken("*", TokenType.Operator);
            }
            protected override bool IsIdentifier(string value)
            {
                return _rexIdentifier.IsMatch(value);
            }
            protected override bool IsNumber(string value)
            {
                return _rexNumber.IsMatch(value);
            }
            private static readonly Regex _rexIdentifier=new Regex("^[\\p{L}_.0-9][\\p{L}_.0-9-]+$", RegexOptions.Compiled|RegexOptions.Singleline);
            private static readonly Regex _rexNumber=new Regex("^[0-9]+$", RegexOptions.Compiled|RegexOptions.Singleline);
        }

        /// <summary>
        /// Holds the clause keywords for the standard path; its static IsFunction is also used
        /// against tokens from every other tokenizer in this class.
        /// </summary>
        private class QueryTokenizer : Tokenizer
        {
            public QueryTokenizer()
            {
                CaseSensitive=false;
                AddToken("select", TokenType.Function);
                AddToken("from", TokenType.Function);
                AddToken("with", TokenType.Function);
                AddToken("plus", TokenType.Function);
                AddToken("without", TokenType.Function);
                AddToken("where", TokenType.Function);
                AddToken("orderby", TokenType.Function);
            }
            /// <summary>
            /// Builds a case-insensitive ordinal matcher over the given names, for example
            /// IsFunction("ascending", "descending") accepts "DESCENDING".
            /// </summary>
            public static Predicate<string> IsFunction(params string[] functionNames)
            {
                return delegate(string value){
                    return functionNames.Any(functionName => string.Compare(value, functionName, StringComparison.OrdinalIgnoreCase)==0);
                };
            }
        }

        private class EnterpriseQueryTokenizer : EnterpriseTokenizer
        {
            public EnterpriseQueryTokenizer()
            {
                CaseSensitive=false;
                AddToken("select", TokenType.Function);
                AddToken("from", TokenType.Function);
                AddToken("with", TokenType.Function);
                AddToken("plus", TokenType.Function);
                AddToken("without", TokenType.Function);
                AddToken("where", TokenType.Function);
                AddToken("orderby", TokenType.Function);
            }
        }

        /// <summary>
        /// "flags" is registered as an identifier, which is the token type BuildSortFields checks
        /// for before reading a flag value.
        /// </summary>
        private class SortFieldTokenizer : Tokenizer
        {
            public SortFieldTokenizer()
            {
                AddToken("ascending", TokenType.Function);
                AddToken("descending", TokenType.Function);
                AddToken("flags", TokenType.Identifier);
            }
        }

        private class EnterpriseSortFieldTokenizer : EnterpriseTokenizer
        {
            public EnterpriseSortFieldTokenizer()
            {
                AddToken("ascending", TokenType.Function);
                AddToken("descending", TokenType.Function);
                AddToken("flags", TokenType.Identifier);
            }
        }

        /// <summary>
        /// Holds the from or join arguments as raw strings; conversion to link ids, row limits and
        /// flag enums happens in the builder.
        /// </summary>
        private class QueryFromParsed
        {
            public string InfoAreaId { get; set; }
            public string ParentAlias { get; set; }
            public string Alias { get; set; }
            public string LinkName { get; set; }
            public int? MaxRows { get; set; }
            public string Flags { get; set; }
            public string AdditionalFlags { get; set; }
        }

        private partial class QueryStatementBuilder
        {
            /// <summary>
            /// The root alias is applied before the joins are built so they can find the root by
            /// that alias. Fields are built after the joins, because SplitField recognizes an alias
            /// prefix only once its node exists.
            /// </summary>
            public void Build(QueryStatement statement, QueryParsed query)
            {
                _statement=statement;
                QueryFromParsed from=query.From;
                IQueryNode root=_statement.From(from.InfoAreaId);
                if(!string.IsNullOrEmpty(from.Alias))
                    root.As(from.Alias);
                ApplyFromOptions(root, from);
                ApplyLinkName(root, from.LinkName);
                PositionedString where=query.Where;
                if(where!=null){
                    // The where text and its recorded position both go to FilterParser, which
                    // turns the group into the root filter.
                    var whereFilter=FilterParser.Parse(where.Value, where);
                    root.Where(whereFilter);
                }
                BuildJoins(query);
                if(query.Select!=null)
                    BuildOutputFields(query.Select);
                BuildSortFields(query.OrderBy);
            }
            /// <summary>
            /// Builds joins in repeated passes, each adding every join whose parent alias already
            /// resolves. With joins [B under "c", C aliased "c" under root], pass one builds only C
            /// and pass two builds B. A pass that adds nothing means an unknown or circular parent
            /// alias and raises a ParseException.
            /// </summary>
            private void BuildJoins(QueryParsed query)
            {
                if(query.Joins==null || query.Joins.Count<=0)
                    return;
                int joinsBuilt=0;
                while(joinsBuilt<query.Joins.Count){
                    int buildsPerLoop=0;
                    foreach(QueryJoinParsed join in query.Joins)
                        if(!join.IsAddedToContainer && TryBuildJoin(join)!=null){
                            ++buildsPerLoop;
                            // Marking built joins keeps later passes from adding the same join a
                            // second time.
                            join.IsAddedToContainer=true;
                        }
                    joinsBuilt+=buildsPerLoop;
                    if(buildsPerLoop==0)
                        throw new ParseException("Invalid parent/child structure detected in query expression.");
                }
            }
            /// <summary>
            /// A null result means the parent alias is not resolvable yet, so BuildJoins retries on
            /// the next pass. A join without a parent alias always attaches to the root.
            /// </summary>
            private IQueryNode TryBuildJoin(QueryJoinParsed join)
            {
                IQueryNode nodeParent;
                if(join.From.ParentAlias!=null){
                    nodeParent=_statement.At(join.From.ParentAlias);
                    if(nodeParent==null)
                        return null;
                }else
                    nodeParent=_statement.Root;
                return BuildJoin(nodeParent, join);
            }
            /// <summary>
            /// The keyword text is mapped to a link type here; the link name goes on the new node
            /// before its row limit and flag options.
            /// </summary>
            private static IQueryNode BuildJoin(IQueryNode nodeParent, QueryJoinParsed join)
            {
                QueryLinkType linkType=QueryTools.ParseQueryLinkType(join.JoinType);
                IQueryNode linkNode=nodeParent.Join(linkType, join.From.InfoAreaId);
                if(!string.IsNullOrEmpty(join.From.Alias))
                    linkNode.As(join.From.Alias);
                ApplyLinkName(linkNode, join.From.LinkName);
                ApplyFromOptions(linkNode, join.From);
                PositionedString where=join.Where;
                if(where!=null){
                    var whereFilter=FilterParser.Parse(where.Value, where);
                    linkNode.Where(whereFilter);
                    return linkNode;
                }
                return linkNode;
            }
            /// <summary>
            /// Reads "(field, alias.field, 'quoted name', alias.*, ...)"; a field without a known
            /// alias belongs to the root node.
            /// </summary>
            private void BuildOutputFields(PositionedString select)
            {
                using(var reader=CreateReader(select, OutputFieldTokenizerInstance)){
                    reader.Read(TokenType.GroupStart);
                    while(!reader.Is(TokenType.GroupEnd)){
                        string alias, name;
                        SplitField(ReadFieldText(reader), out alias, out name);
                        // The id is parsed with invariant culture regardless of the current
                        // culture.
                        if(name.IsDigit())
                            _statement.OutputFields.Add(new QueryField(alias, int.Parse(name, NumberStyles.Integer, NumberFormatInfo.InvariantInfo)));
                        else
                            _statement.OutputFields.Add(new QueryFieldNamed(alias, name));
                        if(reader.Is(TokenType.Delimiter))
                            reader.Read();
                    }
                    reader.Read(TokenType.GroupEnd);
                }
            }
            /// <summary>
            /// Reads "(field [ascending|descending] [flags f], ...)".
            /// </summary>
            private void BuildSortFields(PositionedString orderBy)
            {
                // A null group, meaning either no orderby clause or an empty one, adds no sort
                // fields.
                if(orderBy==null)
                    return;
                using(var reader=CreateReader(orderBy, SortFieldTokenizerInstance)){
                    reader.Read(TokenType.GroupStart);
                    while(!reader.Is(TokenType.GroupEnd)){
                        string alias, name;
                        SplitField(ReadFieldText(reader), out alias, out name);
                        IQuerySortField field;
                        if(name.IsDigit())
                            field=new QuerySortField(alias, int.Parse(name, NumberStyles.Integer, NumberFormatInfo.InvariantInfo));
                        else
                            field=new QuerySortFieldNamed(alias, name);
                        // Without a keyword the field keeps the sort order it was constructed
                        // with; otherwise only "descending" selects Descending.
                        if(reader.Is(TokenType.Function, QueryTokenizer.IsFunction("ascending", "descending")))
                            field.SortOrder=QueryTokenizer.IsFunction("descending")(reader.Read().Value) ? SortOrder.Descending : SortOrder.Ascending;
                        // The flags must come after any sort keyword. "flags 2 descending" leaves
                        // "descending" to be read as the next field, and that read fails because
                        // it is a function token.
                        if(reader.Is(TokenType.Identifier, QueryTokenizer.IsFunction("flags"))){
                            reader.Read();
                            // The value may be a number or a name; ParseSortFieldFlags returns
                            // null only for empty text, which leaves Flags unchanged.
                            var flags=ParseSortFieldFlags(reader.Read(TokenType.Number, TokenType.Identifier).Value);
                            if(flags.HasValue)
                                field.Flags=flags.Value;
                        }
                        _statement.SortFields.Add(field);
                        if(reader.Is(TokenType.Delimiter))
                            reader.Read();
                    }
                    reader.Read(TokenType.GroupEnd);
                }
            }
            /// <summary>
            /// A Text token carries a quoted name such as 'quoted name'; the operator token type
            /// admits a bare "*".
            /// </summary>
            private static string ReadFieldText(ITokenReader reader)
            {
                var token=reader.Read(TokenType.Identifier, TokenType.Number, TokenType.Text, TokenType.Operator);
                // "alias.*" comes as the identifier "alias." followed by the operator "*".
                if(token.TokenType==TokenType.Identifier && token.Value.EndsWith(".", StringComparison.Ordinal) && reader.Is(TokenType.Operator))
                    return token.Value+reader.Read().Value;
                return token.Value;
            }
            /// <summary>
            /// Splits at the first dot only when the prefix is an existing alias. "c.Name" with a
            /// node "c" gives ("c", "Name"), while "x.Name" with no node "x" stays whole as a name
            /// on the root alias. A leading dot never splits, because dot must be greater than 0.
            /// </summary>
            private void SplitField(string text, out string alias, out string name)
            {
                int dot=text.IndexOf('.');
                if(dot>0 && _statement.TryAt(text.Substring(0, dot))!=null){
                    alias=text.Substring(0, dot);
                    name=text.Substring(dot+1);
                    return;
                }
                alias=_statement.Root.Alias;
                name=text;
            }
            /// <summary>
            /// Empty text leaves the node's link untouched; digits set LinkId; any other text
            /// throws NotSupportedException, which TryParse does not catch.
            /// </summary>
            private static void ApplyLinkName(IQueryNode node, string linkName)
            {
                if(string.IsNullOrEmpty(linkName))
                    return;
                if(linkName.IsDigit()){
                    node.LinkId=int.Parse(linkName, NumberStyles.Integer, NumberFormatInfo.InvariantInfo);
                    return;
                }
                throw new NotSupportedException("Link names are not supported (yet).");
            }
            /// <summary>
            /// Each option is applied only when it was given, so absent options keep the node's
            /// existing values.
            /// </summary>
            private static void ApplyFromOptions(IQueryNode node, QueryFromParsed from)
            {
                if(from.MaxRows.HasValue)
                    node.MaxRows=from.MaxRows.Value;
                var flags=ParseCursorFlags(from.Flags);
                if(flags.HasValue)
                    node.CursorFlags=flags.Value;
                var additionalFlags=ParseCursorFlags2(from.AdditionalFlags);
                if(additionalFlags.HasValue)
                    node.CursorFlags2=additionalFlags.Value;
            }
            private static InfoAreaCursorFlags? ParseCursorFlags(string flags)
            {
                if(string.IsNullOrEmpty(flags))
                    return null;
                if(flags.IsDigit())
                    return (InfoAreaCursorFlags?)int.Parse(flags, CultureInfo.CurrentCulture);
                return Enum<InfoAreaCursorFlags>.Parse(flags, true);
            }
            private static InfoAreaCursorFlags2? ParseCursorFlags2(string flags)
            {
                if(string.IsNullOrEmpty(flags))
                    return null;
                if(flags.IsDigit())
                    return (InfoAreaCursorFlags2?)int.Parse(flags, CultureInfo.CurrentCulture);
                return Enum<InfoAreaCursorFlags2>.Parse(flags, true);
            }
            // ReSharper disable once UnusedMethodReturnValue.Local
            private static SortFieldFlags? ParseSortFieldFlags(string flags)
            {
                if(string.IsNullOrEmpty(flags))
                    return null;
                if(flags.IsDigit())
                    return (SortFieldFlags?)int.Parse(flags, CultureInfo.CurrentCulture);
                return Enum<SortFieldFlags>.Parse(flags, true);
            }
            /// <summary>
            /// Set at the start of Build and used by every instance helper; CreateStatement makes a
            /// new builder for each parse, so no statement is shared between parses.
            /// </summary>
            private QueryStatement _statement;
        }

        private class QueryJoinParsed
        {
            public string JoinType { get; set; }
            public QueryFromParsed From { get; set; }
            public PositionedString Where { get; set; }
            /// <summary>
            /// False until BuildJoins has attached the join, which lets the multi-pass loop skip
            /// finished joins.
            /// </summary>
            public bool IsAddedToContainer { get; set; }
        }

        private class QueryParsed
        {
            public PositionedString Select { get; set; }
            public QueryFromParsed From { get; set; }
            public PositionedString Where { get; set; }
            public PositionedString OrderBy { get; set; }
            /// <summary>
            /// The list is created with the object and never replaced, so ReadJoin can add to it
            /// without a null check.
            /// </summary>
            public IList<QueryJoinParsed> Joins { get{
                return _joins;
            } }
            private readonly IList<QueryJoinParsed> _joins=new List<QueryJoinParsed>();
        }

        /// <summary>
        /// Pairs a clause group's raw text with where that group began, for the sub-readers and
        /// FilterParser.
        /// </summary>
        private class PositionedString : IParsePosition
        {
            public string Value { get; private set; }
            public int LinePos { get; private set; }
            public int CharPos { get; private set; }
            public PositionedString(string value, int linePos, int charPos)
            {
                Value=value;
                LinePos=linePos;
                CharPos=charPos;
            }
        }

        /// <summary>
        /// Each clause is written with a leading space after "select", so pieces can be appended in
        /// sequence. Close closes the wrapped TextWriter.
        /// </summary>
        private class QueryStatementWriter
        {
            public QueryStatementWriter(TextWriter writer)
            {
                if(writer==null)
                    throw new ArgumentNullException("writer");
                _writer=writer;
            }
            public void Close()
            {
                _writer.Close();
            }
            public void WriteSelect()
            {
                _writer.Write("select");
            }
            /// <summary>
            /// A field with no alias or with the root's alias is written bare, and any other field
            /// gets an "alias." prefix, which SplitField resolves back to the node. With a null
            /// root alias, every non-null alias is written qualified.
            /// </summary>
            public void Write(IQueryOutputFieldCollection fields, string rootAlias)
            {
                if(fields==null || fields.Count<=0)
                    return;
                _writer.Write(" (");
                bool first=true;
                foreach(var field in fields){
                    if(first)
                        first=false;
                    else
                        _writer.Write(", ");
                    if(field.Alias==null || (rootAlias!=null && string.CompareOrdinal(field.Alias, rootAlias)==0))
                        WriteWithoutAlias(field);
                    else
                        Write(field);
                }
                _writer.Write(")");
            }
            public void WriteFrom(IQueryNode node)
            {
                if(node==null)
                    throw new ArgumentNullException("node");
                // The root is written without a parent prefix, since it has no parent node.
                _writer.Write(" from (");
                _writer.Write(node.InfoAreaId);
                WriteNodeProperties(node);
                _writer.Write(")");
            }
            public void WriteJoin(IQueryNode node)
            {
                if(node==null)
                    throw new ArgumentNullException("node");
                // A prefix is written only when the parent is itself a join. Children of the root
                // get none, which makes TryBuildJoin attach them to the root on reading. For root,
                // then a join aliased "c", then D under c, D is written as "(c.D ...)".
                string alias=node.Parent!=null && node.Parent.Parent!=null ? node.Parent.Alias+"." : null;
                string function=QueryStatementParser.ToJoinFunction(node.LinkType);
                _writer.Write(" {0} (", function);
                if(alias!=null)
                    _writer.Write(alias);
                _writer.Write(node.InfoAreaId);
                WriteNodeProperties(node);
                _writer.Write(")");
            }
            public void Write(IQuerySortFieldCollection fields, string rootAlias)
            {
                if(fields==null || fields.Count<=0)
                    return;
                _writer.Write(" orderby (");
                bool first=true;
                foreach(var field in fields){
                    if(first)
                        first=false;
                    else
                        _writer.Write(", ");
                    if(field.Alias==null || (rootAlias!=null && string.CompareOrdinal(field.Alias, rootAlias)==0))
                        WriteWithoutAlias(field);
                    else
                        Write(field);
                }
                _writer.Write(")");
            }
            public void Write(IFilterNode filter)
            {
                // Without a filter no where group is written; ReadSelect treats every where clause
                // as optional.
                if(((object)filter)==null)
                    return;
                _writer.Write(" where (");
                // The filter's ToString output becomes the group text, so a where clause survives
                // a Format-then-Parse round trip only as far as FilterParser accepts that text.
                _writer.Write(filter.ToString());
                _writer.Write(")");
            }
            private void Write(IQueryField field)
            {
                // The quotes enclose the alias prefix together with the name, for example 'c.name
                // with spaces'.
                bool writeQuotes=FieldNames.RequiresQuotes(field);
                if(writeQuotes)
                    _writer.Write('\'');
                _writer.Write(field.Alias);
                _writer.Write(".");
                var namedField=field as INamedField;
                if(namedField!=null)
                    _writer.Write(namedField.FieldName);
                else
                    _writer.Write(field.FieldId);
                if(writeQuotes)
                    _writer.Write('\'');
            }
            private void WriteWithoutAlias(IQueryField field)
            {
                bool writeQuotes=FieldNames.RequiresQuotes(field);
                if(writeQuotes)
                    _writer.Write('\'');
                var namedField=field as INamedField;
                if(namedField!=null)
                    _writer.Write(namedField.FieldName);
                else
                    _writer.Write(field.FieldId);
                if(writeQuotes)
                    _writer.Write('\'');
            }
            /// <summary>
            /// Unlike output fields, the alias prefix stays outside any quotes, and
            /// WriteWithoutAlias adds the sort keyword and flags after the name.
            /// </summary>
            private void Write(IQuerySortField field)
            {
                _writer.Write(field.Alias);
                _writer.Write(".");
                WriteWithoutAlias(field);
            }
            private void WriteWithoutAlias(IQuerySortField field)
            {
                bool writeQuotes=FieldNames.RequiresQuotes(field);
                if(writeQuotes)
                    _writer.Write('\'');
                var namedField=field as INamedField;
                if(namedField!=null)
                    _writer.Write(namedField.FieldName);
                else
                    _writer.Write(field.FieldId);
                if(writeQuotes)
                    _writer.Write('\'');
                // Only a non-ascending order is spelled out, as " descending"; an ascending field
                // is written with no keyword.
                if(field.SortOrder!=SortOrder.Ascending)
                    _writer.Write(" descending");
                if(field.Flags!=SortFieldFlags.None)
                    _writer.Write(" flags {0}", (int)field.Flags);
            }
            /// <summary>
            /// Writes the options in the order using link, limited to, as, flags, additionalFlags;
            /// ReadFromArguments accepts them in any order. A LinkId of -1 and a non-positive
            /// MaxRows write nothing. The alias is written only when it differs ordinally from the
            /// info area id.
            /// </summary>
            private void WriteNodeProperties(IQueryNode node)
            {
                if(node.LinkId!=-1)
                    _writer.Write(" using link {0}", node.LinkId);
                if(node.MaxRows>0)
                    _writer.Write(" limited to {0} rows", node.MaxRows);
                if(string.CompareOrdinal(node.InfoAreaId, node.Alias)!=0)
                    _writer.Write(" as {0}", node.Alias);
                if(node.CursorFlags!=InfoAreaCursorFlags.None)
                    _writer.Write(" flags {0}", (int)node.CursorFlags);
                if(node.CursorFlags2!=InfoAreaCursorFlags2.None)
                    _writer.Write(" additionalFlags {0}", (int)node.CursorFlags2);
            }
            private readonly TextWriter _writer;
        }
    }
}
