/*
 * A single settable Xml string, used as a result object.
 */
namespace update.Web.Channels
{
    public class ReadActivityExecutionChannelResult
    {
        public string Xml { get; set; }
    }
}
