/*
 * Renders a read cursor's info area settings tree as select-style text. The public WriteTo writes
 * the keyword and then the output field list, which is gathered by a depth-first visitor over the
 * settings tree. It follows with the recursive from part and the orderby list, which uses a second
 * visitor, and appends the cursor's link references last. The visitors pass each node's alias down
 * to its children, so only fields of nested areas under an aliased parent are qualified. Each list
 * writer keeps a first-item flag in its lambda so that it can open a parenthesis and place
 * separators.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using update.Crm.Contracts.Data;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Schema;

namespace update.Crm.Extensions
{
    internal static class CursorExtensions
    {
        /// <summary>
        /// The order of the three calls fixes the text order: fields, then from part, then orderby,
        /// each produced by its own walk over the same tree.
        /// </summary>
        public static void WriteTo(this IReadCursorMD cursor, TextWriter writer)
        {
            IReadCursorMDInfoAreaSettings rootSettings = cursor.InfoAreaSettings;

            if (rootSettings != null)
            {
                writer.Write("select");

                // Attribute der Objekte, die ausgegeben werden
                WriteOutputFieldsTo(rootSettings, writer);

                // Beginn des select statements: Objekte die selektiert werden
                WriteTo(rootSettings, writer);

                WriteSortFieldsTo(rootSettings, writer);
            }

            // Links are appended even when InfoAreaSettings is null, in which case the output is
            // only the ", Links=[...]" part.
            if (cursor.LinkRecordReferences == null || cursor.LinkRecordReferences.Length == 0)
                return;

            // Die Objektverlinkungen werden in den Writer geschrieben
            writer.Write(", Links=[");
            CursorTools.WriteLinksTo(writer, cursor.LinkRecordReferences);
            writer.Write("]");
        }


        /// <summary>
        /// Erzeugt von einem <see cref="IReadCursorMDInfoAreaSettings"/> Objekt rekursiv den from-select Teil <br/>
        /// aus einem select-Ausdruck. Die Flags werden hierbei berücksichtigt.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private static void WriteTo(
            this IReadCursorMDInfoAreaSettings settings,
            TextWriter writer,
            IReadCursorMDInfoAreaSettings parentSettings = null)
        {
            // Only the top call has no parent and opens with " from ("; nested areas instead open
            // with their link type, lowercased from the flags conversion.
            if (parentSettings == null)
            {
                writer.Write(" from (");
            }
            else
            {
                // Objektflags
                QueryLinkType flags = settings.Flags.ToObjectLinkType();
                writer.Write(" ");
                writer.Write(flags.ToString().ToLowerInvariant());
                writer.Write(" (");
            }


            // Infoarea-Id
            string infoAreaId = settings.InfoAreaIndex.ToInfoAreaId();
            writer.Write(infoAreaId);


            // Aliasname, nur falls er sich von der infoAreaId unterscheidet
            string alias = (settings.Alias != null 
                && String.Compare(settings.Alias, infoAreaId, StringComparison.OrdinalIgnoreCase) != 0)
                ? settings.Alias
                : null;

            // The alias is written only when it differs from the info area id ignoring case, so
            // alias "fi" on area "FI" is left out.
            if (alias != null)
            {
                writer.Write(" as ");
                writer.Write(alias);
            }


            // Link
            if (settings.ParentLinkId >= 0)
            {
                // Negative ParentLinkId values write no link clause; zero and above are written as
                // the link number.
                writer.Write(" using link ");
                writer.Write(settings.ParentLinkId);
            }


            // falls Flags für weitere Selektioseigenschaften gesetzt sind
            if (settings.Flags != InfoAreaCursorFlags.None)
            {
                writer.Write(" flags \"");
                writer.Write(settings.Flags);
                writer.Write("\"");
            }


            if (settings.Flags2 != InfoAreaCursorFlags2.None)
            {
                writer.Write(" additionalflags \"");
                writer.Write(settings.Flags2);
                writer.Write("\"");
            }


            // maximale Anzahl an Rekorden begrenzen
            if (settings.MaxRecords > 0)
            {
                // MaxRecords of zero or less writes no limit.
                writer.Write(" limited to ");
                writer.Write(settings.MaxRecords);
                writer.Write(" rows");
            }


            // This closes the area's group before the where part, so the filter and key comment
            // follow the parenthesised area rather than sit inside it.
            writer.Write(")");


            // Filter (where-Clause)
            if (settings.Filter != null)
            {
                writer.Write(" where (");
                writer.Write(settings.Filter);
                writer.Write(")");
            }


            // Schlüsselsegmente
            if (settings.Key != null)
            {
                writer.Write(" /* Key#{0}", settings.Key.KeyId);

                if (settings.Key.KeySetLen > 0)
                {
                    writer.Write("(len={0})", settings.Key.KeySetLen);
                }

                writer.Write("=segments[");

                if (settings.Key.KeyFieldRanges != null)
                {
                    bool isFirst = true;
                    foreach (CursorKeyFieldRange keySegment in settings.Key.KeyFieldRanges)
                    {
                        if (isFirst)
                        {
                            isFirst = false;
                        }
                        else
                        {
                            writer.Write(", ");
                        }

                        // A segment with both bounds is written as "(min-max)", with only a
                        // minimum as ReadDirection>=min, and with only a maximum as
                        // ReadDirection<=max. A segment with neither bound writes nothing but its
                        // separator.
                        if (keySegment.MinValue != null && keySegment.MaxValue != null)
                        {
                            writer.Write("({0}-{1})", keySegment.MinValue, keySegment.MaxValue);
                        }
                        else if (keySegment.MaxValue == null)
                        {
                            writer.Write("{0}>={1}", settings.ReadDirection, keySegment.MinValue);
                        }
                        else if (keySegment.MinValue == null)
                        {
                            writer.Write("{0}<={1}", settings.ReadDirection, keySegment.MaxValue);
                        }
                    }
                }

                writer.Write(" */ ");
            }


            // falls Verlaäufer gesetzt sind
            if (settings.Children == null || settings.Children.Length == 0)
                return;

            // Children are written after the parent's filter and key parts, each with this node as
            // parent, so nested areas appear depth-first after their parent.
            foreach (IReadCursorMDInfoAreaSettings child in settings.Children)
            {
                WriteTo(child, writer, settings);
            }
        }


        /// <summary>
        /// For a root aliased "FI" with fields 0 and 2 and a child aliased "KP" with field 5, the
        /// output is " (0, 2, KP.5)". The root's own fields stay unqualified because it has no
        /// parent alias.
        /// </summary>
        private static void WriteOutputFieldsTo(this IReadCursorMDInfoAreaSettings settings, TextWriter writer)
        {
            bool isFirst = true;
            // The isFirst flag is captured by the lambda, so the first field opens " (" and every
            // later one is preceded by ", ".
            settings.OutputFieldVisitor((infoAreaId, alias, fieldId) =>
            {
                if (isFirst)
                {
                    isFirst = false;
                    writer.Write(" (");
                }
                else
                {
                    writer.Write(", ");
                }

                if (alias != null)
                {
                    writer.Write(alias);
                    writer.Write(".");
                }
                writer.Write(fieldId);
            });

            // The parenthesis is closed only if at least one field was visited, so a tree without
            // fields writes nothing here.
            if (!isFirst)
                writer.Write(")");
        }


        /// <summary>
        /// This follows the same pattern as the output fields but opens with " orderby (". It
        /// appends " descending" and any non-None sort flags after each field id.
        /// </summary>
        private static void WriteSortFieldsTo(this IReadCursorMDInfoAreaSettings settings, TextWriter writer)
        {
            bool isFirst = true;
            settings.SortFieldVisitor((infoAreaId, alias, sortField) =>
            {
                if (isFirst)
                {
                    isFirst = false;
                    writer.Write(" orderby (");
                } else {
                    writer.Write(", ");
                }

                if (alias != null)
                {
                    writer.Write(alias);
                    writer.Write(".");
                }

                writer.Write(sortField.FieldId);

                if (sortField.Descending)
                {
                    writer.Write(" descending");
                }

                if (sortField.Flags != SortFieldFlags.None)
                {
                    writer.Write(" flags \"");
                    writer.Write(sortField.Flags);
                    writer.Write("\"");
                }
            });

            if (!isFirst)
                writer.Write(")");
        }


        /// <summary>
        /// The walk is pre-order: a node's sort fields are visited before those of any child. Empty
        /// or null SortFields on a node skip only that node, not its children.
        /// </summary>
        private static void SortFieldVisitor(this IReadCursorMDInfoAreaSettings settings, Action<string, string, SortField> visitor, string parentAlias = null)
        {
            var sortFields = settings.SortFields;
            if (sortFields != null && sortFields.Length > 0)
            {
                string infoAreaId = settings.InfoAreaIndex.ToInfoAreaId();
                // An alias is passed to the visitor only when both this node and its parent have
                // one, which keeps root fields and children of unaliased parents unqualified.
                string alias = (settings.Alias != null && parentAlias != null) ? settings.Alias : null;

                foreach (SortField sortField in sortFields)
                {
                    visitor(infoAreaId, alias, sortField);
                }
            }

            if (settings.Children == null)
                return;

            foreach (IReadCursorMDInfoAreaSettings childSettings in settings.Children)
            {
                // Children receive this node's own Alias, not the possibly null value computed
                // above, as their parent alias.
                childSettings.SortFieldVisitor(visitor, settings.Alias);
            }
        }

        /// <summary>
        /// This mirrors SortFieldVisitor but yields plain field ids from FieldIds instead of
        /// SortField entries.
        /// </summary>
        private static void OutputFieldVisitor(this IReadCursorMDInfoAreaSettings settings, Action<string, string, int> visitor, string parentAlias = null)
        {
            var fieldIds = settings.FieldIds;
            if (fieldIds != null && fieldIds.Length > 0)
            {
                string infoAreaId = settings.InfoAreaIndex.ToInfoAreaId();
                string alias = (settings.Alias != null && parentAlias != null) ? settings.Alias : null;

                foreach (int fieldId in fieldIds)
                {
                    visitor(infoAreaId, alias, fieldId);
                }
            }

            if (settings.Children == null)
                return;

            foreach (IReadCursorMDInfoAreaSettings childSettings in settings.Children)
            {
                childSettings.OutputFieldVisitor(visitor, settings.Alias);
            }
        }
    }
}
