/*
 * One timeline entry: a record uid, its date, caption and image, extra texts and image, a criteria
 * value and a style.
 */
using System;

namespace update.Crm.Contracts.Views
{
	public class TimelineViewItem
	{
		public RecordUid Uid { get; set; }
		public DateTime Date { get; set; }
		public string Caption { get; set; }
		public string Image { get; set; }
		public string[] AdditionalTexts { get; set; }
		public string AdditionalImage { get; set; }
		public string CriteriaValue { get; set; }
		public string Style { get; set; }
	}
}
