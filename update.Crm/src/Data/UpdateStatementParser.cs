/*
 * Converts update statements between text and IUpdateStatement objects. Parse reads 'update
 * (uid)', then an optional set group, an optional where group, and any number of 'linked to (uid)'
 * clauses, each optionally followed by 'using link n', in that order. It then rejects statements
 * without a target info area. Format writes the same clauses in the same order through
 * StatementWriter. The set group is re-read by a separate, lazily created tokenizer that registers
 * only '='. Application.IsEnterpriseVersion chooses between the standard and enterprise
 * tokenizers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Schema;
using update.Crm.Filters;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Parse;
using update.Lib.Parse;

namespace update.Crm.Data {
    public static partial class UpdateStatementParser {
        /// <summary>
        /// Created the first time a set clause is read and reused by every later parse.
        /// </summary>
        private static Tokenizer _setTokenizer;

        /// <summary>
        /// Only FormatException counts as failure; others, such as OverflowException from a huge
        /// field id, propagate. Null or empty input returns true with parsed null, because Parse
        /// returns null for it.
        /// </summary>
        public static bool TryParse(string statement, out IUpdateStatement parsed) {
            parsed = null;

            try {
                parsed = Parse(statement);
            }
            catch (FormatException) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Null or empty text yields null rather than an error; otherwise the clauses are read in
        /// order and Validate then requires a target info area.
        /// </summary>
        public static IUpdateStatement Parse(string statement) {
            if (String.IsNullOrEmpty(statement)) {
                return null;
            }
            // Keywords are matched without regard to case, because both statement tokenizers turn
            // case sensitivity off.
            using (ITokenReader reader = (Application.IsEnterpriseVersion ? (Tokenizer) new EnterpriseStatementTokenizer() : new StatementTokenizer()).CreateReader(new StringReader(statement))) {
                UpdateStatement parsed = new UpdateStatement();
                ReadUpdate(parsed, reader);
                Validate(parsed);
                return parsed;
            }
        }

        /// <summary>
        /// Null gives null. The writer is closed before its text is taken, which StringWriter still
        /// allows, and numbers are written with the current culture.
        /// </summary>
        public static string Format(IUpdateStatement statement) {
            if (statement == null) {
                return null;
            }
            StringWriter writer = new StringWriter(CultureInfo.CurrentCulture);
            StatementWriter statementWriter = new StatementWriter(writer);
            Write(statementWriter, statement);
            statementWriter.Close();
            return writer.ToString();
        }

        /// <summary>
        /// Tokenizer for the inside of a set group, where '=' is the only token added to the base
        /// tokenizer's own types.
        /// </summary>
        private class SetTokenizer : Tokenizer {
            public SetTokenizer() {
                AddToken("=", TokenType.Operator);
            }
        }

        private class EnterpriseSetTokenizer : update.Lib.Enterprise.Parse.Tokenizer {
            public EnterpriseSetTokenizer() {
                AddToken("=", TokenType.Operator);
            }
        }

        private class StatementTokenizer : Tokenizer {
            public StatementTokenizer() {
                CaseSensitive = false;
                AddToken("update", TokenType.Function);
                AddToken("set", TokenType.Function);
                AddToken("where", TokenType.Function);
                AddToken("linked", TokenType.Function);
                AddToken("to", TokenType.Function);
                AddToken("using", TokenType.Function);
                AddToken("link", TokenType.Function);
            }

            /// <summary>
            /// Builds a predicate that accepts a token text equal to any of the given keywords,
            /// ignoring case.
            /// </summary>
            public static Predicate<string> IsFunction(params string[] functionNames) {
                return s => functionNames.Any(functionName => String.Compare(s, functionName, StringComparison.OrdinalIgnoreCase) == 0);
            }
        }

        private class EnterpriseStatementTokenizer : update.Lib.Enterprise.Parse.Tokenizer {
            public EnterpriseStatementTokenizer() {
                CaseSensitive = false;
                AddToken("update", TokenType.Function);
                AddToken("set", TokenType.Function);
                AddToken("where", TokenType.Function);
                AddToken("linked", TokenType.Function);
                AddToken("to", TokenType.Function);
                AddToken("using", TokenType.Function);
                AddToken("link", TokenType.Function);
            }
        }

        /// <summary>
        /// Only the target info area is checked; missing set, where or links are allowed.
        /// </summary>
        private static void Validate(UpdateStatement parsed) {
            if (parsed == null) {
                throw new ArgumentNullException("parsed");
            }
            if (String.IsNullOrEmpty(parsed.Uid.InfoAreaId)) {
                throw new FormatException("Missing target update statement.");
            }
        }

        /// <summary>
        /// Clause order is fixed and only linked clauses may repeat, so a set clause placed after
        /// where is left unread.
        /// </summary>
        private static void ReadUpdate(IUpdateStatement parsed, ITokenReader reader) {
            reader.Read(TokenType.Function, StatementTokenizer.IsFunction("update"));
            parsed.Uid = ReadUid(reader);
            if (reader.Is(TokenType.Function, StatementTokenizer.IsFunction("set"))) {
                parsed.Set = ReadSet(reader);
            }
            if (reader.Is(TokenType.Function, StatementTokenizer.IsFunction("where"))) {
                parsed.Where = ReadWhere(reader);
            }
            while (reader.Is(TokenType.Function, StatementTokenizer.IsFunction("linked"))) {
                ReadLink(parsed, reader);
            }
        }

        /// <summary>
        /// Without a 'using' part, the link id defaults to LinkRecordUid.Invalid's link id; the
        /// Links list is created when the first link is read.
        /// </summary>
        private static void ReadLink(IUpdateStatement parsed, ITokenReader reader) {
            reader.Read(TokenType.Function, StatementTokenizer.IsFunction("linked"));
            reader.Read(TokenType.Function, StatementTokenizer.IsFunction("to"));
            RecordUid link = RecordUid.Parse(reader.ReadGroup(true));
            int linkId = LinkRecordUid.Invalid.LinkId;
            if (reader.Is(TokenType.Function, StatementTokenizer.IsFunction("using"))) {
                // Consumes the 'using' keyword before 'link' is expected.
                reader.Read();
                reader.Read(TokenType.Function, StatementTokenizer.IsFunction("link"));
                // The link number is parsed with the current culture, while set field ids use the
                // invariant culture.
                linkId = Int32.Parse(reader.Read(TokenType.Number).Value, CultureInfo.CurrentCulture);
            }
            if (parsed.Links == null) {
                parsed.Links = new List<LinkRecordUid>();
            }
            parsed.Links.Add(new LinkRecordUid(link, linkId));
        }

        /// <summary>
        /// Reads "set (field='value', ...)", where a field is a field id or a field name.
        /// </summary>
        private static IList<IUpdateField> ReadSet(ITokenReader reader) {
            reader.Read(TokenType.Function, StatementTokenizer.IsFunction("set"));
            var fields = new List<IUpdateField>();
            // The parenthesized group is read as raw text and parsed by its own reader.
            using (ITokenReader setReader = SetTokenizerInstance.CreateReader(new StringReader(reader.ReadGroup(true)))) {
                // Each pair starts with a number, taken as a field id, or an identifier, taken as
                // a field name; the loop stops at the first token of any other kind and ignores
                // the rest of the group.
                while (setReader.Is(TokenType.Number, TokenType.Identifier)) {
                    Token name = setReader.Read();
                    setReader.Read(TokenType.Operator);
                    // The value may be quoted text, a bare number or a bare identifier.
                    Token value = setReader.Read(TokenType.Text, TokenType.Number, TokenType.Identifier);
                    string text = value.Value;
                    // Quotes inside a value are written doubled ('O''Neil'), which reads as two
                    // adjacent literals.
                    while (value.TokenType == TokenType.Text && setReader.Is(TokenType.Text)) {
                        text += "'" + setReader.Read().Value;
                    }
                    // A number too large for Int32 throws OverflowException here, which TryParse
                    // does not catch.
                    IUpdateField field = name.TokenType == TokenType.Number
                        ? (IUpdateField)new UpdateField(Int32.Parse(name.Value, CultureInfo.InvariantCulture))
                        : new UpdateFieldNamed(name.Value);
                    field.Value = text;
                    fields.Add(field);
                    // A delimiter between pairs is optional and is consumed only when present.
                    if (setReader.Is(TokenType.Delimiter)) {
                        setReader.Read();
                    }
                }
            }
            return fields;
        }

        private static RecordUid ReadUid(ITokenReader reader) {
            return RecordUid.Parse(reader.ReadGroup(true));
        }

        /// <summary>
        /// The where group is read with ReadGroup(false), unlike the uid and set groups, and handed
        /// to Filter.Parse.
        /// </summary>
        private static IFilterNode ReadWhere(ITokenReader reader) {
            reader.Read(TokenType.Function, StatementTokenizer.IsFunction("where"));
            return Filter.Parse(reader.ReadGroup(false));
        }

        /// <summary>
        /// The casts select the collection overloads, which write nothing for a null or empty list.
        /// </summary>
        private static void Write(StatementWriter writer, IUpdateStatement statement) {
            writer.Write(statement.Uid);
            writer.Write((ICollection<IUpdateField>) statement.Set);
            writer.Write(statement.Where);
            writer.Write((ICollection<LinkRecordUid>) statement.Links);
        }

        private static Tokenizer SetTokenizerInstance {
            get {
                return _setTokenizer ?? (_setTokenizer = CreateSetTokenizer());
            }
        }

        /// <summary>
        /// Chooses the same tokenizer family as Parse does for the statement.
        /// </summary>
        private static Tokenizer CreateSetTokenizer() {
            return Application.IsEnterpriseVersion ? (Tokenizer) new EnterpriseSetTokenizer() : new SetTokenizer();
        }

        /// <summary>
        /// Writes each clause with a leading space and parentheses, in the form the parser reads.
        /// </summary>
        private class StatementWriter {
            private readonly TextWriter _writer;

            public StatementWriter(TextWriter writer) {
                if (writer == null) {
                    throw new ArgumentNullException("writer");
                }
                _writer = writer;
            }

            public void Close() {
                _writer.Close();
            }

            public void Write(RecordUid uid) {
                _writer.Write("update (");
                _writer.Write(uid.ToString());
                _writer.Write(")");
            }

            /// <summary>
            /// A null or empty list omits the whole set clause; fields are separated by ', '.
            /// </summary>
            public void Write(ICollection<IUpdateField> fields) {
                if (fields == null || fields.Count <= 0) {
                    return;
                }
                _writer.Write(" set (");
                bool first = true;
                foreach (IUpdateField field in fields) {
                    if (first) {
                        first = false;
                    } else {
                        _writer.Write(", ");
                    }
                    Write(field);
                }
                _writer.Write(")");
            }

            public void Write(ICollection<LinkRecordUid> links) {
                if (links == null || links.Count <= 0) {
                    return;
                }
                foreach (LinkRecordUid link in links) {
                    Write(link);
                }
            }

            public void Write(IFilterNode filter) {
                if (filter == null) {
                    return;
                }
                _writer.Write(" where (");
                _writer.Write(filter.ToString());
                _writer.Write(")");
            }

            /// <summary>
            /// Named fields write their name and others their numeric id. The value is always
            /// quoted, null becomes empty, and quotes are doubled, so O'Neil is written as
            /// 'O''Neil', which ReadSet joins back together.
            /// </summary>
            private void Write(IUpdateField field) {
                UpdateFieldNamed named = field as UpdateFieldNamed;
                if (named != null) {
                    _writer.Write(named.FieldName);
                }
                else {
                    _writer.Write(field.FieldId);
                }
                _writer.Write("=");
                string value = field.Value;
                if (value == null) {
                    value = String.Empty;
                }
                value = value.Replace("'", "''");
                _writer.Write("'");
                _writer.Write(value);
                _writer.Write("'");
            }

            /// <summary>
            /// Link ids accepted by LinkIds.IsAuto are written without a 'using link' suffix.
            /// </summary>
            private void Write(LinkRecordUid link) {
                _writer.Write(" linked to (");
                _writer.Write(((RecordUid) link).ToString());
                _writer.Write(")");
                if (LinkIds.IsAuto(link.LinkId)) {
                    return;
                }
                _writer.Write(" using link ");
                // Formatted by the writer's culture, which Format sets to the current culture,
                // matching the current-culture parse in ReadLink.
                _writer.Write(link.LinkId);
            }
        }
    }
}
