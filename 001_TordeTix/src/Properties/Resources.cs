/*
 * The program's own images, from Resources.resx.
 */
using System.Drawing;
using System.Resources;

namespace TordeTix.Properties
{
    /// <summary>
    /// Hands out the program's own images, each looked up by key through one shared
    /// ResourceManager.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Stays null until ResourceManager is first read.
        /// </summary>
        private static ResourceManager resourceManager;

        /// <summary>
        /// Made on first read and reused after that.
        /// </summary>
        internal static ResourceManager ResourceManager => resourceManager ?? (resourceManager = new ResourceManager("TordeTix.Properties.Resources", typeof(Resources).Assembly));

        internal static Bitmap delete => (Bitmap)ResourceManager.GetObject("delete");
    }
}
