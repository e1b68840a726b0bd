/*
 * Finds saved query formats and converts values for them. FindPublic and FindPrivate both go
 * through FindForUser, which asks IFormatsService for query formats and turns each result row into
 * a QueryProperties. The other methods map between stored codes and enums: table flags and link
 * types, association codes and modes, and field data types and one-letter strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using update.Crm.Services;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Formats;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Contracts.Catalogs;

namespace update.Crm.Formats
{
	/// <summary>
	/// Tools for combining queries and formats.
	/// </summary>
	public static class QueryFormatTools
	{
		/// <summary>
		/// Finds a list of all public formats.
		/// </summary>
		/// <param name="services">The system's service provider.</param>
		/// <returns>A collection of public formats.</returns>
		public static ICollection<QueryProperties> FindPublic(IServiceLocator services)
		{
			// An empty user name is how FindForUser knows to search in public scope.
			return FindForUser(services, string.Empty);
		}

		/// <summary>
		/// Finds a list of all private formats for the current user.
		/// </summary>
		/// <param name="services">The system's service provider.</param>
		/// <returns>A collection of private formats.</returns>
		public static ICollection<QueryProperties> FindPrivate(IServiceLocator services)
		{
			ICrmBaseSession session = services.Get<ICrmBaseSession>();
			// When the session has no user, an empty list is returned and the formats service is
			// never called.
			return session.User == null ? new List<QueryProperties>() : FindForUser(services, session.User.UserName);
		}

		private static ICollection<QueryProperties> FindForUser(IServiceLocator services, string userName)
		{
			bool isPublic = string.IsNullOrEmpty(userName);
			// The loop below reads FieldValues at indexes 0 to 5, so it expects one value for each
			// of these six ids, in this order. Adding, removing or reordering ids changes what
			// each index reads.
			FormatFindOptions criteria = new FormatFindOptions
			{
				FormatScope = isPublic ? FormatScope.Any : FormatScope.SpecificUser,
				FormatType = (int)FormatType.Query,
				FieldIds = new[] { 2, 4011, 4016, 4010, 4015, 8 }
			};

			ITypeConverter typeConverter = services.Get<ITypeConverter>();
			ICollection<FormatResultRow> resultSet = services.Get<IFormatsService>().Find(criteria);
			List<QueryProperties> returnValue = new List<QueryProperties>();
			foreach (FormatResultRow row in resultSet)
			{
				// A non-empty first field marks the format as private. In public scope such rows
				// are dropped, so FindPublic returns only formats whose first field is empty.
				bool isPrivate = !string.IsNullOrEmpty(row.FieldValues[0]);
				if (isPrivate && isPublic) continue; // hide private queries marked as public

				// Date and time arrive as separate fields and are combined by the converter:
				// indexes 1 and 2 give the last write time, 3 and 4 the creation time.
				QueryProperties qp = new QueryProperties
				{
					Name = row.FormatName,
					Private = isPrivate,
					User = row.FieldValues[5],
					LastWriteTime = typeConverter.ToDateTime(row.FieldValues[1], row.FieldValues[2]),
					CreationTime = typeConverter.ToDateTime(row.FieldValues[3], row.FieldValues[4])
				};

				returnValue.Add(qp);
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a uri for a format record identified by its record id.
		/// </summary>
		/// <param name="recordId">The record id of the record to identify.</param>
		/// <returns>The uri of the record. Returns a null reference if the record id is invalid.</returns>
		public static Uri CreateUri(RecordId recordId)
		{
			return UriTools.CreateUri(FormatType.Query, recordId);
		}

		/// <summary>
		/// ObjectReference becomes "O". Any other value is cast to its character, so an enum value
		/// of 83 would become "S".
		/// </summary>
		public static string DataTypeToString(FieldDataType dataType)
		{
			if (dataType == FieldDataType.ObjectReference)
			{
				return "O";
			}
			else
			{
				return ((char)dataType).ToString(CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// SumRec is checked first, so it overrides SelectNotExists and SelectExists. For example,
		/// SumRec|Must|SelectOptional gives SumRec_MustQuery_Optional. Without SumRec,
		/// SelectNotExists wins over Must. SelectExists and SelectOptional count only when Must is
		/// set, otherwise the result is SelectQuery.
		/// </summary>
		internal static QueryLinkType FlagsToQueryLinkType(QueryFormatTableFlags flags)
		{
			bool mustselect = (QueryFormatTableFlags.Must == (QueryFormatTableFlags.Must & flags));
			bool sumrec = (QueryFormatTableFlags.SumRec == (QueryFormatTableFlags.SumRec & flags));
			bool selectoptional = (QueryFormatTableFlags.SelectOptional == (QueryFormatTableFlags.SelectOptional & flags));
			bool selectnotexists = (QueryFormatTableFlags.SelectNotExists == (QueryFormatTableFlags.SelectNotExists & flags));
			bool selectexists = (QueryFormatTableFlags.SelectExists == (QueryFormatTableFlags.SelectExists & flags));

			if (sumrec)
			{
				if (mustselect)
				{
					if (!selectoptional) return QueryLinkType.SumRec_MustQuery;
					else return QueryLinkType.SumRec_MustQuery_Optional;
				}
				else
				{
					return QueryLinkType.SumRec_SelectQuery;
				}
			}
			else
			{
				if (selectnotexists)
				{
					if (!selectoptional) return QueryLinkType.SelectNotExists;
					else return QueryLinkType.SelectNotExists_Optional;
				}
				else
				{
					if (mustselect)
					{
						if (selectoptional)
						{
							if (selectexists) return QueryLinkType.ExistQuery_Optional;
							else return QueryLinkType.MustQuery_Optional;
						}
						else
						{
							if (selectexists) return QueryLinkType.ExistQuery;
							else return QueryLinkType.MustQuery;
						}
					}
					else
					{
						return QueryLinkType.SelectQuery;
					}
				}
			}
		}

		/// <summary>
		/// Reverses FlagsToQueryLinkType. View and SelectQuery both give None, and None reads back
		/// as SelectQuery, so View does not survive a round trip. Values not listed throw
		/// ArgumentException.
		/// </summary>
		internal static QueryFormatTableFlags QueryLinkTypeToFlags(QueryLinkType linkType)
		{
			switch (linkType)
			{
				case QueryLinkType.MustQuery:
					return QueryFormatTableFlags.Must;
				case QueryLinkType.SelectNotExists:
					return QueryFormatTableFlags.SelectNotExists;
				case QueryLinkType.SelectQuery:
					return QueryFormatTableFlags.None;
				case QueryLinkType.SumRec_MustQuery:
					return QueryFormatTableFlags.SumRec | QueryFormatTableFlags.Must;
				case QueryLinkType.SumRec_SelectQuery:
					return QueryFormatTableFlags.SumRec;
				case QueryLinkType.View:
					return QueryFormatTableFlags.None;
				case QueryLinkType.ExistQuery:
					return QueryFormatTableFlags.Must | QueryFormatTableFlags.SelectExists;
				case QueryLinkType.ExistQuery_Optional:
					return QueryFormatTableFlags.Must | QueryFormatTableFlags.SelectExists | QueryFormatTableFlags.SelectOptional;
				case QueryLinkType.MustQuery_Optional:
					return QueryFormatTableFlags.Must | QueryFormatTableFlags.SelectOptional;
				case QueryLinkType.SelectNotExists_Optional:
					return QueryFormatTableFlags.SelectNotExists | QueryFormatTableFlags.SelectOptional;
				case QueryLinkType.SumRec_MustQuery_Optional:
					return QueryFormatTableFlags.SumRec | QueryFormatTableFlags.Must | QueryFormatTableFlags.SelectOptional;
				default:
					throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid value '{0}' for QueryLinkType.", linkType));
			}
		}
		/// <summary>
		/// A null or empty string, or any code other than "1", "2" or "4", gives NoAssoc.
		/// </summary>
		internal static QueryAssociationMode ToAssociationMode( string useAssociations)
		{
			if ( string.IsNullOrEmpty( useAssociations))
				return( QueryAssociationMode.NoAssoc);

			switch( useAssociations)
			{
				case "1" :
					return( QueryAssociationMode.AssocForward);
				case "2" :
					return( QueryAssociationMode.AssocBackward);
				case "4" :
					return( QueryAssociationMode.AssocReciprocal);
				default :
					return QueryAssociationMode.NoAssoc;
			}
		}

		/// <summary>
		/// NoAssoc and any unlisted mode give null, which ToAssociationMode reads back as NoAssoc.
		/// </summary>
		internal static string ToUseAssociations( QueryAssociationMode mode)
		{
			switch( mode)
			{
				case QueryAssociationMode.AssocForward:
					return( "1");
				case QueryAssociationMode.AssocBackward:
					return( "2");
				case QueryAssociationMode.AssocReciprocal:
					return( "4");
				default:
					return null;
			}
		}
	}
}
