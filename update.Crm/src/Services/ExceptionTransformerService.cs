using System;
using System.Diagnostics;
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ErrorUids = update.Crm.Core.Contracts.ErrorUids;

namespace update.Crm.Services
{
	/// <summary>
	/// Internal service (can be accessed via ServiceLocator). Transforms exceptions into business specific exceptions. 
	/// </summary>
	/// <remarks>Add transformation methods inside <c>TransformException</c> in case 
	/// you need to transform a specific core exception into another exception/business exception.</remarks>
	[Export(typeof(IExceptionTransformerService), Scope = "update/Application/CrmBase")]
	internal class ExceptionTransformerService : IExceptionTransformerService
	{
		#region IExceptionTransformerService Members

		/// <summary>
		/// Transforms the exception and returns the business exception.
		/// </summary>
		/// <param name="services">Access to services.</param>
		/// <param name="toTransform">Exception to transform.</param>
		/// <param name="message">The message that should be used to construct the exception.</param>
		/// <param name="context">An exception may contain some context information. This is very useful, e.g.
		/// if you catch a <see cref="AccessDeniedException"/> and it was thrown due to a 'document starvation'. The
		/// context might then contain a record reference. Normally the exception doesn't contain this information,
		/// so you can use the context to transport this information.</param>
		/// <returns>If given exception is no core exception then you get back the same exception as given.
		/// If it is a core exception and a transformation rule fits, you may get a business exception.</returns>
		public Exception TransformException(
			IServiceLocator services,
			Exception toTransform,
			string message,
			object context)
		{
			// A null input gives null back, so callers can pass a caught exception through without
			// checking it first.
			if (toTransform == null)
			{
				return null;
			}

			var ce = toTransform as CoreException;
			if (ce != null)
			{
				// Looking up the localized message is best effort; a failure here must not hide
				// the original exception being transformed.
				try
				{
					if (services != null)
					{
						IErrorMessagesService errorMessagesService = services.TryGet<IErrorMessagesService>();
						if (errorMessagesService != null)
						{
							ce.LocalizedMessage = errorMessagesService.Get(ce);
						}
					}
				}
				catch (Exception)
				{
					// Ignore silently. This code is *only* a fallback and nice to have.
				}
				// Core exceptions always pass through TransformCoreException, which returns the
				// same exception when no rule fits.
				return TransformCoreException(ce, message, context);
			}

			var te = toTransform as TypeLoadException;
			if (te != null)
			{
				// If we cannot invoke code in crmCore from the db client, we get here.
				const string Name = "update.Crm.Core.";
				// Only type-load failures for types in the core namespace are reported as a
				// version mismatch; all others are returned unchanged.
				if (te.TypeName.IndexOf(Name, StringComparison.Ordinal) == 0)
				{
					return TransformCoreVersionMismatchException(te, message, context);
				}
			}

			return toTransform;
		}

		#endregion

		#region Private members

