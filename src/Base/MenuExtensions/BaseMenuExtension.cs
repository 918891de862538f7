using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Priritia.DesktopSearch.ShellContextMenu.Base.MenuExtensions
{
    /// <summary>
    /// Common base of the file and folder Shell context menu extensions.
    /// </summary>
    [ComVisible(false)]
    public abstract class BaseMenuExtension
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="selectedItemPaths">list of selected items</param>
        protected BaseMenuExtension(IList<IBaseSelectedItem> selectedItemPaths) =>
            SelectedItemPaths = selectedItemPaths;

        #endregion

        #region protected & internal properties

        /// <summary>
        /// Gets the selected items
        /// </summary>
        protected IList<IBaseSelectedItem> SelectedItemPaths { get; }

        /// <summary>
        /// Determines whether context menu is multi-selection or not
        /// </summary>
        internal abstract bool IsMultiSelection { get; }

        /// <summary>
        /// Gets a list of formatted file paths
        /// </summary>
        internal abstract IEnumerable<string> TransformSelectedItemPaths { get; }

        /// <summary>
        /// Gets the formatted file paths as command-line arguments, each in double quotes, its trailing
        /// backslashes (a drive root's) doubled so that they do not escape the closing quote
        /// </summary>
        protected string AggregatedSelectedItemPaths =>
            String.Join(" ", TransformSelectedItemPaths.Select((path) => "\"" + Regex.Replace(path, @"\\+$", "$0$0") + "\""));

        /// <summary>
        /// Determines whether the menu should be shown or not
        /// </summary>
        /// <returns>true, if menu should be shown</returns>
        public abstract bool CanShowMenu();

        /// <summary>
        /// Gets the ShellExtensionMenu
        /// </summary>
        /// <returns>the ShellExtensionMenu</returns>
        public abstract ToolStripItem[] CreateMenu();

        #endregion

        #region private & protected methods

        /// <summary>
        /// Starts the Priritia Desktop Search program, installed beside this assembly, with a command
        /// </summary>
        /// <param name="command">the command</param>
        /// <param name="arguments">the command's arguments</param>
        protected void PostCommandToCdsProcess(string command, string arguments)
        {
            // Every failure is caught, so a missing or broken program never throws out of a menu
            // click into the host.
            try
            {
                // The program is looked for in the folder of this assembly, not in the working
                // directory, so the shell's current folder does not matter.
                var folder = Path.GetDirectoryName(typeof(BaseMenuExtension).Assembly.Location);
                // Runs the program file itself rather than through the shell. Process.Start may
                // return null, hence the ?. operator. Disposing frees only the Process handle. It
                // neither waits for the program nor stops it. The command goes unquoted, and the
                // paths go quoted, e.g. /addfolder "C:\\".
                Process.Start(new ProcessStartInfo(Path.Combine(folder, "Priritia.DesktopSearch.exe"),
                    command + " " + arguments) { UseShellExecute = false })?.Dispose();
            }
            catch (Exception exception)
            {
                // The failure goes to the log together with the command.
                Logging.LogError("Cannot post " + command + " to Priritia Desktop Search", exception);
            }
        }

        #endregion
    }
}
