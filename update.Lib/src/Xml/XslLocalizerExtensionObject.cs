/*
 * Wraps an ILocalizer so it can be exported as an XSL report extension, with Translate calls
 * forwarded to it. The constructor rejects null, so Localizer is never null.
 */
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;


// ReSharper disable once CheckNamespace
namespace update.Lib.Xml
{
	[Export(Name = "ReportExtensions/Localizer", Scope = "$transient")]
	public sealed class XslLocalizerExtensionObject
	{
		readonly ILocalizer _localizer;

		
		public XslLocalizerExtensionObject([NotNull] ILocalizer localizer)
		{
			if (localizer == null)
				throw new System.ArgumentNullException("localizer");

			_localizer = localizer;
		}


		public ILocalizer Localizer
		{
			get
			{
				return _localizer;
			}
		}

		public string Translate(string textId, string defaultTranslation)
		{
			return this.Localizer.Translate(textId, defaultTranslation);
		}

		public string Translate(string textId)
		{
			// Passes null as the default, which leaves the result for an unknown id to the
			// localizer.
			return this.Localizer.Translate(textId, null);
		}
	}
}
