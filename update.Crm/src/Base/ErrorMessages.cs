/*
 * Registers handlers that turn two exception types into user-facing text, plus a table of messages
 * from the settings section named "ErrorMessages". Register does nothing when no error-messages
 * service is available. A business logic message is found through a chain: the exception's own
 * localized text, then a lookup by error code for core facilities, then the service's table by
 * error uid. A found message is filled from the exception's Data entries, and the raw exception
 * message is the last resort. An access-denied message gets the info area's label from the
 * database schema, and password-policy texts get their numeric limits from the session's password
 * policy.
 */
namespace update.Crm.Base
{
	using System;
	using System.Collections;
	using System.Globalization;
	using System.Linq;
	using global::update.Crm.Contracts;
	using global::update.Crm.Contracts.Events;
	using global::update.Crm.Core.Contracts;
	using global::update.Crm.Extensions;
	using global::update.Lib.Contracts;
	using global::update.Lib.Contracts.Exceptions;
	using global::update.Lib.Contracts.Services;
	using global::update.Lib.Extensions;
	using update.Crm.Base.Extensions;
	using update.Crm.Contracts.Exceptions;
	using update.Crm.Contracts.Schema;
	using ISession = update.Crm.Core.Contracts.ISession;

	internal static class ErrorMessages
	{
		public static void Register(IServiceLocator services)
		{
			var errorMessages = services.TryGet<IErrorMessagesService>();
			if (errorMessages == null) return;

			errorMessages.Add(typeof(DatabaseAccessDeniedException), DatabaseAccessDeniedExceptionMessageHandler);
			errorMessages.Add(typeof(BusinessLogicException), BusinessLogicExceptionErrorMessageHandler);
			errorMessages.Add(services.Get<IXmlSettingsProvider>().GetCrmBaseSection("ErrorMessages"));
		}

		private static string BusinessLogicExceptionErrorMessageHandler(IErrorMessagesService service, Exception ex, IServiceLocator services)
		{
			var exception = (BusinessLogicException)ex;

			var errorUid = exception.ErrorUid;
			var message = exception.LocalizedMessage;
			if (message == null)
			{
				// A null default means that non-core facilities, and core ones without a
				// localizer, come back null, so the service lookup below is tried next.
				message = GetMessage(exception, services, null);
			}
			if (message == null)
			{
				message = service.Get(errorUid, null);
			}
			if (message != null)
			{
				// Each Data entry becomes a named variable, with its key turned into a string, for
				// the FormatVar placeholders. Formatting only runs on a found message, so the
				// ex.Message fallback below stays as it is.
				var vars = exception.Data.Cast<DictionaryEntry>().ToDictionary((e) => e.Key.ToString(), (e) => e.Value);
				message = message.FormatVar(vars);
			}
			if (message == null)
			{
				message = ex.Message;
			}

			return message;
		}

		private static string GetMessage(BusinessLogicException exception, IServiceLocator services, string defaultMessage)
		{
			// This is a prefix test, so any facility whose name starts with this text, including
			// deeper sub-facilities, goes to the core lookup.
			if (exception.ErrorUid.Facility.StartsWith("update.Crm.Core", StringComparison.CurrentCulture))
			{
				return GetCoreMessage(exception, services, defaultMessage);
			}

			return defaultMessage;
		}

