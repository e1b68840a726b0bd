/*
 * Writes a JSON model for an image picker. It contains the current image, named by the "value"
 * query parameter, and every image that the DAO returns for the session's configuration hierarchy.
 * When the named image is not found, a placeholder with id -1 takes its place, so the client
 * always gets an image object.
 */
using System;

using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Web.Base.Channels.FeedWriters;
using Image = update.Configuration.Entities.Image;

namespace update.Configuration.Designer.Pages
{
    public class ImageSelect : DesignerPage
    {
        protected void WriteScript()
        {
            using (var jsonWriter = new JsonWriter(Response.Output))
            {
                jsonWriter.EmitRootAsVar = true;

                var currentImageName = Request.QueryString.GetString("value");
                var configData = Session.ConfigurationHierarchy;

                jsonWriter.WriteElementStart("model");
                jsonWriter.Write("configid", ConfigId);

                var dao = CreateDao<ImageDao>();

                var currentImage = dao.ReadByName(configData, currentImageName);
                if (currentImage == null)
                {
#pragma warning disable CS0618  // Type or member is obsolete
                    // The id -1 and the empty file name mark the placeholder as "no image
                    // selected".
                    currentImage = new Image {Id = -1, Name = "<No image>", FileName = string.Empty};
#pragma warning restore CS0618  // Type or member is obsolete
                }

                var image = currentImage;

                jsonWriter.WriteElementStart("image");
                jsonWriter.Write("id", image.Id);
                // Single quotes in the name are escaped with a backslash, so a'b becomes a\'b. The
                // name must not be null here.
                jsonWriter.Write("name", image.Name.Replace("'", "\\'"));
                // The file name is trimmed, and a null file name becomes an empty string.
                jsonWriter.Write("fileName", image.FileName != null ? image.FileName.Trim() : string.Empty);
                jsonWriter.WriteElementEnd();

                var images = dao.FindDistinctById(configData);

                jsonWriter.WriteArrayStart("images");
                // The DAO gives null, not an empty collection, when the hierarchy has no images.
                foreach (var img in images ?? EntityCollection.Create<Image>())
                {
                    // Array elements are unnamed, unlike the named "image" element above.
                    jsonWriter.WriteElementStart();
                    jsonWriter.Write("id", img.Id);
                    jsonWriter.Write("name", img.Name.Replace("'", "\\'"));
                    // FileName may be null on listed images; the current image gets the same
                    // check.
                    jsonWriter.Write("fileName", img.FileName != null ? img.FileName.Trim() : string.Empty);
                    jsonWriter.WriteElementEnd();
                }
                jsonWriter.WriteArrayEnd();

                jsonWriter.WriteElementEnd();
            }
        }
    }
}
