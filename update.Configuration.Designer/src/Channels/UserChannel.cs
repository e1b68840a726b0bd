/*
 * Returns the user list to channel clients, gated by DemandAccess on the User type at both class
 * and method level.
 */
namespace update.Configuration.Designer.Channels
{
    using System.Collections.Generic;

    using update.Configuration.Dao;
    using update.Configuration.Data;
    using update.Configuration.Entities;
    using update.Configuration.Designer.Security;
    using update.Web.Base.Contracts.Channels;

    /// <summary>
    ///   <para>This channel access users</para>
    /// </summary>
    [Channel]
    [DemandAccess(typeof(User))]
    public class UserChannel : Channel
    {
        #region User related

        /// <summary>
        ///   <para>Returns all users</para>
        /// </summary>
        [ChannelMethod]
        [DemandAccess(typeof(User), EntityAccessType.Read)]
        internal IEnumerable<User> GetUsers()
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                // Unlike the other channels, the DAO is constructed directly on the connection
                // rather than through CreateDao.
                UserDao dao = new UserDao(connection);

                return dao.Find();
            }
        }
        #endregion
    }
}
