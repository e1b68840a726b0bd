/*
 * Holds a single button name for an expand select function.
 */
namespace update.Mobile.Models.Expand
{
    public class ExpandSelectFunction
    {
        public string Button { get; set; }
    }
}
