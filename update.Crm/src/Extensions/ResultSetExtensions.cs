/*
 * Extension helpers over result sets: an emptiness test, in-place trimming and sorting,
 * conditional-rights collection, first-object access and text-table rendering. The trim and sort
 * methods change the passed set and return that same instance for chaining. ReadConditionalRights
 * first keeps only the business objects whose info area or whose present fields carry a restricted
 * right matching the requested flags. It then asks each one for its conditional rights.
 * ToPrettyString renders a grid view as padded columns separated by " | ".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Collections;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Data;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Extensions {
	public static class ResultSetExtensions {
		[AssertionMethod]
		public static bool IsEmpty([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] this IResultSet resultSet) {
			// Works on a null reference, because it is an extension method; null rows or zero rows
			// also count as empty.
			return resultSet == null || resultSet.Rows == null || resultSet.Rows.Count <= 0;
		}

		public static IResultSet TrimStart(this IResultSet resultSet, int numberOfRows) {
			if (numberOfRows <= 0) {
				return resultSet;
			}
			// Stops once the set is empty, so asking for too many rows just empties it. For
			// example, five rows trimmed by 2 leave the last three.
			while (numberOfRows-- > 0 && !resultSet.IsEmpty()) {
				resultSet.Rows.RemoveAt(0);
			}
			return resultSet;
		}

		public static IResultSet TrimEnd(this IResultSet resultSet, int numberOfRows) {
			if (numberOfRows <= 0) {
				return resultSet;
			}
			while (numberOfRows-- > 0 && !resultSet.IsEmpty()) {
				// Removes from the last row backwards.
				resultSet.Rows.RemoveAt(resultSet.Rows.Count - 1);
			}
			return resultSet;
		}
		public static IResultSet Sort(
			this IResultSet resultSet,
			IEnumerable<IResultSetSortField> sortFields) {
			var sorter = new ResultSetSorter();
			foreach (var sortOrder in sortFields) {
				sorter.SortFields.Add(sortOrder);
			}
			// With no sort fields the row order is left untouched.
			if (sorter.SortFields.Count > 0) {
				sorter.Sort(resultSet);
			}
			return resultSet;
		}

		/// <summary>
		/// Read the restricted (re-erfasst) rights from the result.
		/// </summary>
		/// <returns>The read restricted (re-erfasst) rights.</returns>
		public static IDictionary<RecordUid, IList<ConditionalRight>> ReadConditionalRights(this IResultSet results, CheckConditionalRightsOptions options) {
			// Null options fall back to one shared default instance.
			options = options ?? _defaultCheckConditionalRightsOptions;
			var conditionalRightsMask = ToRightsFlags(options.Flags);
			var businessObjects = results.BusinessObjects;
			var informationAreas = new Dictionary<RecordUid, IBusinessObject>();
			// Only business objects with a valid uid are considered, keyed by that uid.
			foreach (var bo in businessObjects.Values) {
				if (bo.Uid.IsValid) {
					var schema = bo.InfoArea.Schema;
					if ((schema.Rights & conditionalRightsMask) != RightsFlags.None) {
						informationAreas.Add(bo.Uid, bo);
					} else {
						// Fields are checked only when the info area itself has no matching right;
						// fields with no schema entry are ignored.
						var hasFieldRights = 
							bo.FieldIds
							.Select(fieldId => new { fieldId, fieldSchema = schema[fieldId] })
							.Where(a => a.fieldSchema != null && (a.fieldSchema.Rights & conditionalRightsMask) != RightsFlags.None)
							.Select(a => a.fieldId)
							.Any();
						if (hasFieldRights) {
							informationAreas.Add(bo.Uid, bo);
						}
					}
				}
			}
			// A SortedList returns the rights ordered by record uid.
			var restrictedRights = new SortedList<RecordUid, IList<ConditionalRight>>();
			foreach (var item in informationAreas) {
				var rights = item.Value.CheckConditionalRights(options);
				// Records whose check yields null or no rights are left out of the result.
				if (rights != null && rights.Count > 0) {
					restrictedRights.Add(item.Key, rights);
				}
			}
			return restrictedRights;
		}

		public static IBusinessObject TryGetFirstBusinessObject(this IResultSet resultSet) {
			if (resultSet == null || resultSet.IsEmpty()) {
				return null;
			}
			var row = resultSet.Rows[0];
			// Returns the first business object of the first row, or null when that row holds
			// none.
			if (row.Count > 0) {
				return row[0];
			}
			return null;
		}

		public static string ToPrettyString(this IResultSet resultSet, int maxColumnWidth = 60) {
			// A QueryResultSet formats itself. Otherwise a grid view gets one column per alias and
			// field id; columns without field ids are skipped.
			var queryResultSet = resultSet as QueryResultSet;
			if (queryResultSet != null) {
				return queryResultSet.ToPrettyString(maxColumnWidth);
			}
			var view = new ResultSetGridView(resultSet);
			foreach (var column in resultSet.Columns) {
				if (column.FieldIds == null) {
					continue;
				}
				foreach (var fieldId in column.FieldIds) {
					view.Columns.Add(column.Alias, fieldId);
				}
			}
			return view.ToPrettyString(maxColumnWidth);
		}

		public static string ToPrettyString(this IResultSetGridView view, int maxColumnWidth = 60, bool includeHeaders = true) {
			// First pass: each header and value is converted to text and the widest length per
			// column is kept. The second pass writes the padded text.
			var columnCount = view.Columns.Count;
			var rowCount = view.Rows.Count;
			var columnWidths = new int[columnCount];
			var headers = new string[columnCount];
			var values = new string[rowCount][];
			var columnIndex = 0;
			foreach (var column in view.Columns) {
				// Headers read "alias.fieldId". Text longer than maxColumnWidth is cut to
				// maxColumnWidth - 3 characters plus "...", so with 10 a 14-character text becomes
				// 7 characters and "...".
				var width = (column.Alias + '.' + column.FieldId);
				if (width.Length > maxColumnWidth) {
					width = width.Substring(0, (maxColumnWidth - 3)) + "...";
				}
				if (width.Length > columnWidths[columnIndex]) {
					columnWidths[columnIndex] = width.Length;
				}
				headers[columnIndex++] = width;
			}
			var rowIndex = 0;
			foreach (var row in view.Rows) {
				var rowValues = new string[columnCount];
				values[rowIndex++] = rowValues;
				columnIndex = 0;
				while (columnIndex < columnCount) {
					var value = row[columnIndex];
					// Null cells are shown as "<null>".
					var width = (value == null ? "<null>" : value.ToString());
					if (width.Length > maxColumnWidth) {
						width = width.Substring(0, (maxColumnWidth - 3)) + "...";
					}
					if (width.Length > columnWidths[columnIndex]) {
						columnWidths[columnIndex] = width.Length;
					}
					rowValues[columnIndex] = width;
					++columnIndex;
				}
			}
			var builder = new System.Text.StringBuilder();
			// Padding is copied from this run of spaces; truncation keeps every column width
			// within maxColumnWidth, so it is always long enough.
			var emptyWidthText = new string(' ', maxColumnWidth);
			if (includeHeaders) {
				// The rule spans all columns plus three characters per separator; widths 5 and 8
				// give 5 + 8 + 3 = 16.
				var headerWidth = columnWidths.Sum() + (columnCount - 1) * " | ".Length;
				columnIndex = 0;
				while (columnIndex < columnCount) {
					var value = headers[columnIndex];
					var width = columnWidths[columnIndex];
					builder.Append(value);
					if (value.Length < width) {
						builder.Append(emptyWidthText, 0, (width - value.Length));
					}
					if ((columnIndex + 1) < columnCount) {
						builder.Append(" | ");
					}
					++columnIndex;
				}
				builder.AppendLine();
				// With no columns the width comes to -3, so no rule line is written.
				if (headerWidth > 0) {
					builder.AppendLine(new string('-', headerWidth));
				}
			}

			// Every column, including the last, is padded to its width.
			foreach (var rowValues in values) {
				columnIndex = 0;
				while (columnIndex < columnCount) {
					var value = rowValues[columnIndex];
					var width = columnWidths[columnIndex];
					builder.Append(value);
					if (value.Length < width) {
						builder.Append(emptyWidthText, 0, (width - value.Length));
					}
					if ((columnIndex + 1) < columnCount) {
						builder.Append(" | ");
					}
					++columnIndex;
				}
				builder.AppendLine();
			}
			return builder.ToString();
		}

		/// <summary>
		/// Maps each requested check flag to its matching restricted right; any other flags are
		/// ignored.
		/// </summary>
		static RightsFlags ToRightsFlags(CheckRightsFlags flags) {
			var value = RightsFlags.None;
			if ((flags & CheckRightsFlags.Create) != 0) {
				value |= RightsFlags.CreateRestricted;
			}
			if ((flags & CheckRightsFlags.Read) != 0) {
				value |= RightsFlags.ReadRestricted;
			}
			if ((flags & CheckRightsFlags.Update) != 0) {
				value |= RightsFlags.UpdateRestricted;
			}
			if ((flags & CheckRightsFlags.Delete) != 0) {
				value |= RightsFlags.DeleteRestricted;
			}
			return value;
		}

		static readonly CheckConditionalRightsOptions _defaultCheckConditionalRightsOptions = new CheckConditionalRightsOptions();
	}
}
