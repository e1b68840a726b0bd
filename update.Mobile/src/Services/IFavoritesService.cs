using update.Mobile.Models;

namespace update.Mobile.Services
{
    /// <summary>
    /// Gets favorites.
    /// </summary>
    public interface IFavoritesService
    {
        /// <summary>
        /// Creates favorites.
        /// </summary>
        /// <param name="options">Options which defines an item count.</param>
        Favorites Get(FavoritesOptions options);
    }
}
