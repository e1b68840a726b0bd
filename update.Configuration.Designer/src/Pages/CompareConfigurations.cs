/*
 * Writes the field control types into the response as a JSON model for the page's client scripts.
 */
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
    public class CompareConfigurations : DesignerPage
    {
        protected void WriteScripts()
        {
            var controlTypes = CreateDao<FieldControlTypeInfoDao>().Find();

            using (var model = new JsonWriter(Response.Output) { EmitRootAsVar = true })
            {
                model.WriteElementStart("model");
                // The controlTypes property is nested inside the model element, so the start and
                // end calls must enclose it.
                ChannelTools.Serialize(model, "controlTypes", controlTypes, null);
                model.WriteElementEnd();
            }
        }
    }
}
