// Stand-in for the Windows API Windows.UI.StartScreen: only the members the app calls. The Start
// screen is a record of the tiles pinned while the process runs.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Windows.UI.StartScreen
{
    /// <summary>
    /// A tile that the app pins to Start beside its own.
    /// </summary>
    public class SecondaryTile
    {
        private static readonly HashSet<string> _pinned = new HashSet<string>();

        /// <summary>
        /// Creates the tile with its id.
        /// </summary>
        public SecondaryTile(string tileId)
        {
            TileId = tileId;
        }

        /// <summary>
        /// Gets the tile's id.
        /// </summary>
        public string TileId { get; }

        /// <summary>
        /// Gets or sets the name shown on the tile.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the arguments the app is launched with from the tile.
        /// </summary>
        public string Arguments { get; set; }

        /// <summary>
        /// Gets or sets the tile's logo.
        /// </summary>
        public Uri Logo { get; set; }

        /// <summary>
        /// Returns whether a tile with the id is pinned.
        /// </summary>
        public static bool Exists(string tileId)
        {
            return _pinned.Contains(tileId);
        }

        /// <summary>
        /// Pins the tile to Start.
        /// </summary>
        public Task<bool> RequestCreateAsync()
        {
            _pinned.Add(TileId);
            Console.WriteLine("pinned to Start: " + TileId + " (" + DisplayName + ", arguments " + Arguments + ", logo " + Logo + ")");
            return Task.FromResult(true);
        }
    }
}
