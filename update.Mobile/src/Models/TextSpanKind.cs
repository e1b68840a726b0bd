/*
 * Classifies each text span as content, a separator or a line feed.
 */
namespace update.Mobile.Models
{
    public enum TextSpanKind
    {
        Content, Separator, Linefeed,
    }
}
