namespace Priritia.DesktopSearch.ShellContextMenu.System.IO
{
    /// <summary>
    /// Path helpers that never throw
    /// </summary>
    internal static class PathExtensions
    {
        /// <summary>
        /// Gets the extension of a path, with its dot
        /// </summary>
        /// <param name="path">the path</param>
        /// <returns>the extension, or an empty string where the path is null or not valid</returns>
        public static string SafeGetExtension(this string path)
        {
            try
            {
                // GetExtension gives null for a null path and may throw ArgumentException on
                // invalid characters. Both become an empty string, so one bad path never breaks
                // the menu.
                return global::System.IO.Path.GetExtension(path) ?? string.Empty;
            }
            catch (global::System.ArgumentException)
            {
                return string.Empty;
            }
        }
    }
}
