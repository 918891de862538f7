/*
 * Builds single menu extensions from paths that need not exist and checks their show rules,
 * extension lists and root-folder texts, without the shell class or the program.
 */
using System.IO;
using System.Linq;
using Priritia.DesktopSearch.ShellContextMenu.Base.MenuExtensions;
using Priritia.DesktopSearch.ShellContextMenu.Common.MenuExtensions;
using Priritia.DesktopSearch.ShellContextMenu.Files.MenuExtensions;
using Priritia.DesktopSearch.ShellContextMenu.Resources;
using Xunit;

namespace Priritia.DesktopSearch.ShellContextMenu.Tests
{
    /// <summary>
    /// The rules that the menu extensions rest on
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Paths are '|'-separated, and empty entries are dropped, so "" gives no items.
        /// </summary>
        private static IBaseSelectedItem[] Items(string paths) =>
            paths.Split('|').Where((path) => path.Length > 0).Select((path) => new BaseSelectedItem(path)).ToArray();

        /// <summary>
        /// Only one file whose extension is .pdf or a picture format shows, in any case. Two files
        /// or none do not.
        /// </summary>
        [Theory]
        [InlineData("scan.PDF", true)]
        [InlineData("photo.tiff", true)]
        [InlineData("notes.txt", false)]
        [InlineData("scan.pdf|photo.png", false)]
        [InlineData("", false)]
        public void ExportOcrShowsForOnePdfOrPicture(string paths, bool canShow) =>
            Assert.Equal(canShow, new ExportOcrFileExtensionMenuExtension(Items(paths)).CanShowMenu());

        /// <summary>
        /// Distinct keeps the first spelling, ".TXT". "c" gives "". Whether bad\0name.txt gives ""
        /// or ".txt", it repeats an earlier entry and is dropped.
        /// </summary>
        [Fact]
        public void FileCommandsPostEachExtensionOnceWithoutThrowing() =>
            Assert.Equal(new[] { ".TXT", "", ".pdf" },
                new RemoveFileExtensionMenuExtension(Items("a.TXT|b.txt|c|d.pdf|bad\0name.txt")).TransformSelectedItemPaths);

        [Fact]
        public void ParentFolderItemsNameTheRootAndShowOnlyForAFolderOnDisk()
        {
            // Directory.GetParent of a root such as C:\ is null, which selects the root texts.
            var root = Path.GetPathRoot(Path.GetTempPath());
            Assert.Equal(UI.AddParentRootFolder, new AddParentFolderMenuExtension(new BaseSelectedItem(root)).CreateMenu().Single().Text);
            Assert.Equal(UI.RemoveRootParentFolder, new RemoveParentFolderMenuExtension(new BaseSelectedItem(root)).CreateMenu().Single().Text);
            Assert.Equal(UI.AddParentFolder, new AddParentFolderMenuExtension(new BaseSelectedItem(Path.GetTempPath())).CreateMenu().Single().Text);

            // Directory.Exists is false here, so neither item shows.
            var missing = new BaseSelectedItem(Path.Combine(Path.GetTempPath(), "no such folder"));
            Assert.False(new AddParentFolderMenuExtension(missing).CanShowMenu());
            Assert.False(new RemoveParentFolderMenuExtension(missing).CanShowMenu());
        }
    }
}
