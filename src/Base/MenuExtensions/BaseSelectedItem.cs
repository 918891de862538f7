using System.Runtime.InteropServices;

namespace Priritia.DesktopSearch.ShellContextMenu.Base.MenuExtensions
{
    /// <summary>
    /// An item that the shell shows or that the user selected
    /// </summary>
    public interface IBaseSelectedItem
    {
        /// <summary>
        /// Gets the item's path
        /// </summary>
        string Path { get; }
    }

    /// <summary>
    /// An item that the shell shows or that the user selected, by its path
    /// </summary>
    [ComVisible(false)]
    public class BaseSelectedItem : IBaseSelectedItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="path">the item's path</param>
        public BaseSelectedItem(string path) => Path = path;

        /// <summary>
        /// Gets the item's path
        /// </summary>
        public string Path { get; }
    }
}
