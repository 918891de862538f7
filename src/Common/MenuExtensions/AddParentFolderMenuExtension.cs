using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Priritia.DesktopSearch.ShellContextMenu.Base.MenuExtensions;
using Priritia.DesktopSearch.ShellContextMenu.Base.MenuExtensions.Folders;
using Priritia.DesktopSearch.ShellContextMenu.Resources;

namespace Priritia.DesktopSearch.ShellContextMenu.Common.MenuExtensions
{
    /// <summary>
    /// Add parent folder shell extension
    /// </summary>
    [ComVisible(false)]
    public class AddParentFolderMenuExtension : BaseAddFolderMenuExtension
    {

        /// <summary>
        /// Stands for the parent folder; the base gets an empty list, so this is the only path the
        /// command uses, and a null root hides the menu.
        /// </summary>
        private readonly IBaseSelectedItem m_rootItem;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rootItem">the IBaseSelectedItem</param>
        public AddParentFolderMenuExtension(IBaseSelectedItem rootItem)
            : base(new List<IBaseSelectedItem>()) => m_rootItem = rootItem;

        /// <summary>
        /// Determines whether the menu should be shown or not
        /// </summary>
        /// <returns>true, if menu should be shown</returns>
        public override bool CanShowMenu() => (m_rootItem != null && base.CanShowMenu());

        /// <summary>
        /// Gets a list of formatted file paths
        /// </summary>
        internal override IEnumerable<string> TransformSelectedItemPaths =>
            new List<string> { m_rootItem.Path };

        /// <summary>
        /// Always false, because the command targets the single parent folder however many items
        /// were selected.
        /// </summary>
        internal override bool IsMultiSelection { get; } = false;

        /// <summary>
        /// The base picks between the plain and root-folder text and image; here both images are
        /// the same parent icon.
        /// </summary>
        internal override string AddFolderText => UI.AddParentFolder;

        internal override string AddRootFolderText => UI.AddParentRootFolder;

        internal override global::System.Drawing.Bitmap AddFolderImage => UI.icon_folder_parent_add;

        internal override global::System.Drawing.Bitmap AddRootFolderImage => UI.icon_folder_parent_add;
    }

    /// <summary>
    /// Prioritize folder indexing Shell context menu extension.
    /// </summary>
    [ComVisible(false)]
    public class PrioritizeFolderIndexingMenuExtension : BaseFolderMenuExtension
    {

        /// <summary>
        /// Used only when the selection is empty or holds more than one item; if it is null in that
        /// case the menu is hidden.
        /// </summary>
        private readonly IBaseSelectedItem m_rootItem;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rootItem">the IBaseSelectedItem</param>
        public PrioritizeFolderIndexingMenuExtension(IBaseSelectedItem rootItem)
            : base(new List<IBaseSelectedItem>()) => m_rootItem = rootItem;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rootItem">the IBaseSelectedItem</param>
        /// <param name="selectedItemPaths">list of selected items</param>
        public PrioritizeFolderIndexingMenuExtension(IBaseSelectedItem rootItem,
            IList<IBaseSelectedItem> selectedItemPaths) : base(selectedItemPaths) => m_rootItem = rootItem;

        /// <summary>
        /// Determines whether context menu is multi-selection or not
        /// </summary>
        internal override bool IsMultiSelection => !SelectedItemPaths.Any() || SelectedItemPaths.Count > 1;

        /// <summary>
        /// Determines whether the menu should be shown or not
        /// </summary>
        /// <returns>true, menu should be shown</returns>
        public override bool CanShowMenu() => ((IsMultiSelection && m_rootItem != null) || SelectedItemPaths.Count == 1);

        /// <summary>
        /// Gets the ShellExtensionMenu
        /// </summary>
        /// <returns></returns>
        public override ToolStripItem[] CreateMenu()
        {
            var items = new List<ToolStripItem>();

            // IsMultiSelection is true for zero or several items, and then the command acts on the
            // parent folder. For example, 3 selected items give the parent text and the root
            // item's path.
            var item = (!IsMultiSelection) ? new ToolStripMenuItem
            {
                Text = UI.PrioritizeFolderIndexing,
                Image = UI.icon_folder_priority
            } :
            new ToolStripMenuItem
            {
                Text = UI.PrioritizeParentFolderIndexing,
                Image = UI.icon_folder_parent_priority
            };

            // The handler runs on click, after CreateMenu has returned, and posts whatever paths
            // the selection yields then.
            item.Click += (sender, args) => PrioritizeFolderIndexing();

            items.Add(item);
            // Always a single entry.
            return items.ToArray();
        }

        /// <summary>
        /// Gets a list of formatted file paths
        /// </summary>
        internal override IEnumerable<string> TransformSelectedItemPaths
        {
            get
            {
                // Exactly one selected item sends its own path; zero or several send only the root
                // item's path.
                if (!IsMultiSelection)
                    return SelectedItemPaths.Select((selectedItemPath)
                        => selectedItemPath.Path);

                // Reads m_rootItem without a null check, so it relies on CanShowMenu having
                // returned true for a multi-selection.
                return new List<string> { m_rootItem.Path };
            }
        }

