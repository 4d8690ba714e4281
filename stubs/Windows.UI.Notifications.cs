// Stand-in for the Windows API Windows.UI.Notifications: only the members the app calls. The
// templates are those of Windows' catalog; the Start screen's tile and the toast are each one
// line on standard output.
using System;
using Windows.Data.Xml.Dom;

namespace Windows.UI.Notifications
{
    /// <summary>
    /// The tile templates the app uses.
    /// </summary>
    public enum TileTemplateType
    {
        TileSquareBlock,
        TileWideImageCollection,
        TileWideImageAndText02,
    }

    /// <summary>
    /// The toast templates the app uses.
    /// </summary>
    public enum ToastTemplateType
    {
        ToastImageAndText02,
    }

    /// <summary>
    /// Gives tile templates and the app's tile updater.
    /// </summary>
    public static class TileUpdateManager
    {
        /// <summary>
        /// Returns the template's XML.
        /// </summary>
        public static XmlDocument GetTemplateContent(TileTemplateType type)
        {
            switch (type)
            {
                case TileTemplateType.TileSquareBlock:
                    return Template("tile", type.ToString(), "<text id=\"1\"/><text id=\"2\"/>");
                case TileTemplateType.TileWideImageCollection:
                    return Template("tile", type.ToString(), "<image id=\"1\" src=\"\"/><image id=\"2\" src=\"\"/>" +
                        "<image id=\"3\" src=\"\"/><image id=\"4\" src=\"\"/><image id=\"5\" src=\"\"/>");
                default:
                    return Template("tile", type.ToString(), "<image id=\"1\" src=\"\"/><text id=\"1\"/><text id=\"2\"/>");
            }
        }

        /// <summary>
        /// Returns the updater of the app's tile.
        /// </summary>
        public static TileUpdater CreateTileUpdaterForApplication()
        {
            return new TileUpdater();
        }

        internal static XmlDocument Template(string root, string name, string content)
        {
            var document = new XmlDocument();
            document.LoadXml("<" + root + "><visual><binding template=\"" + name + "\">" + content +
                "</binding></visual></" + root + ">");
            return document;
        }
    }

    /// <summary>
    /// Updates the app's tile.
    /// </summary>
    public class TileUpdater
    {
        private bool _queueEnabled;

        /// <summary>
        /// Turns the queue of up to five notifications on or off.
        /// </summary>
        public void EnableNotificationQueue(bool enable)
        {
            _queueEnabled = enable;
        }

        /// <summary>
        /// Shows the notification on the tile.
        /// </summary>
        public void Update(TileNotification notification)
        {
            Console.WriteLine("tile " + (notification.Tag ?? "(untagged)") + (_queueEnabled ? " (queued)" : "") + ": " + notification.Content.GetXml());
        }
    }

    /// <summary>
    /// A tile's content.
    /// </summary>
    public class TileNotification
    {
        /// <summary>
        /// Creates the notification.
        /// </summary>
        public TileNotification(XmlDocument content)
        {
            Content = content;
        }

        /// <summary>
        /// Gets the notification's XML.
        /// </summary>
        public XmlDocument Content { get; }

        /// <summary>
        /// Gets or sets the tag that tells queued notifications apart.
        /// </summary>
        public string Tag { get; set; }
    }

    /// <summary>
    /// Gives toast templates and the app's toast notifier.
    /// </summary>
    public static class ToastNotificationManager
    {
        /// <summary>
        /// Returns the template's XML.
        /// </summary>
        public static XmlDocument GetTemplateContent(ToastTemplateType type)
        {
            return TileUpdateManager.Template("toast", type.ToString(), "<image id=\"1\" src=\"\"/><text id=\"1\"/><text id=\"2\"/>");
        }

        /// <summary>
        /// Returns the app's toast notifier.
        /// </summary>
        public static ToastNotifier CreateToastNotifier()
        {
            return new ToastNotifier();
        }
    }

    /// <summary>
    /// A toast's content.
    /// </summary>
    public class ToastNotification
    {
        /// <summary>
        /// Creates the notification.
        /// </summary>
        public ToastNotification(XmlDocument content)
        {
            Content = content;
        }

        /// <summary>
        /// Gets the notification's XML.
        /// </summary>
        public XmlDocument Content { get; }
    }

    /// <summary>
    /// Shows toasts.
    /// </summary>
    public class ToastNotifier
    {
        /// <summary>
        /// Shows the toast.
        /// </summary>
        public void Show(ToastNotification notification)
        {
            Console.WriteLine("toast: " + notification.Content.GetXml());
        }
    }
}
