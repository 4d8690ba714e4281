/*
 * Builds and shows one long-duration toast reporting that a photo category was deleted, with a
 * message naming the user and, if the category still has photos, the first photo's thumbnail.
 * NotifyCategoryDeleted is async void, so callers cannot await it or catch its exceptions. One
 * shared instance is reached through Current.
 */
namespace PhotoBrowser.Services
{
    using PhotoBrowser.Model;
    using System;
    using Windows.Data.Xml.Dom;
    using Windows.System.UserProfile;
    using Windows.UI.Notifications;
    /// <summary>
    /// Manages toast notifications.
    /// </summary>
    public class ToastNotificationService
    {
        private static ToastNotificationService _current;
        public static ToastNotificationService Current
        {
            get
            {
                // Created lazily on first read, without locking; later reads return the same
                // instance.
                if (_current == null)
                    _current = new ToastNotificationService();

                return _current;
            }
        }
        /// <summary>
        /// Notifies the category deleted.
        /// </summary>
        /// <param name="category">The category.</param>
        public async void NotifyCategoryDeleted(PhotoCategory category)
        {
            var toastXml = ToastNotificationManager.GetTemplateContent(ToastTemplateType.ToastImageAndText02);

            var imageNode = toastXml.GetElementsByTagName("image")[0];
            var text1Node = toastXml.GetElementsByTagName("text")[0];
            var text2Node = toastXml.GetElementsByTagName("text")[1];
            var title = "Exterminated " + category.Category;

            var nameFormat = "ZOMG! {0} deleted every image in the category!";
            // The method returns to its caller at this await, and the rest runs once the name
            // arrives.
            var firstName = await UserInformation.GetFirstNameAsync();
            var message = string.Format(nameFormat, firstName);


            text1Node.AppendChild(toastXml.CreateTextNode(title));
            text2Node.AppendChild(toastXml.CreateTextNode(message));
            // With no photos, the template's image element gets no src.
            if (category.Photos.Count > 0)
            {
                var imagePath = category.Photos[0].ThumbnailUri.ToString();
                ((XmlElement)imageNode).SetAttribute("src", imagePath);
            }

            var toast = (XmlElement)toastXml.SelectSingleNode("/toast");
            var param = "deletedCategory";
            toast.SetAttribute("duration", "long");
            // The app receives this launch string when the user activates the toast.
            toast.SetAttribute("launch", param);

            // create and show the toast
            var toastNotification = new ToastNotification(toastXml);
            ToastNotifier notifier = ToastNotificationManager.CreateToastNotifier();
            notifier.Show(toastNotification);
        }
    }
}
