/*
 * Drives the services and CategoryBrowserViewModel the way Program wires them, checking results
 * mostly through the console text the stubs write. Parallel runs are turned off for the whole
 * assembly because Console.Out, Console.In and the service singletons are shared by the process.
 * Each test gets a fresh ImageService through reflection and a StringWriter for Console.Out.
 * Dispose puts the real output back and leaves an empty input reader behind.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PhotoBrowser.Tests
{
    using PhotoBrowser.Model;
    using PhotoBrowser.Services;
    using PhotoBrowser.ViewModel;
    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using Xunit;

    /// <summary>
    /// One test a job, through the services and the view model joined as the app joins them. The
    /// services are shared singletons, so the tests run one at a time on a fresh image service.
    /// </summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// Saved so Dispose can restore the real console after this test's output has been
        /// captured.
        /// </summary>
        private readonly TextWriter _consoleOut = Console.Out;
        private readonly StringWriter _output = new StringWriter();

        public JobTests()
        {
            // Clears the private static field by name, so the next Current builds a new service.
            // Likes and deletions from one test therefore cannot shift the counts another test
            // asserts, such as 9001 likes or 15 photos. Renaming the field breaks this line at run
            // time.
            typeof(ImageService).GetField("_current", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Tile, toast and pin messages from the stubs all land in _output, which is what the
            // asserts search.
            Console.SetOut(_output);
        }

        public void Dispose()
        {
            Console.SetOut(_consoleOut);
            // With an empty reader, any later ReadLine returns null at once instead of reading
            // leftover script text.
            Console.SetIn(new StringReader(""));
        }

        /// <summary>
        /// Single throws when the name matches no category or several, so a misspelled name fails
        /// loudly.
        /// </summary>
        private static CategoryBrowserViewModel OpenBrowser(string category)
        {
            var viewModel = new CategoryBrowserViewModel
            {
                AllCategories = new ObservableCollection<PhotoCategory>(ImageService.Current.GetCategories()),
            };
            viewModel.Category = viewModel.AllCategories.Single(c => c.Category == category);
            return viewModel;
        }

        [Fact]
        public async Task StartTakesTypedCommands()
        {
            // After "delete" no category is open, so "rotate" is expected to be refused; "quit"
            // then ends Main.
            Console.SetIn(new StringReader("open Electronics\nlike\npin\ndelete\nrotate\nquit\n"));

            await Program.Main();

            var output = _output.ToString();
            // Removing "\r" lets the two-line match work with either newline style. The
            // Electronics photo then shows 9002 likes, which is 9001 plus the one "like".
            Assert.Contains("Open category: Nature\nSelected photo: Autumn Trees 2007, rotation 0, likes 9001, dislikes 0", output.Replace("\r", ""));
            Assert.Contains("Selected photo: MFOS Synth Board 2, rotation 0, likes 9002, dislikes 0", output);
            Assert.Contains("pinned to Start: Electronics", output);
            Assert.Contains("Exterminated Electronics", output);
            Assert.Contains("rotate is not available now.", output);
            // The final state comes from the Show after "rotate", because "quit" leaves the loop
            // without printing.
            Assert.EndsWith("No category is open." + Environment.NewLine + "No photo is selected." + Environment.NewLine, output);
        }

        [Fact]
        public void LiveTilesShowTheCountAndQueueFiveWideTiles()
        {
            // These are the same startup calls Program.Main makes, checked here without the
            // command loop.
            var categories = ImageService.Current.GetCategories();

            TileNotificationService.Current.CreateSimpleSquareTileNotifications(categories);
            TileNotificationService.Current.CreateWideTileNotifications(categories);

            var output = _output.ToString();
            // 15 is the total photo count across categories: 5 + 3 + 3 + 3 + 1.
            Assert.Contains("<visual branding=\"name\"><binding template=\"TileSquareBlock\"><text id=\"1\">15</text><text id=\"2\">Photos</text>", output);
            // Only tags of the form tile.X.N are captured, in output order; five are expected.
            var tags = Regex.Matches(output, @"tile (tile\.\w\.\d)").Select(m => m.Groups[1].Value);
            Assert.Equal(new[] { "tile.i.0", "tile.t.1", "tile.i.2", "tile.t.3", "tile.i.4" }, tags);
            // Every image slot is filled: five in each of three collections, one in each of two image-and-text tiles.
            Assert.Equal(17, Regex.Matches(output, "<image id=\"\\d\" src=\"ms-appx:/Pictures/thumbnail_[^\"]+\\.jpg\"").Count);
        }

        [Fact]
        public void BrowseListsCategoriesAndSelectsPhotos()
        {
            var viewModel = OpenBrowser("Christmas");

            // Categories keep GetCategories' order, as shown by their names and photo counts.
            Assert.Equal(new[] { "Nature:5", "Computer Graphics:3", "Christmas:3", "Electronics:3", "Trains:1" },
                viewModel.AllCategories.Select(c => c.Category + ":" + c.Photos.Count));
            Assert.Equal("Christmas Silver Blue Glitter Poinsettias", viewModel.SelectedPhoto.DisplayName);
            Assert.Equal("ms-appx:/Pictures/thumbnail_Christmas Silver Blue Glitter Poinsettias.jpg", viewModel.SelectedPhoto.ThumbnailUri.ToString());
            viewModel.SelectedPhoto = viewModel.Category.Photos[2];
            Assert.Equal("Christmas Under the Sea Tree Purple", viewModel.SelectedPhoto.DisplayName);
        }

        [Fact]
        public void RotateWrapsFrom270ToZero()
        {
            var viewModel = OpenBrowser("Nature");
            // Select is lazy: the commands run only when Assert.Equal enumerates angles, once
            // each. Enumerating angles a second time would rotate the photo again.
            var angles = Enumerable.Range(0, 4).Select(i =>
            {
                viewModel.RotateSelectedPhotoCommand.Execute(null);
                return viewModel.SelectedPhoto.RotationAngle;
            });

            // Each command adds 90 degrees: 90, 180, 270, and then 270 + 90 wraps to 0.
            Assert.Equal(new[] { 90, 180, 270, 0 }, angles);
        }

        [Fact]
        public void LikeAndDislikeAddOne()
        {
            var viewModel = OpenBrowser("Trains");
            var changed = 0;
            // Counts PropertyChanged events on the photo; one like and one dislike are expected to
            // raise exactly two.
            viewModel.SelectedPhoto.PropertyChanged += (s, e) => changed++;

            viewModel.LikeSelectedPhotoCommand.Execute(null);
            viewModel.DislikeSelectedPhotoCommand.Execute(null);

            Assert.Equal(9002, viewModel.SelectedPhoto.LikesCount);
            Assert.Equal(1, viewModel.SelectedPhoto.DislikesCount);
            Assert.Equal(2, changed);
        }

        [Fact]
        public void DeleteShowsToastAndDropsTheCategory()
        {
            var viewModel = OpenBrowser("Nature");
            var nature = viewModel.Category;

            viewModel.DeleteAllPhotosCommand.Execute(null);

            var output = _output.ToString();
            Assert.Contains("<toast duration=\"long\" launch=\"deletedCategory\">", output);
            // The name in the toast text comes from the UserInformation stub, which returns
            // Environment.UserName.
            Assert.Contains("<image id=\"1\" src=\"ms-appx:/Pictures/thumbnail_Autumn Trees 2007.jpg\" /><text id=\"1\">Exterminated Nature</text>" +
                "<text id=\"2\">ZOMG! " + Environment.UserName + " deleted every image in the category!</text>", output);
            // Deleting Nature's 5 photos leaves 15 - 5 = 10 in the service.
            Assert.Equal(10, ImageService.Current.GetPhotos().Count);
            Assert.DoesNotContain(nature, viewModel.AllCategories);
            Assert.Null(viewModel.Category);
            Assert.Null(viewModel.SelectedPhoto);
            // With the category gone, every command is expected to report it cannot execute.
            Assert.False(viewModel.DeleteAllPhotosCommand.CanExecute(null));
            Assert.False(viewModel.RotateSelectedPhotoCommand.CanExecute(null));
            Assert.False(viewModel.LikeSelectedPhotoCommand.CanExecute(null));
            Assert.False(viewModel.PinCategoryCommand.CanExecute(null));
        }

        [Fact]
        public void PinRecordsTheTileAndIsThenUnavailable()
        {
            var viewModel = OpenBrowser("Computer Graphics");
            var raised = 0;
            viewModel.PinCategoryCommand.CanExecuteChanged += (s, e) => raised++;

            viewModel.PinCategoryCommand.Execute(null);

            // The tile id drops the space, giving "ComputerGraphics", while the display name and
            // arguments keep it. The logo is the first photo's thumbnail.
            Assert.Contains("pinned to Start: ComputerGraphics (Computer Graphics, arguments Computer Graphics, logo ms-appx:/Pictures/thumbnail_Blue Marbles Render.jpg)", _output.ToString());
            Assert.True(Windows.UI.StartScreen.SecondaryTile.Exists("ComputerGraphics"));
            // Pinning is expected to raise CanExecuteChanged once, after which CanExecute is false
            // because the tile exists.
            Assert.Equal(1, raised);
            Assert.False(viewModel.PinCategoryCommand.CanExecute(null));
            // Opening another category is expected to raise CanExecuteChanged again, making the
            // count 2.
            viewModel.Category = viewModel.AllCategories[0];
            Assert.Equal(2, raised);
        }
    }
}
