using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RensaLio.Tests
{
    // Starts one of this machine's Debian servers on 127.0.0.1 through a script of this folder, with a clean
    // server folder, for the tests that need it; Dispose stops that server (only it) and removes its folder.
    public class ServerProcess : IDisposable
    {
        /// <summary>
        /// Prefers the absolute interpreter path and falls back to a PATH lookup.
        /// </summary>
        static readonly string Python = File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3";
        readonly Process process;
        readonly StringBuilder log = new StringBuilder();

        public string Folder { get; }
        public short Port { get; }

        public ServerProcess(string script, string folder, int port, params string[] args)
        {
            Folder = folder;
            // Ports of 32768 or more would wrap to negative values here. FreePort stays below
            // that.
            Port = (short)port;
            string scriptPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Servers", script);
            // Each argument is wrapped in double quotes so a path with spaces stays one argument.
            // The order is script, folder, port, then the extra arguments.
            var info = new ProcessStartInfo(Python, string.Join(" ", new[] { scriptPath, folder, port.ToString() }.Concat(args).Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            process = Process.Start(info);
            process.OutputDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            // Both pipes are drained asynchronously so the server never stalls on a full stdout or
            // stderr.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            for (var wait = Stopwatch.StartNew(); ; Thread.Sleep(100))
            {
                try
                {
                    using (var client = new TcpClient()) client.Connect(IPAddress.Loopback, port);
                    return;
                }
                catch (SocketException) when (!process.HasExited && wait.Elapsed < TimeSpan.FromSeconds(20)) { }
                catch (SocketException)
                {
                    // A throwing constructor hands no object to the caller, so the process and
                    // folder are cleaned up here.
                    Dispose();
                    throw new InvalidOperationException(script + " did not start on port " + port + ": " + Log);
                }
            }
        }

        public string Log { get { lock (log) return log.ToString(); } }

        // A new empty folder under the temporary folder.
        public static string NewFolder(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "rensalio-" + name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // A free port below 32768 (the quabeRia clients take the port as a short).
        public static int FreePort()
        {
            var random = new Random();
            while (true)
            {
                // Next's upper bound is exclusive, so ports run from 20000 to 31999.
                int port = random.Next(20000, 32000);
                var listener = new TcpListener(IPAddress.Loopback, port);
                // Binding proves the port was free. The listener is stopped in finally, before the
                // server binds it.
                try { listener.Start(); return port; }
                catch (SocketException) { }
                finally { listener.Stop(); }
            }
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                // SIGTERM lets the script shut down itself. It is killed only if it has not exited
                // after 10 s.
                using (var kill = Process.Start("kill", "-TERM " + process.Id)) kill.WaitForExit();
                if (!process.WaitForExit(10000)) process.Kill();
            }
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    // pyftpdlib on a free port, serving a new empty folder to the given users ("name:password" or "anonymous").
    public class FtpServer : ServerProcess
    {
        /// <summary>
        /// Each user is one extra argument after folder and port.
        /// </summary>
        public FtpServer(params string[] users) : base("ftpd.py", NewFolder("ftp"), FreePort(), users) { }
    }
}
