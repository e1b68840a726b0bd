/*
 * A model handed to record savers, exposing a read-write Type string.
 */
namespace update.Mobile.Models
{
    public interface ISaveModel
    {
        string Type { get; set; }
    }
}
