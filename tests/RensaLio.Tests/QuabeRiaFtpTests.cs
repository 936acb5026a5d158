/*
 * Exercises the FTP client against a local server process: logging in, listing and parsing
 * folders, uploading, downloading, folder commands and deletes, in both passive and active modes.
 * One server fixture is shared by the tests of the first class. Each test still gets a fresh
 * logged-in connection, two writers that collect the commands sent and the replies read, and a
 * GUID-named local file, which Dispose closes or deletes. Results are checked on the server's side
 * by reading the served folder straight from disk through Remote. A second class feeds fixed Unix
 * and Windows listing text to the parsers with no server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Text;
using IM.quabeRia.Web.Ftp;
using Xunit;

namespace RensaLio.Tests
{
    // 013's FTP client against pyftpdlib on 127.0.0.1 (a user and an anonymous login).
    public class QuabeRiaFtpTests : IClassFixture<QuabeRiaFtpTests.Server>, IDisposable
    {
        public class Server : FtpServer
        {
            /// <summary>
            /// Credentials are given as user:password, plus the anonymous login.
            /// </summary>
            public Server() : base("rensa:secret", "anonymous") { }
        }

        readonly Server server;
        /// <summary>
        /// client collects the commands sent and replies the server's answers; both are passed to
        /// every call, so assertions can search them.
        /// </summary>
        readonly StringWriter client = new StringWriter(), replies = new StringWriter();
        readonly FtpConnection connection;
        readonly string local = Path.Combine(Path.GetTempPath(), "rensalio-ftp-local-" + Guid.NewGuid().ToString("N"));

        public QuabeRiaFtpTests(Server server)
        {
            this.server = server;
            connection = FtpConnection.Create("127.0.0.1", server.Port, client, replies, "rensa", "secret");
        }

        public void Dispose()
        {
            connection.Close();
            File.Delete(local);
        }

        /// <summary>
        /// Maps a server path to the place where the served folder holds it on local disk.
        /// </summary>
        string Remote(string path) => Path.Combine(server.Folder, path);

        // A folder of its own on the server for each test, as the tests share the server.
        string Folder(string name, params string[] files)
        {
            Directory.CreateDirectory(Remote(name));
            // Each file's content is its own name, which fixes the sizes the tests expect:
            // notes.txt is 9 bytes and slides.swf is 10.
            foreach (string file in files) File.WriteAllText(Remote(name + "/" + file), file);
            // The returned path has a leading slash, so it is a path from the server's root.
            return "/" + name;
        }

        [Fact]
        public void LogsInWithUserAndAnonymouslyAndRefusesWrongPassword()
        {
            Assert.Equal("/", connection.CurrentWorkingDirectory);
            var anonymous = FtpConnection.Create("127.0.0.1", server.Port, client, replies);
            Assert.Equal("/", anonymous.CurrentWorkingDirectory);
            anonymous.Close();
            // A refused login throws with the 530 reply, and the command log shows the password
            // masked.
            var e = Assert.Throws<ApplicationException>(() => FtpConnection.Create("127.0.0.1", server.Port, client, replies, "rensa", "wrong"));
            Assert.StartsWith("530", e.Message);
            Assert.Contains("PASS XXXXX", client.ToString());
        }

        [Fact]
        public void GivesUpWaitingForAServerAfterTheReceiveTimeout()
        {
            int port = ServerProcess.FreePort();
            // The listener accepts connections but never sends a greeting, so the client can only
            // wait until it times out.
            var silent = new TcpListener(IPAddress.Loopback, port);
            silent.Start();
            var watch = Stopwatch.StartNew();
            // Create must give up and throw within the time bound checked below instead of hanging
            // on the silent listener.
            Assert.Throws<ApplicationException>(() => FtpConnection.Create("127.0.0.1", (short)port, client, replies, "rensa", "secret", 60000, 300));
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), watch.Elapsed.ToString());
            silent.Stop();
        }

        [Fact]
        public void ListsAFolderAndParsesTheUnixListing()
        {
            string folder = Folder("list", "notes.txt");
            Directory.CreateDirectory(Remote("list/slides"));
            string text = Encoding.ASCII.GetString(new PassiveDirectoryList(connection).GetList(folder, client, replies));
            // Sorted by name, so the assertions do not depend on the listing order.
            FileNode[] nodes = new UnixFileNode().FromFtpList(text, folder).OrderBy(n => n.Name).ToArray();
            Assert.Equal(new[] { "notes.txt", "slides" }, nodes.Select(n => n.Name));
            Assert.Equal(new[] { false, true }, nodes.Select(n => n.IsDirectory));
            Assert.Equal(9, nodes[0].Length);
            Assert.Equal(".txt", nodes[0].Extension);
            Assert.Equal("/list/notes.txt", nodes[0].FullName);
            // The file was written moments ago, so its date is today's.
            Assert.Equal(DateTime.Now.Date, nodes[0].LastWriteTime.Date);
        }

        [Fact]
        public void UploadsOverwritingAppendingAndResuming()
        {
            string folder = Folder("upload");
            File.WriteAllText(local, "first");
            // Overwrite replaces the whole remote file, first in passive mode and then in active
            // mode.
            new PassiveFileUpload(connection, local, folder + "/a.txt", FileTransfer.TransferMode.Overwrite).Upload(client, replies);
            Assert.Equal("first", File.ReadAllText(Remote("upload/a.txt")));
            File.WriteAllText(local, "second");
            new ActiveFileUpload(connection, local, folder + "/a.txt", FileTransfer.TransferMode.Overwrite).Upload(client, replies);
            Assert.Equal("second", File.ReadAllText(Remote("upload/a.txt")));

            File.WriteAllText(local, "+more");
            new PassiveFileUpload(connection, local, folder + "/a.txt", FileTransfer.TransferMode.Append).Upload(client, replies);
            Assert.Equal("second+more", File.ReadAllText(Remote("upload/a.txt")));

            File.WriteAllText(Remote("upload/b.txt"), "half");
            File.WriteAllText(local, "half and the rest");
            var resume = new PassiveFileUpload(connection, local, folder + "/b.txt", FileTransfer.TransferMode.Resume);
            // Resume sends only what the server lacks: the remote file holds 4 bytes and the local
            // one 17, so 13 are sent and the two files end up equal.
            Assert.Equal(13, resume.Upload(client, replies));
            Assert.Equal("half and the rest", File.ReadAllText(Remote("upload/b.txt")));
        }

        [Fact]
        public void DownloadsPassiveAndActiveSyncAndAsync()
        {
            string folder = Folder("download", "slides.swf");
            FileDownload[] downloads =
            {
                new PassiveFileDownload(connection, local, folder + "/slides.swf", FileTransfer.TransferMode.Overwrite),
                new ActiveFileDownload(connection, local, folder + "/slides.swf", FileTransfer.TransferMode.Overwrite),
            };
            // Each download runs synchronously and then through Begin/End; the local file is
            // deleted first, so each run must write it anew.
            foreach (FileDownload download in downloads)
            {
                File.Delete(local);
                // 10 bytes is the length of the file's content, its own name.
                Assert.Equal(10, download.Download(client, replies));
                Assert.Equal("slides.swf", File.ReadAllText(local));

                File.Delete(local);
                IDataTransferAsyncResult result = download.BeginDownload(client, replies, null);
                Assert.Equal(10, download.EndDownload(result, replies));
                Assert.Equal("slides.swf", File.ReadAllText(local));
            }
            File.WriteAllText(local, "slides");
            // Resuming from the local 6-byte "slides" fetches only the remaining ".swf".
            new PassiveFileDownload(connection, local, folder + "/slides.swf", FileTransfer.TransferMode.Resume).Download(client, replies);
            Assert.Equal("slides.swf", File.ReadAllText(local));
        }

        [Fact]
        public void MakesChangesRenamesAndRemovesFoldersAndGoesUpOneLevel()
        {
            string folder = Folder("folders");
            // Only the directory commands of this upload are used; the file paths given to it are
            // never transferred.
            var upload = new PassiveFileUpload(connection, local, "unused", FileTransfer.TransferMode.Overwrite);
            upload.DirCreate(folder + "/made", client, replies);
            Assert.True(Directory.Exists(Remote("folders/made")));
            upload.ChangeDir(folder + "/made", client, replies);
            Assert.Equal("/folders/made", connection.CurrentWorkingDirectory);
            // After going up, the relative names used below resolve against /folders.
            upload.UpOneLevel(null, client, replies);
            Assert.Equal("/folders", connection.CurrentWorkingDirectory);
            Assert.True(Directory.Exists(Remote("folders/made")));
            upload.DirRename("made", "renamed", client, replies);
            Assert.True(Directory.Exists(Remote("folders/renamed")));
            upload.DeleleDir("renamed", client, replies);
            Assert.False(Directory.Exists(Remote("folders/renamed")));
            Assert.False(Directory.Exists(Remote("folders/made")));
        }

        [Fact]
        public void DeletesAFileAndATree()
        {
            string folder = Folder("delete", "old.txt");
            Folder("delete/tree", "a.txt");
            Folder("delete/tree/sub", "b.txt");
            var list = new PassiveDirectoryList(connection);
            // The top level lists old.txt and the tree folder; deleting tree must also clear its
            // nested folder and files, so that delete ends up empty.
            FileNode[] nodes = new UnixFileNode().FromFtpList(Encoding.ASCII.GetString(list.GetList(folder, client, replies)), folder);
            foreach (FileNode node in nodes) node.Delete(list, client, replies);
            Assert.Empty(Directory.GetFileSystemEntries(Remote("delete")));
        }
    }

    // The rules of 013's FTP listing parsers.
    public class QuabeRiaListingTests
    {
        [Fact]
        public void UnixListingGivesFilesFoldersAndLinks()
        {
            // The total line yields no node, and the base path's trailing slash does not double in
            // full names.
            FileNode[] nodes = new UnixFileNode().FromFtpList("total 12\r\n"
                + "drwxr-xr-x   2 rensa    staff        4096 Jan 05  2021 slides\r\n"
                + "-rw-r--r--   1 rensa    staff         120 Mar 03 10:15 notes.txt\r\n"
                + "lrwxrwxrwx   1 rensa    staff          11 Feb 02  2020 latest -> slides/v2\r\n"
                + "-rw-r--r--   1 rensa          77 Apr 30  2019 nogroup.txt\r\n", "/decks/");
            Assert.Equal(new[] { "slides", "notes.txt", "latest", "nogroup.txt" }, nodes.Select(n => n.Name));
            // The symbolic link counts as a directory.
            Assert.Equal(new[] { true, false, true, false }, nodes.Select(n => n.IsDirectory));
            Assert.Equal(new DateTime(2021, 1, 5), nodes[0].LastWriteTime);
            // A date without a year gets the current year, or last year when that date lies ahead:
            // in February, Mar 03 means March of last year.
            Assert.Equal(new DateTime(DateTime.Now.Month < 3 ? DateTime.Now.Year - 1 : DateTime.Now.Year, 3, 3, 10, 15, 0), nodes[1].LastWriteTime);
            Assert.Equal(120, nodes[1].Length);
            Assert.Equal(".txt", nodes[1].Extension);
            Assert.Equal("/decks/notes.txt", nodes[1].FullName);
            var link = (UnixFileNode)nodes[2];
            Assert.True(link.IsSymbolicLink);
            Assert.Equal("slides/v2", link.SymbolicLinkTo);
            var noGroup = (UnixFileNode)nodes[3];
            // A line with one name field instead of owner and group gives an empty group, and the
            // size is still read.
            Assert.Equal(("rensa", "", 77L), (noGroup.Owner, noGroup.Group, noGroup.Length));
            // A size that is not a number throws FormatException.
            Assert.Throws<FormatException>(() => new UnixFileNode().Parse("-rw-r--r-- 1 rensa staff many Mar 03 10:15 x y", "/"));
        }

        [Fact]
        public void WindowsListingGivesFilesAndFoldersWithTwelveHourTimes()
        {
            FileNode[] nodes = new WindowsFileNode().FromFtpList("02-06-03  11:02AM                    9 test.txt\r\n"
                + "12-31-99  12:15AM       <DIR>          Old Slides\r\n"
                + "01-15-24  12:30PM                 1024 deck.swf\r\n"
                + "07-04-10  01:05PM                    0 empty.txt", "/");
            Assert.Equal(new[] { "test.txt", "Old Slides", "deck.swf", "empty.txt" }, nodes.Select(n => n.Name));
            Assert.Equal(new[] { false, true, false, false }, nodes.Select(n => n.IsDirectory));
            // 99 maps to 1999 and 03, 10 and 24 to the 2000s; 12:15AM is 00:15, 12:30PM stays
            // 12:30 and 01:05PM becomes 13:05.
            Assert.Equal(new[] { new DateTime(2003, 2, 6, 11, 2, 0), new DateTime(1999, 12, 31, 0, 15, 0), new DateTime(2024, 1, 15, 12, 30, 0), new DateTime(2010, 7, 4, 13, 5, 0) },
                nodes.Select(n => n.LastWriteTime));
            // A <DIR> entry has length 0.
            Assert.Equal(new[] { 9L, 0, 1024, 0 }, nodes.Select(n => n.Length));
            Assert.Equal("/Old Slides", nodes[1].FullName);
            // A Unix-style line does not match the Windows format and throws.
            Assert.Throws<FormatException>(() => new WindowsFileNode().Parse("drwxr-xr-x 2 rensa staff 4096 Jan 05 2021 slides", "/"));
        }
    }
}
