using System;
using System.Linq;
using System.Windows.Forms;

namespace Priritia.DesktopSearch.ShellContextMenu.Example
{
    /// <summary>
    /// Plays the Windows shell's part: shows FOLDER, with SELECTED... selected in it, and its context menu on a right-click
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            // A missing first argument gives a null folder, and Skip(1) gives the rest as the
            // selection, which may be empty.
            var contextMenu = new DesktopSearchContextMenu(args.FirstOrDefault(), args.Skip(1));
            if (!contextMenu.CanShowMenu())
            {
                Console.WriteLine("No Priritia Desktop Search menu applies to this selection.");
                return;
            }

            // With no arguments no menu can show, so reaching this line means args[0] exists.
            Application.Run(new Form { Text = args[0], ContextMenuStrip = contextMenu.CreateMenu() });
        }
    }
}
