#region

using System;
using System.Runtime.Serialization;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;

#endregion

namespace update.Crm.Contracts.Exceptions
{
	#region Link exceptions

	#region RecordNotFoundException

	/// <summary>
	/// Exception raised when a database record cannot be found; carries the RecordUid that was
	/// looked up when a constructor receives one.
	/// </summary>
	[Serializable]
	public class RecordNotFoundException : DatabaseException
	{
		#region Constructors

		public RecordNotFoundException()
			: base(ErrorUids.Database.RecordNotFound, "Record not found")
		{
		}

		public RecordNotFoundException(string errorMessage)
			: base(ErrorUids.Database.RecordNotFound, errorMessage)
		{
		}

		public RecordNotFoundException(string errorMessage, Exception ex)
			: base(ErrorUids.Database.RecordNotFound, errorMessage, ex)
		{
		}

		/// <summary>
		/// Overloads without a RecordUid leave RecordUid at its default value, so callers must not
		/// assume it is set.
		/// </summary>
		public RecordNotFoundException(RecordUid recordUid)
			: base(ErrorUids.Database.RecordNotFound, "Record not found")
		{
			RecordUid = recordUid;
		}

		public RecordNotFoundException(RecordUid recordUid, Exception ex)
			: base(ErrorUids.Database.RecordNotFound, "Record not found", ex)
		{
			RecordUid = recordUid;
		}

		public RecordNotFoundException(RecordUid recordUid, string message)
			: base(ErrorUids.Database.RecordNotFound, message)
		{
			RecordUid = recordUid;
		}

		/// <summary>
		/// Overloads taking an ErrorUid let derived types, such as LinkRecordNotFoundException,
		/// report their own error code while still carrying a RecordUid.
		/// </summary>
		public RecordNotFoundException(ErrorUid errorUid, RecordUid recordUid)
			: base(errorUid, "Record not found")
		{
			RecordUid = recordUid;
		}

		public RecordNotFoundException(ErrorUid errorUid, RecordUid recordUid, Exception ex)
			: base(errorUid, "Record not found", ex)
		{
			RecordUid = recordUid;
		}

		public RecordNotFoundException(ErrorUid errorUid, RecordUid recordUid, String errorMessage)
			: base(errorUid, errorMessage)
		{
			RecordUid = recordUid;
		}

		public RecordNotFoundException(ErrorUid errorUid, RecordUid recordUid, String errorMessage, Exception ex)
			: base(errorUid, errorMessage, ex)
		{
			RecordUid = recordUid;
		}

		public RecordNotFoundException(ErrorUid errorUid, string errorMessage)
			: base(errorUid, errorMessage)
		{
		}

		public RecordNotFoundException(ErrorUid errorUid, string errorMessage, Exception ex)
			: base(errorUid, errorMessage, ex)
		{
		}

		/// <summary>Serialization constructor</summary>
		protected RecordNotFoundException(SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
			// The key "RecordUid" must match the name written in GetObjectData, or deserialization
			// fails to find the value.
			RecordUid = (RecordUid) serializationInfo.GetValue("RecordUid", typeof (RecordUid));
		}

		#endregion

		#region Properties

		/// <summary>Gets the RecordUid for the RecordNotFoundException</summary>
		public RecordUid RecordUid { get; private set; }

		#endregion

		#region [Protected] GetObjectData

		/// <summary>Gets <see cref="SerializationInfo"/> with all information about the exception</summary>
		/// <param name="info">Represents information about the exception</param>
		/// <param name="context">Represents the context of the exception</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base data is written first so the base serialization constructor can read its
			// own values before this class reads RecordUid.
			base.GetObjectData(info, context);
			// Renaming this key breaks reading of exceptions serialized under the old name.
			info.AddValue("RecordUid", RecordUid);
		}

