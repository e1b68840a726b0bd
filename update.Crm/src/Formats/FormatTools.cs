/*
 * Builds a FormatContents<T> from an XML string: both arguments must be non-null, the new instance
 * is bound to the service locator first, and then it reads the XML itself.
 */
#pragma warning disable 1591
namespace update.Crm.Formats
{
	using System;

	using update.Crm.Contracts.Formats;

	using update.Lib.Contracts.Services;

	public static class FormatTools
	{
		public static FormatContents<T> ParseFormatContents<T>(IServiceLocator services, string xml) where T : class, IFormatBody, new()
		{
			if (services == null)
			{
				throw new ArgumentNullException("services");
			}

			if (xml == null)
			{
				throw new ArgumentNullException("xml");
			}

			var formatContents = new FormatContents<T>(services);
			formatContents.ReadXml(xml);

			return formatContents;
		}
	}
}
