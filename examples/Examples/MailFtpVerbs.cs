/*
 * Runs one FTP, SMTP or POP3 operation per call through the IM.quabeRia.Web clients and passes
 * Console.Out as their transcript writers. The FTP verb first strips its option words out of the
 * argument list, then picks active or passive transfer classes for the one command it runs. It
 * always closes the connection afterwards. The SMTP verb builds a plain-text plus HTML MIME
 * message before sending it, and the POP3 verb ends with Quit on every path that reaches the
 * server.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using IM.quabeRia.Web.Ftp;
using IM.quabeRia.Web.Mail;
using IM.quabeRia.Web.Mail.Mime;
using IM.quabeRia.Web.Pop3;

namespace Examples
{
    // ftp / smtp / pop3: 013's clients, as the sharing upload calls them; the protocol dialogue goes to the console.
    static class MailFtpVerbs
    {
        static readonly string[] Options = { "active", "async", "append", "resume" };

        public static int Ftp(string[] args)
        {
            // Removing the option words wherever they appear keeps the positional arguments at
            // fixed indexes. For example, "ftp h 21 u p put a.txt b.txt append" leaves a = [ftp,
            // h, 21, u, p, put, a.txt, b.txt].
            string[] a = args.Where(x => !Options.Contains(x)).ToArray();
            bool active = args.Contains("active");
            // When both option words are given, append takes precedence over resume, and Overwrite
            // is used when neither is given.
            var mode = args.Contains("append") ? FileTransfer.TransferMode.Append : args.Contains("resume") ? FileTransfer.TransferMode.Resume : FileTransfer.TransferMode.Overwrite;
            if (a.Length < 6)
            {
                Console.Error.WriteLine("usage: Examples ftp <host> <port> <user> <password> list [path] | put <local> <remote> [append|resume] | get <remote> <local> [resume] [async]"
                    + " | mkdir <path> | cd <path> | up | rename <old> <new> | rmdir <path> | delete <path> | pwd   [active]");
                return 2;
            }
            // The port is parsed as a short, so a port above 32767 fails here with an
            // OverflowException.
            FtpConnection connection = FtpConnection.Create(a[1], short.Parse(a[2]), Console.Out, Console.Out, a[3], a[4]);
            try
            {
                DirectoryList list = active ? new ActiveDirectoryList(connection) : (DirectoryList)new PassiveDirectoryList(connection);
                string path = a.Length > 6 ? a[6] : null;
                // This upload object has empty paths and is used only for its directory commands
                // (mkdir, cd, up, rename, rmdir), never to send a file.
                FileUpload folders = active ? new ActiveFileUpload(connection, "", "", FileTransfer.TransferMode.Overwrite) : (FileUpload)new PassiveFileUpload(connection, "", "", FileTransfer.TransferMode.Overwrite);
                switch (a[5])
                {
                    case "list":
                        foreach (FileNode node in List(list, path ?? connection.CurrentWorkingDirectory)) Console.WriteLine(node);
                        break;
                    case "put":
                        FileUpload upload = active ? new ActiveFileUpload(connection, a[6], a[7], mode) : (FileUpload)new PassiveFileUpload(connection, a[6], a[7], mode);
                        Console.WriteLine(upload.Upload(Console.Out, Console.Out) + " bytes sent");
                        break;
                    case "get":
                        // The command line gives the remote path first, then the local one. Both
                        // here and in put, the constructor receives the local path first and the
                        // remote path second.
                        FileDownload download = active ? new ActiveFileDownload(connection, a[7], a[6], mode) : (FileDownload)new PassiveFileDownload(connection, a[7], a[6], mode);
                        // With "async", the download still blocks, because EndDownload is called
                        // at once on the BeginDownload result.
                        long bytes = args.Contains("async") ? download.EndDownload(download.BeginDownload(Console.Out, Console.Out, null), Console.Out) : download.Download(Console.Out, Console.Out);
                        Console.WriteLine(bytes + " bytes received");
                        break;
                    case "mkdir": folders.DirCreate(path, Console.Out, Console.Out); break;
                    case "cd": folders.ChangeDir(path, Console.Out, Console.Out); break;
                    case "up": folders.UpOneLevel(null, Console.Out, Console.Out); break;
                    case "rename": folders.DirRename(a[6], a[7], Console.Out, Console.Out); break;
                    case "rmdir": folders.DeleleDir(path, Console.Out, Console.Out); break;
                    case "delete":
                        // The parent folder comes from Path.GetDirectoryName, which yields
                        // backslashes on Windows and is turned back into FTP slashes, so
                        // "/pub/a.txt" lists "/pub". First then throws if no entry in that listing
                        // has the file's name.
                        string parent = Path.GetDirectoryName(path).Replace('\\', '/');
                        List(list, parent).First(n => n.Name == Path.GetFileName(path)).Delete(list, Console.Out, Console.Out);
                        break;
                    case "pwd": break;
                    default: Console.Error.WriteLine("unknown ftp command " + a[5]); return 2;
                }
                Console.WriteLine("current folder: " + connection.CurrentWorkingDirectory);
                return 0;
            }
            finally
            {
                // The connection is closed on every exit from the try block, including an unknown
                // command or an exception.
                connection.Close();
            }
        }

        static FileNode[] List(DirectoryList list, string path)
        {
            // The raw listing bytes are decoded as ASCII and parsed as Unix-style "ls -l" lines
            // into nodes relative to the given path.
            return new UnixFileNode().FromFtpList(Encoding.ASCII.GetString(list.GetList(path, Console.Out, Console.Out)), path);
        }

        public static int Smtp(string[] args)
        {
            // Exactly 6 arguments send without authentication and exactly 8 add a user and
            // password; any other count prints the usage message.
            if (args.Length != 6 && args.Length != 8)
            {
                Console.Error.WriteLine("usage: Examples smtp <server> <from> <to> <subject> <text> [user password]   (the server's port 25)");
                return 2;
            }
            var message = new MimeMessage();
            message.From = new MailAddress(args[2], args[2]);
            message.To.Add(new MailAddress(args[3], args[3]));
            message.Subject = args[4];
            // The plain text and an HTML copy of the same text go into one multipart/alternative
            // part, and the mail client chooses which one to show.
            var alternative = new MultipartAlternative(MimeMessage.GenerateBoundary(), message.Boundary);
            alternative.AddContentType(MultipartAlternative.TextPlain, args[5], null);
            alternative.AddContentType(MultipartAlternative.TextHtml, "<html><body><p>" + args[5] + "</p></body></html>", null);
            message.MimeParts.Add(alternative);
            if (args.Length == 8) IM.quabeRia.Web.Mail.Smtp.Send(args[1], message, args[6], args[7]);
            else IM.quabeRia.Web.Mail.Smtp.Send(args[1], message);
            Console.WriteLine("sent to " + args[3]);
            return 0;
        }

        public static int Pop3(string[] args)
        {
            if (args.Length < 5)
            {
                Console.Error.WriteLine("usage: Examples pop3 <server> <port> <user> <password> [list | retr <id> | top <id> <lines> | dele <id>]");
                return 2;
            }
            var pop3 = IM.quabeRia.Web.Pop3.Pop3.Connect(args[1], short.Parse(args[2]), args[3], args[4]);
            // With no command given, the verb lists the messages by id and size.
            switch (args.Length > 5 ? args[5] : "list")
            {
                case "list":
                    foreach (Message message in pop3.List(null)) Console.WriteLine(message.Id + " " + message.Size);
                    break;
                case "retr": Console.Write(pop3.Retrieve(args[6])); break;
                case "top": Console.Write(pop3.Top(args[6], int.Parse(args[7]))); break;
                case "dele": Console.WriteLine(pop3.Delete(args[6])); break;
                // Quit is sent before returning, so the session also ends on an unknown command.
                default: Console.Error.WriteLine("unknown pop3 command " + args[5]); pop3.Quit(); return 2;
            }
            Console.WriteLine(pop3.Quit());
            return 0;
        }
    }
}
