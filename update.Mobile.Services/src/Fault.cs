using System;
using System.Collections;
using System.Linq;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Exceptions;

namespace update.Mobile.Services
{
	/// <summary>
	/// Holds fault information.
	/// </summary>
	public class Fault
	{
		/// <summary>Initializes a new instance of the <see cref="Fault"/> class.</summary>
		public Fault()
		{
			// Defaults apply to every constructor; -1 for Code and FieldId means no specific code
			// or field.
			Domain = "ServerError";
			Severity = "Error";
			Code = -1;
			FieldId = -1;
		}

		/// <summary>Initializes a new instance of the <see cref="Fault"/> class.</summary>
		public Fault(int code, string details, string userText, string additionalInfo)
			: this()
		{
			Code = code;
			Details = details;
			Text = userText;
			// Text and UserText both start as the user text, so either one can be shown.
			UserText = userText;
			AdditionalInfo = additionalInfo;
		}

		/// <summary>Initializes a new instance of the <see cref="Fault"/> class.</summary>
		public Fault(Exception ex) : this()
		{
			// Text starts as the raw exception message; the localized message may replace it
			// below.
			Text = ex.Message;

			#region CoreException
			var coreException = ex as CoreException;
			if (coreException != null)
			{
				Code = coreException.ErrorCode;
				UserData = coreException.Data;
				// For a core exception, UserText is the first segment in square brackets of the
				// raw message. For example, "Failed [Name required] x" gives "Name required". This
				// happens before Text can be replaced by the localized message.
				if (Text.Contains('['))
				{
					var args = Text.Split('[');
					if (args.Length > 1)
					{
						var bracketParts = args[1].Split(']');
						// With no closing bracket, the whole rest of the message after "[" becomes
						// UserText.
						UserText = bracketParts[0];
					}
				}
				if (!String.IsNullOrEmpty(coreException.LocalizedMessage))
					Text = coreException.LocalizedMessage;
			}
			#endregion
			#region BusinessLogicException
			else
			{
				var blEx = ex as BusinessLogicException;
				if (blEx != null && !String.IsNullOrEmpty(blEx.LocalizedMessage))
					Text = blEx.LocalizedMessage;
			}
			#endregion

			// Falls back to Text, so UserText is never left empty when the message has content.
			if (String.IsNullOrEmpty(UserText))
				UserText = Text;
	
			if (ex.InnerException != null)
				ParentError = new Fault(ex.InnerException);
			// Details holds the stack trace, which is null for an exception that was never thrown.
			Details = ex.StackTrace;
		}

		#region Domain
		/// <summary>Gets or sets the fault domain.</summary>
		public string Domain { get; set; }
		#endregion

		#region Severity
		/// <summary>Gets or sets the severity.</summary>
		public string Severity { get; set; }
		#endregion

		#region UserText
		/// <summary>Gets or sets the user text.</summary>
		public string UserText { get; set; }
		#endregion

		#region Text
		/// <summary>Gets or sets the text.</summary>
		public string Text { get; set; }
		#endregion

		#region Code
		/// <summary>Gets or sets the code.</summary>
		public int Code { get; set; }
		#endregion

		#region RecordIdentification
		/// <summary>Gets or sets the error record identification string.</summary>
		public string RecordIdentification { get; set; }
		#endregion

		#region Details
		/// <summary>Gets or sets the details.</summary>
		public string Details { get; set; }
		#endregion

		#region AdditionalInfo
		/// <summary>Gets or sets the additional info.</summary>
		public string AdditionalInfo { get; set; }
		#endregion

		#region FieldId
		/// <summary>Gets or sets the field ID.</summary>
		public int FieldId { get; set; }
		#endregion

		#region ParentError
		/// <summary>Gets or sets the parent error.</summary>
		public Fault ParentError { get; set; }
		#endregion

		#region UserData
		/// <summary>Gets or sets the user data.</summary>
		public IDictionary UserData { get; set; }
		#endregion
	}
}
