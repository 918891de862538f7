/*
 * Builds a right-click menu of five items for the selected files. Each item posts its own command
 * string, together with the base class's AggregatedSelectedItemPaths, through
 * PostCommandToCdsProcess. Whether a label is singular or plural depends only on the count of
 * selected items.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Priritia.DesktopSearch.ShellContextMenu.Base.MenuExtensions;
using Priritia.DesktopSearch.ShellContextMenu.Base.MenuExtensions.Files;
using Priritia.DesktopSearch.ShellContextMenu.Resources;

namespace Priritia.DesktopSearch.ShellContextMenu.Files.MenuExtensions
{
    /// <summary>
    /// Add extensions to index Shell context menu extension.
    /// </summary>
    [ComVisible(false)]
    public class AddFileExtensionMenuExtension : BaseFileMenuExtension
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="selectedItemPaths"></param>
        public AddFileExtensionMenuExtension(IList<IBaseSelectedItem> selectedItemPaths) :
            base(selectedItemPaths) { }

        #endregion

        #region protected & internal properties

        /// <summary>
        /// Determines whether context menu is multi-selection or not
        /// </summary>
        internal override bool IsMultiSelection => SelectedItemPaths.Count > 1;
        /// <summary>
        /// Determines whether the menu should be shown or not
        /// </summary>
        /// <returns>true, menu should be shown</returns>
        public override bool CanShowMenu()
        {
            // The menu is offered for any selection, including an empty list; with zero or one
            // item IsMultiSelection is false, so the singular labels appear.
            return true;
        }

        /// <summary>
        /// Gets the ShellExtensionMenu
        /// </summary>
        /// <returns>the ShellExtensionMenu</returns>
        public override ToolStripItem[] CreateMenu()
        {
            // For example, one selected file gives the AddExtension text and single-extension
            // icon, while three files give AddExtensions and the plural icon; the four items after
            // this follow the same pattern.
            var addMenuItem = (!IsMultiSelection) ? new ToolStripMenuItem
            {
                Text = UI.AddExtension,
                Image = UI.icon_extension_add
            } : 
            new ToolStripMenuItem
            {
                Text = UI.AddExtensions,
                Image = UI.icon_extensions_add
            };

            // The lambda binds the command string now but reads AggregatedSelectedItemPaths only
            // when the item is clicked.
            addMenuItem.Click += (sender, args) => AddExtension("/addextension");

            // Shares the generic add-extension icons with the other items; only the text and
            // posted command differ.
            var addPropertyMenuItem = (!IsMultiSelection) ? new ToolStripMenuItem
            {
                Text = UI.AddPropertyExtension,
                Image = UI.icon_extension_add
            } :
            new ToolStripMenuItem
            {
                Text = UI.AddPropertyExtensions,
                Image = UI.icon_extensions_add
            };

            // Property, image, music and video items each post their own command, so the receiving
            // side can tell the kind of extension apart.
            addPropertyMenuItem.Click += (sender, args) => AddExtension("/addpropertyextension");

            var addImageMenuItem = (!IsMultiSelection) ? new ToolStripMenuItem
            {
                Text = UI.AddImageExtension,
                Image = UI.icon_extension_add
            } :
            new ToolStripMenuItem
            {
                Text = UI.AddImageExtensions,
                Image = UI.icon_extensions_add
            };

            addImageMenuItem.Click += (sender, args) => AddExtension("/addimageextension");

            var addMusicMenuItem = (!IsMultiSelection) ? new ToolStripMenuItem
            {
                Text = UI.AddMusicExtension,
                Image = UI.icon_extension_add
            } :
            new ToolStripMenuItem
            {
                Text = UI.AddMusicExtensions,
                Image = UI.icon_extensions_add
            };

            addMusicMenuItem.Click += (sender, args) => AddExtension("/addmusicextension");

            var addVideoMenuItem = (!IsMultiSelection) ? new ToolStripMenuItem
            {
                Text = UI.AddVideoExtension,
                Image = UI.icon_extension_add
            } :
            new ToolStripMenuItem
            {
                Text = UI.AddVideoExtensions,
                Image = UI.icon_extensions_add
            };

            addVideoMenuItem.Click += (sender, args) => AddExtension("/addvideoextension");

            // The array order (general, property, image, music, video) is the order in which the
            // items are handed back for the menu.
            return
                new List<ToolStripItem>
                {
                    addMenuItem,
                    addPropertyMenuItem,
                    addImageMenuItem,
                    addMusicMenuItem,
                    addVideoMenuItem
                }.ToArray();
        }

        #endregion

        #region private & protected methods

        /// <summary>
        /// Add extension(s) to index
        /// </summary>
        private void AddExtension(string command)
        {
            // Every item funnels through here; the command string chosen by the clicked item is
            // the only difference between the five actions.
            PostCommandToCdsProcess(command, AggregatedSelectedItemPaths);
        }

        #endregion
    }
}
