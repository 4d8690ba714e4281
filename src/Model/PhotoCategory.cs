namespace PhotoBrowser.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// A category and its photos.
    /// </summary>
    public class PhotoCategory
    {
        /// <summary>
        /// Gets or sets the category's name.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the category's photos.
        /// </summary>
        public IList<Photo> Photos { get; set; }
    }
}
