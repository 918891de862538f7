using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Priritia.DesktopSearch.ShellContextMenu.System.IO;

namespace Priritia.DesktopSearch.ShellContextMenu.Base.MenuExtensions.Files
{
    /// <summary>
    /// Base of the file Shell context menu extensions.
    /// </summary>
    [ComVisible(false)]
    public abstract class BaseFileMenuExtension : BaseMenuExtension
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="selectedItemPaths">list of selected files</param>
        protected BaseFileMenuExtension(IList<IBaseSelectedItem> selectedItemPaths) :
            base(selectedItemPaths) { }

        /// <summary>
        /// Gets the distinct extensions of the selected files
        /// </summary>
        internal override IEnumerable<string> TransformSelectedItemPaths =>
            SelectedItemPaths.Select((selectedItemPath) => selectedItemPath.Path.SafeGetExtension())
                .Distinct(StringComparer.InvariantCultureIgnoreCase);
    }
}
