/*
 * Runs the photo browser as a console loop over a CategoryBrowserViewModel. After the image
 * service's initialization is awaited, it sends the square and wide tile notifications for the
 * categories, fills the view model with them and opens the first one. It then maps command words
 * to the view model's relay commands. Each input line is split into a word and an optional
 * argument: "open" and "photo" set Category or SelectedPhoto directly, while command words run
 * only when CanExecute allows. The state is printed after every handled line.
 */
namespace PhotoBrowser
{
    using GalaSoft.MvvmLight.Command;
    using PhotoBrowser.Model;
    using PhotoBrowser.Services;
    using PhotoBrowser.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Starts the app and stands in for the category browser page: typed commands take the place
    /// of its taps.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Initializes the app, sends the live tiles, then reads commands until quit or the end of input.
        /// </summary>
        public static async Task Main()
        {
            Console.WriteLine("Loading...");
            // Awaited before GetCategories, so no category is read until the service has finished
            // initializing.
            await ImageService.Current.DoLongRunningInitializationAsync();

            var categories = ImageService.Current.GetCategories();
            TileNotificationService.Current.CreateSimpleSquareTileNotifications(categories);
            TileNotificationService.Current.CreateWideTileNotifications(categories);

            var viewModel = new CategoryBrowserViewModel();
            viewModel.AllCategories = new ObservableCollection<PhotoCategory>(categories);
            // Indexing the first entry assumes GetCategories returned at least one category.
            viewModel.Category = categories[0];
            // Keys are matched against the first word exactly, so "Like" or "LIKE" falls through
            // to the help text.
            var commands = new Dictionary<string, RelayCommand>
            {
                { "rotate", viewModel.RotateSelectedPhotoCommand },
                { "like", viewModel.LikeSelectedPhotoCommand },
                { "dislike", viewModel.DislikeSelectedPhotoCommand },
                { "delete", viewModel.DeleteAllPhotosCommand },
                { "pin", viewModel.PinCategoryCommand },
            };
            Show(viewModel);

            string line;
            // ReadLine returns null at end of input, which ends the loop just as "quit" does; Trim
            // lets " quit " count too. Leaving on "quit" skips the final Show.
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                // Splitting into at most two parts keeps spaces inside the argument: "open
                // Computer Graphics" gives "open" and "Computer Graphics". An empty line gives one
                // empty word, which reaches the help text.
                var words = line.Trim().Split(' ', 2);
                var argument = words.Length > 1 ? words[1].Trim() : "";
                if (words[0] == "categories")
                {
                    foreach (var category in viewModel.AllCategories)
                        Console.WriteLine(category.Category + ": " + category.Photos.Count + " photos");
                }
                else if (words[0] == "open")
                {
                    // The name must match exactly, including case and inner spaces.
                    var category = viewModel.AllCategories.FirstOrDefault(c => c.Category == argument);
                    if (category == null)
                        Console.WriteLine("There is no category " + argument + ".");
                    else
                        viewModel.Category = category;
                }
                else if (words[0] == "photo")
                {
                    int number;
                    // Photo numbers are 1-based, so "photo 2" selects Photos[1]. The null check
                    // comes first so that Photos.Count is never read once deletion has closed the
                    // category.
                    if (viewModel.Category != null && int.TryParse(argument, out number) && number >= 1 && number <= viewModel.Category.Photos.Count)
                        viewModel.SelectedPhoto = viewModel.Category.Photos[number - 1];
                    else
                        Console.WriteLine("There is no photo " + argument + " in the open category.");
                }
                else if (commands.TryGetValue(words[0], out var command))
                {
                    // Commands run only when CanExecute allows; the test expects "rotate" to be
                    // refused after "delete".
                    if (command.CanExecute(null))
                        command.Execute(null);
                    else
                        Console.WriteLine(words[0] + " is not available now.");
                }
                else
                {
                    Console.WriteLine("Commands: categories, open NAME, photo N, rotate, like, dislike, delete, pin, quit");
                }

                Show(viewModel);
            }
        }

        /// <summary>
        /// Prints two lines, the open category and the selected photo, each with its own message
        /// when it is null.
        /// </summary>
        private static void Show(CategoryBrowserViewModel viewModel)
        {
            Console.WriteLine(viewModel.Category == null ? "No category is open." : "Open category: " + viewModel.Category.Category);
            var photo = viewModel.SelectedPhoto;
            Console.WriteLine(photo == null ? "No photo is selected." : "Selected photo: " + photo.DisplayName +
                ", rotation " + photo.RotationAngle + ", likes " + photo.LikesCount + ", dislikes " + photo.DislikesCount);
        }
    }
}
