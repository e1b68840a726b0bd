using System;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Options to be passed with the <see cref="IDirectoryService.ReadFormat(Update.Crm.Contracts.FormatUid,Update.Crm.Contracts.Services.FormatReadOptions)"/>
	/// </summary>
	public class FormatReadOptions
	{
		/// <summary>
		/// Read-only default instance
		/// </summary>
		public static FormatReadOptions Default
		{
			// Shared instance; its setters throw, so callers must create a new instance to change
			// any option.
			get { return _default; }
		}

		/// <summary>
		/// IsReadOnly is set by the object initializer, which runs before any other code can see
		/// the instance.
		/// </summary>
		private static readonly FormatReadOptions _default = new FormatReadOptions { IsReadOnly = true };

		private bool _formatForPrinting;
		private bool _useCoreFieldIds;
		private bool _bypassPrivateCheck;

		/// <summary>
		/// Gets a value indicating whether this object is read-only
		/// </summary>
		public bool IsReadOnly { get; private set; }

		/// <summary>Gets or sets a bool value indicating whether private info areas should be visible in
		/// this print format. This property defaults to false.</summary>
		/// <remarks>If this is set to false, private info areas will be visible even if the <see cref="FormatForPrinting"/>
		/// flag is set.</remarks>
		public bool BypassPrivateCheck
		{
			get { return _bypassPrivateCheck; }
			set
			{
				// Setting a value on the read-only instance throws InvalidOperationException.
				if (IsReadOnly)
				{
					throw new InvalidOperationException("This object is readonly.");
				}
				_bypassPrivateCheck = value;
			}
		}

		/// <summary>Gets or sets a bool value indicating whether the <b>Format</b> is prepared for printing,
		/// i.e <c>RecordFormat.FormatForPrinting</c> is set to <c>true</c>. The default is <c>false</c>.</summary>
		public bool FormatForPrinting
		{
			get { return _formatForPrinting; }
			set
			{
				// Same read-only guard as BypassPrivateCheck.
				if (IsReadOnly)
				{
					throw new InvalidOperationException("This object is readonly.");
				}
				_formatForPrinting = value;
			}
		}

		/// <summary>Gets or sets a bool value indicating whether the core fields are to be returned
		/// as CoreFieldIds defaults to false, in which case core fields are returned as normal
		/// FieldIds</summary>
		public bool UseCoreFieldIds
		{
			get { return _useCoreFieldIds; }
			set
			{
				// Same read-only guard as BypassPrivateCheck.
				if (IsReadOnly)
				{
					throw new InvalidOperationException("This object is readonly.");
				}
				_useCoreFieldIds = value;
			}
		}

		/// <summary>Gets or sets the buffer size to be used in the BusinessObjectService implementation
		/// </summary>
		/// <remarks>This parameter is ignored in <see cref="Format.ReadFormatFields(int)"/> because
		/// reading data from database is always done with a tree (foreach+yield) query in an attempt
		/// to reduce memory consumption</remarks>
		public int BufferSize
		{
			get { return _bufferSize; }
			set
			{
				// Same read-only guard; no range check is made on the size.
				if (IsReadOnly)
				{
					throw new InvalidOperationException("This object is readonly.");
				}
				_bufferSize = value;
			}
		}

		/// <summary>
		/// Default buffer size of 5000, which is also what Default carries.
		/// </summary>
		private int _bufferSize = 5000;
	}
}
