using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Priritia.DesktopSearch.Common.Configuration;
using Priritia.DesktopSearch.ShellContextMenu.Base.MenuExtensions;
using Priritia.DesktopSearch.ShellContextMenu.Base.MenuExtensions.Files;
using Priritia.DesktopSearch.ShellContextMenu.Resources;
using Priritia.DesktopSearch.ShellContextMenu.System.IO;

namespace Priritia.DesktopSearch.ShellContextMenu.Files.MenuExtensions
{
    /// <summary>
    ///     Export Ocr Shell context menu extension.
    /// </summary>
    [ComVisible(false)]
    public class ExportOcrFileExtensionMenuExtension : BaseFileMenuExtension
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="selectedItemPaths"></param>
        public ExportOcrFileExtensionMenuExtension(IList<IBaseSelectedItem> selectedItemPaths) :
            base(selectedItemPaths)
        { }

        #endregion

        #region protected & internal properties

        /// <summary>
        /// Determines whether context menu is multi-selection or not
        /// </summary>
        internal override bool IsMultiSelection => SelectedItemPaths.Count > 1;
        /// <summary>
        /// Determines whether the menu should be shown or not
        /// </summary>
        /// <returns>true, if menu should be shown</returns>
        public override bool CanShowMenu()
        {
            // An empty selection hides the menu and keeps the index-0 reads below from running.
            if (!SelectedItemPaths.Any())
                return false;

            // Shown only for exactly one file whose extension is a PDF or a picture format.
            return IsMultiSelection ? false : (IsPdfFile || IsImageFile);
        }

        /// <summary>
        /// Determines whether selected file is pdf file or not
        /// </summary>
        private bool IsPdfFile
        {
            get
            {
                if (!SelectedItemPaths.Any() || IsMultiSelection)
                    return false;

                // Ignores case, so "Scan.PDF" matches.
                return String.Equals(SelectedItemPaths[0].Path.SafeGetExtension(), ".pdf", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Determines whether selected file is an image
        /// </summary>
        private bool IsImageFile
        {
            get
            {
                if (!SelectedItemPaths.Any())
                    return false;

                if (IsMultiSelection)
                    return false;

                var extension = SelectedItemPaths[0].Path.SafeGetExtension();

                // Picture extensions are compared in the same form as the ".pdf" check above,
                // ignoring case.
                return SourceDefinitions.PicturesFormatExtensions.Value
                    .Any
                        (ext => String.Equals(extension, ext, StringComparison.InvariantCultureIgnoreCase));
            }
        }

        /// <summary>
        /// Gets the ShellExtensionMenu
        /// </summary>
        /// <returns>the ShellExtensionMenu</returns>
        public override ToolStripItem[] CreateMenu()
        {
            // The PDF entry is built first and replaced below when the file is not a PDF.
            // CanShowMenu lets only PDFs and images through, so the replacement is the image
            // entry.
            var item = new ToolStripMenuItem
            {
                Text = UI.ExportPdfOcrFile,
                Image = UI.icon_extension_exportocr
            };

            item.Click += (sender, args) => ExportOcrFile("/exportpdfocrfile");
            // Both entries use the same icon and differ only in text and flag.
            if (!IsPdfFile)
            {
                item = new ToolStripMenuItem
                {
                    Text = UI.ExportImageOcrFile,
                    Image = UI.icon_extension_exportocr
                };

                item.Click += (sender, args) => ExportOcrFile("/exportimageocrfile");
            }

            return new List<ToolStripItem> { item }.ToArray();
        }

        #endregion

        #region private & protected methods

        /// <summary>
        /// Gets a list of formatted file paths
        /// </summary>
        internal override IEnumerable<string> TransformSelectedItemPaths =>
            SelectedItemPaths.Select((selectedItemPath) => selectedItemPath.Path);

        /// <summary>
        /// Post the export command for the selected file
        /// </summary>
        private void ExportOcrFile(string command)
        {
            // Sends only the one selected path, since CanShowMenu rules out multiple selection.
            PostCommandToCdsProcess(command, AggregatedSelectedItemPaths);
        }

        #endregion
    }
}
