/*
 * Validates call options and then either wraps them in a Call model or uses them to create a new
 * Contact record. Both paths reject null options and a missing or invalid Uid before doing
 * anything else.
 */
using System;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Mobile.Lib;
using update.Mobile.Models.Call;

namespace update.Mobile.Services
{
	using update.Configuration.Contracts;
	using update.Configuration.Extensions;
	using update.Crm.Contracts.Catalogs;
	using update.Crm.Contracts.Services;
	using update.Crm.Extensions;
	using update.Crm.Schema;
	using update.Lib.Extensions;
	using update.Mobile.Extensions;

	[Export(typeof(ICallService), Scope = "update/Session/CrmBase")]
	class CallService : ICallService
	{
		private readonly IServiceLocator _services;

		public CallService([NotNull] IServiceLocator services)
		{
			_services = services;
		}

		public Call CreateCallModel(CallOptions options)
		{
			if (options == null)
			{
				throw new ArgumentNullException("options");
			}

			// Uid is nullable, so the null check must come before reading Value; an invalid uid
			// stops the method before any model is built.
			if (options.Uid == null || !options.Uid.Value.IsValid)
			{
				throw new InvalidOperationException("Failed to create call model! The uid is null or invalid.");
			}

			return new Call(options);
		}

		public void CreateCallRecord(CallOptions options)
		{
			if (options == null)
			{
				throw new ArgumentNullException("options");
			}

			if (options.Uid == null || !options.Uid.Value.IsValid)
			{
				throw new InvalidOperationException("Failed to create call model! The uid is null or invalid.");
			}

			// The record template is applied to the fresh Contact before New is called, so its
			// settings are in place when the record is created under the link built from the Uid.
			var contact = new Contact(_services);

			BusinessObjects.ApplyRecordTemplate(contact, options.TemplateName, options.CopyUid, options.CopyFieldGroupName);

			contact.New(options.Uid.Value.AsLink());
		}
	}
}