		private static string GetCoreMessage(BusinessLogicException exception, IServiceLocator services, string defaultMessage)
		{
			var localizer = services.TryGet<ILocalizer>();
			if (localizer == null) return null;

			// Each case appends a number to this prefix, so label1 + 14 gives the key
			// "TXT_changepw_text_14".
			const string label1 = "TXT_changepw_text_";

			var errorUid = exception.ErrorUid;
			var error = errorUid.Code;
			// Core codes are stored negated, so a Code of -n selects the ErrorCode member whose
			// value is n.
			var errorCode = (ErrorCode)(-error);
			switch (errorCode)
			{
				case ErrorCode.PasswordChangeRequiredMismatch:
				{
					return localizer.Translate(label1 + 14, defaultMessage);
				}
				case ErrorCode.PasswordChangeRequiredInvalid:
				{
					return localizer.Translate(label1 + 15, defaultMessage);
				}
				case ErrorCode.PasswordExpirationMaximumCycleLength:
				{
					var userManagerPasswordPolicy = GetUserPolicy(services, exception.Context as ChangePasswordEventArgs);
					// "?" stands in when no policy can be found. The lambda returns the same value
					// for every key, so every placeholder in the text gets the cycle length.
					var maximumCycleLength = userManagerPasswordPolicy == null ? "?" : userManagerPasswordPolicy.MaximumPasswordCycleLength.ToString(CultureInfo.InvariantCulture);

					var text = localizer.Translate(label1 + 16, defaultMessage);
					text = text.FormatVar(k => maximumCycleLength);

					return text;
				}
				case ErrorCode.PasswordExpirationMinimumCycleLength:
				{
					return localizer.Translate(label1 + 9, defaultMessage);
				}
				case ErrorCode.PasswordHistoryLength:
				{
					var userManagerPasswordPolicy = GetUserPolicy(services, exception.Context as ChangePasswordEventArgs);
					var historyLength = userManagerPasswordPolicy == null ? "?" : userManagerPasswordPolicy.PasswordHistoryLength.ToString(CultureInfo.InvariantCulture);

					var text = localizer.Translate(label1 + 10, defaultMessage);
					text = text.FormatVar(k => historyLength);

					return text;
				}
				case ErrorCode.PasswordPolicyCountSpecial:
				{
					return localizer.Translate(label1 + 11, defaultMessage);
				}
				case ErrorCode.PasswordPolicyCountDigit:
				{
					return localizer.Translate(label1 + 12, defaultMessage);
				}
				case ErrorCode.PasswordPolicyMinimumLength:
				{
					var userManagerPasswordPolicy = GetUserPolicy(services, exception.Context as ChangePasswordEventArgs);
					var minimumLength = userManagerPasswordPolicy == null ? "?" : userManagerPasswordPolicy.MinimumPasswordLength.ToString(CultureInfo.InvariantCulture);

					var text = localizer.Translate(label1 + 13, defaultMessage);
					text = text.FormatVar(k => minimumLength);

					return text;
				}
				default:
				{
					// Other codes take the session's own text for the raw, non-negated code, or
					// null when there is no core session.
					var coreSession = services.TryGet<ISession>();
					return coreSession != null
						? coreSession.GetErrorMessage(error)
						: null;
				}
			}
		}

		private static string DatabaseAccessDeniedExceptionMessageHandler(IErrorMessagesService errorMessages, Exception exception, IServiceLocator services)
		{
			var accessDeniedException = (DatabaseAccessDeniedException)exception;

			var infoAreaId = accessDeniedException.InfoAreaId;
			// When no label can be found, the raw info area id is shown instead.
			var infoAreaLabel = ToInfoAreaLabel(services, infoAreaId) ?? infoAreaId;

			var message = default(string);
			if (accessDeniedException.LocalizedMessage != null)
			{
				message = accessDeniedException.LocalizedMessage.FormatVar(infoAreaLabel);
			}
			else
			{
				// When a localizer exists, its translation of the generic access-denied key
				// replaces the service's result. The null check below then covers the case where
				// neither produced text.
				message = errorMessages.Get(accessDeniedException.ErrorUid, null);
				var localizer = services.TryGet<ILocalizer>();
				if (localizer != null)
				{
					message = localizer.Translate("TXT_error_text_18", null);
				}
				if (message == null)
				{
					// The English fallback carries a {0} placeholder, which FormatVar fills with
					// the label just like the other texts.
					message = accessDeniedException.Message + "\r\nAccess to info area '{0}' is denied.";
				}
				message = message.FormatVar(infoAreaLabel);
			}

			return message;
		}

		private static string ToInfoAreaLabel(IServiceLocator services, string infoAreaId)
		{
			// A null or empty id returns null, so the caller falls back to the id itself.
			if (string.IsNullOrEmpty(infoAreaId)) return null;

			try
			{
				var databaseSchema = services.TryGet<IDatabaseSchema>();
				if (databaseSchema != null)
				{
					return databaseSchema[infoAreaId].InfoAreaLabel;
				}
			}
			catch (Exception ex)
			{
				// Any failure from the schema lookup, such as an unknown id, becomes null, which
				// means "no label". Only state-corrupting exceptions propagate.
				if (ex.IsCorruptingState()) throw;
			}

			return null;
		}

		private static PasswordPolicy GetUserPolicy(IServiceLocator services, ChangePasswordEventArgs context)
		{
			var crmBaseSession = services.TryGet<ICrmBaseSession>();
			if (crmBaseSession == null) return null;

			// The policy without arguments is tried first. The per-user lookup is used only when
			// that one is null and the event arguments carry a user name.
			var passwordPolicy = crmBaseSession.GetPasswordPolicy();
			if (passwordPolicy == null && context != null) passwordPolicy = crmBaseSession.GetPasswordPolicy(context.UserName);

			return passwordPolicy;
		}
	}
}
