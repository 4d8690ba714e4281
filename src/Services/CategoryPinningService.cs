namespace PhotoBrowser.Services
{
    using PhotoBrowser.Model;
    using System.Linq;
    using Windows.UI.StartScreen;

    /// <summary>
    /// Service that pins categories to the Start screen.
    /// </summary>
    public class CategoryPinningService
    {
        private static CategoryPinningService _current;

        /// <summary>
        /// Gets the 'current' pinning service.
        /// </summary>
        public static CategoryPinningService Current
        {
            get
            {
                if (_current == null)
                    _current = new CategoryPinningService();

                return _current;
            }
        }

        /// <summary>
        /// Builds the secondary tile for the category, with its first photo's thumbnail as logo.
        /// </summary>
        /// <param name="category">The category.</param>
        public SecondaryTile BuildCategoryPinTile(PhotoCategory category)
        {
            return new SecondaryTile(TileId(category))
            {
                DisplayName = category.Category,
                Arguments = category.Category,
                Logo = category.Photos[0].ThumbnailUri,
            };
        }

        /// <summary>
        /// Returns whether the category's tile is on the Start screen; with no category there is
        /// nothing to pin, so that counts as pinned.
        /// </summary>
        /// <param name="category">The category.</param>
        public bool CategoryTileExists(PhotoCategory category)
        {
            return category == null || SecondaryTile.Exists(TileId(category));
        }

        /// <summary>
        /// The Start screen takes only letters and digits in a tile id.
        /// </summary>
        private static string TileId(PhotoCategory category)
        {
            return new string(category.Category.Where(char.IsLetterOrDigit).ToArray());
        }
    }
}
