/*
 * Fluent setters for a read command. Each one changes a single property, or adds output field ids,
 * and returns the same command so the calls can be chained.
 */
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.Extensions{
    public static class ReadCommandExtensions{
        public static IReadCommand WhereRecordIdEquals(this IReadCommand cmd, RecordId recordId)
        {
            cmd.RecordId = recordId;
            return cmd;
        }

        public static IReadCommand ReturnCatalogsAs(this IReadCommand cmd, CatalogValueEncoding catalogValueEncoding)
        {
            cmd.CatalogValueEncoding = catalogValueEncoding;
            return cmd;
        }

		public static IReadCommand UseInfoAreaReadMode(this IReadCommand cmd, VirtualInfoAreaReadMode virtualInfoAreaReadMode)
        {
            cmd.VirtualInfoAreaReadMode = virtualInfoAreaReadMode;
            return cmd;
        }

        /// <summary>
        /// Replaces all existing flags, whereas AddFlags below ORs the new bits into the flags
        /// already set.
        /// </summary>
        public static IReadCommand UseFlags(this IReadCommand cmd, ReadFlags flags)
        {
            cmd.Flags = flags;
            return cmd;
        }
		
		public static IReadCommand AddFlags(this IReadCommand cmd, ReadFlags flags) {
			cmd.Flags |= flags;
			return cmd;
		}
        #region Select
	    /// <summary>
	    /// A null array is ignored here, but the IEnumerable overload passes its argument straight
	    /// to OutputFields.Add without a check.
	    /// </summary>
	    public static IReadCommand Select(this IReadCommand cmd, params int[] fieldIds) {
		    if (fieldIds != null) {
			    cmd.OutputFields.Add(fieldIds);
		    }
		    return cmd;
	    }

	    public static IReadCommand Select(this IReadCommand cmd, IEnumerable<int> fieldIds) {
		    cmd.OutputFields.Add(fieldIds);
		    return cmd;
	    }

	    /// <summary>
	    /// Adds every field id listed in the command's info area schema, so it needs InfoArea to be
	    /// set first.
	    /// </summary>
	    public static IReadCommand SelectAll(this IReadCommand cmd) {
		    cmd.OutputFields.Add(cmd.InfoArea.Schema.FieldIds);
		    return cmd;
	    }
		#endregion

	    /// <summary>
	    /// Sets the same RecordId property as WhereRecordIdEquals.
	    /// </summary>
	    public static IReadCommand From(this IReadCommand cmd, RecordId recordId) {
		    cmd.RecordId = recordId;
		    return cmd;
	    }
    }
}
