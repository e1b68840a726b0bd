/*
 * Writes the full language list from LanguageDao.FindAll into a JSON "model" under "languages",
 * for the page's client script.
 */
using update.Configuration.Dao;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;
using LanguageDao = update.Configuration.Dao.LanguageDao;

namespace update.Configuration.Designer.Pages
{
    public class Languages : DesignerPage
    {
        protected void WriteScripts()
        {
            using (var jsonWriter = new JsonWriter(Response.Output) {EmitRootAsVar = true})
            {
                var dao = CreateDao<LanguageDao>();

                jsonWriter.WriteElementStart("model");
                jsonWriter.Serialize("languages", dao.FindAll());
                jsonWriter.WriteElementEnd();
            }
        }
    }
}
