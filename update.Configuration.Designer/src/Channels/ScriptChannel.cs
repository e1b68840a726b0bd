namespace update.Configuration.Designer.Channels
{
    using update.Configuration.Contracts;
    using update.Configuration.Data;
    using update.Configuration.Dao;
    using update.Configuration.Entities;
    using update.Configuration.Designer.Security;
    using Script = update.Configuration.Entities.Script;
    using update.Web.Base.Contracts.Channels;

    /// <summary>
    ///   <para>This is the context channel for the webportal scripting service.</para>
    /// </summary>
    [Channel]
    [DemandAccess(typeof(Script))]
    public class ScriptChannel : Channel
    {
        #region Change scripts

        /// <summary>
        ///   <para>deletes a script</para>
        /// </summary>
        /// <param name="id">
        ///   <para>script id</para>
        /// </param>
        /// <returns>
        ///   <para>the next script with the same name in the parent configurations</para>
        /// </returns>
        [ChannelMethod]
        [DemandAccess(typeof(Script), EntityAccessType.Delete)]
        internal Script Delete(int id)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                // create dao
                ScriptDao dao = CreateDao<ScriptDao>(connection);

                // read
                var readScript = dao.ReadById(id);

                // The script is read before the delete because its name is needed afterwards to
                // find the replacement.
                dao.Delete(id);

                // find next script
                return dao.ReadNextParent(Session.ConfigurationHierarchy, readScript.Name);
            }
        }

        /// <summary>
        /// Creates a new script or copies an existing one. It returns null when a script with the
        /// same name already exists in the current configuration.
        /// </summary>
        [ChannelMethod]
        [DemandAccess(typeof(Script), EntityAccessType.Write)]
        internal Script Create(Script script)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                // create dao
                ScriptDao dao = CreateDao<ScriptDao>(connection);

                // check if script with same name already exists
                if (dao.ReadByName(Configuration, script.Name) != null)
                {
                    return null;
                }

                // Any id of 0 or higher counts as an existing script to copy. Otherwise the script
                // object itself is inserted.
                int newFileId;

                // create the script
                if (script.Id > -1)
                {
                    // copy the script
                    newFileId = dao.Copy(script.Id, script.ConfigId);
                }
                else
                {
                    // create new
                    newFileId = dao.Create(script);
                }

                // The new or copied script is read back so that the caller receives the stored
                // state, including its new id.
                return dao.ReadById(newFileId);
            }
        }

        /// <summary>
        ///   <para>Saves the given script.</para>
        /// </summary>
        [ChannelMethod]
        [DemandAccess(typeof(Script), EntityAccessType.Update)]
        internal void Save(Script script)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                // create dao
                ScriptDao dao = CreateDao<ScriptDao>(connection);

                dao.Update(script);
            }
        }
        #endregion
    }
}
