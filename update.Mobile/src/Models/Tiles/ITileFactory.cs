using update.Lib.Contracts.Services;

namespace update.Mobile.Models.Tiles
{
    /// <summary>
    /// Creates tiles.
    /// </summary>
    public interface ITileFactory
    {
        /// <summary>
        /// Creates an instance of a tile based on the given tile descriptor.
        /// </summary>
        /// <param name="services">Core services.</param>
        /// <param name="tileDescriptor">A descriptor which sets parameters to the new tile instance.</param>
        /// <returns>A new instance of <see cref="ITile"/>.</returns>
        ITile CreateTile(IServiceLocator services, TileDescriptor tileDescriptor);
    }
}
