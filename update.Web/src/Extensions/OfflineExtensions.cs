/*
 * Writes the offline client settings as a 'settings' element, with the machine role enum written
 * as its name and the server URL under the key 'offlineServerUrl'.
 */
using update.Web.Base.Contracts.Channels;
using update.Web.Contracts.Offline;

namespace update.Web.Extensions
{
	internal static class OfflineExtensions
	{
		public static void Feed(this IOfflineClientSettings settings, IChannelWriter writer)
		{
			writer.WriteElementStart("settings");
			writer.Write("machineRole", settings.ThisMachinesRole.ToString());
			writer.Write("commonClientUrl", settings.CommonClientUrl);
			writer.Write("hideOnlineLink", settings.HideOnlineLink);
			writer.Write("offlineServerUrl", settings.ServerUrl);
			writer.WriteElementEnd();
		}
	}
}
