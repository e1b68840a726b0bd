using System;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Lib;
using update.Mobile.Models;
using update.Mobile.Models.Expand;

namespace update.Mobile.Services
{
	partial class CalendarService
	{
		/// <summary>
		/// "New appointment" action: opens a new record of the info area, starting at the given
		/// date and time when there is one.
		/// </summary>
		static ActionItem GetNewActionItem(DateTime? start, IDateTimeIntervalInfoArea infoArea)
		{
			var options = new ExpandOptions { Uid = RecordUid.New(((IInfoAreaService)infoArea).InfoAreaId) };
			if (start.HasValue)
			{
				options.DefaultFields = new[] { infoArea.FieldIds.StartDateFieldId.ToString(), infoArea.FieldIds.StartTimeFieldId.ToString() };
				options.DefaultValues = new[] { start.Value.ToYYYYMMDD(), start.Value.ToHHMM() };
			}
			return new ActionItem { Image = Images.Plus, Action = options.ToAction("expand/new") };
		}
	}
}
