/*
 * Applies Lyris sync messages (bounces, clicks, delivery status, recipients data, opens, contact
 * data updates, message deletions and generated segments) to the CRM, each inside a server user
 * session opened from the root service locator. The five email-event messages share one wrapper
 * that resolves ILyrisEmailEventsHandler and calls the Handle overload matching the message type,
 * passing the session's locator. Contact data updates are checked by site ID and matched to target
 * group entities by email and mailing list. Each entity then gets a status change and one CRM
 * field update per demographic value, and failed field updates create tasks. Every public entry
 * point catches exceptions and logs them as warnings instead of rethrowing.
 */
namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Services
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.Services;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;
	using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Processing;
	using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Schema;
	using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services;

	[Export(typeof(ILyrisEventsProcessor), Scope = "update/Application/CrmBase")]
	internal class LyrisEventsProcessor : ILyrisEventsProcessor
	{
		/// <summary>
		/// Root locator used to open sessions and to resolve the logger, configuration, task
		/// creator and event handlers; business services that must act within a session are taken
		/// from session.Services instead.
		/// </summary>
		private readonly IServiceLocator _services;
		/// <summary>
		/// Resolved once at construction and used only for the site ID check on contact data
		/// updates.
		/// </summary>
		private readonly ILyrisEventsValidator _eventsValidator;

		public LyrisEventsProcessor(IServiceLocator services)
		{
			_services = services;
			_eventsValidator = services.Get<ILyrisEventsValidator>();
		}

		/// <summary>
		/// Each email-event method passes a closure so that the static message type picks the
		/// Handle overload. The message must be non-null, because GetType() runs before the
		/// wrapper's try block, so a null argument throws to the caller instead of being logged.
		/// </summary>
		public void ProcessEmailBounced(BounceDetailsMessage bounceDetailsMessage)
		{
			ProcessEmailEventMessage((lyrisEmailEventHandler, serviceLocator) => lyrisEmailEventHandler.Handle(serviceLocator, bounceDetailsMessage),
				bounceDetailsMessage.GetType().Name);
		}

		public void ProcessEmailUrlClicked(ClickedDetailsMessage clickedDetailsMessage)
		{
			ProcessEmailEventMessage((lyrisEmailEventHandler, serviceLocator) => lyrisEmailEventHandler.Handle(serviceLocator, clickedDetailsMessage),
				clickedDetailsMessage.GetType().Name);
		}

		public void ProcessDeliveryStatusMessage(DeliveryStatusMessage deliveryStatusMessage)
		{
			ProcessEmailEventMessage((lyrisEmailEventHandler, serviceLocator) => lyrisEmailEventHandler.Handle(serviceLocator, deliveryStatusMessage),
				deliveryStatusMessage.GetType().Name);
		}

		public void ProcessRecipientsData(RecipientsDataMessage recipientsDataMessage)
		{
			ProcessEmailEventMessage((lyrisEmailEventHandler, serviceLocator) => lyrisEmailEventHandler.Handle(serviceLocator, recipientsDataMessage),
				recipientsDataMessage.GetType().Name);
		}

		public void ProcessEmailOpenMessage(EmailOpenMessage emailOpenMessage)
		{
			ProcessEmailEventMessage((lyrisEmailEventHandler, serviceLocator) => lyrisEmailEventHandler.Handle(serviceLocator, emailOpenMessage),
				emailOpenMessage.GetType().Name);
		}

		/// <summary>
		/// The messageType argument is used only in the warning text, for example "Error during
		/// handling of BounceDetailsMessage message". Unlike the other entry points, this path does
		/// not set a language on the session.
		/// </summary>
		private void ProcessEmailEventMessage(Action<ILyrisEmailEventsHandler, IServiceLocator> process, string messageType)
		{
			try
			{
				ServerUserSessionHelper.ExecuteForUserSession(_services, session =>
				{
					// The handler is resolved from the root locator but receives session.Services,
					// so its lookups run against the open session.
					var lyrisEmailEventHandler = _services.Get<ILyrisEmailEventsHandler>();
					process(lyrisEmailEventHandler, session.Services);
				});
			}
			catch (Exception ex)
			{
				// Catches failures from opening the session as well as from the handler, so a
				// single bad message is logged and skipped.
				_services.Get<ILyrisLogger>().Warning(string.Format("Error during handling of {0} message", messageType), ex);
			}
		}

		public void ProcessContactDataUpdate(ContactDataUpdateMessage contactDataUpdateMessage)
		{
			try
			{
				// A message whose SiteID fails validation is dropped without any log entry.
				if (!_eventsValidator.ValidateSiteId(contactDataUpdateMessage.SiteID))
				{
					return;
				}

				var lyrisLogger = _services.Get<ILyrisLogger>();
				var configProvider = _services.Get<ILyrisEventsConsumerConfigurationProvider>();
				// The configured language is read before the session opens and is assigned to it
				// before any business service is resolved from it.
				var languageUid = configProvider.EnumeratedValuesLanguage;

				ServerUserSessionHelper.ExecuteForUserSession(_services, session =>
				{
					session.Language = languageUid;
					var lyrisBusinessService = session.Services.Get<ILyrisBusinessService>();

					// ToList runs every GetTargetGroupEntities lookup (email plus the message's
					// MailingListID, with null as the third argument) before any entity is
					// changed. Lookups therefore see the state that existed before this message's
					// updates.
					foreach (var typeWithEntities in contactDataUpdateMessage.ContactUpdateDetail.Select(detail => new
					{
						AffectedTargetGroups = lyrisBusinessService.GetTargetGroupEntities(
							detail.Email, contactDataUpdateMessage.MailingListID, null),
						UpdateDetail = detail
					}).ToList())
					{
						// A detail with no matching entity is only logged at debug level. Double
						// opt-in is handled only in this case, and only when DoubleOptinSpecified
						// and DoubleOptin are both true; details with matches never reach
						// ProcessDoubleOptins.
						if (!typeWithEntities.AffectedTargetGroups.Any())
						{
							var detail = typeWithEntities.UpdateDetail;
							lyrisLogger.Debug(string.Format("Could not find target group entity with Lyris contact id {0} to update.", detail.Email));

							if (detail.DoubleOptinSpecified && detail.DoubleOptin)
							{
								ProcessDoubleOptins(session.Services, detail);
							}
							continue;
						}

						UpdateTargetGroups(session.Services, typeWithEntities.UpdateDetail, typeWithEntities.AffectedTargetGroups);
					}
				});
			}
			catch (Exception ex)
			{
				_services.Get<ILyrisLogger>().Warning("Error during handling of ContactUpdateType message", ex);
			}
		}

		public void ProcessMessageDeleted(MessageDeletedMessage messageDeleted)
		{
			try
			{
				var configProvider = _services.Get<ILyrisEventsConsumerConfigurationProvider>();
				var languageUid = configProvider.EnumeratedValuesLanguage;
				ServerUserSessionHelper.ExecuteForUserSession(_services, session =>
				{
					session.Language = languageUid;
					_services.Get<ILyrisMessageEventsHandler>().Handle(session.Services, messageDeleted);
				});
			}
			catch (Exception ex)
			{
				_services.Get<ILyrisLogger>().Warning("Error during handling of MessageDeletedMessage message", ex);
			}
		}

		public void ProcessSegmentGenerated(SegmentGeneratedMessage segmentGenerated)
		{
			try
			{
				var configProvider = _services.Get<ILyrisEventsConsumerConfigurationProvider>();
				var languageUid = configProvider.EnumeratedValuesLanguage;
				ServerUserSessionHelper.ExecuteForUserSession(_services, session =>
				{
					session.Language = languageUid;
					_services.Get<ILyrisSegmentEventsHandler>().Handle(session.Services, segmentGenerated);
				});
			}
			catch (Exception ex)
			{
				_services.Get<ILyrisLogger>().Warning("Error during handling of SegmentGeneratedMessage message", ex);
			}
		}

		/// <summary>
		/// The status action is chosen once per detail and reused for every matching entity. An
		/// unrecognised status throws before any entity is touched. That exception leaves the
		/// session lambda, so ProcessContactDataUpdate logs it and the remaining details of the
		/// same message are not processed.
		/// </summary>
		private void UpdateTargetGroups(IServiceLocator serviceLocator, ContactsUpdateDetailType updateDetail, IEnumerable<IBusinessObject> affectedTargetGroups)
		{
			Action<ILyrisContactUpdateHandler, IBusinessObject> updateStatusAction;
			switch (updateDetail.Status)
			{
				case ContactStatusType.ACTIVE:
					updateStatusAction = (lyrisContactUpdateHandler, targetGroupEntity) =>
						lyrisContactUpdateHandler.ProcessLyrisContactStatusActive(targetGroupEntity);
					break;

				case ContactStatusType.BOUNCED:
					updateStatusAction = (lyrisContactUpdateHandler, targetGroupEntity) =>
						lyrisContactUpdateHandler.ProcessLyrisContactStatusBounced(targetGroupEntity);
					break;

				case ContactStatusType.TRASHED:
					updateStatusAction = (lyrisContactUpdateHandler, targetGroupEntity) =>
						lyrisContactUpdateHandler.ProcessLyrisContactStatusTrashed(targetGroupEntity);
					break;

				case ContactStatusType.UNSUBSCRIBED:
					updateStatusAction = (lyrisContactUpdateHandler, targetGroupEntity) =>
						lyrisContactUpdateHandler.ProcessLyrisContactStatusUnsubscribed(targetGroupEntity);
					break;

				default:
					throw new ArgumentOutOfRangeException("Status", updateDetail.Status, null);
			}

			foreach (var targetGroupEntity in affectedTargetGroups)
			{
				UpdateTargetGroup(serviceLocator, updateStatusAction, updateDetail, targetGroupEntity);
			}
		}

		/// <summary>
		/// The status is applied before the fields. Because ProcessStatusChange swallows its own
		/// errors, a failed status change does not stop the field updates for that entity.
		/// </summary>
		private void UpdateTargetGroup(IServiceLocator serviceLocator, Action<ILyrisContactUpdateHandler, IBusinessObject> updateStatusAction,
			ContactsUpdateDetailType updateDetail, IBusinessObject targetGroupEntity)
		{
			ProcessStatusChange(serviceLocator, updateStatusAction, targetGroupEntity);
			UpdateCrmFields(serviceLocator, updateDetail, targetGroupEntity);
		}

		private void ProcessStatusChange(IServiceLocator serviceLocator, Action<ILyrisContactUpdateHandler, IBusinessObject> updateStatusAction,
			IBusinessObject targetGroupEntity)
		{
			// Taken from the session locator so the status change runs within the user session.
			var contactUpdateHandler = serviceLocator.Get<ILyrisContactUpdateHandler>();
			try
			{
				updateStatusAction(contactUpdateHandler, targetGroupEntity);
			}
			catch (Exception ex)
			{
				// Status failures are only logged, with the entity Uid. No task is created, unlike
				// failed field updates.
				_services.Get<ILyrisLogger>()
					.Warning(string.Format("Could not propagate Lyris contact status update on target group {0} due to unexpected error. Please review exception details", targetGroupEntity.Uid), ex);
			}
		}

		/// <summary>
		/// Demographics is enumerated directly, so a null collection throws and is caught in
		/// ProcessContactDataUpdate. Each demographic is handled independently: an exception
		/// becomes an UnexpectedError result, so later demographics are still attempted.
		/// </summary>
		private void UpdateCrmFields(IServiceLocator serviceLocator, ContactsUpdateDetailType updateDetail, IBusinessObject targetGroupEntity)
		{
			var contactUpdateHandler = serviceLocator.Get<ILyrisContactUpdateHandler>();
			foreach (var demographicValue in updateDetail.Demographics)
			{
				LyrisSetFieldByDemographicValueResult result;
				try
				{
					result = contactUpdateHandler.SetCrmFieldByLyrisDemographicValue(demographicValue, targetGroupEntity);
				}
				catch (Exception ex)
				{
					// Only Outcome and Exception are set here, so CrmRecordUid and CrmField keep
					// their default values for the task and the log message.
					result = new LyrisSetFieldByDemographicValueResult
					{
						Outcome = LyrisSetFieldByDemographicValueOutcome.UnexpectedError,
						Exception = ex
					};
				}

				// The task is created before logging. If task creation throws, the log entry for
				// this demographic is skipped and the exception ends the whole message.
				CreateTaskForFieldUpdateIfNeeded(result, demographicValue, targetGroupEntity.Uid);
				LogSetDemographicResultIfNeeded(result, demographicValue, targetGroupEntity);
			}
		}

		/// <summary>
		/// The five rejection outcomes create a task carrying the record, target group, field and
		/// demographic value. UnexpectedError creates a task with only the record Uid. The
		/// remaining listed outcomes create no task. Any other outcome throws, and UpdateCrmFields
		/// does not catch it.
		/// </summary>
		private void CreateTaskForFieldUpdateIfNeeded(LyrisSetFieldByDemographicValueResult result, DemographicValueType demographicValue, RecordUid targetGroupUid)
		{
			var taskCreator = _services.Get<IRepLyrisTaskCreator>();
			switch (result.Outcome)
			{
				case LyrisSetFieldByDemographicValueOutcome.InvalidFormat:
				case LyrisSetFieldByDemographicValueOutcome.DeniedByFieldRights:
				case LyrisSetFieldByDemographicValueOutcome.InvalidCatalogValue:
				case LyrisSetFieldByDemographicValueOutcome.NotSupportedFieldDataType:
				case LyrisSetFieldByDemographicValueOutcome.CouldNotUpdateInDatabase:
					taskCreator.CreateForFailedFieldUpdate(result.CrmRecordUid, targetGroupUid, result.CrmField, demographicValue);
					break;

				case LyrisSetFieldByDemographicValueOutcome.UnexpectedError:
					taskCreator.CreateForUnexpectedErrorDuringFieldUpdate(result.CrmRecordUid);
					break;
				case LyrisSetFieldByDemographicValueOutcome.DemographicNotMapped:
				case LyrisSetFieldByDemographicValueOutcome.TargetGroupNotLinkedToActivityExecution:
				case LyrisSetFieldByDemographicValueOutcome.MappingPointsToIncompatibleInfoArea:
				case LyrisSetFieldByDemographicValueOutcome.Success:
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private void LogSetDemographicResultIfNeeded(LyrisSetFieldByDemographicValueResult result, DemographicValueType demographic, IBusinessObject targetGroupEntity)
		{
			var lyrisLogger = _services.Get<ILyrisLogger>();
			// The null checks substitute "unknown" (or RecordUid.Invalid for the entity) so that
			// every message can be formatted even when the result carries no CRM field, as for
			// results built in the catch of UpdateCrmFields.
			var demographicLyrisId = demographic != null ? demographic.ID : "unknown";
			var demographicValue = demographic != null ? demographic.Value : "unknown";
			var targetGroupUid = targetGroupEntity != null ? targetGroupEntity.Uid : RecordUid.Invalid;
			var fieldInfoAreaId = result.CrmField != null ? result.CrmField.InfoAreaId : "unknown";
			var fieldId = result.CrmField != null ? result.CrmField.FieldId.ToString() : "unknown";
			var dataType = result.CrmField != null ? result.CrmField.DataType.ToString() : "unknown";
			// DemographicNotMapped is silent, Success is logged at debug level, and every other
			// known outcome is a warning. Only InvalidFormat, CouldNotUpdateInDatabase and
			// UnexpectedError attach result.Exception.
			switch (result.Outcome)
			{
				case LyrisSetFieldByDemographicValueOutcome.TargetGroupNotLinkedToActivityExecution:
					lyrisLogger.Warning(string.Format("Could not propagate Lyris demographic update on CRM for Lyris demographic with id: {0} on target group {1} due to the fact that activity execution record was not found",
						demographicLyrisId, targetGroupUid));
					break;
				case LyrisSetFieldByDemographicValueOutcome.MappingPointsToIncompatibleInfoArea:
					lyrisLogger.Warning(string.Format("Could not propagate Lyris demographic update on CRM for Lyris demographic with id: {0} on target group {1} due to the fact that Lyris demographic is mapped to a field that belongs to an incompatible info area ({2})",
						demographicLyrisId, targetGroupUid, fieldInfoAreaId));
					break;
				case LyrisSetFieldByDemographicValueOutcome.InvalidFormat:
					lyrisLogger.Warning(string.Format("Could not propagate Lyris demographic update on CRM for Lyris demographic with id: {0} on target group {1} due to invalid format of demographic value: {2}",
						demographicLyrisId, targetGroupUid, demographicValue), result.Exception);
					break;
				case LyrisSetFieldByDemographicValueOutcome.DeniedByFieldRights:
					lyrisLogger.Warning(string.Format("Could not propagate Lyris demographic update on CRM for Lyris demographic with id: {0} on target group {1} due to not enough access rights",
						demographicLyrisId, targetGroupUid));
					break;
				case LyrisSetFieldByDemographicValueOutcome.InvalidCatalogValue:
					lyrisLogger.Warning(string.Format("Could not propagate Lyris demographic update on CRM for Lyris demographic with id: {0} on target group {1} due to the fact that Lyris demographic is mapped to the CRM catalog field with field number {2} of info area {3} and not a valid value for this field was provided ({4})",
						demographicLyrisId, targetGroupUid, fieldId, fieldInfoAreaId, demographicValue));
					break;
				case LyrisSetFieldByDemographicValueOutcome.NotSupportedFieldDataType:
					lyrisLogger.Warning(string.Format("Could not propagate Lyris demographic update on CRM for Lyris demographic with id: {0} on target group {1} due to the fact that Lyris demographic is mapped to a CRM field with incompatible data type ({2})",
						demographicLyrisId, targetGroupUid, dataType));
					break;
				case LyrisSetFieldByDemographicValueOutcome.CouldNotUpdateInDatabase:
					lyrisLogger.Warning(string.Format("Could not propagate Lyris demographic update on CRM for Lyris demographic with id: {0} on target group {1} because of failure occurred during updating the record in CRM database",
						demographicLyrisId, targetGroupUid), result.Exception);
					break;
				case LyrisSetFieldByDemographicValueOutcome.UnexpectedError:
					lyrisLogger.Warning(string.Format("Could not propagate Lyris demographic update on CRM for Lyris demographic with id: {0} on target group {1} due to unexpected error. Please review exception details",
						demographicLyrisId, targetGroupUid), result.Exception);
					break;
				case LyrisSetFieldByDemographicValueOutcome.Success:
					lyrisLogger.Debug(string.Format("Successfully updated CRM field with id {0} of CRM record {1} due to communicated update of corresponding demographic with id: {2} and value \"{3}\"",
						fieldId, result.CrmRecordUid, demographicLyrisId, demographicValue));
					break;
				case LyrisSetFieldByDemographicValueOutcome.DemographicNotMapped:
					break;
				default:
					throw new ArgumentOutOfRangeException("Outcome", result.Outcome, null);
			}
		}

		/// <summary>
		/// Returns silently when either argument is null; otherwise it hands the whole detail to
		/// the session's contact update handler.
		/// </summary>
		private static void ProcessDoubleOptins(IServiceLocator services, ContactsUpdateDetailType updateDetail)
		{
			if (services == null || updateDetail == null)
			{
				return;
			}

			var updateHandler = services.Get<ILyrisContactUpdateHandler>();
			updateHandler.HandleDoubleOptin(updateDetail);
		}
	}
}
