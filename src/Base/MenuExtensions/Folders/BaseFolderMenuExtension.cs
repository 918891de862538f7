using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Priritia.DesktopSearch.ShellContextMenu.Base.MenuExtensions.Folders
{
    /// <summary>
    /// Base of the folder Shell context menu extensions.
    /// </summary>
    [ComVisible(false)]
    public abstract class BaseFolderMenuExtension : BaseMenuExtension
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="selectedItemPaths">list of selected items</param>
        protected BaseFolderMenuExtension(IList<IBaseSelectedItem> selectedItemPaths) :
            base(selectedItemPaths) { }

        #endregion

        #region protected & internal properties

        /// <summary>
        /// Determines whether the menu should be shown or not
        /// </summary>
        /// <returns>true, if every folder exists on disk</returns>
        public override bool CanShowMenu() => TransformSelectedItemPaths.All(Directory.Exists);

        #endregion

        #region private & protected methods

        /// <summary>
        /// Gets a menu of one item that posts a command with the folders
        /// </summary>
        /// <returns>the ShellExtensionMenu</returns>
        protected ToolStripItem[] CreateFolderMenu(string command, string folderText, string rootFolderText,
            global::System.Drawing.Bitmap folderImage, global::System.Drawing.Bitmap rootFolderImage)
        {
            // Directory.GetParent is null only for a root such as C:\, so the root wording needs
            // every path to be a root. With no paths, All is true, so the root wording is used.
            var isRootFolder = TransformSelectedItemPaths.All((path) => Directory.GetParent(path) == null);
            // Text and image come from the same flag, so a root text is never paired with a folder
            // image.
            var item = new ToolStripMenuItem
            {
                Text = isRootFolder ? rootFolderText : folderText,
                Image = isRootFolder ? rootFolderImage : folderImage
            };

            // The paths are formatted when the item is clicked, not when the menu is built.
            item.Click += (sender, args) => PostCommandToCdsProcess(command, AggregatedSelectedItemPaths);

            // This menu always has exactly one item.
            return new List<ToolStripItem> { item }.ToArray();
        }

        #endregion
    }

    /// <summary>
    /// Base of the Shell context menu extensions that add a folder to the index.
    /// </summary>
    [ComVisible(false)]
    public abstract class BaseAddFolderMenuExtension : BaseFolderMenuExtension
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="selectedItemPaths">list of selected items</param>
        protected BaseAddFolderMenuExtension(IList<IBaseSelectedItem> selectedItemPaths) :
            base(selectedItemPaths) { }

        /// <summary>
        /// Text used when at least one folder has a parent.
        /// </summary>
        internal abstract string AddFolderText { get; }

        /// <summary>
        /// Text used when every folder is a drive root.
        /// </summary>
        internal abstract string AddRootFolderText { get; }

        /// <summary>
        /// Image paired with AddFolderText.
        /// </summary>
        internal abstract global::System.Drawing.Bitmap AddFolderImage { get; }

        /// <summary>
        /// Image paired with AddRootFolderText.
        /// </summary>
        internal abstract global::System.Drawing.Bitmap AddRootFolderImage { get; }

        /// <summary>
        /// Gets the ShellExtensionMenu
        /// </summary>
        /// <returns>the ShellExtensionMenu</returns>
        public override ToolStripItem[] CreateMenu() =>
            CreateFolderMenu("/addfolder", AddFolderText, AddRootFolderText, AddFolderImage, AddRootFolderImage);
    }

    /// <summary>
    /// Base of the Shell context menu extensions that remove a folder from the index.
    /// </summary>
    [ComVisible(false)]
    public abstract class BaseRemoveFolderMenuExtension : BaseFolderMenuExtension
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="selectedItemPaths">list of selected items</param>
        protected BaseRemoveFolderMenuExtension(IList<IBaseSelectedItem> selectedItemPaths) :
            base(selectedItemPaths) { }

        /// <summary>
        /// Text used when at least one folder has a parent.
        /// </summary>
        internal abstract string RemoveFolderText { get; }

        /// <summary>
        /// Text used when every folder is a drive root.
        /// </summary>
        internal abstract string RemoveRootFolderText { get; }

        /// <summary>
        /// Image paired with RemoveFolderText.
        /// </summary>
        internal abstract global::System.Drawing.Bitmap RemoveFolderImage { get; }

        /// <summary>
        /// Image paired with RemoveRootFolderText.
        /// </summary>
        internal abstract global::System.Drawing.Bitmap RemoveRootFolderImage { get; }

        /// <summary>
        /// Gets the ShellExtensionMenu
        /// </summary>
        /// <returns>the ShellExtensionMenu</returns>
        public override ToolStripItem[] CreateMenu() =>
            CreateFolderMenu("/removefolder", RemoveFolderText, RemoveRootFolderText, RemoveFolderImage, RemoveRootFolderImage);
    }
}