        #region private & protected methods

        /// <summary>
        /// Prioritize folder indexing
        /// </summary>
        private void PrioritizeFolderIndexing()
        {
            // The flag names the action for the receiving process, so it must match what that
            // process accepts.
            PostCommandToCdsProcess
                ("/prioritizefolderindexing", AggregatedSelectedItemPaths);
        }

        #endregion
    }

    /// <summary>
    /// Do search in folder Shell context menu extension.
    /// </summary>
    [ComVisible(false)]
    public class SearchInFolderMenuExtension : BaseFolderMenuExtension
    {
        /// <summary>
        /// Same rules as in PrioritizeFolderIndexingMenuExtension: used only for an empty or
        /// multiple selection, and a null value hides the menu.
        /// </summary>
        private readonly IBaseSelectedItem m_rootItem;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rootItem">the IBaseSelectedItem</param>
        public SearchInFolderMenuExtension(IBaseSelectedItem rootItem)
            : base(new List<IBaseSelectedItem>()) => m_rootItem = rootItem;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rootItem">the IBaseSelectedItem</param>
        /// <param name="selectedItemPaths">list of selected items</param>
        public SearchInFolderMenuExtension(IBaseSelectedItem rootItem,
            IList<IBaseSelectedItem> selectedItemPaths) : base(selectedItemPaths) => m_rootItem = rootItem;

        /// <summary>
        /// Determines whether context menu is multi-selection or not
        /// </summary>
        internal override bool IsMultiSelection => !SelectedItemPaths.Any() || SelectedItemPaths.Count > 1;

        /// <summary>
        /// Determines whether the menu should be shown or not
        /// </summary>
        /// <returns>true, menu should be shown</returns>
        public override bool CanShowMenu() => ((IsMultiSelection && m_rootItem != null) || SelectedItemPaths.Count == 1);

        /// <summary>
        /// Gets the ShellExtensionMenu
        /// </summary>
        /// <returns></returns>
        public override ToolStripItem[] CreateMenu()
        {
            var items = new List<ToolStripItem>();

            // Zero or several items search the parent folder; exactly one item searches that item.
            var item = (!IsMultiSelection) ? new ToolStripMenuItem
            {
                Text = UI.SearchInFolder,
                Image = UI.icon_search
            } :
            new ToolStripMenuItem
            {
                Text = UI.SearchInParentFolder,
                Image = UI.icon_search_parent
            };

            item.Click += (sender, args) => SearchInFolder();

            items.Add(item);
            return items.ToArray();
        }

        /// <summary>
        /// Gets a list of formatted file paths
        /// </summary>
        internal override IEnumerable<string> TransformSelectedItemPaths
        {
            get
            {
                if (!IsMultiSelection)
                    return SelectedItemPaths.Select((selectedItemPath)
                        => selectedItemPath.Path);

                // Assumes CanShowMenu confirmed m_rootItem is not null.
                return new List<string> { m_rootItem.Path };
            }
        }

        #region private & protected methods

        /// <summary>
        /// Do search in folder
        /// </summary>
        private void SearchInFolder()
        {
            // The flag names the action for the receiving process.
            PostCommandToCdsProcess("/searchfolder", AggregatedSelectedItemPaths);
        }
        #endregion
    }

    /// <summary>
    /// Remove parent folder shell extension
    /// </summary>
    [ComVisible(false)]
    public class RemoveParentFolderMenuExtension : BaseRemoveFolderMenuExtension
    {
        /// <summary>
        /// The only path sent, since the base gets an empty list; null hides the menu.
        /// </summary>
        private readonly IBaseSelectedItem m_rootItem;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rootItem">the IBaseSelectedItem</param>
        public RemoveParentFolderMenuExtension(IBaseSelectedItem rootItem)
            : base(new List<IBaseSelectedItem>()) => m_rootItem = rootItem;

        /// <summary>
        /// Determines whether the menu should be shown or not
        /// </summary>
        /// <returns>true, if menu should be shown</returns>
        public override bool CanShowMenu() => (m_rootItem != null && base.CanShowMenu());

        /// <summary>
        /// Gets a list of formatted file paths
        /// </summary>
        internal override IEnumerable<string> TransformSelectedItemPaths =>
            new List<string> { m_rootItem.Path };

        /// <summary>
        /// Always false: the parent folder is a single target whatever was selected.
        /// </summary>
        internal override bool IsMultiSelection { get; } = false;

        /// <summary>
        /// The base chooses between this and the root variant; both images are the same parent
        /// icon.
        /// </summary>
        internal override string RemoveFolderText => UI.RemoveParentFolder;

        internal override string RemoveRootFolderText => UI.RemoveRootParentFolder;

        internal override global::System.Drawing.Bitmap RemoveFolderImage => UI.icon_folder_parent_remove;

        internal override global::System.Drawing.Bitmap RemoveRootFolderImage => UI.icon_folder_parent_remove;
    }
}
