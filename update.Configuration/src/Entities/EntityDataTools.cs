/*
 * Turns rows of a DataTable into a stream of entity-writer calls. The single-level overloads write
 * one entity per row, each inside one collection element. The multi-level overload treats an
 * ordered list of reader infos as a hierarchy: an entity at a level opens when that level's key
 * changes. Lower levels are nested inside group elements, and the last level writes leaf rows.
 * Readers are created from the table before any writing starts. The helpers prepare column
 * mappings and build DBNull row filters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Configuration.Schema;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Entities
{
    internal static class EntityDataTools
    {
        public static void Read<T>([NotNull] this DataTable table, IEntityWriter writer) where T : class, IEntity, new()
        {
            Read<T>(table, writer, null);
        }

        /// <summary>
        /// The filter gets the current row and the last row it accepted, and returns false to skip
        /// the row.
        /// </summary>
        public static void Read<T>([NotNull] this DataTable table, IEntityWriter writer,
            [CanBeNull] Func<DataRow, DataRow, bool> filter) where T : class, IEntity, new()
        {
            Read(table, writer, new EntityReaderInfo<T> {Filter = filter});
        }

        public static void Read([NotNull] this DataTable table, IEntityWriter writer,
            [NotNull] EntityReaderInfo readerInfo)
        {
            // A null or empty table writes nothing, not even an empty collection element.
            if (table == null || table.Rows.Count <= 0)
                return;
            var reader = readerInfo.Reader;
            reader.Create(table);
            writer.WriteStartCollection(readerInfo.TableSchema.Name);

            // This only moves forward for rows that pass the filter, so the filter compares each
            // row with the last kept row, not the last one seen.
            DataRow previousRow = null;
            foreach (DataRow row in table.Rows)
            {
                if (readerInfo.Filter != null && !readerInfo.Filter(row, previousRow))
                    continue;

                // An Action replaces the default per-row write.
                if (readerInfo.Action != null)
                    readerInfo.Action(row, reader, writer);
                else
                    reader.ReadToEntityWriter(row, writer);
                previousRow = row;
            }
            writer.WriteEnd();
        }

        public static void Read([NotNull] this DataTable table, IEntityWriter writer, [NotNull] params EntityReaderInfo[] readerInfos)
        {
            Read(table, writer, (IList<EntityReaderInfo>) readerInfos);
        }

        /// <summary>
        /// The first reader info is the top level and the last is the leaf. Example with Order
        /// (keyed by OrderId) over Line, and rows (1,a), (1,b), (2,c): the Order entity for 1
        /// opens, a group opens, and lines a and b are written. Row (2,c) changes the key, so the
        /// group and Order 1 are closed, then Order 2 opens with line c. Everything still open is
        /// closed at the end.
        /// </summary>
        public static void Read([NotNull] this DataTable table, IEntityWriter writer, [NotNull] IList<EntityReaderInfo> readerInfos)
        {
            if (writer == null) throw new ArgumentNullException("writer");
            var topReader = readerInfos.FirstOrDefault();
            if (topReader == null)
                throw new ArgumentException(
                    "At least 1 object of type EntityReaderInfo must be specified in a call to ReadXml.", "readerInfos");

            if (table == null || table.Rows.Count < 0)
                return;

            // Every reader is created from the table before writing starts, so child levels are
            // ready when the first row opens them.
            foreach (var readerInfo in readerInfos)
            {
                if (readerInfo.Reader != null)
                    readerInfo.Reader.Create(table);
            }

            writer.WriteStartCollection(topReader.TableSchema.Name);
            // This stays true until the first entity is opened. While it is false, some entity is
            // open and must be closed at the next key break and at the end.
            var assembledEntity = true;
            DataRow firstRow = null, row = null;
            // This holds the level whose filter rejected the most recent break row. Rows that only
            // continue groups at or below that level are skipped.
            var rowFilteredOff = -1; // < 0 means false
            var writeToReader = readerInfos.Count;
            foreach (DataRow row0 in table.Rows)
            {
                var previousRow = row;
                row = row0;
                var previouslyFilteredOffReaderIndex = rowFilteredOff;
                var readerInfoIndex = -1;
                var skipRow = false;

                var lastReaderInfoIndex = writeToReader - 1;
                // Finds the break level: the highest level whose key differs from the stored key.
                // The leaf level always counts as a break, so every row reaches some level.
                for (var i = 0; i < writeToReader && readerInfoIndex < 0; i++)
                {
                    var thisReaderInfo = readerInfos[i];
                    object currentKey = null;
                    var forceBreak = i == lastReaderInfoIndex;
                    if (!forceBreak && thisReaderInfo.HasKey)
                    {
                        currentKey = thisReaderInfo.GetKey(row);
                        forceBreak = !currentKey.Equals(thisReaderInfo.Key);
                    }

                    if (forceBreak)
                    {
                        readerInfoIndex = i;
                        rowFilteredOff = -1;

                        // save this new key value
                        thisReaderInfo.Key = currentKey;

                        // and automatically break on change of key for all readers lower in the hierarchy with a key
                        for (var j = i + 1; j < writeToReader; j++)
                        {
                            // Lower levels store this row's key, so the next row compares against
                            // the group that has just started.
                            if (readerInfos[j].HasKey)
                                readerInfos[j].Key = readerInfos[j].GetKey(row);
                        }
                        break;
                    }

                    // No level above the filtered one changed its key, so the row belongs to a
                    // group that was rejected.
                    if (rowFilteredOff >= 0 && i >= rowFilteredOff)
                    {
                        // someone lower in the hierarchy hit a filter
                        // check below don't assemble, just continue
                        skipRow = true;
                        break;
                    }
                }

                if (!skipRow && readerInfoIndex >= 0)
                {
                    // A break at the leaf level means the row adds one more leaf to groups that
                    // are already open.
                    var capturedFilter = readerInfoIndex == lastReaderInfoIndex;

                    // close all readers below this point in the hierarchy
                    if (!assembledEntity && !capturedFilter)
                    {
                        // Closes the open levels from the deepest to the break level. The group
                        // end of level i+1 is skipped when that level was cut off by the filter,
                        // because its group was never opened.
                        for (var i = previouslyFilteredOffReaderIndex < 0 ? lastReaderInfoIndex - 1 : Math.Min(lastReaderInfoIndex - 1, previouslyFilteredOffReaderIndex - 1);
                            i >= readerInfoIndex;
                            i--)
                        {
                            if (previouslyFilteredOffReaderIndex < 0 || (i + 1) < previouslyFilteredOffReaderIndex)
                                readerInfos[i + 1].WriteGroupEnd(writer);
                            writer.WriteEnd();
                        }
                    }

                    // Checks the filters from the break level downward. The first level that
                    // rejects the row marks where opening stops.
                    for (var i = readerInfoIndex; i < writeToReader; i++)
                    {
                        var thisReaderInfo = readerInfos[i];
                        if (thisReaderInfo.Filter != null && !thisReaderInfo.Filter(row, previousRow))
                        {
                            rowFilteredOff = i;
                            break;
                        }
                    }

                    // The break level passed its filter. Example: a DBNull filter on the leaf
                    // rejects the row of an order with no lines. That order still opens, but
                    // without a group.
                    if (rowFilteredOff < 0 || readerInfoIndex < rowFilteredOff)
                    {
                        // process at our current level according to the associated action
                        var thisReaderInfo = readerInfos[readerInfoIndex];
                        if (capturedFilter)
                            // we are the (n)th and lowest level, just write
                            thisReaderInfo.Write(writer, row);
                        else
                        {
                            var openedReadersSoFarReaderIndex = readerInfoIndex;
                            for (var i = readerInfoIndex;
                                i < writeToReader;
                                i++)
                            {
                                if (rowFilteredOff >= 0 && i >= rowFilteredOff) break;

                                thisReaderInfo = readerInfos[i];

                                // The break level itself is already inside its parent's group.
                                // Each deeper level needs its group element opened first.
                                if (i > openedReadersSoFarReaderIndex)
                                {
                                    openedReadersSoFarReaderIndex = i;
                                    thisReaderInfo.WriteGroupStart(writer);
                                }
                                if (i < lastReaderInfoIndex)
                                {
                                    writer.WriteStartEntity(thisReaderInfo.TableSchema.Name);
                                    thisReaderInfo.Reader.ReadBodyToEntityWriter(row, writer);
                                    // add in any straight-up auto children the reader has
                                    if (thisReaderInfo.AutoAddChildren)
                                    {
                                        foreach (var childReader in thisReaderInfo.Reader.Children)
                                            childReader.ReadToEntityWriter(row, writer);
                                    }
                                }
                                else
                                    // the "filter" row has effectively closed the reader
                                    thisReaderInfo.Write(writer, row);
                            }
                        }

                        assembledEntity = false;
                    }
                }
            }

            // Closes whatever the last rows left open, using the same rule for filtered-off groups
            // as the closing loop above.
            if (!assembledEntity)
            {
                var lastReaderInfoIndex = writeToReader - 1;
                for (var i = rowFilteredOff < 0 ? lastReaderInfoIndex - 1 : Math.Min(lastReaderInfoIndex - 1, rowFilteredOff - 1);
                    i >= 0;
                    i--)
                {
                    if (rowFilteredOff < 0 || (i + 1) < rowFilteredOff)
                        readerInfos[i + 1].WriteGroupEnd(writer);
                    writer.WriteEnd();
                }
            }

            // Closes the collection element that was opened before the first row.
            writer.WriteEnd();
        }

        public static IList<EntityReaderInfo> PrepareRead([NotNull] params EntityReaderInfo[] readerInfos)
        {
            readerInfos.BuildColumnMappings();
            return readerInfos;
        }

        [SuppressMessage("update.FxCop.NamingRules", "NC1005:MethodNaming", Justification = "Race condition with FxCop standard rules.")]
        public static Func<DataRow, DataRow, bool> DBNullFilter(this int columnIndex)
        {
            // Keeps a row when the given column is not DBNull. The previous row is ignored.
            return (row, previousRow) => row[columnIndex] != DBNull.Value;
        }

        public static IList<EntityReaderInfo> PrepareRead([NotNull] this IList<EntityReaderInfo> readerInfos)
        {
            return readerInfos.BuildColumnMappings();
        }

        /// <summary>
        /// The same row filter as <see cref="DBNullFilter(int)"/>, called on the reader infos it is meant for.
        /// </summary>
        public static Func<DataRow, DataRow, bool> DBNullFilter(this IList<EntityReaderInfo> readerInfos, int columnIndex)
        {
            // The reader infos are not used. The filter depends only on the column index.
            return columnIndex.DBNullFilter();
        }
    }
}
