/*
 * Reads the blob of one record into either a Stream or an XmlWriter, with three event hub hooks
 * (PreReadBlob, ReadBlob, PostReadBlob) under "/InfoAreas/{id}/". Init must be called once before
 * Execute. Execute checks its preconditions and then runs OnPreExecute, ExecuteInternal and
 * OnPostExecute in that order, passing one ReadBlobEventArgs object through all three so that
 * handlers can redirect the output or replace the result. Each hook can let the read continue,
 * discard the result with SkipAction, or throw with Abort. The final value is kept in BlobInfo and
 * returned.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using update.Crm.Contracts;
using update.Crm.Contracts.Events;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Exceptions;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Crm.Contracts.InfoAreaServices;
using ExportAttribute=update.Lib.Contracts.ExportAttribute;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.InfoAreaServices
{
	[Export(typeof(IReadBlobCommand))]
	internal class ReadBlobCommand : IReadBlobCommand
	{
		#region Construction

		#endregion

		#region Events

		#endregion

		#region Properties

		/// <summary> @see IReadBlobCommand#InfoArea </summary>
		public IInfoAreaService InfoArea
		{
			get { return _infoArea; }
		}

		#endregion

		#region Methods

		/// <summary> @see IReadBlobCommand#Init </summary>
		public virtual void Init(IInfoAreaService infoArea)
		{
			if (infoArea == null)
				throw new ArgumentNullException("infoArea");
			if (_infoArea != null)
				throw new InvalidOperationException("This command has already been initialized.");

			_infoArea = infoArea;
		}

		/// <summary> @see IDisposable#Dispose </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary> @see IReadBlobCommand#Execute </summary>
		public virtual BlobInfo Execute()
		{
			// A valid record is required, and at most one output target may be set. If neither
			// target is set, nothing is read and the result is null.
			if (RecordId.IsInvalid)
				throw new InvalidOperationException("You need to specify a valid record in order to read a record.");
			if (OutputWriter != null && OutputStream != null)
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Both 'OutputStream' and 'OutputWriter' was specified when executing command {0}.", this));

			ReadBlobEventArgs args = OnPreExecute();

			// Any flow other than Normal ends the command early and skips both the read and the
			// post events. With Continue, this returns whatever BlobInfo the handler supplied;
			// with SkipAction, it returns null. When no PreReadBlob event exists, args is null and
			// execution goes ahead.
			if (args != null && args.ControlFlow != EventControlFlow.Normal)
				return BlobInfo;

			// args is passed by ref so that ExecuteInternal can create it when no pre event
			// exists. The same object then reaches PostReadBlob.
			BlobInfo = ExecuteInternal(ref args);
			OnPostExecute(args);

			return BlobInfo;
		}

		void ICommand.Execute()
		{
			Execute();
		}

		/// <summary> Disposes the instance. </summary>
		/// <param name="isDisposing"> Whether the object is being disposed, in which case not only unmanaged but also managed resources will be disposed of. </param>
		protected virtual void Dispose(bool isDisposing)
		{
			if (_isDisposed || !isDisposing)
				return;

			_infoArea = null;
			_isDisposed = true;
		}

		/// <summary>
		///   Called before the input is actually read allowing the command to be aborted or an alternative result to be returned.
		/// </summary>
		/// <returns> An object describing the state of the command. </returns>
		protected virtual ReadBlobEventArgs OnPreExecute()
		{
			if (PreExecute != null)
				PreExecute(this, EventArgs.Empty);

			ReadBlobEventArgs args = null;
			IEvent<ReadBlobEventArgs> e = _infoArea.Services.Get<IEventHub>().TryGetEvent<ReadBlobEventArgs>(
				string.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/PreReadBlob", InfoArea.InfoAreaId));

			// Without a registered event, no args object is created, and ExecuteInternal falls
			// back to the command's own OutputStream and OutputWriter.
			if (e == null)
				return null;

			// The args object is seeded with the current values, so a handler can read them, swap
			// the output targets or supply a BlobInfo itself.
			args = new ReadBlobEventArgs(_infoArea.Services)
			       	{
			       		BlobInfo = BlobInfo,
			       		OutputStream = OutputStream,
			       		OutputWriter = OutputWriter,
			       	};

			e.Raise(this, args);
			BlobInfo = args.BlobInfo;

			switch (args.ControlFlow)
			{
				case EventControlFlow.Normal:
					return args;

				case EventControlFlow.Continue:
					return args;

				case EventControlFlow.SkipAction:
					BlobInfo = null;
					return args;

				case EventControlFlow.Abort:
					throw new OperationAbortedException(
						string.Format(CultureInfo.CurrentCulture, "Command '{0}' was aborted by event handler 'PreReadBlob'.", GetType().Name));

				default:
					throw new NotSupportedException(
						string.Format(CultureInfo.CurrentCulture, "Control flow '{0}' is not supported by command '{1}'.",
						              args.ControlFlow, GetType().Name));
			}
		}

		/// <summary>
		///   Called after the blob has been read.
		/// </summary>
		protected virtual void OnPostExecute(ReadBlobEventArgs args)
		{
			IEvent<ReadBlobEventArgs> e = _infoArea.Services.Get<IEventHub>().TryGetEvent<ReadBlobEventArgs>(
				string.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/PostReadBlob", InfoArea.InfoAreaId));

			if (e != null)
			{
				// args is still null here only if neither PreReadBlob nor ReadBlob created it.
				if (args == null)
					args = new ReadBlobEventArgs(_infoArea.Services);

				// The handler sees the result of the read (or null after a SkipAction) and may
				// replace it; its value is copied back below.
				args.BlobInfo = BlobInfo;

				e.Raise(this, args);
				BlobInfo = args.BlobInfo;

				switch (args.ControlFlow)
				{
					case EventControlFlow.Normal:
						break;

					case EventControlFlow.Continue:
						break;

					case EventControlFlow.SkipAction:
						BlobInfo = null;
						break;

					case EventControlFlow.Abort:
						throw new OperationAbortedException(
							string.Format(CultureInfo.CurrentCulture, "Command '{0}' was aborted by event handler 'PostReadBlob'.",
							              GetType().Name));

					default:
						throw new NotSupportedException(
							string.Format(CultureInfo.CurrentCulture, "Control flow '{0}' is not supported by command '{1}'.",
							              args.ControlFlow, GetType().Name));
				}
			}

			// The plain ICommand event fires after the hub event and is not raised when a handler
			// aborts.
			if (PostExecute != null)
				PostExecute(this, EventArgs.Empty);
		}

		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
		private BlobInfo ExecuteInternal(ref ReadBlobEventArgs args)
		{
			try
			{
				using (IReadCursor cursor = CreateCursor())
				{
					Log log = Log.Current;
					if (log.IsLogged(LogFacilities.Database, LogLevel.Debug))
					{
						StringBuilder sb = new StringBuilder();
						sb.Append("ReadBlobCommand(");
						sb.Append(InfoArea.InfoAreaId);
						sb.Append(",RecordId='");
						sb.Append(RecordId.ToString());
						sb.Append("'");
						sb.Append(")");
						log.Info(LogFacilities.Database, sb.ToString());
					}

					cursor.Open();

					// The targets come from args when it exists, because a PreReadBlob handler may
					// have redirected the output.
					Stream outputStream = args != null ? args.OutputStream : OutputStream;
					XmlWriter outputWriter = args != null ? args.OutputWriter : OutputWriter;
					BlobInfo result = null;

					// A stream takes precedence over a writer. If both are null, result stays null
					// and the ReadBlob event below is not raised.
					if (outputStream != null)
						result = cursor.ReadBlob(RecordId.ToInt64(), outputStream);
					else if (outputWriter != null)
						result = cursor.ReadBlob(RecordId.ToInt64(), outputWriter);

					// The cursor is closed before the ReadBlob event, so handlers run without it
					// open.
					cursor.Close();

					if (result != null)
					{
						IEvent<ReadBlobEventArgs> e = _infoArea.Services.Get<IEventHub>().TryGetEvent<ReadBlobEventArgs>(
							string.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/ReadBlob", InfoArea.InfoAreaId));

						if (e == null)
							return result;

						if (args == null)
							args = new ReadBlobEventArgs(_infoArea.Services);

						// args is updated with the targets that were actually used, so the
						// ReadBlob and PostReadBlob handlers both see them.
						args.BlobInfo = result;
						args.OutputStream = outputStream;
						args.OutputWriter = outputWriter;
						e.Raise(this, args);
						result = args.BlobInfo;

						switch (args.ControlFlow)
						{
							case EventControlFlow.Normal:
								break;

							case EventControlFlow.Continue:
								break;

							case EventControlFlow.SkipAction:
								// The null result is returned and stored in BlobInfo by Execute.
								result = null;
								break;

							case EventControlFlow.Abort:
								throw new OperationAbortedException(
									string.Format(CultureInfo.CurrentCulture, "Command '{0}' was aborted by event handler 'ReadBlob'.",
									              GetType().Name));

							default:
								throw new NotSupportedException(
									string.Format(CultureInfo.CurrentCulture, "Control flow '{0}' is not supported by command '{1}'.",
									              args.ControlFlow, GetType().Name));
						}
					}

					return result;
				}
			}
			catch (Exception ex)
			{
				string message = string.Format(CultureInfo.CurrentCulture,
					"Failed to read the blob for a record from info area '{0}'.", InfoArea);
				ExceptionTools.ThrowIfTransformed(ex, message, this);
				// A plain throw keeps the original stack trace when ThrowIfTransformed returns
				// without throwing.
				throw;
			}
		}

		private IReadCursor CreateCursor()
		{
			// The cursor is limited to one record. SecureReadFlags is applied after the BlobInfo
			// flag is added, so it works on the combined flags.
			IReadCursor cursor = _infoArea.Services.Get<ISession>().CreateReadCursor(InfoArea.Schema.BaseInfoAreaIndex());
			cursor.Flags |= CursorFlags.BlobInfo;
			cursor.Flags = CursorTools.SecureReadFlags(cursor.Flags);
			cursor.MaxRecords = 1;

			return cursor;
		}

		#endregion

		#region Fields

		/// <summary>
		/// This field is set once by Init and cleared by Dispose, and every event lookup goes
		/// through its Services.
		/// </summary>
		private IInfoAreaService _infoArea;
		private bool _isDisposed;

		#endregion

		#region IReadBlobCommand Members

		/// <summary> @see IReadBlobCommand#RecordId </summary>
		public RecordId RecordId { get; set; }

		/// <summary> @see IReadBlobCommand#OutputStream </summary>
		public Stream OutputStream { get; set; }

		/// <summary> @see IReadBlobCommand#OutputWriter </summary>
		public XmlWriter OutputWriter { get; set; }

		/// <summary>
		///   The result of the read blob operation.
		/// </summary>
		public BlobInfo BlobInfo { get; set; }

		#endregion

		#region ICommand Members

		/// <summary> @see ICommand#PreExecute </summary>
		public event EventHandler PreExecute;

		/// <summary> @see ICommand#PostExecute </summary>
		public event EventHandler PostExecute;

		#endregion
	}
}
