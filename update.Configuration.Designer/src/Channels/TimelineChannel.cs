using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Channels 
{
    /// <summary>
    /// Channel used to manipulate the Timeline entity.
    /// </summary>
	[Channel]
    [DemandAccess(typeof(Timeline))]
    public class TimelineChannel : Channel
    {
		/// <summary>
		/// Copies the specific timeline to the new one.
		/// </summary>
		/// <param name="sourceId">Identifier of the timeline that will be copied</param>
		/// <param name="target">New timeline</param>
		/// <returns>New timeline</returns>
		[DemandAccess(typeof(Timeline), EntityAccessType.Create)]
	    [ChannelMethod]
	    internal Timeline Copy(int sourceId, Timeline target)
	    {
			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<TimelineDao>(conn);
				// The DAO returns the copy itself, so no read-back is needed here.
				return dao.Copy(target, sourceId, target.Name);
			}
	    }
		/// <summary>
		/// Deletes timeline.
		/// </summary>
		/// <param name="id">Identifier of the timeline that will be deleted.</param>
		[ChannelMethod]
	    [DemandAccess(typeof(Timeline), EntityAccessType.Delete)]
	    internal Timeline Delete(int id)
	    {
			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<TimelineDao>(conn);
				// A null result means nothing was deleted, and null goes back to the caller.
				var deletedTimeline = dao.Delete(id);
				if (deletedTimeline == null)
					return null;
				// Returns the timeline of the same name from the next level up the hierarchy,
				// which takes over after deletion.
				return dao.ReadNextParent(Session.ConfigurationHierarchy, deletedTimeline.Name);
			}
		}


		/// <summary>
		/// Creates a new timeline for the current configuration
		/// </summary>
		/// <param name="entity">Timeline</param>
		/// <returns>Newly created timeline</returns>
		[DemandAccess(typeof(Timeline), EntityAccessType.Create)]
		[ChannelMethod]
		internal Timeline Create(Timeline entity)
		{
            using (var conn = Database.OpenConnection())
            {
                return CreateDao<TimelineDao>(conn).Create(entity);
            }
		}

		/// <summary>
		/// Saves a timeline by updating it at database level.
		/// </summary>
		/// <param name="entity">Timeline</param>
		/// <param name="historyInfo">History information</param>
		/// <returns>Saved timeline</returns>
		[DemandAccess(typeof(Timeline), EntityAccessType.Update)]
		[ChannelMethod]
		internal Timeline Save(Timeline entity, Contracts.Services.UnitHistoryInfo historyInfo = null)
		{
			// A version already updated by another request is returned unchanged instead of
			// overwriting it.
			var alreadySaved = GetAlreadyUpdatedEntity<Timeline>(entity, "Timeline");
			if (alreadySaved != null)
				return alreadySaved;

            using (var conn = Database.OpenConnection())
            {
                // historyInfo may be null because it is optional in this method.
                return CreateDao<TimelineDao>(conn).Update(entity, historyInfo);
            }
		}
	}
}
