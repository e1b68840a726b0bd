/*
 * Exposes image operations as channel methods. Each call opens its own database connection in a
 * using block, creates an ImageDao (or a TableCaptionDao) on it, makes one or two DAO calls and
 * returns once the connection is disposed. Name lookups, copies, creation and listing go through
 * Session.ConfigurationHierarchy, while ReadById, Update and Delete work on the id or entity
 * alone. Write methods add a DemandAccess on HeaderGroup with the matching access type, on top of
 * the class-level one for Image.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;



namespace update.Configuration.Designer.Channels
{
    [Channel]
    [DemandAccess(typeof(Image))]
    public class ImageChannel : Channel
    {
        [ChannelMethod]
        [DemandAccess(typeof(HeaderGroup), EntityAccessType.Update)]
        internal void UpdateImage( string targetType, int targetId, string imageName)
        {
            // An empty string becomes null, so the DAO gets one value for "no image" whether the
            // caller sent null or "".
            if (string.IsNullOrEmpty(imageName))
            {
                imageName = null;
            }
            using (var connection = Database.OpenConnection())
            {

                // Only the "TableCaption" target is handled; any other targetType opens and closes
                // the connection without changing anything.
                if (targetType == "TableCaption")
                {
                    var dao = CreateDao<TableCaptionDao>(connection);

                    dao.UpdateImage(targetId, imageName);
                }
            }
        }

        [ChannelMethod]        
        internal Image ReadByName(string name)
        {
            using (var connection = Database.OpenConnection())
            {
                var dao = CreateDao<ImageDao>(connection);
                return dao.ReadByName(Session.ConfigurationHierarchy, name);
            }
        }
               

        [ChannelMethod]
        internal Image ReadById(int id)
        {
            using (var connection = Database.OpenConnection())
            {
                var dao = CreateDao<ImageDao>(connection);
                return dao.ReadById(id);
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(HeaderGroup), EntityAccessType.Update)]
        internal void Update(Image image)
        {
            using (var connection = Database.OpenConnection())
            {
                var dao = CreateDao<ImageDao>(connection);
                dao.Update(image);
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(HeaderGroup), EntityAccessType.Create)]
        internal Image Copy(int id)
        {
            using (var connection = Database.OpenConnection())
            {
                var dao = CreateDao<ImageDao>(connection);
                return dao.Copy(Session.ConfigurationHierarchy, id);
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(HeaderGroup), EntityAccessType.Delete)]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        internal Image Delete(int id)
        {
            using (var connection = Database.OpenConnection())
            {
                var dao = CreateDao<ImageDao>(connection);
                // After the delete, the same name is looked up again through the session
                // hierarchy, so the caller gets whatever that lookup now yields for the name,
                // possibly null. When Delete itself returns null, the lookup is skipped and null
                // is returned.
                var del_image = dao.Delete(id);

                return (del_image != null)
                    ? dao.ReadByName(Session.ConfigurationHierarchy, del_image.Name)
                    : null;
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(HeaderGroup), EntityAccessType.Create)]
        internal Image Create(string name, string copyFrom = null)
        {
            using (var connection = Database.OpenConnection())
            {
                var dao = CreateDao<ImageDao>(connection);
                var config = Session.ConfigurationHierarchy;

                var currentImage = dao.ReadByName(config, name);
                // Creation is refused (returns null) only when the name already exists under the
                // hierarchy's own ConfigId; a match from another config does not block it.
                // Example: ConfigId 5, "logo" found with ConfigId 1, so 1 != 5 and Create runs.
                if (currentImage != null && currentImage.ConfigId == config.ConfigId)
                {
                    return null;
                }
                return dao.Create(config, name, copyFrom);
            }
        }

        [ChannelMethod]
        internal IEnumerable<Image> GetImages(string name = null)
        {
            using (var connection = Database.OpenConnection())
            {
                var dao = CreateDao<ImageDao>(connection);
                // A null or empty name lists every image for the hierarchy; otherwise the
                // one-element list holds the ReadByName result, which is null when nothing
                // matches.
                if (string.IsNullOrEmpty(name))
                {
                    return dao.Find(Session.ConfigurationHierarchy);
                }

                return new List<Image>() { dao.ReadByName(Session.ConfigurationHierarchy, name) };
            }
        }
    }
}
