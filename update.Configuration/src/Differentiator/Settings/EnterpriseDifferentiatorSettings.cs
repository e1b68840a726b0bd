/*
 * Enabled returns the negation of the constructor flag, so filtering runs only when that flag is
 * false.
 */
namespace update.Configuration.Differentiator.Settings {
	public class EnterpriseDifferentiatorSettings : IDifferentiatorProviderSettings {
		private readonly bool _isEnterprise;

		public EnterpriseDifferentiatorSettings(bool isEnterprise) {
			_isEnterprise = isEnterprise;
		}

		public bool Enabled { get { return !_isEnterprise; } }
	}
}