		private static Exception TransformCoreException(CoreException toTransform, string message, object context)
		{
			switch (toTransform.ErrorCode)
			{
				// These codes are database access denials; the info area is taken from the
				// context, since the error code does not carry it.
				case -1024:
				case -1023:
				case -1022:
				case -1021:
				case -1020:
				case -31:
				{
					var denied = new DatabaseAccessDeniedException(
						ErrorUids.FromCoreErrorCode(toTransform.ErrorCode),
						message,
						ContextToInfoAreaId(context),
						toTransform)
					{
						LocalizedMessage = toTransform.LocalizedMessage
					};
					// The context text is attached only when a context exists, so denied.Context
					// stays unset otherwise.
					if (context != null)
					{
						denied.Context = context.ToString();
					}
					return denied;
				}

				case -25:
				{
					return new AccessDeniedException(ErrorUids.FromCoreErrorCode(toTransform.ErrorCode), message, toTransform)
					{
						LocalizedMessage = toTransform.LocalizedMessage
					};
				}

				// Unlike the other login cases, -17 and -13 carry no error uid or localized
				// message, only the caller's message.
				case -17:
				case -13:
				{
					return new InvalidLoginException(message, toTransform);
				}

				case -66:
				{
					return new InvalidLoginException(ErrorUids.FromCoreErrorCode(toTransform.ErrorCode), message, toTransform);
				}

				case -19:
				{
					// The user name is known only when the context is a UserLoginRequest;
					// otherwise the placeholder "??" stands in for it.
					var loginRequest = context as UserLoginRequest;
					string userName = loginRequest != null ? loginRequest.Username : "??";
					return new LoginExpiredException(userName, message, toTransform)
					{
						LocalizedMessage = toTransform.LocalizedMessage
					};
				}

				case -62:
				case -61:
				case -60:
				{
					// Here the core's own message is used instead of the caller's message.
					return new InvalidLoginException(
						ErrorUids.FromCoreErrorCode(toTransform.ErrorCode),
						toTransform.Message,
						toTransform)
					{
						LocalizedMessage = toTransform.LocalizedMessage
					};
				}

				case -11:
				{
					return new AccessDeniedException(
						ErrorUids.FromCoreErrorCode(toTransform.ErrorCode),
						message ?? "The use has been automatically signed out. Reasons can be a system lock or an expired session.",
						toTransform)
					{
						LocalizedMessage = toTransform.LocalizedMessage
					};
				}

				case -113:
				case -112:
				case -111:
				case -110:
				case -109:
				case -108:
				case -107:
				case -106:
				{
					return new PasswordException(ErrorUids.FromCoreErrorCode(toTransform.ErrorCode), message ?? "Failed to change the password.")
					{
						LocalizedMessage = toTransform.LocalizedMessage,
						Context = context
					};
				}
			}

			// Codes below -10000 encode an info area index in their last four digits; -10012 gives
			// index 12, which is then mapped to an info area id.
			if (toTransform.ErrorCode < -10000)
			{
				int infoAreaIndex = Math.Abs(toTransform.ErrorCode) % 10000;
				// An unknown index is shown as "#" plus the number, for example "#12".
				string infoAreaId = SchemaTools.ToInfoAreaIdOrDefault(infoAreaIndex)
				                    ?? string.Format(CultureInfo.InvariantCulture, "#{0}", infoAreaIndex);

				var denied = new DatabaseAccessDeniedException(ErrorUids.FromCoreErrorCode(toTransform.ErrorCode), message, infoAreaId, toTransform)
					{
						LocalizedMessage = toTransform.LocalizedMessage
					};
				if (context != null)
				{
					denied.Context = context.ToString();
				}
				return denied;
			}

			return toTransform;
		}

		private static string ContextToInfoAreaId(object context)
		{
			// "?" marks a missing context, while null means a context was given but its type is
			// not recognised.
			if (context == null)
			{
				return "?";
			}

			var recordRef = context as RecordReference;
			if (recordRef != null)
			{
				return SchemaTools.ToInfoAreaIdOrDefault(recordRef.InfoAreaIndex)
				       ?? string.Format(CultureInfo.InvariantCulture, "#{0}", recordRef.InfoAreaIndex);
			}

			var businessObject = context as update.Crm.Contracts.BusinessObjects.IBusinessObject;
			if (businessObject != null)
			{
				return businessObject.InfoArea.InfoAreaId;
			}

			var cmd = context as update.Crm.Contracts.InfoAreaServices.IInfoAreaCommand;
			if (cmd != null)
			{
				return cmd.InfoArea.InfoAreaId;
			}

			if (context is RecordUid)
			{
				return ((RecordUid)context).InfoAreaId;
			}

			return null;
		}

		/// <summary>
		/// Transforms client errors on TypeLoadErrors to something human-readable.
		/// </summary>
		/// <param name="exception">THe exception to transform.</param>
		/// <param name="message">The message to prepend.</param>
		/// <param name="context">The context, if any given.</param>
		/// <returns>A new exception.</returns>
		private static Exception TransformCoreVersionMismatchException(Exception exception, string message, object context)
		{
			// The caller's message, when present, goes first, followed by a blank line before the
			// mismatch text.
			message = string.IsNullOrEmpty(message) ? string.Empty : message + "\r\n\r\n";

			message += "It appears there is a version mismatch between this application and the CRM.core components!\r\n" +
			           "The CRM.core components are either too old or too new.";

			// Without a TargetSite there is no assembly to read the core version from, so the
			// message leaves out the versions.
			if (exception.TargetSite == null)
			{
				return new BusinessLogicException(update.Crm.Contracts.ErrorUids.Default.CoreVersionMismatch, message, exception)
				{
					Context = context
				};
			}

			Version clientVersion = typeof (CrmBaseApplication).Assembly.GetName().Version;
			// The core version is the product version of the file for the assembly that threw, not
			// of this application's assembly.
			string coreVersion = FileVersionInfo.GetVersionInfo(exception.TargetSite.Module.Assembly.Location).ProductVersion;

			message += string.Format(
				CultureInfo.InvariantCulture,
				"\r\nApplication version {0}\r\n" + "CRM.core version    {1}",
				clientVersion,
				coreVersion);

			return new BusinessLogicException(update.Crm.Contracts.ErrorUids.Default.CoreVersionMismatch, message, exception)
			{
				Context = context
			};
		}

		#endregion
	}
}
