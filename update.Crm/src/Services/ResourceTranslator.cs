/*
 * Turns text ids made of the prefix followed by an integer into resource strings. It tries the
 * session's string loader first and falls back to the application's.
 */
using System;
using update.Crm.Core.Contracts;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;
using IApplication = update.Crm.Core.Contracts.IApplication;

namespace update.Crm.Services {

	/// <summary>
	/// Translates text ids on the form "RTXT_1234" as resource identifiers.
	/// </summary>
	[Export(Name = "Translator/Resource", Scope = "$local")]
	public sealed class ResourceTranslator : ITranslator {

		#region Private variables

		readonly IServiceLocator _services;
		
		public const string ResourceTextIdPrefix = "RTXT_";

		#endregion
		
		#region Construction

		public ResourceTranslator(IServiceLocator services) {
			if(services == null)
				throw new ArgumentNullException("services");

			_services = services;
		}

		#endregion

		#region Methods

		public string Translate(string textId) {
			Requires.NotNull(textId, "textId");

			// Ids without the prefix are not resource ids and yield null. The prefix check uses a
			// culture-sensitive comparison.
			if(!textId.StartsWith(ResourceTextIdPrefix, StringComparison.CurrentCulture))
				return null;

			int index;
			// The text after the prefix becomes the resource index. For "RTXT_1234" this is 1234,
			// while "RTXT_" alone or "RTXT_12a" fails to parse and yields null.
			if(!int.TryParse(textId.Substring(ResourceTextIdPrefix.Length), out index))
				return null;
			
			// A registered session takes precedence. The application is consulted only when no
			// session is available, and null means neither was found.
			ISession session = _services.TryGet<ISession>();
			if(session != null)
				return session.LoadString(index);

			IApplication application = _services.TryGet<IApplication>();
			if(application != null)
				return application.LoadString(index);

			return null;
		}

		#endregion
	}
}
