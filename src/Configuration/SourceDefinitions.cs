using System;
using System.Collections.Generic;

namespace Priritia.DesktopSearch.Common.Configuration
{
    /// <summary>
    /// Definitions of the sources that Priritia Desktop Search indexes
    /// </summary>
    internal static class SourceDefinitions
    {
        /// <summary>
        /// Gets the extensions of the picture formats, with their dot
        /// </summary>
        public static readonly Lazy<IList<string>> PicturesFormatExtensions = new Lazy<IList<string>>(() =>
            new List<string> { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff" });
    }
}
