namespace update.Mobile.Models.Tiles
{
    /// <summary>
    /// Tile which shows information.
    /// </summary>
    public interface ITile
    {
        /// <summary>
        /// Gets a preferred width (or span) of the tile.
        /// </summary>
        int Width { get; set; }

        /// <summary>
        /// Gets a preferred height of the tile.
        /// </summary>
        int Height { get; set; }

        /// <summary>
        /// Style name the client applies to the tile.
        /// </summary>
        string Style { get; set; }
    }
}
