/*
 * Tests for zipping, folder statistics, size text, list sorting and registry settings, run against
 * a scratch tree built under the temp folder. xUnit makes a new instance for each test, so the
 * constructor builds a fresh deck folder holding index.html and slides/slide1.swf, and Dispose
 * deletes it afterwards. Each test reads that tree or writes its own outputs under root.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using NSDirectoryCount;
using NSDirectorySize;
using NSFileDataTag;
using NSFormatFileSize;
using NSRegistryConfig;
using WelteVan.CM.DC.zip;
using Xunit;

namespace RensaLio.Tests
{
    public class ZipAndFolderTests : IDisposable
    {
        /// <summary>
        /// The random name gives each instance its own folder, so tests do not clash.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "rl-zip-" + Path.GetRandomFileName());

        public ZipAndFolderTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "deck", "slides"));
            File.WriteAllText(Path.Combine(root, "deck", "index.html"), "<html>player</html>");
            // 3000 bytes whose values wrap modulo 256 through the byte cast, so the round trip
            // compares real binary content.
            File.WriteAllBytes(Path.Combine(root, "deck", "slides", "slide1.swf"), Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray());
        }

        public void Dispose()
        {
            // Recursive, so archives and extracted output written under root are removed too.
            Directory.Delete(root, true);
        }

        [Fact]
        public void ZipThenUnzipGivesTheSameFilesAndBytes()
        {
            string zip = Path.Combine(root, "deck.zip");
            Assert.True(new selriRelZip().zipFile(Path.Combine(root, "deck"), zip));

            // The assertions expect the archive's top folder deck to appear under this target.
            string target = Path.Combine(root, "out") + Path.DirectorySeparatorChar;
            Assert.True(new AG_RensaLioUnZip().Unzip(zip, target));

            Assert.Equal(File.ReadAllText(Path.Combine(root, "deck", "index.html")), File.ReadAllText(Path.Combine(target, "deck", "index.html")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(root, "deck", "slides", "slide1.swf")), File.ReadAllBytes(Path.Combine(target, "deck", "slides", "slide1.swf")));
        }

        [Fact]
        public void ZipBuilderPathStyles()
        {
            string deck = Path.Combine(root, "deck");
            string relative = Path.Combine(root, "relative.zip");
            new ZipBuilder(relative, deck, PathStyle.Relative, true, 6);
            string none = Path.Combine(root, "none.zip");
            new ZipBuilder(none, new[] { deck }, PathStyle.None, false, 0, true);

            // Either separator is accepted; Relative is expected to keep the slides subfolder in
            // the name.
            Assert.Contains(EntryNames(relative), n => n.Replace('\\', '/') == "slides/slide1.swf");
            // With PathStyle.None the names are expected to be bare file names. Sorting makes the
            // check independent of entry order.
            Assert.Equal(new[] { "index.html", "slide1.swf" }, EntryNames(none).OrderBy(n => n));
        }

        static string[] EntryNames(string zip)
        {
            // ToArray reads the entries before the using block disposes the archive.
            using (ZipFile file = new ZipFile(zip))
                return file.Cast<ZipEntry>().Select(e => e.Name).ToArray();
        }

        [Fact]
        public void FolderCountsSizesAndDescriptions()
        {
            string deck = Path.Combine(root, "deck");
            DirectoryCount count = new DirectoryCount();
            count.calculateDirectory(deck, true);
            Assert.Equal(2, count.GetFileCount);
            Assert.Equal(1, count.GetDirectoryCount);

            DirectorySize size = new DirectorySize();
            size.calculateDirectory(deck, false);
            Assert.Equal(1, size.GetFileCount);
            // The expected size is the length of the index.html text: 6 + 6 + 7 = 19 bytes. With
            // the second argument false, only that top-level file is expected to count.
            Assert.Equal(19, size.GetDirectorySize);

            FileDataTag folder = new FileDataTag(new DirectoryInfo(deck));
            Assert.Equal("deck", folder.Name);
            Assert.Equal("File Folder", folder.Description);
            Assert.Equal(1, folder.FileCount);

            FileDataTag file = new FileDataTag(new FileInfo(Path.Combine(deck, "slides", "slide1.swf")));
            Assert.Equal("file", file.Type);
            Assert.Equal(3000, file.FileSize);
        }

        [Theory]
        [InlineData(512, "512 Bytes")]
        [InlineData(1536, "1.50 KB")]
        [InlineData(3 * 1048576, "3.00 MB")]
        [InlineData(2L * 1073741824, "2.00 GB")]
        public void FormatFileSizeUnits(long bytes, string text)
        {
            Assert.Equal(text, new FormatFileSize(bytes).GetFormattedString);
        }

        static ListViewItem Row(string name, string date, string size)
        {
            // Columns are name, an empty column, date and size, which match the currentColumn
            // values used below.
            return new ListViewItem(new[] { name, "", date, size });
        }

        [Fact]
        public void ColumnCompareSortsTextDatesAndSizes()
        {
            // As text, "900" sorts after "1200", so the size check only holds if column 3 compares
            // numerically.
            ListViewItem a = Row("alpha", "2024-05-01", "900"), b = Row("beta", "2023-12-31", "1200");
            ColumnCompare compare = new ColumnCompare { sortOrder = SortOrder.Ascending };
            Assert.True(compare.Compare(a, b) < 0);
            compare.currentColumn = 2;
            Assert.True(compare.Compare(a, b) > 0);
            compare.currentColumn = 3;
            Assert.True(compare.Compare(a, b) < 0);
            compare.sortOrder = SortOrder.Descending;
            // Descending order reverses the size result.
            Assert.True(compare.Compare(a, b) > 0);
        }

        [Fact]
        public void RegistryConfigSetsReadsListsAndDeletes()
        {
            // A random subkey under HKCU keeps runs apart.
            string key = @"Software\rensaLio.Tests\" + Path.GetRandomFileName();
            RegistryConfig config = new RegistryConfig(Registry.CurrentUser);
            Assert.False(config.ExistsInHive(key));
            Assert.True(config.SetValue(key, "upgrade", "yes"));
            Assert.Equal("yes", config.GetValue(key, "upgrade"));
            Assert.Equal(new[] { "upgrade" }, config.GetKeyValueNames(key));
            // Assert.Throws matches the exact type, so the missing key must raise a plain
            // Exception.
            Assert.Throws<Exception>(() => config.GetValue(key + "-missing", "upgrade"));
            // Substring(9) removes the leading "Software\", making the path relative to the
            // writable Software key.
            Assert.True(new RegistryConfig(Registry.CurrentUser.OpenSubKey("Software", true)).DeleteSubKey(key.Substring(9)));
            Assert.False(config.ExistsInHive(key));
        }
    }
}
