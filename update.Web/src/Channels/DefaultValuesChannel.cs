namespace update.Web.Channels
{
	using System;
	using System.CodeDom.Compiler;
	using System.Globalization;
	using System.Linq;
	using update.Configuration;
	using update.Crm.BusinessObjects;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.Exceptions;
	using update.Crm.Contracts.Formats;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Contracts.Services;
	using update.Crm.Contracts.Catalogs;
	using update.Crm.Core.Contracts;
	using update.Crm.Extensions;
	using update.Crm.Formats;
	using update.Lib;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Exceptions;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;
	using update.Lib.Logging;
	using update.Web.Base.Contracts;
	using update.Web.Base.Contracts.Channels;
	using update.Web.Base.Extensions;
	using update.Web.Extensions;
	using FieldAndValue = update.Crm.Core.Contracts.FieldAndValue;
	using ISession = update.Crm.Core.Contracts.ISession;

	/// <summary>
	/// Channel to read and write format default values.
	/// </summary>
	[Channel]
	public class DefaultValuesChannel : Channel
	{
		#region Write

		/// <summary>
		/// Adds the specified format to the current table.
		/// </summary>
		/// <param name="formatUid">Unique identifier consisting of info area identifier and record ID.</param>
		/// <param name="infoAreaId">Info area to apply default values to.</param>
		[ChannelMethod]
		public void Apply(RecordUid formatUid, string infoAreaId)
		{
			if (!formatUid.IsValid)
			{
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "'{0}' is not valid.", formatUid));
			}

			var format = Services.GetInfoAreaService(formatUid.InfoAreaId).Read<Format>(formatUid);
			if (format == null)
			{
				Messages.Write(Severity.Info, string.Format((string)Texts.Current.TXT_net_defaultvalues_text_3, formatUid), (string)Texts.Current.TXT_notifications_2, ShowMessageType.Temporary);
				return;
			}

			var fieldAndValues = format.ReadContents<DefaultValuesFormatBody>().Body.GetValues(this.Services);

			// Remove stored values where trigger default values are defined
			var coreDefaultValues = this.GetCoreDefaultValues(infoAreaId).ToDictionary(x => x.FieldId);

			fieldAndValues = fieldAndValues.Where(x => !coreDefaultValues.ContainsKey(x.FieldId)).ToArray();

			var command = this.Services.GetInfoAreaService(infoAreaId).CreateCommand<ISetDefaultValuesCommand>();
			command.FieldsAndValues = fieldAndValues.ToArray();
			command.CatalogValueEncoding = CatalogValueEncoding.FieldName;
			command.Execute();
		}

		/// <summary>
		/// Updates an existing default values format with the specified options.
		/// </summary>
		/// <param name="writer">Channel writer to collect replies from service.</param>
		/// <param name="formatUid">Default value format record identifier</param>
		/// <param name="options">Save default values format options.</param>
		[ChannelMethod]
		public void Update(IChannelWriter writer, RecordUid formatUid, SaveDefaultValuesOptions options)
		{
			if (options == null)
			{
				throw new ArgumentNullException("options");
			}

			var service = this.Services.Get<IFormatsService>();
			IFormatContents<DefaultValuesFormatBody> contents;
			var infoAreaService = this.Services.GetInfoAreaService("FT");
			if (formatUid.IsValid)
			{
				// Update existing default values format.
				var format = infoAreaService.Read<Format>(formatUid, 5, 2);
				if (format == null)
				{
					throw new RecordNotFoundException(formatUid);
				}

				contents = format.ReadContents<DefaultValuesFormatBody>();
				if (format.Lock && !contents.Header.User.Equals(CrmBaseSession.User.UserName) && !CrmBaseSession.User.IsSuperUser)
				{
					throw new AccessDeniedException(Texts.Current.TXT_error_text_92);
				}

				if (options.Name != null)
				{
					contents.Header.Name = options.Name;
				}
			}
			else
			{
				// Create new default values format.
				contents = service.CreateContents<DefaultValuesFormatBody>(FormatType.DefaultValues);
				contents.Header.User = CrmBaseSession.User.UserName;
				contents.Header.Name = options.Name;
			}

			var infoArea = this.Services.GetInfoAreaService(options.InfoAreaId);
			var values = from v in options.Values
						 where !string.IsNullOrEmpty(v.Value)
						 select new FieldAndValue
							 {
								 FieldId = infoArea.ToFieldId(v.Field),
								 Value = v.Value
							 };

			contents.Body.SetValues(this.Services, options.InfoAreaId, values);
			var writeResult = service.WriteContents(contents, false);
			if (writeResult.RecordId.IsValid)
			{
				// Read format.
				var format = infoAreaService.Read<Format>(writeResult.RecordId);
				if (format != null)
				{
					// Apply properties.
					format.Lock = options.Lock;
					format.Private = options.Private;
					format.Update();
				}
			}

			formatUid.RecordId = writeResult.RecordId;
			formatUid.Feed(writer);
		}

		#endregion

		#region Read

		/// <summary>
		/// Reads a default values format by name.
		/// </summary>
		/// <param name="writer">Channel writer to receive replies from service.</param>
		/// <param name="formatName">Name of default values format to read.</param>
		/// <param name="formatScope">Scope of formats.<br />Available values are User, Role and Global.</param>
		[ChannelMethod]
		public void Read(IChannelWriter writer, string formatName, FormatScope formatScope)
		{
			if (string.IsNullOrEmpty(formatName))
			{
				throw new ArgumentNullException("formatName");
			}

			var format = this.Services.Get<IFormatsService>().Read(FormatType.DefaultValues, formatName, formatScope);
			if (format == null)
			{
				return;
			}

			this.Read(writer, format);
		}

		/// <summary>
		/// Reads a default values format with specified record ID.
		/// </summary>
		/// <param name="writer">Channel writer to receive replies from service.</param>
		/// <param name="recordId">Record identifier of default values format to read.</param>
		[ChannelMethod]
		public void ReadByRecordId(IChannelWriter writer, RecordId recordId)
		{
			if (!recordId.IsValid)
			{
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "'{0}' is not valid.", recordId));
			}

			var format = this.Services.GetInfoAreaService("FT").Read<Format>(recordId);
			if (format == null)
			{
				return;
			}

			this.Read(writer, format);
		}

		/// <summary>
		/// Resets the current default values.
		/// </summary>
		/// <param name="infoAreaId">Info area to reset default values to.</param>
		[ChannelMethod]
		public void Reset(string infoAreaId)
		{
			try
			{
				var command = this.Services.GetInfoAreaService(infoAreaId).CreateCommand<IResetDefaultValuesCommand>();
				command.Execute();
			}
			catch (Exception exception)
			{
				Log.Current.Error(LogFacilities.Default, "Failed to reset current default values.", exception);
				Messages.Write(Severity.Info, string.Format((string)Texts.Current.TXT_net_defaultvalues_text_11, infoAreaId), (string)Texts.Current.TXT_notifications_3, ShowMessageType.Temporary);
			}
		}

		/// <summary>
		/// Reads the current default values.
		/// </summary>
		/// <param name="writer">Channel writer to receive replies from service.</param>
		/// <param name="infoAreaId">Info area to read default values from.</param>
		[ChannelMethod]
		public void ReadValues(IChannelWriter writer, string infoAreaId)
		{
			var command = this.Services.GetInfoAreaService(infoAreaId).CreateCommand<IReadDefaultValuesCommand>();
			command.CatalogValueEncoding = CatalogValueEncoding.FieldName;
			var values = command.Execute();

			writer.WriteArrayStart("defaultValues");
			foreach (var value in values)
			{
				value.Feed(writer);
			}

			writer.WriteArrayEnd();
		}
		#endregion

		/// <summary>
		/// Writes formats response nodes to writer.
		/// </summary>
		/// <param name="writer">Channel writer to receive replies from service.</param>
		/// <param name="format">Default values format to read.</param>
		private void Read(IChannelWriter writer, IBusinessObject format)
		{
			var contents = format.InfoArea.Services.Get<IFormatsService>().ReadContents<DefaultValuesFormatBody>(format.RecordId, null);
			var fieldAndValues = contents.Body.GetValues(this.Services);

			// Remove stored values where trigger default values are defined
			var coreDefaultValues = this.GetCoreDefaultValues(contents.Body.InfoAreaId).ToDictionary(x => x.FieldId);
			var storedAndTriggerDefaultValues = fieldAndValues.Where(x => !coreDefaultValues.ContainsKey(x.FieldId)).ToArray();

			format.Uid.Feed(writer, "formatUid");
			writer.Write("formatName", contents.Header.Name);
			writer.Write("private", contents.Header.Private);
			writer.Write("lock", contents.Header.Lock);
			writer.Write("infoAreaId", contents.Body.InfoAreaId);
			writer.WriteArrayStart("defaultValues");
			foreach (var fieldAndValue in storedAndTriggerDefaultValues)
			{
				fieldAndValue.Feed(writer);
			}

			foreach (var fieldAndValue in coreDefaultValues.Values)
			{
				fieldAndValue.Feed(writer);
			}

			writer.WriteArrayEnd();
		}
		/// <summary>
		/// Reads the default values from trigger.
		/// </summary>
		/// <param name="writer">Channel writer to receive replies from service.</param>
		/// <param name="infoAreaId">Info area to read default values from.</param>
		[ChannelMethod]
		public void ReadTriggerValues(IChannelWriter writer, string infoAreaId)
		{
			var values = this.GetCoreDefaultValues(infoAreaId);

			writer.WriteArrayStart("defaultValues");
			foreach (var value in values)
			{
				value.Feed(writer);
			}

			writer.WriteArrayEnd();
		}

		private FieldAndValue[] GetCoreDefaultValues(string infoAreaId)
		{
			var session = this.Services.Get<ISession>();
			if (session == null || session.DataModel == null)
			{
				return new FieldAndValue[0];
			}

			var infoAreaIndex = session.DataModel.GetInfoAreas(false).First(x => x.InfoAreaId == infoAreaId).InfoAreaIndex;
			return session.GetTriggerDefaultValues(infoAreaIndex);
		}

		/// <summary>
		/// Represents default values.
		/// </summary>
		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class SaveDefaultValuesOptions
		{
			/// <summary>
			/// Gets or sets the name of the default values.
			/// </summary>
			public string Name { get; set; }

			/// <summary>
			/// Gets or sets a value indicating whether the default values is private.
			/// </summary>
			public bool Private { get; set; }
			/// <summary>
			/// Gets or sets a value indicating whether the default values is locked.
			/// </summary>
			public bool Lock { get; set; }

			/// <summary>
			/// Gets or sets the default values info area identifier.
			/// </summary>
			public string InfoAreaId { get; set; }

			/// <summary>
			/// Gets or sets the columns and respective values that should be set.
			/// </summary>
			public CrudChannel.CrudWriteField[] Values { get; set; }
		}
	}
}
