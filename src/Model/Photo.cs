namespace PhotoBrowser.Model
{
    using GalaSoft.MvvmLight;
    using System;

    /// <summary>
    /// A photo; the page shows the changes the commands make to its rotation and counts.
    /// </summary>
    public class Photo : ObservableObject
    {
        private int _rotationAngle;
        private int _likesCount;
        private int _dislikesCount;

        /// <summary>
        /// Gets or sets the image's location.
        /// </summary>
        public Uri ImageUri { get; set; }

        /// <summary>
        /// Gets or sets the thumbnail's location.
        /// </summary>
        public Uri ThumbnailUri { get; set; }

        /// <summary>
        /// Gets or sets the name shown for the photo.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the photo's category.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the rotation angle in degrees.
        /// </summary>
        public int RotationAngle
        {
            get
            {
                return _rotationAngle;
            }
            set
            {
                Set(() => this.RotationAngle, ref _rotationAngle, value);
            }
        }

        /// <summary>
        /// Gets or sets the likes count.
        /// </summary>
        public int LikesCount
        {
            get
            {
                return _likesCount;
            }
            set
            {
                Set(() => this.LikesCount, ref _likesCount, value);
            }
        }

        /// <summary>
        /// Gets or sets the dislikes count.
        /// </summary>
        public int DislikesCount
        {
            get
            {
                return _dislikesCount;
            }
            set
            {
                Set(() => this.DislikesCount, ref _dislikesCount, value);
            }
        }
    }
}
