/*
 * Serializes bookmarks to a channel writer in two shapes: a grid, in which a "columns" array of
 * header names is followed by a "rows" array holding one value array per bookmark, and a compact
 * form of one element per bookmark. In the grid, each row's values must line up position by
 * position with the column names. Extra columns are named from the first bookmark and filled from
 * each bookmark's own AdditionalColumns. Used field ids are turned into field labels through the
 * CRM session's database schema, but only when a session is obtained from the service locator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Extensions
{
	public static class BookmarkExtensions
	{
		public static void FeedAsGrid(this IEnumerable<IBookmark> bookmarks, IChannelWriter writer, string elementName = null, IServiceLocator services = null)
		{
			// If no session comes back, the UsedFieldIds cell of every row is written as an empty
			// string instead of field labels.
			var session = services.TryGet<ICrmBaseSession>();

			writer.WriteElementStart(elementName ?? "bookmarks");

			// Write column names
			writer.WriteArrayStart("columns");

			// This order is the contract for every row below: each row writes its values in this
			// same sequence. Adding, removing or reordering a name here needs the same change to
			// the row writes.
			writer.Write("Name");
			writer.Write("CreationTime");
			writer.Write("LastWriteTime");
			writer.Write("OwnerUserName");
			writer.Write("Private");
			writer.Write("ReadOnly");
			writer.Write("Uri");
			writer.Write("IsQuickQuery");
			writer.Write("IsUsedByMailMerge");
			writer.Write("UsedInfoAreaIds");
			writer.Write("UsedFieldIds");
			writer.Write("Description");
			// The SharedWith column is filled from SharedFromExternalStorage in each row.
			writer.Write("SharedWith");
			writer.Write("SharedToAll");

			// The sequence is turned into an array once because it is read twice: once for the
			// first bookmark's headers and once for the rows.
			var bookmarkArray = bookmarks.ToArray();
			// Only the first bookmark supplies the extra column names, so every bookmark is
			// expected to carry AdditionalColumns that match these headers in count and order. An
			// empty input writes only the fixed headers and an empty rows array.
			var firstBookmark = bookmarkArray.FirstOrDefault();
			if (firstBookmark != null)
			{
                if (firstBookmark.AdditionalColumnHeaders != null)
                {
                    foreach (var header in firstBookmark.AdditionalColumnHeaders)
                    {
                        writer.Write(header);
                    }
                }
			}

			writer.WriteArrayEnd();

			// Write bookmarks
			writer.WriteArrayStart("rows");

			foreach (var bookmark in bookmarkArray)
			{
				writer.WriteArrayStart("row");

				writer.Write(bookmark.Name);

				// DateTime.MinValue stands for an unset time. It is written as null rather than
				// skipped so that the cell keeps its position in the row.
				if (bookmark.CreationTime != DateTime.MinValue)
				{
					writer.Write(bookmark.CreationTime);
				}
				else
				{
					writer.WriteNull();
				}

				if (bookmark.LastWriteTime != DateTime.MinValue)
				{
					writer.Write(bookmark.LastWriteTime);
				}
				else
				{
					writer.WriteNull();
				}

				writer.Write(bookmark.OwnerUserName);
				writer.Write(bookmark.IsPrivate);
				writer.Write(bookmark.IsReadOnly);
				// A missing Uri writes null in its cell.
				writer.Write(bookmark.Uri?.ToString());
				writer.Write(bookmark.IsQuickQuery);
				writer.Write(bookmark.IsUsedByMailMerge);
				writer.Write(bookmark.UsedInfoAreaIds);
				string usedFieldNames = string.Empty;
				if (session != null)
				{
					// The stored text is replaced by readable labels; for example "X,1;;Y,2" could
					// become "Name, City" if those are the two fields' labels.
					usedFieldNames = getFieldNamesFromUsedFieldIds(session, bookmark.UsedFieldIds);
				}
				writer.Write(usedFieldNames);
				writer.Write(bookmark.Description);
				writer.Write(bookmark.SharedFromExternalStorage);
				writer.Write(bookmark.SharedToAll);

                // These values are appended after the fixed cells in the same order as the extra
                // headers written from the first bookmark.
                if (bookmark.AdditionalColumns != null)
                {
                    foreach (var column in bookmark.AdditionalColumns)
                    {
                        writer.Write(column);
                    }
                }

				writer.WriteArrayEnd();
			}

			writer.WriteArrayEnd();

			writer.WriteElementEnd();
		}

        public static void Feed(this IEnumerable<IBookmark> bookmarks, IChannelWriter writer, string elementName = null)
        {
            writer.WriteArrayStart(elementName ?? "bookmarks");
            foreach (var bookmark in bookmarks)
                bookmark.Feed(writer);
            writer.WriteArrayEnd();
        }

        /// <summary>
        /// Unlike the grid, this form leaves out unset values: null texts, a null Uri and MinValue
        /// times are omitted rather than written as null.
        /// </summary>
        public static void Feed(this IBookmark bookmark, IChannelWriter writer, string elementName = null)
        {
            writer.WriteElementStart(elementName ?? "bookmark");
            writer.WriteIfNotNull("name", bookmark.Name);
            writer.WriteIfNotNull("label", bookmark.Label);
            if (bookmark.Uri != null)
                writer.Write("uri", bookmark.Uri.ToString());
            writer.WriteIfNotMin("creationTime", bookmark.CreationTime);
            writer.WriteIfNotMin("lastWriteTime", bookmark.LastWriteTime);
            writer.WriteIfNotNull("userName", bookmark.OwnerUserName);
            writer.WriteElementEnd();
        }

        /// <summary>
        /// Splits on ';' and turns each ',' into '/' before the schema lookup, so "X,1" is looked
        /// up as "X/1". Blank ids, ids the schema does not resolve and fields with a blank label
        /// are skipped. The remaining labels are joined with ", ", and a null or blank input gives
        /// an empty string.
        /// </summary>
        static string getFieldNamesFromUsedFieldIds(ICrmBaseSession session, string usedFieldIds)
        {
            if(String.IsNullOrWhiteSpace(usedFieldIds))
                return String.Empty;

            var fieldIds = usedFieldIds.Split(";");
            var fieldNames = new List<string>();
            foreach (var fieldId in fieldIds)
            {
                if(!String.IsNullOrWhiteSpace(fieldId))
                {
                    var field = session.DatabaseSchema.GetField(fieldId.Replace(',', '/'));
                    if (field != null)
                    {
                        if(!String.IsNullOrWhiteSpace(field.Label))
                            fieldNames.Add(field.Label);
                    }
                }
            }

            return String.Join(", ", fieldNames);
        }
    }
}