		#endregion
	}

	#endregion

	#region LinkRecordNotFoundException

	/// <summary><para><i>Exception indicating that a link record could not be found.</i></para>
	///  <para>This exception may be thrown by public methods. You should handle this exception
	/// in your code as this exception can be caused by user input</para></summary>
	[Serializable]
	public class LinkRecordNotFoundException : RecordNotFoundException
	{
		#region Constructors

		/// <summary>
		/// Constructors without a RecordUid pass RecordUid.Invalid instead of leaving the property
		/// at its default.
		/// </summary>
		public LinkRecordNotFoundException()
			: base(ErrorUids.Database.LinkRecordNotFound, RecordUid.Invalid, "Link record not found.")
		{
		}

		public LinkRecordNotFoundException(string message)
			: base(ErrorUids.Database.LinkRecordNotFound, RecordUid.Invalid, message)
		{
		}

		public LinkRecordNotFoundException(string message, Exception ex)
			: base(ErrorUids.Database.LinkRecordNotFound, RecordUid.Invalid, message, ex)
		{
		}

		public LinkRecordNotFoundException(RecordUid recordUid)
			: base(ErrorUids.Database.LinkRecordNotFound, recordUid, "Link record not found.")
		{
		}

		public LinkRecordNotFoundException(RecordUid recordUid, Exception ex)
			: base(ErrorUids.Database.LinkRecordNotFound, recordUid, "Link record not found.", ex)
		{
		}

		/// <summary>
		/// RecordUid is restored by the base serialization constructor, so nothing is read here.
		/// </summary>
		protected LinkRecordNotFoundException(SerializationInfo serializationInfo,
		                                      StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}

		#endregion
	}

	#endregion

	#endregion

	#region InvalidUserIdException

	#region LoginExpiredException

	/// <summary><para><i>Application exception indicating that a users login has expired.</i></para>
	/// <para>This is usually thrown by the <see cref="LoginProvider"/> and <see cref="SecurityContextKeeper"/>
	/// methods.</para>
	///<para>This exception may be thrown by public methods. You should handle this exception
	/// in your code as this exception can be caused by user input</para></summary>
	[Serializable]
	public class LoginExpiredException : InvalidLoginException
	{
		#region Constructors

		/// <summary><para><i>Constructor which takes no arguments.</i></para>
		/// <para>Prefer to use one of the derived constructors
		/// which return more detail for users</para></summary>
		public LoginExpiredException()
			: base(Core.Contracts.ErrorUids.Default.PasswordExpired, "Login expired")
		{
		}

		/// <summary><para><i>Constructor which takes a user presentable error message
		/// as a string.</i></para> <para>Prefer to use this constructor instead of
		/// <see cref="Exception(string)"/> because this allows the caller to pass
		/// multi-lingual text to display to end-users</para></summary>
		public LoginExpiredException(string errorMessage)
			: base(Core.Contracts.ErrorUids.Default.PasswordExpired, errorMessage)
		{
		}

		/// <summary><para><i>Constructor which takes a user presentable error and 
		/// an inner exception which resulted in the error occuring.</i></para>
		/// <para>Prefer to use this constructor instead of <see cref="Exception(string, Exception)"/>
		/// because this allows the caller to pass mulit-lingual text to display to
		/// end-users</para></summary>
		public LoginExpiredException(string errorMessage, Exception ex)
			: base(Core.Contracts.ErrorUids.Default.PasswordExpired, errorMessage, ex)
		{
		}

		/// <summary><para><i>Constructor which takes the user login and a user presentable
		/// error message as a string.</i></para> <para>Prefer to use this constructor instead of
		/// <see cref="Exception(string)"/> because this allows the caller to pass
		/// multi-lingual text to display to end-users</para></summary>
		public LoginExpiredException(string userName, string errorMessage)
			: base(Core.Contracts.ErrorUids.Default.PasswordExpired, errorMessage)
		{
			// UserName is only set by the overloads that take a user name; the others leave it
			// null.
			_userName = userName;
		}

		/// <summary><para><i>Constructor which takes a the user name, a user presentable error and 
		/// an inner exception which resulted in the error occuring.</i></para>
		/// <para>Prefer to use this constructor instead of <see cref="Exception(string, Exception)"/>
		/// because this allows the caller to pass mulit-lingual text to display to
		/// end-users</para></summary>
		public LoginExpiredException(string userName, string errorMessage, Exception ex)
			: base(Core.Contracts.ErrorUids.Default.PasswordExpired, errorMessage, ex)
		{
			_userName = userName;
		}

		/// <summary>Sentry serialization constructor</summary>
		/// <param name="serializationInfo"><see cref="SerializationInfo"/> used to store serialized data</param>
		/// <param name="streamingContext"><see cref="StreamingContext"/> of the message</param>
		protected LoginExpiredException(SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
			// Reads the "UserName" key written by GetObjectData; both names must stay in step.
			_userName = serializationInfo.GetString("UserName");
		}

		#endregion

		#region Public Properties and Indexers

		/// <summary>
		/// Readonly, so the user name is fixed once the constructor or deserialization has set it.
		/// </summary>
		private readonly string _userName;

		/// <summary><para><i>Gets the user name of the serialized exception</i></para>
		/// <b>Control parameters: </b><see cref="Exception(string)"/></summary>
		public string UserName
		{
			get { return _userName; }
		}

		#endregion

		#region Overriden methods

		/// <summary>Sentry serialization method</summary>
		/// <remarks>This is used to indicate what information about the object is to be serialized</remarks>
		/// <param name="info"><see cref="SerializationInfo"/> extracted from the message</param>
		/// <param name="context"><see cref="StreamingContext"/> of the message</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base state is stored before UserName, mirroring the order used by the
			// serialization constructor.
			base.GetObjectData(info, context);
			info.AddValue("UserName", _userName);
		}

		#endregion
	}

	#endregion

	#endregion

	#region Schema exceptions

	#region SchemaException

	/// <summary>
	/// Base type for schema errors; overloads without an ErrorUid use ErrorUids.Schema.Unspecified.
	/// </summary>
	[Serializable]
	public class SchemaException : CrmBaseException
	{
		#region Constructors

		/// <summary><para><i>Constructor which takes no arguments.</i></para>
		/// <para>Prefer to use one of the derived constructors
		/// which return more detail for users</para></summary>
		public SchemaException()
			: base(ErrorUids.Schema.Unspecified)
		{
		}

		/// <summary><para><i>Constructor which takes a known error type.</i></para>
		/// <para>Prefer to use this constructor instead of
		/// <see cref="Exception()"/></para></summary>
		public SchemaException(ErrorUid errorUid)
			: base(errorUid)
		{
		}

		/// <summary><para><i>Constructor which takes a user presentable error message
		/// as a string.</i></para> <para>Prefer to use this constructor instead of
		/// <see cref="Exception(string)"/> because this allows the caller to pass
		/// multi-lingual text to display to end-users</para></summary>
		public SchemaException(string errorMessage)
			: base(ErrorUids.Schema.Unspecified, errorMessage)
		{
		}

		/// <summary><para><i>Constructor which takes a known error type and a
		/// user presentable error message as a string.</i></para>
		/// <para>Prefer to use this constructor instead of
		/// <see cref="Exception()"/> or <see cref="Exception(string)"/>
		/// because this allows the caller to pass
		/// multi-lingual text to display to end-users</para></summary>
		public SchemaException(ErrorUid errorUid, string errorMessage)
			: base(errorUid, errorMessage)
		{
		}

		/// <summary><para><i>Constructor which takes a user presentable error and 
		/// an inner exception which resulted in the error occuring.</i></para>
		/// <para>Prefer to use this constructor instead of <see cref="Exception(string, Exception)"/>
		/// because this allows the caller to pass mulit-lingual text to display to
		/// end-users</para></summary>
		public SchemaException(string errorMessage, Exception ex)
			: base(ErrorUids.Schema.Unspecified, errorMessage, ex)
		{
		}

		/// <summary><para><i>Constructor which takes a known error type, a user presentable error and 
		/// an inner exception which resulted in the error occuring.</i></para>
		/// <para>Prefer to use this constructor instead of <see cref="Exception(string, Exception)"/>
		/// because this allows the caller to pass mulit-lingual text to display to
		/// end-users</para></summary>
		public SchemaException(ErrorUid errorUid, string errorMessage, Exception ex)
			: base(errorUid, errorMessage, ex)
		{
		}

		/// <summary>Serialization constructor</summary>
		/// <param name="serializationInfo"><see cref="SerializationInfo"/> used to store serialized data</param>
		/// <param name="streamingContext"><see cref="StreamingContext"/> of the message</param>
		protected SchemaException(SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}

		#endregion
	}

	#endregion

	#region UnknownFieldException

	/// <summary>
	/// Always reports ErrorUids.Schema.UnknownField, whichever constructor is used.
	/// </summary>
	[Serializable]
	public class UnknownFieldException : SchemaException
	{
		#region Constructors

		/// <summary><para><i>Constructor which takes no arguments.</i></para>
		/// <para>Prefer to use one of the derived constructors
		/// which return more detail for users</para></summary>
		public UnknownFieldException()
			: base(ErrorUids.Schema.UnknownField)
		{
		}

		/// <summary><para><i>Constructor which takes a user presentable error message
		/// as a string.</i></para> <para>Prefer to use this constructor instead of
		/// <see cref="Exception(string)"/> because this allows the caller to pass
		/// multi-lingual text to display to end-users</para></summary>
		public UnknownFieldException(string message)
			: base(ErrorUids.Schema.UnknownField, message)
		{
		}

		/// <summary><para><i>Constructor which takes a user presentable error and 
		/// an inner exception which resulted in the error occuring.</i></para>
		/// <para>Prefer to use this constructor instead of <see cref="Exception(string, Exception)"/>
		/// because this allows the caller to pass mulit-lingual text to display to
		/// end-users</para></summary>
		public UnknownFieldException(string message, Exception innerEx)
			: base(ErrorUids.Schema.UnknownField, message, innerEx)
		{
		}

		/// <summary>Serialization constructor</summary>
		protected UnknownFieldException(
			SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}

		#endregion
	}

	#endregion

	#region UnknownInfoAreaException

	/// <summary>
	/// Always reports ErrorUids.Schema.UnknownInfoArea, whichever constructor is used.
	/// </summary>
	[Serializable]
	public class UnknownInfoAreaException : SchemaException
	{
		#region Constructor

		/// <summary><para><i>Constructor which takes no arguments.</i></para>
		/// <para>Prefer to use one of the derived constructors
		/// which return more detail for users</para></summary>
		public UnknownInfoAreaException()
			: base(ErrorUids.Schema.UnknownInfoArea)
		{
		}

		/// <summary><para><i>Constructor which takes a user presentable error message
		/// as a string.</i></para> <para>Prefer to use this constructor instead of
		/// <see cref="Exception(string)"/> because this allows the caller to pass
		/// multi-lingual text to display to end-users</para></summary>
		public UnknownInfoAreaException(string message)
			: base(ErrorUids.Schema.UnknownInfoArea, message)
		{
		}

		/// <summary><para><i>Constructor which takes a user presentable error and 
		/// an inner exception which resulted in the error occuring.</i></para>
		/// <para>Prefer to use this constructor instead of <see cref="Exception(string, Exception)"/>
		/// because this allows the caller to pass mulit-lingual text to display to
		/// end-users</para></summary>
		public UnknownInfoAreaException(string message, Exception innerEx)
			: base(ErrorUids.Schema.UnknownInfoArea, message, innerEx)
		{
		}

		/// <summary>Serialization constructor</summary>
		/// <param name="serializationInfo"><see cref="SerializationInfo"/> extracted from the message</param>
		/// <param name="streamingContext"><see cref="StreamingContext"/> of the message</param>
		protected UnknownInfoAreaException(
			SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}

		#endregion
	}

	#endregion

	#endregion
}
