/*
 * Serves the AK info area. Format requests with the Mailing alias go to the AD info area service.
 * Each call first finds the AD record linked to the given AK record, then calls the same
 * IFormatOwner method on the AD service with that record's ID. If the AD service does not
 * implement IFormatOwner, LoadOwnedFormat and NewFormat return null and ownership is skipped
 * without error. The class also reports each record's interval from fixed date field IDs.
 */
namespace update.Crm.InfoAreaServices
{
	using System;
	using System.Globalization;
	using update.Crm.BusinessObjects;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.Catalogs;
	using update.Crm.Contracts.Exceptions;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Contracts.Services;
	using update.Crm.Extensions;

	using update.Lib.Contracts.Annotations;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;

	[InfoAreaService("AK")]
	public class ActivitiesService : InfoAreaServiceBase, IFormatOwner, IDateTimeIntervalInfoArea
	{
		public ActivitiesService([NotNull] IServiceLocator service, string infoAreaId)
			: base(service, infoAreaId)
		{
		}

		public ActivitiesService([NotNull] IServiceLocator service)
			: this(service, "AK")
		{
		}

		public const string FormatAliasMailing = "Mailing";

		#region IFormatOwner Members

		public virtual Format LoadOwnedFormat(RecordId recordId, string alias)
		{
			if (alias == null) { throw new ArgumentNullException(nameof(alias)); }
			// Mailing is the only accepted alias; any other alias throws before any lookup is
			// made.
			if (alias != FormatAliasMailing)
			{
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unsupport format alias '{0}'", alias));
			}

			if (recordId.IsInvalid)
			{
				throw new ArgumentException("Cannot load a format without a valid record id.");
			}

			var aeInfoAreaService = Services.GetInfoAreaService("AD");
			// Finds the first AD record linked to this AK record; the format is then loaded for
			// that record's ID, not for the AK record ID.
			IBusinessObject aeBo = aeInfoAreaService.FindFirst(RecordUid.From(InfoAreaId, recordId).AsLink());
			if (aeBo == null)
			{
				return null;
			}
			var formatOwner = aeInfoAreaService as IFormatOwner;
			if (formatOwner == null)
			{
				return null;
			}
			var format = formatOwner.LoadOwnedFormat(aeBo.Uid.RecordId, FormatAliasMailing);
			return format;
		}

		public virtual Format NewFormat(string alias)
		{
			// No record lookup is needed here, so the alias goes straight to the AD service
			// without the Mailing check the other members make.
			var formatOwner = Services.GetInfoAreaService("AD") as IFormatOwner;
			if (formatOwner == null)
			{
				return null;
			}
			var format = formatOwner.NewFormat(alias);
			return format;
		}

		public virtual FormatType ToFormatType(string alias)
		{
			if (alias == null || alias != FormatAliasMailing)
			{
				return FormatType.Unknown;
			}
			return FormatType.Mailing;
		}

		public virtual void TakeFormatOwnership(RecordId recordId, string alias, RecordId formatRecordId)
		{
			if (alias == null) { throw new ArgumentNullException(nameof(alias)); }
			if (alias != FormatAliasMailing)
			{
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unsupported format alias '{0}'", alias));
			}

			var aeInfoAreaService = Services.GetInfoAreaService("AD");
			IBusinessObject aeBo = aeInfoAreaService.FindFirst(RecordUid.From(InfoAreaId, recordId).AsLink());
			if (aeBo == null)
			{
				// Unlike LoadOwnedFormat, which returns null when no linked record exists, taking
				// ownership treats a missing linked record as an error.
				throw new CrmException(ErrorUids.Default.MissingActivityExecution);
			}
			var formatOwner = aeInfoAreaService as IFormatOwner;
			if (formatOwner == null)
			{
				return;
			}
			formatOwner.TakeFormatOwnership(aeBo.Uid.RecordId, alias, formatRecordId);
		}

		#endregion

		#region IDateTimeIntervalInfoArea Members

		public const int EndDateFieldId = 8;

		/// <summary>
		/// Both time field IDs are -1, and GetStart and GetEnd read only date fields 5 and 8.
		/// </summary>
		static readonly DateTimeIntervalFieldIds _fields = new DateTimeIntervalFieldIds
		{
			StartDateFieldId = 5,
			StartTimeFieldId = -1,
			EndDateFieldId = EndDateFieldId,
			EndTimeFieldId = -1
		};

		public DateTimeIntervalFieldIds FieldIds
		{
			// Callers get the result of Clone, while GetStart and GetEnd keep reading the shared
			// static instance.
			get { return _fields.Clone(); }
		}

		public DateTime GetStart(IBusinessObject bo)
		{
			return bo.GetDate(_fields.StartDateFieldId);
		}

		public DateTime GetEnd(IBusinessObject bo)
		{
			var endDate = bo.IsEmpty(_fields.EndDateFieldId) ? GetStart(bo) : bo.GetDate(_fields.EndDateFieldId);
			// One day is added so the last date lies inside the interval; an activity on day D
			// with an empty end date spans D to D+1.
			return endDate.AddDays(1);
		}

		#endregion
	}
}
