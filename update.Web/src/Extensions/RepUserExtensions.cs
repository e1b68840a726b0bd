/*
 * Writes rep descriptors to a channel writer. For a null collection, the collection overload
 * writes a null under the given name. It skips null entries and feeds each remaining rep as a
 * RepDescriptorBase element.
 */
using System.Collections.Generic;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Services;
using update.Web.Base.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Lib.Extensions;
using update.Crm.Contracts.Catalogs;

namespace update.Web.Extensions
{
	internal static class RepUserExtensions
	{
		public static void Feed(this IEnumerable<update.Crm.Contracts.IRepDescriptorBase> reps, IChannelWriter writer, string @namespace)
		{
			if (reps == null)
			{
				writer.WriteNull(@namespace);
				return;
			}
			writer.WriteArrayStart(@namespace);
			foreach (update.Crm.Contracts.IRepDescriptorBase rep in reps)
			{
				if (rep != null)
				{
					rep.Feed(writer, "RepDescriptorBase");
				}
			}
			writer.WriteArrayEnd();
		}

		public static void Feed(this update.Crm.Contracts.IRepDescriptorBase rep, IChannelWriter writer, string @namespace)
		{
			writer.WriteElementStart(@namespace);
			// Group is checked first, then resource; any other descriptor, including a user
			// descriptor, gets type Unknown, written as an integer.
			RepUserType type = RepUserType.Unknown;
			update.Crm.Contracts.IRepGroupDescriptor grp = rep as update.Crm.Contracts.IRepGroupDescriptor;
			if (grp != null)
			{
				type = RepUserType.Group;
			}
			else if (rep is update.Crm.Contracts.IRepResourceDescriptor)
			{
				type = RepUserType.Resource;
			}

			writer.Write("repId", rep.RepId);
			writer.Write("type", (int)type);
			writer.Write("name", rep.Name);
			// Ids are written only when positive and booleans only when true, so zero ids and
			// false flags are absent.
			if (rep.OrgGroupId > 0)
			{
				writer.Write("orgGroupId", rep.OrgGroupId);
			}
			if (rep.Inactive)
			{
				writer.Write("inactive", rep.Inactive);
			}
			if (rep.Internal)
			{
				writer.Write("internal", rep.Internal);
			}

			update.Crm.Contracts.IRepUserDescriptor u = rep as update.Crm.Contracts.IRepUserDescriptor;
			// Superior and deputy ids are written for user descriptors; the leader id is written
			// only for a group that is not also a user descriptor.
			if (u != null)
			{
				if (u.SuperiorId > 0)
				{
					writer.Write("superiorId", u.SuperiorId);
				}
				if (u.DeputyId > 0)
				{
					writer.Write("deputyId", u.DeputyId);
				}
			}
			else if (grp != null)
			{
				if (grp.LeaderId > 0)
				{
					writer.Write("leaderId", grp.LeaderId);
				}
			}
			
			writer.WriteElementEnd();
		}
	}
}
