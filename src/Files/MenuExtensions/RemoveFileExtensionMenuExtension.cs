using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Priritia.DesktopSearch.ShellContextMenu.Base.MenuExtensions;
using Priritia.DesktopSearch.ShellContextMenu.Base.MenuExtensions.Files;
using Priritia.DesktopSearch.ShellContextMenu.Resources;

namespace Priritia.DesktopSearch.ShellContextMenu.Files.MenuExtensions
{
    /// <summary>
    /// Remove extensions from index Shell context menu extension.
    /// </summary>
    [ComVisible(false)]
    public class RemoveFileExtensionMenuExtension : BaseFileMenuExtension
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="selectedItemPaths"></param>
        public RemoveFileExtensionMenuExtension(IList<IBaseSelectedItem> selectedItemPaths) :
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
            // Always shown, even for an empty selection.
            return true;
        }

        /// <summary>
        /// Gets the ShellExtensionMenu
        /// </summary>
        /// <returns>the ShellExtensionMenu</returns>
        public override ToolStripItem[] CreateMenu()
        {
            // Zero or one item gives the singular text; two or more give the plural.
            var item = (!IsMultiSelection) ? new ToolStripMenuItem
            {
                Text = UI.RemoveExtension,
                Image = UI.icon_extension_remove
            } :
            new ToolStripMenuItem
            {
                Text = UI.RemoveExtensions,
                Image = UI.icon_extensions_remove
            };

            // The handler runs on click and posts the selection's paths at that time.
            item.Click += (sender, args) => RemoveExtension();

            return new List<ToolStripItem> { item }.ToArray();
        }

        #endregion

        #region private & protected methods

        /// <summary>
        /// Remove extension(s) from index
        /// </summary>
        private void RemoveExtension()
        {
            // The flag names the action, so it must match what the receiving process accepts.
            PostCommandToCdsProcess("/removeextension", AggregatedSelectedItemPaths);
        }

        #endregion
    }
}
