/*
 * Adds the master and serial contact flags as plain fields to an element the caller has already
 * opened; it opens no element of its own.
 */
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.Services;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Extensions
{
	public static class RecurrenceInfoExtensions
	{
		public static void Feed(this RecurrenceInfo info, IChannelWriter writer)
		{
			writer.Write("isMasterContact", info.IsMasterContact);
			writer.Write("isSerialContact", info.IsSerialContact);
		}
	}
}
