/*
 * Options for a tile page: a name and an actions string.
 */
namespace update.Mobile.Models.Tiles
{
    public class TilesOptions
    {
        public string Name { get; set; }
        public string Actions { get; set; }
    }
}
