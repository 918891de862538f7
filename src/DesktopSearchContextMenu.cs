using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priritia.DesktopSearch.ShellContextMenu.Base.MenuExtensions;
using Priritia.DesktopSearch.ShellContextMenu.Common.MenuExtensions;
using Priritia.DesktopSearch.ShellContextMenu.Files.MenuExtensions;

namespace Priritia.DesktopSearch.ShellContextMenu
{
    /// <summary>
    /// Priritia Desktop Search Shell context menu, which the shell calls for a selection.
    /// </summary>
    public class DesktopSearchContextMenu
    {
        /// <summary>
        /// The order of this list is the order of the items in the menu.
        /// </summary>
        private readonly IList<BaseMenuExtension> m_menuExtensions;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="folderPath">the folder that the shell shows, or null where it has no path</param>
        /// <param name="selectedItemPaths">the paths of the items selected in it</param>
        public DesktopSearchContextMenu(string folderPath, IEnumerable<string> selectedItemPaths)
        {
            // A folder without a path gives a null item, which the folder extensions receive as it
            // is.
            var rootItem = (folderPath != null) ? new BaseSelectedItem(folderPath) : null;
            // Materialised once, so the existence check and every extension see the same list.
            var selectedItems = selectedItemPaths.Select((path) => (IBaseSelectedItem)new BaseSelectedItem(path)).ToList();

            // The file branch needs a non-empty selection of existing files only. Any folder,
            // missing path or empty selection gives the folder branch, where the folder items also
            // get the selection.
            m_menuExtensions = (selectedItems.Any() && selectedItems.All((item) => File.Exists(item.Path))) ?
                new List<BaseMenuExtension>
                {
                    new AddFileExtensionMenuExtension(selectedItems),
                    new RemoveFileExtensionMenuExtension(selectedItems),
                    new ExportOcrFileExtensionMenuExtension(selectedItems),
                    new AddParentFolderMenuExtension(rootItem),
                    new RemoveParentFolderMenuExtension(rootItem),
                    new PrioritizeFolderIndexingMenuExtension(rootItem),
                    new SearchInFolderMenuExtension(rootItem)
                } :
                new List<BaseMenuExtension>
                {
                    new AddParentFolderMenuExtension(rootItem),
                    new RemoveParentFolderMenuExtension(rootItem),
                    new PrioritizeFolderIndexingMenuExtension(rootItem, selectedItems),
                    new SearchInFolderMenuExtension(rootItem, selectedItems)
                };
        }

        /// <summary>
        /// Determines whether the menu should be shown or not
        /// </summary>
        /// <returns>true, if any menu extension can show</returns>
        public bool CanShowMenu() => m_menuExtensions.Any((menuExtension) => menuExtension.CanShowMenu());

        /// <summary>
        /// Gets the context menu, with the items of each menu extension that can show
        /// </summary>
        /// <returns>the context menu</returns>
        public ContextMenuStrip CreateMenu()
        {
            // The caller owns the returned strip.
            var menu = new ContextMenuStrip();
            // CanShowMenu is asked again here, so an extension appears only if it can show now.
            // SelectMany keeps the list order.
            menu.Items.AddRange(m_menuExtensions.Where((menuExtension) => menuExtension.CanShowMenu())
                .SelectMany((menuExtension) => menuExtension.CreateMenu()).ToArray());
            return menu;
        }
    }
}
