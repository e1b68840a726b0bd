/*
 * Lists the footer button choices: none, back or close.
 */
namespace update.Configuration.Designer.Controls
{
    public enum FooterButtonType
    {
        None,
        Back,
        Close
    }
}
