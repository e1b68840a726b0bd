namespace update.Crm.Lib
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using update.Configuration.Contracts;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.Schema;
	using update.Crm.Contracts.Services;
	using update.Crm.Extensions;
	using update.Lib;
	using update.Lib.ComponentModel;
	using update.Lib.Contracts.Annotations;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;

	/// <summary>A static class containing tools for working with table captions.</summary>
	public static class TableCaptionTools
	{
		/// <summary>
		/// Finds a table caption for the given business object.
		/// </summary>
		/// <param name="bo">A business object that represents a record for which a table caption should be found.</param>
		/// <returns>The found table caption.</returns>
		/// <exception cref="ArgumentNullException">
		/// An argument is <c>null</c>.
		/// </exception>
		[NotNull]
		public static TableCaptionResultItem Build([NotNull] IBusinessObject bo)
		{
			if (bo == null) { throw new ArgumentNullException(nameof(bo)); }

			return Build(bo.InfoArea.Services, bo.Uid);
		}
		
		/// <summary>
		/// Finds a table caption for the record in the given business object.
		/// </summary>
		/// <param name="bo">A business object that represents a record.</param>
		/// <param name="tableCaption">The table caption configuration (may be <c>null</c>).</param>
		/// <returns>The found table caption.</returns>
		/// <exception cref="ArgumentNullException">
		/// An argument is <c>null</c>.
		/// </exception>
		[NotNull]
		public static TableCaptionResultItem Build([NotNull] IBusinessObject bo, TableCaption tableCaption)
		{
			if (bo == null) { throw new ArgumentNullException(nameof(bo)); }

			return Build(bo.InfoArea.Services, bo.Uid, tableCaption);
		}
		
		/// <summary>
		/// Finds a table caption for the given record using the schema from the given info area.
		/// </summary>
		/// <param name="services">The service locator.</param>
		/// <param name="uid">The unique record ID of the record.</param>
		/// <returns>The found table caption.</returns>
		/// <exception cref="ArgumentNullException">
		/// An argument is <c>null</c>.
		/// </exception>
		[NotNull]
		public static TableCaptionResultItem Build([NotNull] IServiceLocator services, RecordUid uid)
		{
			if (services == null) { throw new ArgumentNullException(nameof(services)); }

			// A new record uid passes this check, so an uid that holds only an info area ID and no
			// record ID is accepted.
			if (!uid.IsValid && !uid.IsNew)
			{
				throw new ArgumentException("The record uid must at least contain a valid info area id.", nameof(uid));
			}

			// Uses the uid's own info area ID as the only caller name. GetTableCaptionNames still
			// adds the base info area IDs after it.
			return Build(services, uid, new[] { uid.InfoAreaId });
		}
		
		/// <summary>
		/// Tries to find a table caption for the given record using the schema from the given
		/// info area and or tags provided by name. Tags are read one after another until a table
		/// caption could be found.
		/// </summary>
		/// <param name="services">The service locator.</param>
		/// <param name="uid">The unique record ID of the record.</param>
		/// <param name="tableCaptionNames">Table caption names (tags or info area IDs) to be used.</param>
		/// <returns>The found table caption.</returns>
		/// <exception cref="ArgumentNullException">
		/// An argument is <c>null</c>.
		/// </exception>
		[NotNull]
		public static TableCaptionResultItem Build([NotNull] IServiceLocator services, RecordUid uid, params string[] tableCaptionNames)
		{
			// The cast selects the IEnumerable overload. Without it the call would resolve back to
			// this params overload and recurse.
			return Build(services, uid, (IEnumerable<string>)tableCaptionNames);
		}
		
		/// <summary>
		/// Tries to find a table caption for the given record using the schema from the given
		/// info area and or tags provided by name. Tags are read one after another until a table
		/// caption could be found.
		/// </summary>
		/// <param name="services">The service locator.</param>
		/// <param name="uid">The unique record ID of the record.</param>
		/// <param name="tableCaptionNames">Table caption names (tags or info area IDs) to be used.</param>
		/// <returns>The found table caption.</returns>
		/// <exception cref="ArgumentNullException">
		/// An argument is <c>null</c>.
		/// </exception>
		[NotNull]
		public static TableCaptionResultItem Build([NotNull] IServiceLocator services, RecordUid uid, IEnumerable<string> tableCaptionNames)
		{
			if (services == null) { throw new ArgumentNullException(nameof(services)); }

			// GetTableCaptionNames is an iterator, so its null checks and schema lookup run only
			// when the builder enumerates the names, not on this line.
			var names = GetTableCaptionNames(services, uid.InfoAreaId, tableCaptionNames);
			var serviceTableCaption = services.Get<ITableCaptionService>();
			ITableCaptionBuilder builder;
			// Both branches create the same builder. The uid is checked only when the caller gave
			// no names. With names, even an invalid uid reaches builder.Build.
			if (tableCaptionNames != null)
			{
				builder = serviceTableCaption.CreateBuilder(names);
			}
			else
			{
                if (!uid.IsValid && !uid.IsNew)
                {
                    throw new ArgumentException("The record uid must be valid.", nameof(uid));
                }
				builder = serviceTableCaption.CreateBuilder(names);
			}
			return builder.Build(uid);
		}
		
		/// <summary>
		/// Tries to find a table caption for the given record using the schema from the given
		/// info area and or tags provided by name. Tags are read one after another until a table
		/// caption could be found.
		/// </summary>
		/// <param name="services">The service locator.</param>
		/// <param name="uid">The unique record ID of the record.</param>
		/// <param name="tableCaptionNames">Table caption names (tags or info area IDs) to be used.</param>
		/// <returns>The found table caption or <c>null</c> when no table caption was found.</returns>
		/// <exception cref="ArgumentNullException">
		/// An argument is <c>null</c>.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// An argument is invalid.
		/// </exception>
		[CanBeNull]
		public static TableCaptionResultItem TryBuild([NotNull] IServiceLocator services, RecordUid uid, params string[] tableCaptionNames)
		{
			if (services == null) { throw new ArgumentNullException(nameof(services)); }

            // Stricter than Build: a new uid without a record ID is rejected here.
            if (!uid.IsValid)
            {
	            throw new ArgumentException("The record uid must be valid.", nameof(uid));
            }

			IEnumerable<string> names = GetTableCaptionNames(services, uid.InfoAreaId, tableCaptionNames);
			// ToArray enumerates the names now. Argument and schema errors from
			// GetTableCaptionNames therefore surface here, before the builder exists.
			ITableCaptionBuilder builder = services.Get<ITableCaptionService>().TryCreateBuilder(names.ToArray());
			// Null means none of the names resolved to a configured caption. This is the only null
			// path; Build never returns null.
			if (builder == null)
			{
				return null;
			}
			return builder.Build(uid);
		}
		
		/// <summary>
		/// Finds a table caption.
		/// </summary>
		/// <param name="services">The service locator.</param>
		/// <param name="uid">The unique record ID of the record.</param>
		/// <param name="tableCaption">The table caption configuration (may be <c>null</c>).</param>
		/// <returns>The found table caption.</returns>
		/// <exception cref="ArgumentNullException">
		/// An argument is <c>null</c>.
		/// </exception>
		[NotNull]
		public static TableCaptionResultItem Build([NotNull] IServiceLocator services, RecordUid uid, TableCaption tableCaption)
		{
			if (services == null) { throw new ArgumentNullException(nameof(services)); }

			var serviceTableCaption = services.Get<ITableCaptionService>();
			ITableCaptionBuilder builder;
			// An explicit configuration takes precedence, and the uid is not validated on that
			// path.
			if (tableCaption != null)
			{
				builder = serviceTableCaption.CreateBuilder(tableCaption);
			}
			else
			{
                if (!uid.IsValid && !uid.IsNew)
                {
                    throw new ArgumentException("The record uid must at least contain a valid info area id.", nameof(uid));
                }
                // Unlike the name-based overloads, only the uid's own info area ID is tried,
                // without the base info area fallbacks.
                builder = serviceTableCaption.CreateBuilder(new[] { uid.InfoAreaId });
            }
			return builder.Build(uid);
		}
		
		/// <summary>
		/// Gets the table caption names (tags or info area IDs) that should be used for the
		/// given <paramref name="infoAreaId"/> and <paramref name="tableCaptionNames"/> list.
		/// </summary>
		/// <param name="services">The service locator.</param>
		/// <param name="infoAreaId">The owner info area ID.</param>
		/// <param name="tableCaptionNames">Table caption names (tags or info area IDs).</param>
		/// <returns>The table caption names.</returns>
		/// <exception cref="ArgumentNullException">
		/// An argument is <c>null</c>.
		/// </exception>
		[NotNull]
		public static IEnumerable<string> GetTableCaptionNames(
			[NotNull] IServiceLocator services,
			[NotNull] string infoAreaId,
			params string[] tableCaptionNames)
		{
			return GetTableCaptionNames(services, infoAreaId, (IEnumerable<string>)tableCaptionNames);
		}
		
		/// <summary>
		/// Gets the table caption names (tags or info area IDs) that should be used for the
		/// given <paramref name="infoAreaId"/> and <paramref name="tableCaptionNames"/> list.
		/// </summary>
		/// <param name="services">The service locator.</param>
		/// <param name="infoAreaId">The owner info area ID.</param>
		/// <param name="tableCaptionNames">Table caption names (tags or info area IDs).</param>
		/// <returns>The table caption names.</returns>
		/// <exception cref="ArgumentNullException">
		/// An argument is <c>null</c>.
		/// </exception>
		[NotNull]
		public static IEnumerable<string> GetTableCaptionNames(
			[NotNull] IServiceLocator services,
			[NotNull] string infoAreaId,
			[CanBeNull] IEnumerable<string> tableCaptionNames)
		{
			if (services == null) { throw new ArgumentNullException(nameof(services)); }
			if (infoAreaId == null) { throw new ArgumentNullException(nameof(infoAreaId)); }

            IInfoAreaSchema infoAreaSchema = services.GetInfoAreaService(infoAreaId).Schema;
			// Order matters because captions are tried one after another. The caller's names come
			// first with placeholders expanded, then the info area's own IDs as fallback.
			// Duplicates are not removed.
			if (tableCaptionNames != null)
			{
				foreach (string alternation in ReplacePlaceholders(tableCaptionNames, infoAreaSchema))
				{
					// Blank names are dropped, whether given directly or produced by expansion.
					if (!string.IsNullOrWhiteSpace(alternation))
					{
						yield return alternation;
					}
				}
			}

			foreach (string infoAreaIdAlternation in InfoAreaIds(infoAreaSchema))
			{
				yield return infoAreaIdAlternation;
			}
		}
		
		/// <summary>
		/// This method replaces placeholders <c>"%%"</c> or <c>"$$"</c> with the given info area ID.
		/// Returns every name if the given <paramref name="infoAreaId"/> is <c>null</c>.
		/// </summary>
		/// <param name="names">The names that contain placeholders.</param>
		/// <param name="infoAreaId">
		/// The info area ID that should be used instead of the <c>"%%"</c> or <c>"$$"</c> placeholders.
		/// </param>
		/// <returns>The names with replaced placeholders.</returns>
		[NotNull]
		public static IEnumerable<string> ReplacePlaceholders(IEnumerable<string> names, string infoAreaId)
		{
			if (names == null) { return new string[0]; }
			// A null info area ID returns the names unchanged, so placeholders stay unexpanded.
			if (infoAreaId == null) { return names; }

			// Uses the application-wide service locator rather than one passed in. An unknown info
			// area ID fails in the schema lookup.
			IInfoAreaSchema infoAreaSchema = Application.Current.Get<IDatabaseService>().Schema[infoAreaId];
			return ReplacePlaceholders(names, infoAreaSchema);
		}

		/// <summary>
		/// Gets the table caption names (tags or info area IDs) that should be used for the
		/// given info area schema.
		/// </summary>
		/// <param name="names">The names that contain placeholders.</param>
		/// <param name="infoAreaSchema">
		/// The info area schema where this method looks for the "%%" and "$$" placeholders. These
		/// placeholders are replaced with the info area ID from the given <paramref name="infoAreaSchema"/>.
		/// </param>
		/// <returns>The table caption names.</returns>
		[NotNull]
		public static IEnumerable<string> ReplacePlaceholders([NotNull] IEnumerable<string> names, [NotNull] IInfoAreaSchema infoAreaSchema)
		{
			if (names == null)
			{
				yield break;
			}

			foreach (var name in names)
			{
				// A single '%' or '$' is enough to enter expansion. A name with no "%%" or "$$"
				// pair is then returned once per info area ID, unchanged.
				if (name.IndexOfAny(_placeholderChars) < 0)
				{
					yield return name;
					continue;
				}

				// One name yields one result per info area ID. Example: "%%Caption" on a virtual
				// area "XY" whose base is "AB" yields "XYCaption", then "ABCaption".
				foreach (var alternation in InfoAreaIds(infoAreaSchema))
				{
					var resolvedName = name;
					if (resolvedName.Contains("%%"))
					{
						resolvedName = resolvedName.Replace("%%", alternation);
					}
					if (resolvedName.Contains("$$"))
					{
						resolvedName = resolvedName.Replace("$$", alternation);
					}
					yield return resolvedName;
				}
			}
		}

		private static readonly char[] _placeholderChars = new[] { '%', '$' };

		[NotNull]
		private static IEnumerable<string> InfoAreaIds([NotNull] IInfoAreaSchema infoAreaSchema)
		{
			// Order is the own ID, then the virtual base ID, then InfoAreaIdBase if it differs
			// from the own ID. The last two can be equal, so an ID may appear twice.
			yield return infoAreaSchema.InfoAreaId;
			if (infoAreaSchema.IsVirtualInfoArea)
			{
                yield return infoAreaSchema.BaseInfoAreaId();
			}
			if (!string.IsNullOrEmpty(infoAreaSchema.InfoAreaIdBase)
                && string.CompareOrdinal(infoAreaSchema.InfoAreaId, infoAreaSchema.InfoAreaIdBase) != 0)
            {
                yield return infoAreaSchema.InfoAreaIdBase;
            }
		}
	}
}
