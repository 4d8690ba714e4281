namespace PhotoBrowser.Services
{
    using PhotoBrowser.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Service for providing image data.
    /// </summary>
    public class ImageService
    {
        /// <summary>
        /// Lazily created on first access with no locking, so this is one shared instance only
        /// while every caller runs on the same thread.
        /// </summary>
        private static ImageService _current;
        private List<Photo> _photos;

        /// <summary>
        /// Gets the 'current' image service.
        /// </summary>
        public static ImageService Current
        {
            get
            {
                if (_current == null)
                    _current = new ImageService();

                return _current;
            }
        }

        /// <summary>
        /// Returns the photos currently managed by this service.
        /// </summary>
        /// <returns></returns>
        public IList<Photo> GetPhotos()
        {
            // Hard coded data.
            var data = new string[]
            {
                "Autumn Trees 2007.jpg", "Nature",
                "Beetle on Azalea.jpg", "Nature",
                "Blue Marbles Render.jpg", "Computer Graphics",
                "Christmas Silver Blue Glitter Poinsettias.png", "Christmas",
                "Christmas Tree Butterfly Fruit.jpg", "Christmas",
                "Christmas Under the Sea Tree Purple.jpg", "Christmas",
                "Cucumber Beetle on Pumpkin.jpg", "Nature",
                "Fall Crisp Blue Lake.png", "Nature",
                "MFOS Synth Board 2.png", "Electronics",
                "MMID 302 Union Bridge Dec 15, 2004.png", "Trains",
                "Nebula.jpg", "Computer Graphics",
                "Plasma Chamber.jpg", "Computer Graphics",
                "Shadowed Pumpkin.jpg", "Nature",
                "Synth Background.jpg", "Electronics",
                "Synth Panel.jpg", "Electronics",
            };

            // The photo list is built once and then reused, so removals made by
            // RemoveImagesWithCategory persist across later calls; the data array is still rebuilt
            // on every call.
            if (_photos == null)
            {
                _photos = new List<Photo>();

                // The data array alternates file name and category, so it must keep an even
                // length; an odd length would make data[i + 1] throw.
                for (int i = 0; i < data.Length; i += 2)
                {
                    var fileName = data[i];
                    var category = data[i + 1];
                    // Every file name must contain a dot, or LastIndexOf returns -1 and Substring
                    // throws. For example, "Nebula.jpg" gives "Nebula".
                    var displayName = fileName.Substring(0, fileName.LastIndexOf('.'));
                    var uriRoot = "ms-appx:/Pictures/";
                    // The thumbnail is always looked up as a .jpg even when the source is a .png,
                    // so "Fall Crisp Blue Lake.png" maps to "thumbnail_Fall Crisp Blue Lake.jpg".
                    var thumbnailFileName = "thumbnail_" + displayName + ".jpg"; // default to JPG format

                    _photos.Add(new Photo
                    {
                        ImageUri = new Uri(uriRoot + fileName),
                        DisplayName = displayName,
                        ThumbnailUri = new Uri(uriRoot + thumbnailFileName),
                        Category = category,
                        LikesCount = 9001,
                    });
                }
            }

            return _photos;
        }

        /// <summary>
        /// Removes the images with specific category.
        /// </summary>
        /// <param name="category">The category.</param>
        public void RemoveImagesWithCategory(string category)
        {
            // If nothing has loaded the list yet, there is nothing to remove; the next GetPhotos
            // call rebuilds the full set.
            if (_photos != null)
            {
                _photos.RemoveAll(s => s.Category == category);
            }
        }

        /// <summary>
        /// Does the long running initialization async.
        /// </summary>
        /// <returns>Returns an awaitable task.</returns>
        public Task<int> DoLongRunningInitializationAsync()
        {
            // Hard code a simulated slow work action: just delay for a bit..
            return Task.Delay(5000).
                ContinueWith(t => { return 42; });
        }

        /// <summary>
        /// Returns the categories.
        /// </summary>
        /// <returns></returns>
        public IList<PhotoCategory> GetCategories()
        {
            // Populate the categories based on the photos!
            var photos = GetPhotos();

            // Groups come out in the order each category first appears in the data, and each one
            // is a new PhotoCategory with its own list copied from the shared one.
            return photos.
                GroupBy(p => p.Category).
                Select(p => new PhotoCategory
                {
                    Category = p.Key,
                    Photos = p.ToList()
                }).
                ToList();
        }
    }
}
