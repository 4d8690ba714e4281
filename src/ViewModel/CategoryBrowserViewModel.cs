namespace PhotoBrowser.ViewModel
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using PhotoBrowser.Model;
    using PhotoBrowser.Services;
    using System.Collections.ObjectModel;

    /// <summary>
    /// ViewModel for a single photo category.
    /// </summary>
    public class CategoryBrowserViewModel : ViewModelBase
    {
        private PhotoCategory _category;
        private Photo _selectedPhoto;

        private ObservableCollection<PhotoCategory> _allCategories = new ObservableCollection<PhotoCategory>();

        /// <summary>
        /// Gets or sets all categories.
        /// </summary>
        public ObservableCollection<PhotoCategory> AllCategories
        {
            get
            {
                return _allCategories;
            }
            set
            {
                Set(() => this.AllCategories, ref _allCategories, value);
            }
        }

        /// <summary>
        /// Gets or sets the category the vm models.
        /// </summary>
        public PhotoCategory Category
        {
            get
            {
                return _category;
            }
            set
            {
                Set(() => this.Category, ref _category, value);
                // The delete and pin commands' availability depends on Category, so they are
                // re-evaluated whenever Category changes.
                DeleteAllPhotosCommand.RaiseCanExecuteChanged();
                PinCategoryCommand.RaiseCanExecuteChanged();

                // Selecting the first photo also refreshes the photo commands; a null or empty
                // category clears the selection, so no photo outside it stays selected.
                if (Category != null && Category.Photos != null && Category.Photos.Count > 0)
                    SelectedPhoto = Category.Photos[0];
                else
                    SelectedPhoto = null;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public CategoryBrowserViewModel()
        {
            // The can-execute checks are re-evaluated only when the property setters call
            // RaiseCanExecuteChanged, so any new state they read needs a matching raise.
            DeleteAllPhotosCommand = new RelayCommand(() => DeleteAllPhotos(), () => CanDeleteAllPhotos());
            RotateSelectedPhotoCommand = new RelayCommand(() => RotateSelectedPhoto(), () => CanRotateSelectedPhoto());
            LikeSelectedPhotoCommand = new RelayCommand(() => LikeSelectedPhoto(), () => CanLikeSelectedPhoto());
            DislikeSelectedPhotoCommand = new RelayCommand(() => DislikeSelectedPhoto(), () => CanDislikeSelectedPhoto());
            PinCategoryCommand = new RelayCommand(() => PinCategory(), () => CanPinCategory());
        }

        /// <summary>
        /// Gets or sets the selected photo.
        /// </summary>
        public Photo SelectedPhoto
        {
            get
            {
                return _selectedPhoto;
            }
            set
            {
                Set(() => this.SelectedPhoto, ref _selectedPhoto, value);
                RotateSelectedPhotoCommand.RaiseCanExecuteChanged();
                LikeSelectedPhotoCommand.RaiseCanExecuteChanged();
                DislikeSelectedPhotoCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets the Delete all photos command.
        /// </summary>
        public RelayCommand DeleteAllPhotosCommand { get; private set; }
        /// <summary>
        /// The order matters: the toast reads Category.Photos[0] before the list is cleared, though
        /// its async work continues after this method moves on.
        /// </summary>
        private void DeleteAllPhotos()
        {
            if (Category != null)
            {
                // First notify..
                ToastNotificationService.Current.NotifyCategoryDeleted(Category);

                // Then tell the image service...
                Category.Photos.Clear();
                // Clearing Photos empties only this category's list, and this call removes the
                // same photos from the service's shared list.
                ImageService.Current.RemoveImagesWithCategory(Category.Category);

                // Then remove from the visual tree
                AllCategories.Remove(Category);
                // Clearing Category and SelectedPhoto disables the delete and photo commands.
                Category = null;
                SelectedPhoto = null;
            }
        }

        /// <summary>
        /// Determines whether this instance [can delete all photos].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can delete all photos]; otherwise, <c>false</c>.
        /// </returns>
        public bool CanDeleteAllPhotos()
        {
            return Category != null && Category.Photos != null && Category.Photos.Count > 0;
        }

        /// <summary>
        /// Gets the rotate selected photo command.
        /// </summary>
        public RelayCommand RotateSelectedPhotoCommand { get; private set; }
        private void RotateSelectedPhoto()
        {
            if (SelectedPhoto != null)
            {
                // The angle wraps through 0, 90, 180 and 270, so from 270 it returns to 0.
                SelectedPhoto.RotationAngle = (SelectedPhoto.RotationAngle + 90) % 360;
            }
        }

        /// <summary>
        /// Determines whether this instance can rotate the selected photo.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance can rotate the selected photo; otherwise, <c>false</c>.
        /// </returns>
        public bool CanRotateSelectedPhoto()
        {
            return SelectedPhoto != null;
        }

        public RelayCommand LikeSelectedPhotoCommand { get; private set; }
        private void LikeSelectedPhoto()
        {
            if (SelectedPhoto != null)
            {
                SelectedPhoto.LikesCount += 1;
            }
        }

        public bool CanLikeSelectedPhoto()
        {
            return SelectedPhoto != null;
        }

        public RelayCommand DislikeSelectedPhotoCommand { get; private set; }
        private void DislikeSelectedPhoto()
        {
            if (SelectedPhoto != null)
            {
                SelectedPhoto.DislikesCount += 1;
            }
        }

        public bool CanDislikeSelectedPhoto()
        {
            return SelectedPhoto != null;
        }

        public RelayCommand PinCategoryCommand { get; private set; }
        public async void PinCategory()
        {
            var pinTile = CategoryPinningService.Current.BuildCategoryPinTile(Category);
            await pinTile.RequestCreateAsync();
            PinCategoryCommand.RaiseCanExecuteChanged();
        }

        public bool CanPinCategory()
        {
            // This is evaluated only when the command raises CanExecuteChanged: the Category
            // setter raises it, and so does PinCategory once the tile is pinned.
            return !CategoryPinningService.Current.CategoryTileExists(Category);
        }
    }
}
