/*
 * Builds the menu the shell would build for files and folders in a fresh temporary folder, clicks
 * one item found by its resource text, and reads the line that the started
 * Priritia.DesktopSearch.exe appends to commands.log in the bin folder. Each test then compares
 * that quoted command line with the command and paths it expects. Click must empty the log before
 * each click and poll afterwards, because the program is started without waiting for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Priritia.DesktopSearch.ShellContextMenu.Resources;
using Xunit;

namespace Priritia.DesktopSearch.ShellContextMenu.Tests
{
    /// <summary>
    /// Each job of the Shell context menu, through the class that the shell calls, up to the command line
    /// that the Priritia Desktop Search stand-in received
    /// </summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// The tests expect Priritia.DesktopSearch.exe and its commands.log in this folder.
        /// </summary>
        private static readonly string m_binFolder = Path.GetDirectoryName(typeof(DesktopSearchContextMenu).Assembly.Location);

        private static readonly string m_commandsLog = Path.Combine(m_binFolder, "commands.log");

        /// <summary>
        /// Each test gets a new instance and so its own folder. The Guid keeps folders apart, and
        /// the space in the name means every posted path needs its quotes.
        /// </summary>
        private readonly string m_folder = Directory.CreateDirectory(
            Path.Combine(Path.GetTempPath(), "Priritia shell " + Guid.NewGuid())).FullName;

        /// <summary>
        /// Recursive, so created sub folders go too.
        /// </summary>
        public void Dispose() => Directory.Delete(m_folder, true);

        private string Touch(string name)
        {
            var path = Path.Combine(m_folder, name);
            // An empty file is enough for File.Exists, which picks the menu's file list.
            File.WriteAllText(path, string.Empty);
            return path;
        }

        /// <summary>
        /// Holds only the items of extensions whose CanShowMenu is true.
        /// </summary>
        private static ToolStripItem[] MenuItems(string folder, IEnumerable<string> selected) =>
            new DesktopSearchContextMenu(folder, selected).CreateMenu().Items.Cast<ToolStripItem>().ToArray();

        /// <summary>
        /// Clicks the item with that UI text and waits for the command line that the stand-in logs
        /// </summary>
        private static string Click(string folder, IEnumerable<string> selected, string textName)
        {
            // Without this, the wait below could return the line of an earlier click.
            File.Delete(m_commandsLog);
            // Single also asserts that exactly one item carries that text.
            MenuItems(folder, selected).Single((item) => item.Text == UI.ResourceManager.GetString(textName)).PerformClick();
            // Polls for up to 300 × 100 ms = 30 s. The trailing newline shows that the whole line
            // is written.
            for (var i = 0; i < 300 && !(File.Exists(m_commandsLog) && File.ReadAllText(m_commandsLog).EndsWith(Environment.NewLine)); i++)
                Thread.Sleep(100);
            return File.ReadAllText(m_commandsLog).TrimEnd();
        }

        /// <summary>
        /// a.txt and b.TXT share one extension case-insensitively, so ".txt" is expected once,
        /// before ".pdf".
        /// </summary>
        [Theory]
        [InlineData(nameof(UI.AddExtensions), "/addextension")]
        [InlineData(nameof(UI.AddPropertyExtensions), "/addpropertyextension")]
        [InlineData(nameof(UI.AddImageExtensions), "/addimageextension")]
        [InlineData(nameof(UI.AddMusicExtensions), "/addmusicextension")]
        [InlineData(nameof(UI.AddVideoExtensions), "/addvideoextension")]
        public void AddFileExtensionPostsTheDistinctExtensions(string textName, string command) =>
            Assert.Equal($"\"{command}\" \".txt\" \".pdf\"",
                Click(m_folder, new[] { Touch("a.txt"), Touch("b.TXT"), Touch("c.pdf") }, textName));

        [Fact]
        public void RemoveFileExtensionPostsTheExtension() =>
            Assert.Equal("\"/removeextension\" \".txt\"", Click(m_folder, new[] { Touch("notes.txt") }, nameof(UI.RemoveExtension)));

        /// <summary>
        /// photo.JPG checks that the upper-case extension still counts as a picture.
        /// </summary>
        [Theory]
        [InlineData("scan.pdf", nameof(UI.ExportPdfOcrFile), "/exportpdfocrfile")]
        [InlineData("photo.JPG", nameof(UI.ExportImageOcrFile), "/exportimageocrfile")]
        public void ExportOcrPostsTheFile(string name, string textName, string command)
        {
            var file = Touch(name);
            Assert.Equal($"\"{command}\" \"{file}\"", Click(m_folder, new[] { file }, textName));
        }

        /// <summary>
        /// In the third case the folder path ends with a backslash. Doubled before the closing
        /// quote, it reaches the program as one backslash, as expected.
        /// </summary>
        [Theory]
        [InlineData(nameof(UI.AddParentFolder), "/addfolder", "")]
        [InlineData(nameof(UI.RemoveParentFolder), "/removefolder", "")]
        [InlineData(nameof(UI.AddParentFolder), "/addfolder", "ends with a backslash\\")]
        public void ParentFolderItemsPostTheShownFolder(string textName, string command, string name)
        {
            var folder = Directory.CreateDirectory(Path.Combine(m_folder, name)).FullName;
            Assert.Equal($"\"{command}\" \"{folder}\"", Click(folder, new[] { Touch("notes.txt") }, textName));
        }

        /// <summary>
        /// Selecting nothing leaves the shown folder to be posted, through the parent-folder item.
        /// </summary>
        [Theory]
        [InlineData(nameof(UI.PrioritizeFolderIndexing), "/prioritizefolderindexing", true)]
        [InlineData(nameof(UI.PrioritizeParentFolderIndexing), "/prioritizefolderindexing", false)]
        [InlineData(nameof(UI.SearchInFolder), "/searchfolder", true)]
        [InlineData(nameof(UI.SearchInParentFolder), "/searchfolder", false)]
        public void FolderItemsPostTheSelectedOrShownFolder(string textName, string command, bool selectFolder)
        {
            var folder = selectFolder ? Directory.CreateDirectory(Path.Combine(m_folder, "sub folder")).FullName : m_folder;
            Assert.Equal($"\"{command}\" \"{folder}\"",
                Click(m_folder, selectFolder ? new[] { folder } : new string[0], textName));
        }

        /// <summary>
        /// Without the program, Process.Start fails and PostCommandToCdsProcess logs instead of
        /// throwing. The finally restores the file for later tests.
        /// </summary>
        [Fact]
        public void AClickWithoutTheProgramDoesNotThrow()
        {
            var program = Path.Combine(m_binFolder, "Priritia.DesktopSearch.exe");
            File.Move(program, program + ".away");
            try
            {
                MenuItems(m_folder, new string[0]).First().PerformClick();
            }
            finally
            {
                File.Move(program + ".away", program);
            }
        }

        /// <summary>
        /// Items follow the order of the extension lists. A selection that is not all files, such
        /// as a folder plus a file, gets the folder list.
        /// </summary>
        [Theory]
        [InlineData("report.pdf", "AddExtension AddPropertyExtension AddImageExtension AddMusicExtension AddVideoExtension RemoveExtension ExportPdfOcrFile AddParentFolder RemoveParentFolder PrioritizeParentFolderIndexing SearchInParentFolder")]
        [InlineData("sub", "AddParentFolder RemoveParentFolder PrioritizeFolderIndexing SearchInFolder")]
        [InlineData("sub notes.txt", "AddParentFolder RemoveParentFolder PrioritizeParentFolderIndexing SearchInParentFolder")]
        [InlineData("", "AddParentFolder RemoveParentFolder PrioritizeParentFolderIndexing SearchInParentFolder")]
        public void TheMenuFitsTheSelection(string names, string textNames)
        {
            Directory.CreateDirectory(Path.Combine(m_folder, "sub"));
            Touch("report.pdf");
            Touch("notes.txt");
            // RemoveEmptyEntries turns "" into an empty selection.
            var selected = names.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select((name) => Path.Combine(m_folder, name)).ToList();
            Assert.True(new DesktopSearchContextMenu(m_folder, selected).CanShowMenu());
            Assert.Equal(textNames.Split(' ').Select(UI.ResourceManager.GetString), MenuItems(m_folder, selected).Select((item) => item.Text));
        }

        /// <summary>
        /// Without a folder or a selection, no extension can show.
        /// </summary>
        [Fact]
        public void NoFolderAndNothingSelectedHasNoMenu() =>
            Assert.False(new DesktopSearchContextMenu(null, new string[0]).CanShowMenu());
    }
}
