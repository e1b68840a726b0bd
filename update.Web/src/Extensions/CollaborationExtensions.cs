/*
 * Writes a contact's collision set as a collisions element holding the contact's uid and, when
 * present, an array of the colliding uids.
 */
using update.Crm.Contracts.Services;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Extensions
{
	static class CollaborationExtensions
	{
		public static void Feed(this ContactCollisions collisions, IChannelWriter writer)
		{
			writer.WriteElementStart("collisions");
			collisions.Uid.Feed(writer);
			if (collisions.CollisionUids != null)
			{
				writer.WriteArrayStart("collisionUids");

                foreach(var uid in collisions.CollisionUids)
                    uid.Feed(writer);

				writer.WriteArrayEnd();
			}
			writer.WriteElementEnd();
		}
	}
}
