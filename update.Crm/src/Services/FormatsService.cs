using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Formats;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using CoreFormatReadOptions = update.Crm.Core.Contracts.FormatReadOptions;
using FormatReadOptions = update.Crm.Contracts.Services.FormatReadOptions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Services
{
	/// <summary>
	/// INTERNAL SERVICE: The format service give you access to specific formats and content within these.
	/// </summary>
	[Export(typeof(IFormatsService), Scope = "update/Session/CrmBase")]
	internal sealed class FormatsService : IFormatsService
	{
		#region Fields
		private readonly IServiceLocator _services;
		#endregion

		#region Constructor

		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="services">A service locator.</param>
		public FormatsService(IServiceLocator services)
		{
			_services = services;
		}

		#endregion

		#region IFormatsService members

        public IServiceLocator Services
        {
            get { return _services; }
        }

		/// <summary>
		/// Search based on format name.
		/// </summary>
		/// <param name="key">A search key.</param>
		/// <param name="fieldIds">Specify these fields to override the default field list.</param>
		/// <returns>A format record, or null.</returns>
		/// <exception cref="ArgumentNullException">If <paramref name="key"/> is null.</exception>
		/// <exception cref="DatabaseException">If multiple formats where found matching the unique search key.</exception>
		/// <exception cref="DatabaseException">If something failed in the CRM database.</exception>
		public IBusinessObject Read(FormatKeyByName key, params int[] fieldIds)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}

			// Formats live in the "FT" info area; field 1 holds the format type and field 4 the
			// format name, matching the filter built by CreateFilterFor.
			IFindCommand cmd = Services.GetInfoAreaService("FT").CreateCommand<IFindCommand>();
			// Two rows are enough to tell "unique" from "duplicate", so the find is limited to 2
			// instead of fetching every match.
			cmd.Where(CreateFilterFor(key))
				.LimitTo(2)
				.Select(fieldIds)
				.Select(1, 4);
			cmd.Execute();

			if (cmd.Results.IsEmpty())
			{
				return null;
			}
			// More than one row means the name, type and user key was not unique; this is reported
			// as a database error rather than picking one of them.
			if (((ICollection<IBusinessObject>)cmd.Results).Count > 1)
			{
				throw new DatabaseException(string.Format(
					CultureInfo.InvariantCulture,
					"Even though unique search criteria where applied, more than 1 matching format record was found ({0})",
					key));
			}

			// Exactly one row at this point, so the first result is the match.
			return cmd.Results.FirstBusinessObjectOrDefault().As<update.Crm.BusinessObjects.Format>();
		}

		/// <summary>
		/// Read formats by specifying a record id.
		/// </summary>
		/// <param name="recordId">A record id.</param>
		/// <param name="fieldIds">Specify these fields to override the default field list.</param>
		/// <returns>The found format object.</returns>
		public IBusinessObject Read(RecordId recordId, params int[] fieldIds)
		{
			IInfoAreaService service = Services.GetInfoAreaService("FT");
			return service.Read(recordId, fieldIds);
		}

		/// <summary>
		/// Delete a format.
		/// </summary>
		/// <param name="recordId">The record id of the format to delete.</param>
		public void Delete(RecordId recordId)
		{
			IInfoAreaService service = Services.GetInfoAreaService("FT");
			service.Delete(recordId);
		}

		/// <summary>
		/// Find format records matching a find options.
		/// </summary>
		/// <remarks>You should really consider using <see cref="FindAsBookmarks"/> as it's more efficient.</remarks>
		/// <param name="options">A find options.</param>
		/// <returns>A list of matching format records.</returns>
		public ICollection<FormatResultRow> Find(FormatFindOptions options)
		{
			if (options == null)
			{
				throw new ArgumentNullException("options");
			}

			return Services.Get<ISession>().Formats.Find(options);
		}

		/// <summary>
		/// Find formats matching a find options.
		/// </summary>
		/// <param name="options">A find options.</param>
		/// <returns>A successful find is guaranteed to have matching rows.</returns>
		/// <exception cref="ArgumentNullException">If options is null.</exception>
		public IEnumerable<IBookmark> FindAsBookmarks([NotNull] FormatFindOptions options)
		{
			if (options == null)
			{
				throw new ArgumentNullException("options");
			}
			// The caller's field list is always overwritten, because the bookmark projection below
			// reads FieldValues by position and depends on this exact order.
			options.FieldIds = GetBookmarkFieldIds();

			ICollection<FormatResultRow> matchingRows = ((IFormatsService)this).Find(options);
			ITypeConverter converter = Services.Get<ITypeConverter>();
			FormatType t = (FormatType) options.FormatType;
			// FieldValues[0] is field 2, the user field; a private format carries a user name and
			// a public one leaves it empty.
			Func<FormatResultRow, bool> matchingFormat;
			bool isPrivate = (options.FormatScope == FormatScope.Private);
			if (isPrivate)
			{
				// Select format where 'User' field is _not_ empty:
				matchingFormat = row => !string.IsNullOrEmpty(row.FieldValues[0]);
			}
			else
			{
				// Select format where 'User' field is empty:
				matchingFormat = row => string.IsNullOrEmpty(row.FieldValues[0]);
			}

			// The query is deferred: rows are filtered and converted only when the caller
			// enumerates, and the converter captured above is used at that time.
			return from row in matchingRows
					where matchingFormat(row)
					select (IBookmark)new Bookmark
					{
						Uri = UriTools.CreateUri(t, RecordId.FromInt64(row.RecordId)),
						Name = row.FormatName,
						Label = row.FormatName,
						LastWriteTime = converter.ToDateTime(row.FieldValues[1], row.FieldValues[2]),
						CreationTime = converter.ToDateTime(row.FieldValues[3], row.FieldValues[4]),
						OwnerUserName = row.FieldValues[5],
						IsPrivate = isPrivate,
						IsQuickQuery = (row.FieldValues[8].To<int>() & FormatFlags.QuickQuery.To<int>()) != 0,
						IsUsedByMailMerge = (row.FieldValues[8].To<int>() & FormatFlags.MailMerge.To<int>()) != 0,
						FormatFlag = converter.ToInt32(row.FieldValues[8], 0)
					};
		}

		/// <summary>
		/// Create format contents.
		/// </summary>
		/// <param name="formatType">The format type.</param>
		/// <typeparam name="T">The format (list/label/query).</typeparam>
		/// <returns>Format contents.</returns>
		public IFormatContents<T> CreateContents<T>(FormatType formatType) where T : class, IFormatBody, new()
		{
			return new Formats.FormatContents<T>(Services, formatType);
		}

		/// <summary>
		/// Create format contents XML.
		/// </summary>
		/// <param name="formatType">The format type to create.</param>
		/// <returns>XML in which there is only the template node.</returns>
		public string CreateContentsAsXml(FormatType formatType)
		{
			// A cast integer can hold a value outside the enum, so the type is checked before it
			// is handed to the core as an int.
			if (!Enum.IsDefined(typeof(FormatType), formatType))
			{
				throw new InvalidEnumArgumentException("formatType", (int)formatType, typeof(FormatType));
			}

			string str;
			using (var ms = new MemoryStream())
			{
				Services.Get<ISession>().Formats.ReadTemplate((int)formatType, ms);
				// The core writes the template as UTF-16 bytes, so Unicode decoding is needed;
				// another encoding would garble the XML.
				str = Encoding.Unicode.GetString(ms.ToArray());
			}

			ILog log = Log.Current;
			// Building the log text copies the whole XML, so it is skipped when the formats
			// facility is not logged.
			if (!log.IsLogged(LogFacilities.Formats))
			{
				return str;
			}

			var sb = new StringBuilder();
			sb.Append("ReadTemplateXml(").Append(str).Append(")");
			log.Info(LogFacilities.Formats, sb.ToString());

			return str;
		}

		/// <summary>
		/// Read format contents based on a record id.
		/// </summary>
		/// <param name="recordId">A record id. </param>
		/// <param name="options">Specify options to alter the read behavior.</param>
		/// <typeparam name="T">Some IFormatBody.</typeparam>
		/// <returns>The format contents read from CRM without any consistency checks.</returns>
		/// <exception cref="ArgumentException"><paramref name="recordId"/> was invalid.</exception>
		public IFormatContents<T> ReadContents<T>(RecordId recordId, FormatReadOptions options)
			where T : class, IFormatBody, new()
		{
			if (!recordId.IsValid)
			{
				throw new ArgumentException("Failed to read format contents! No record id is not valid.", "recordId");
			}

			var contents = new Formats.FormatContents<T>(Services, recordId) { Options = options ?? FormatReadOptions.Default};
			if (contents.RecordId.IsInvalid == false)
			{
				return contents;
			}
			return null;
		}

		/// <summary>
		/// Read the contents of a format as XML.
		/// </summary>
		/// <param name="recordId">A record id.</param>
		/// <param name="options">Specify options to alter the read behavior.</param>
		/// <returns>XML.</returns>
		public string ReadContentsAsXml(RecordId recordId, FormatReadOptions options)
		{
			if (options == null)
			{
				options = FormatReadOptions.Default;
			}
			IInfoAreaSchema s = _services.GetInfoAreaService("FT").Schema;
			// The read right is checked up front, so a user without it gets an access-denied error
			// before any core call is made.
			if ((s.Rights & InfoAreaRights.Read) == 0)
			{
				throw new DatabaseAccessDeniedException(
					string.Format(CultureInfo.InvariantCulture, "You are not allowed to read formats."));
			}
			string contents = null;
			using (var ms = new MemoryStream())
			{
				ISession session = Services.Get<ISession>();
				try
				{
					session.Formats.Read(
						recordId.ToInt64(),
						ms,
						new CoreFormatReadOptions
						{
							UseCoreFieldIds = options.UseCoreFieldIds,
							PrintXml = options.FormatForPrinting,
							BypassPrivateCheck = options.BypassPrivateCheck
						});

					contents = Encoding.Unicode.GetString(ms.ToArray());
				}
				catch (CoreException ce)
				{
					// Core error codes -1 and -71 are swallowed, and the method then returns null
					// contents; every other core error is rethrown unchanged.
					if (ce.ErrorCode != -1 && ce.ErrorCode != -71)
					{
						throw;
					}
				}
				ms.Close();
			}

			ILog log = Log.Current;
			if (!log.IsLogged(LogFacilities.Formats))
			{
				return contents;
			}

			var sb = new StringBuilder();
			sb.Append("ReadContentsAsXml(");
			sb.Append(contents);
			sb.Append(")");
			log.Info(LogFacilities.Formats, sb.ToString());

			return contents;
		}

		/// <summary>
		/// Build a format XML.
		/// </summary>
		/// <param name="contents">Some format contents.</param>
		/// <typeparam name="T">Some IFormatBody.</typeparam>
		/// <returns>The XML.</returns>
		public string BuildFormatXml<T>(IFormatContents<T> contents) where T : class, IFormatBody, new()
		{
			// The XML is written into a StringWriter and read back only after the XmlTextWriter is
			// disposed, so everything has been flushed.
			var sw = new StringWriter(CultureInfo.CurrentCulture);
			using (var writer = new XmlTextWriter(sw))
			{
				((IXmlSerializable)contents).WriteXml(writer);
			}
			return sw.ToString();
		}

		/// <summary>
		/// Write format contents.
		/// </summary>
		/// <param name="contents">The format contents.</param>
		/// <param name="bypassPrivateCheck">Indicates whether you want to bypass the check whether the format
		/// you are modifying is private. When bypassed, we'll update the format contents and leave the
		/// user name in the format unchanged.</param>
		/// <typeparam name="T">Some IFormatBody.</typeparam>
		/// <returns>Some format information.</returns>
		[SuppressMessage(
			"Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters",
			Justification = "We really want to force users not to pass in any IXmlSerializable but our format API instead.")]
		public FormatWriteResult WriteContents<T>(IFormatContents<T> contents, bool bypassPrivateCheck)
			where T : class, IFormatBody, new()
		{
			var sw = new StringWriter(CultureInfo.CurrentCulture);
			using (var writer = new XmlTextWriter(sw))
			{
				((IXmlSerializable)contents).WriteXml(writer);
			}
			string xml = sw.ToString();
			return ((IFormatsService)this).WriteContents(contents.RecordId, xml, bypassPrivateCheck);
		}

		/// <summary>
		/// Write format contents from an XML.
		/// </summary>
		/// <param name="xml">A xml as returned by the Core.</param>
		/// <returns>Info about the operation.</returns>
		public FormatWriteResult WriteContents(string xml)
		{
			// An invalid record id sends the write down the create path in the overload below.
			return ((IFormatsService)this).WriteContents(RecordId.Invalid, xml, false);
		}

		public FormatWriteResult WriteContents(RecordId recordId, string xml, bool bypassPrivateCheck)
		{
			IInfoAreaSchema s = _services.GetInfoAreaService("FT").Schema;
			// Either the Create or the Change right is enough to pass; the exact right for create
			// versus update is not told apart here.
			if ((s.Rights & (InfoAreaRights.Create | InfoAreaRights.Change)) == 0)
			{
				throw new DatabaseAccessDeniedException(
					string.Format(CultureInfo.InvariantCulture, "Write access to formats has been denied."));
			}

			// The rights check comes before the null check, so a caller with no rights gets access
			// denied even when xml is null.
			if (xml == null)
			{
				throw new ArgumentNullException("xml");
			}

			ILog log = Log.Current;
			if (log.IsLogged(LogFacilities.Formats))
			{
				var sb = new StringBuilder();
				sb.Append("WriteXml(");
				sb.Append(xml);
				sb.Append(")");
				log.Info(LogFacilities.Formats, sb.ToString());
			}

			var result = new FormatWriteResult();
			ISession session = Services.Get<ISession>();
			bool newFormat;
			// An invalid id creates a new format; a valid one updates that record. The core
			// returns the resulting record id in both cases.
			if (recordId.IsInvalid)
			{
				result.RecordId = RecordId.FromInt64(session.Formats.Create(xml, out newFormat));
			}
			else
			{
				result.RecordId = RecordId.FromInt64(session.Formats.Update(recordId.ToInt64(), xml, out newFormat, bypassPrivateCheck));
			}
			// The core's out flag tells of a new format; an update is the other case.
			result.IsUpdate = !newFormat;

			// Notify the change service
			ILyrisInfoAreaObserver observer = Services.TryGet<ILyrisInfoAreaObserver>();
			// The observer is optional; when no implementation is registered, the change
			// notification is skipped.
			if (observer != null)
			{
				observer.OnFormatAddedOrUpdated(result.RecordId);
			}
			return result;
		}

		/// <summary>
		/// Create a filter based on format name.
		/// </summary>
		/// <param name="key">Some format key.</param>
		/// <returns>A filter.</returns>
		/// <exception cref="ArgumentNullException">If key is null.</exception>
		public IFilterNode CreateFilterFor(FormatKeyByName key)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}

			// Null name and user become empty strings, so a null user name matches public formats,
			// whose user field is empty.
			string formatName = key.FormatName ?? string.Empty;
			string userName = key.UserName ?? string.Empty;

			// Field 2 is the user field, which keeps the key unique per owner; the type is written
			// with the current culture.
			return Filter.And(
					Filter.Equals(1, ((int) key.FormatType).ToString(CultureInfo.CurrentCulture)),
					Filter.Equals(4, formatName),
					Filter.Equals(2, userName));
		}

		/// <summary>
		/// Read a format as a bookmark.
		/// </summary>
		/// <param name="key">A format name.</param>
		/// <returns>A bookmark for that format, or null.</returns>
		public IBookmark ReadAsBookmark(FormatKeyByName key)
		{
			int[] bookmarkFields = GetBookmarkFieldIds();
			// Read throws on a null key or on duplicates, and returns null when nothing matches.
			var f = ((IFormatsService)this).Read(key, bookmarkFields).As<update.Crm.BusinessObjects.Format>();
			if (f == null)
			{
				return null;
			}
			return new Bookmark
			{
				Uri = UriTools.CreateUri(key.FormatType, f.Uid.RecordId),
				Name = f.Name,
				Label = f.Name,
				LastWriteTime = f.GetDateTime(4011, 4016),
				CreationTime = f.GetDateTime(4010, 4015),
				OwnerUserName = f.UserRep,
				IsPrivate = !string.IsNullOrEmpty(f.User)
			};
		}

		/// <summary>
		/// Read a format as a bookmark.
		/// </summary>
		/// <param name="recordId">Record id.</param>
		/// <returns>A bookmark for that format, or null.</returns>
		[SuppressMessage(
			"Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters",
			Justification = "False positive!")]
		public IBookmark ReadAsBookmark(RecordId recordId)
		{
			int[] bookmarkFields = GetBookmarkFieldIds();
			var f = Services
					.GetInfoAreaService("FT")
					.Read<update.Crm.BusinessObjects.Format>(
						recordId, bookmarkFields);
			if (f == null)
			{
				return null;
			}
			return new Bookmark
			{
				Uri = UriTools.CreateUri(f.FormatType, f.Uid.RecordId),
				Name = f.Name,
				Label = f.Name,
				LastWriteTime = f.GetDateTime(4011, 4016),
				CreationTime = f.GetDateTime(4010, 4015),
				OwnerUserName = f.UserRep,
				IsPrivate = !string.IsNullOrEmpty(f.User)
			};
		}

		/// <summary>
		/// Create a copy of the format recordId is a copy of.
		/// </summary>
		/// <param name="recordId">Record id.</param>
		/// <returns>Copy id.</returns>
		public RecordId CreateCopy(RecordId recordId)
		{
			return RecordId.FromInt64(Services.Get<ISession>().Formats.CreateCopy(recordId.ToInt64()));
		}

		/// <summary>
		/// Check if the user is allowed to copy the described format.
		/// </summary>
		/// <param name="recordId">Record id.</param>
		/// <returns>True if the format can be copied; otherwise false.</returns>
		public bool IsCopyingAllowed(RecordId recordId)
		{
			return Services.Get<ISession>().Formats.IsCopyingAllowed(recordId.ToInt64());
		}

		/// <summary>
		/// Return the copy id recordId is copied from.
		/// </summary>
		/// <param name="recordId">Record id.</param>
		/// <returns>Original's format id.</returns>
		public RecordId GetCopy(RecordId recordId)
		{
			return RecordId.FromInt64(Services.Get<ISession>().Formats.GetCopy(recordId.ToInt64()));
		}

		/// <summary>
		/// Check if the format is a copy of the original one.
		/// </summary>
		/// <param name="recordId">Record id.</param>
		/// <returns>True if the format is a copy; otherwise false.</returns>
		public bool IsCopy(RecordId recordId)
		{
			return Services.Get<ISession>().Formats.IsCopy(recordId.ToInt64());
		}

		/// <summary>
		/// Check if the format is a original.
		/// </summary>
		/// <param name="recordId">Record id.</param>
		/// <returns>True if the format is a original; otherwise false.</returns>
		public bool IsOriginal(RecordId recordId)
		{
			return Services.Get<ISession>().Formats.IsOriginal(recordId.ToInt64());
		}

		/// <summary>
		/// Delete the copy recordId is the copy of.
		/// </summary>
		/// <param name="recordId">Copy id.</param>
		public void DeleteCopy(RecordId recordId)
		{
			Services.Get<ISession>().Formats.DeleteCopy(recordId.ToInt64());
		}

		#endregion
		#region Private members

		/// <summary>
		/// The order is fixed and read by index in FindAsBookmarks: 0 user, 1-2 last write, 3-4
		/// creation, 5 owner, 6-7 type and name, 8 flags.
		/// </summary>
		private static int[] GetBookmarkFieldIds()
		{
			return new[]
			       	{
			       		2,
			       		4011,
			       		4016,
			       		4010,
			       		4015,
			       		8,
			       		1,
			       		4,
			       		25
			       	};
		}

		#endregion
	}
}
