/*
 * Exposes a remoting method that asks the auto-update service which updates apply to the caller's
 * product versions. Each returned entry gets an application-relative download link.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Server.Contracts;
using update.Web.Base.Contracts.Channels;

namespace update.Server.Web.Channels
{
	/// <summary>
	/// A remoting channel to access the auto-update service
	/// </summary>
	[Channel]
	public class AutoUpdateChannel : Channel
	{
		/// <summary>
		/// Returns a list of available updates for the specified product versions and the url to a download location.
		/// </summary>
		/// <param name="existingVersions">The product versions to check for updates.</param>
		/// <returns>A list of <see cref="AutoUpdateInfo"/> structures for each version.</returns>
		[ChannelMethod]
		public IList<AutoUpdateInfo> GetUpdates(IList<AutoUpdateInfo> existingVersions)
		{
			var downloads = GetService<IAutoUpdateService>().GetUpdates(existingVersions);


			// Product and version are escaped with Uri.EscapeDataString, so a product such as
			// "A&B" becomes "A%26B" and cannot split the query string. Entries are changed in
			// place and the service's list is returned as is.
			foreach (var item in downloads)
				item.Url = string.Format(CultureInfo.InvariantCulture,
				                         "~/crm/AutoUpdateDownload.aspx?product={0}&version={1}",
				                         Uri.EscapeDataString(item.Product), Uri.EscapeDataString(item.VersionString));

			return downloads;
		}
	}
}
