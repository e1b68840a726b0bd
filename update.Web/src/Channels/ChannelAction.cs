/*
 * Lists channel action kinds; Illegal comes first, so it is the enum's zero default value.
 */
namespace update.Web.Channels
{
    public enum ChannelAction
    {
        Illegal,
        Export,
        New,
        Update,
        Search,
        List,
        View,
        Empty,
        Add,
        Delete,
        CheckPlausibility
    }
}
