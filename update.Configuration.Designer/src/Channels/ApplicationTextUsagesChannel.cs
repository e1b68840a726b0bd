using System.Collections.Generic;
using update.Web.Base.Channels;
using update.Web.Base.Contracts.Channels;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Web.Base;
using update.Configuration.Dao;

namespace update.Configuration.Designer.Channels {
    /// <summary>
    /// Channel that provides access to the <c>portal_applicationtextusage</c> table
    /// </summary>
    [Channel]
    public class ApplicationTextUsagesChannel : Channel {

        /// <summary>
        /// Gets all rows of the portal_applicationtextusage table for the current session (configuration and vertical ID).
        /// </summary>
        /// <param name="writer">The channel writer.</param>
        [ChannelMethod]
        internal IEnumerable<ApplicationTextUsage> Get(IChannelWriter writer) {
            // The DAO result is returned inside the using block, so it has to be fully read before
            // the connection is disposed.
            using(IDatabaseConnection connection = Database.OpenConnection()) {
                return CreateDao<ApplicationTextUsageDao>(connection).Find(new ConfigAndVerticalId {
                    ConfigId = Session.ConfigId, 
                    VerticalId = Session.VerticalId });
            }
        }

        /// <summary>
        /// Deletes all rows of the portal_applicationtextusage table.
        /// </summary>
        [ChannelMethod]
        internal void Delete(IChannelWriter writer) {
            // Delete() gets no config or vertical filter here, unlike Get.
            using (IDatabaseConnection con = Database.OpenConnection()) {
                CreateDao<ApplicationTextUsageDao>(con).Delete();
            }
        }
    }
}
