namespace PhotoBrowser.Services
{
    using PhotoBrowser.Model;
    using System;
    using System.Collections.Generic;
    using Windows.Data.Xml.Dom;
    using Windows.UI.Notifications;
    /// <summary>
    /// Service that can generate tile notifications for the app.
    /// </summary>
    public class TileNotificationService
    {
        private static TileNotificationService _current;
        public static TileNotificationService Current
        {
            get
            {
                if (_current == null)
                    _current = new TileNotificationService();

                return _current;
            }
        }

        /// <summary>
        /// Updates the square tile with the number of photos.
        /// </summary>
        /// <param name="categories">The categories.</param>
        public void CreateSimpleSquareTileNotifications(IList<PhotoCategory> categories)
        {
            // The square block template provides two text fields: the first holds the count and
            // the second holds the label.
            var tileXml = TileUpdateManager.GetTemplateContent(TileTemplateType.TileSquareBlock);

            // The count comes from the image service rather than from the categories argument, so
            // it includes every photo the service still holds.
            var count = ImageService.Current.GetPhotos().Count;
            SetBrandingToName(tileXml);

            XmlNodeList tileTextNodes = tileXml.GetElementsByTagName("text");
            tileTextNodes[0].AppendChild(tileXml.CreateTextNode(count.ToString()));
            tileTextNodes[1].AppendChild(tileXml.CreateTextNode("Photos"));

            var notification = new TileNotification(tileXml);
            TileUpdater updater = TileUpdateManager.CreateTileUpdaterForApplication();
            updater.Update(notification);
        }

        private void SetBrandingToName(XmlDocument tileXml)
        {
            IXmlNode tileNode = tileXml.GetElementsByTagName("visual").Item(0);

            // Create a new attribute called 'branding'
            XmlAttribute brandingAttribute = tileXml.CreateAttribute("branding");

            // Bind the 'name' enum to the branding attribute
            brandingAttribute.NodeValue = "name";

            // Attach the branding attribute to the node
            tileNode.Attributes.SetNamedItem(brandingAttribute);
        }

        private TileNotification CreateTileWideImageCollectionNotification(IList<PhotoCategory> categories, string tag)
        {
            var tileXml = TileUpdateManager.GetTemplateContent(TileTemplateType.TileWideImageCollection);

            SetBrandingToName(tileXml);

            var tileImageNodes = tileXml.GetElementsByTagName("image");

            // Array of images for the image collection
            var random = new Random();
            // The loop fills exactly five image slots, which must match the number of images the
            // wide collection template offers.
            for (int i = 0; i < 5; i++)
            {
                // Populated with random images
                var image = tileImageNodes[i];

                // Get a category..get a photo...get the thumb URI..
                var attr = tileXml.CreateAttribute("src");
                // Categories are cycled through, so with two categories the slots draw from
                // 0,1,0,1,0. An empty category list divides by zero, and a category with no photos
                // makes the indexer throw.
                var categoryIndex = i % categories.Count;
                var photoIndex = random.Next(0, categories[categoryIndex].Photos.Count);

                attr.NodeValue = categories[categoryIndex].Photos[photoIndex].ThumbnailUri.ToString();

                image.Attributes.SetNamedItem(attr);
            }

            var notification = new TileNotification(tileXml);
            notification.Tag = tag;
            return notification;
        }

        private TileNotification CreateTileWideImageTextNotification(IList<PhotoCategory> categories, string tag)
        {
            var tileXml = TileUpdateManager.GetTemplateContent(TileTemplateType.TileWideImageAndText02);
            SetBrandingToName(tileXml);
            var imageUriNode = tileXml.GetElementsByTagName("image")[0];
            var text1Node = tileXml.GetElementsByTagName("text")[0];
            var text2Node = tileXml.GetElementsByTagName("text")[1];

            // Get a random category
            var random = new Random();
            // Separate calls each create a new Random, so instances created within the same clock
            // tick can return the same sequence.
            var category = categories[random.Next(0, categories.Count)];

            text1Node.AppendChild(tileXml.CreateTextNode(category.Category));

            // Get a random photo in the category
            var photo = category.Photos[random.Next(0, category.Photos.Count)];

            text2Node.AppendChild(tileXml.CreateTextNode(photo.DisplayName));

            // Populate with the image node
            var attr = tileXml.CreateAttribute("src");
            attr.NodeValue = photo.ThumbnailUri.ToString();

            imageUriNode.Attributes.SetNamedItem(attr);

            var notification = new TileNotification(tileXml);
            notification.Tag = tag;
            return notification;
        }

        /// <summary>
        /// Creates Tile notifications for PhotoCollections's categories.
        /// </summary>
        /// <param name="categories">The categories.</param>
        public void CreateWideTileNotifications(IList<PhotoCategory> categories)
        {
            var tileUpdater = TileUpdateManager.CreateTileUpdaterForApplication();

            // Always want to queue up to 5 texts so that live notifications don't fall silent.
            tileUpdater.EnableNotificationQueue(true);

            // Create 5 notifications to be placed in the tile notification queue, alternating 1:1
            for (int i = 0; i < 5; i++)
            {
                // The odd slots 1 and 3 get image-and-text tiles and the even slots 0, 2 and 4 get
                // image collections; the distinct tags keep all five in the queue.
                if (i % 2 > 0)
                {
                    // Create an image and text notification for these odd numbers
                    tileUpdater.Update(CreateTileWideImageTextNotification(categories, "tile.t." + i));
                }
                else
                {
                    // Create a TileWideImageCollection notification for these even numbers
                    tileUpdater.Update(CreateTileWideImageCollectionNotification(categories, "tile.i." + i));
                }
            }
        }
    }
}
