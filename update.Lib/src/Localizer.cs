/*
 * Resolves text ids to translations by asking each registered translator in turn. The translators
 * are gathered once, at construction, from the service factory registrations whose id starts with
 * "Translator/". Translate returns the first non-null answer, or the caller's default when no
 * translator has one.
 */
namespace update.Lib {
	using System;
	using System.Collections.Generic;
	using Contracts;
	using Contracts.Annotations;
	using Contracts.Services;
	using Extensions;

	using System.Linq;

	[Export(typeof(ILocalizer), Scope = "$local")]
	public sealed class Localizer : ILocalizer {
		private readonly IServiceLocator _services;
		private const string TranslatorPrefix = "Translator/";
		private readonly IList<ITranslator> _translators = new List<ITranslator>();

		public Localizer([NotNull] IServiceLocator services) {
			if (services == null) {
				throw new ArgumentNullException("services");
			}
			_services = services;
			InitTranslators();
		}

		public string Translate(string textId, string defaultTranslation) {
			foreach (var translator in _translators) {
				var value = translator.Translate(textId);
				if (value != null) {
					return value;
				}
			}
			return defaultTranslation;
		}

		/// <summary>
		/// This exposes the live list, so callers that add or remove translators change what
		/// Translate consults and in what order.
		/// </summary>
		public IList<ITranslator> Translators {
			get {
				return _translators;
			}
		}

		private void InitTranslators() {
			// Without a service factory the list stays empty, and Translate then returns the
			// default for every id.
			var factory = _services.TryGet<IServiceFactory>();
			if (factory == null) {
				return;
			}
			// The order of the factory's registrations decides which translator is asked first.
			foreach (var registration in factory.Registrations.Where(registration => registration.Id.ToString().StartsWith(TranslatorPrefix, StringComparison.CurrentCulture))) {
				_translators.Add(_services.Get<ITranslator>(registration.Id));
			}
		}
	}
}
