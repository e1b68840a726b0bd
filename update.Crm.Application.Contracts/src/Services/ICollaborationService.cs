using System;
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Calendar, recurrence, collision and to-do services; it must be initialised before use and
	/// disposed after.
	/// </summary>
	public interface ICollaborationService :
		IInitAndDisposableService
		{
		/// <summary>
		/// Holiday lookups use the calendar selected by this id.
		/// </summary>
		int CalendarId { get; set; }

		bool IsHoliday(DateTime dt);
		string GetHolidayName(DateTime dt);

		bool IsRecurringField(string infoAreaId, int fieldId);

		RecordUid ReadRecurrenceMaster(RecordUid uid);

		[NotNull]
		RecurrenceInfo GetRecurrenceInfo(RecordUid uid);

		/// <summary>
		/// copyFields is optional; when it is null the reply is created without an explicit field
		/// list.
		/// </summary>
		IBusinessObject CreateReply(RecordUid uid, string[] copyFields = null);

		[NotNull]
		ContactCollisions CheckCollision(CheckCollisionOptions options);

		[NotNull]
		ContactCollisions CheckCollision(RecordUid uid, CheckCollisionOptions options);

		/// <summary>
		/// A repId of -1 is the default; the result may be null.
		/// </summary>
		[CanBeNull]
		IList<IBusinessObject> GetOpenTodos(RecordUid uid, int repId = -1);

		[CanBeNull]
		TodoStates GetTodoStates(RecordUid uid, int repId = -1);

		/// <summary>
		/// Only the states that are passed are set; a state left null is not changed.
		/// </summary>
		TodoStates SetTodoStates(
			RecordUid uid,
			ParticipationState? participationState = null,
			TodoState? todoState = null,
			int repId = -1);
		}
}
