/*
 * Drives the Send-to window through its private controls and checks what it produces. SendToRunner
 * reaches those controls by field name through reflection and pumps the Windows Forms message loop
 * itself, since no Application.Run is active. Each SendToTests instance installs the engine,
 * forces the CurVer registry value to version 12 and copies the sample deck into a GUID-named temp
 * folder. Its Dispose closes the window, puts back the saved registry value when there was one and
 * deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using WelteVan.Lite;
using Xunit;

namespace RensaLio.Tests
{
    // Drives the Send to rensaLio Lite window, with the installed engines beside it (as SendToaPLite.exe runs it).
    public class SendToRunner
    {
        SendToApLiteWindow window;

        T Field<T>(string name)
        {
            // Looks up a private instance field by name; if the name does not match, GetField
            // returns null and this line throws.
            return (T)typeof(SendToApLiteWindow).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
        }

        /// <summary>
        /// Runs DoEvents every 20 ms until done() holds or timeout milliseconds pass; it returns
        /// quietly on timeout, so callers check the outcome afterwards.
        /// </summary>
        static void Pump(Func<bool> done, int timeout)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        // Opens the window on the presentation: its title, the title box and the Save At box.
        public string[] Open(string presentation)
        {
            // A global value that is set before the window is constructed.
            Common.OFFICE_VERSION = "2007";
            window = new SendToApLiteWindow(presentation);
            window.Show();
            Application.DoEvents();
            return new[] { window.Text, Field<TextBox>("presentationTitleTextBox").Text, Field<TextBox>("saveTextBox").Text };
        }

        // Clicks Change and answers the folder dialog, opened on the Save At folder, with OK:
        // returns the dialog's title and the Save At box.
        public string Change(string folder)
        {
            string shown = null;
            Field<TextBox>("saveTextBox").Text = folder;
            // A Forms timer ticks on the UI thread, including inside the modal loop of the folder
            // dialog, so it can answer a dialog that blocks the PerformClick below.
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 200 };
            answer.Tick += delegate
            {
                // The dialog is taken to be any visible open form other than the window itself
                // that has an accept button.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != window && f.Visible && f.AcceptButton != null);
                // If the dialog is not up yet, the next tick tries again.
                if (dialog == null) return;
                answer.Stop();
                shown = dialog.Text;
                dialog.AcceptButton.PerformClick();
            };
            answer.Start();
            Field<Button>("changeButton").PerformClick();
            // Reached only after the dialog has closed and PerformClick has returned.
            answer.Dispose();
            return shown + "|" + Field<TextBox>("saveTextBox").Text;
        }

        // Types the title, clicks Send and waits for the end: the status line's texts in turn.
        public string[] Send(string saveAt, string title)
        {
            List<string> statuses = new List<string>();
            Label status = Field<Label>("label");
            // Records every text the status label takes, in order, including intermediate ones.
            status.TextChanged += delegate { statuses.Add(status.Text); };
            Field<TextBox>("saveTextBox").Text = saveAt;
            Field<TextBox>("presentationTitleTextBox").Text = title;
            Button send = Field<Button>("sendButton");
            send.PerformClick();
            // Waits up to 180 s for the Send button to be enabled again; if it never became
            // disabled, this returns at once.
            Pump(() => send.Enabled, 180000);
            return statuses.ToArray();
        }

        public string SolutionPath { get { return new Common().ProjectsSolutionPath; } }

        public void ClickOpenInLite()
        {
            Field<Button>("openInaPLiteButton").PerformClick();
        }

        public void CloseWindow()
        {
            // Skips disposing when no window was opened or when Close has already disposed it.
            if (window != null && !window.IsDisposed) window.Dispose();
            Application.DoEvents();
        }

        public bool ClickClose()
        {
            Field<Button>("closeButton").PerformClick();
            Application.DoEvents();
            // A true result means clicking Close disposed the form.
            return window.IsDisposed;
        }
    }

    /// <summary>
    /// Tests in the same xUnit collection do not run in parallel, so these do not overlap the
    /// conversion tests that share it.
    /// </summary>
    [Collection("PowerPoint")]
    public class SendToTests : IDisposable
    {
        const string CurVerKey = @"SOFTWARE\Classes\PowerPoint.Application\CurVer";
        /// <summary>
        /// Null when the CurVer key did not exist before the test.
        /// </summary>
        readonly object installedVersion;
        readonly SendToRunner runner = new SendToRunner();
        readonly string dir = Path.Combine(Path.GetTempPath(), "sendto_" + Guid.NewGuid().ToString("N"));
        readonly string deck;

        public SendToTests()
        {
            ImportTests.InstallEngine();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CurVerKey))
                installedVersion = key == null ? null : key.GetValue("");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CurVerKey))
                key.SetValue("", "PowerPoint.Application.12");
            Directory.CreateDirectory(Path.Combine(dir, "in"));
            deck = Path.Combine(dir, "in", "Deck.pptx");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "sample.pptx"), deck);
        }

        public void Dispose()
        {
            runner.CloseWindow();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CurVerKey))
            {
                if (installedVersion != null)
                    key.SetValue("", installedVersion);
            }
            // A folder that is still in use is left behind rather than failing the test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        [Fact]
        public void TheWindowOpensShowingTheFile()
        {
            string[] shown = runner.Open(deck);

            Assert.Equal("Send to rensaLio Lite", shown[0]);
            Assert.Equal(deck, shown[1]);
            // Separators are normalised so the check holds for either path style.
            Assert.EndsWith("authorGEN Projects", shown[2].Replace('\\', '/'));
        }

        [Fact]
        public void ChangeSetsTheFolder()
        {
            runner.Open(deck);
            Assert.Equal("Browse For Folder|" + dir, runner.Change(dir));
        }

        [Fact]
        public void SendConvertsThePresentationIntoTheFolderAndSolutionXml()
        {
            runner.Open(deck);
            string[] statuses = runner.Send(dir, "My deck");

            Assert.Contains("Publishing Slide 1 to flash of 3", statuses);
            Assert.Equal("Sent to rensaLio Lite.", statuses.Last());
            Assert.True(Directory.Exists(Path.Combine(dir, "Deck", "aP Lite Flash")));
            XmlDocument solution = new XmlDocument();
            solution.Load(runner.SolutionPath);
            XmlElement project = solution.SelectNodes("solution/project").Cast<XmlElement>()
                .Single(p => p.GetAttribute("location").Replace('\\', '/') == dir + "/Deck");
            Assert.Equal("My deck", project.GetAttribute("title"));
            // Removes the added project and saves, so the solution file does not keep it from this
            // test.
            project.ParentNode.RemoveChild(project);
            solution.Save(runner.SolutionPath);
        }

        [Fact]
        public void OpenInRensaLioLiteStartsLite()
        {
            runner.Open(deck);
            DateTime before = DateTime.Now;
            runner.ClickOpenInLite();

            Process lite = null;
            // Polls up to 100 times at 100 ms, about 10 s in all.
            for (int i = 0; i < 100 && lite == null; i++)
            {
                Thread.Sleep(100);
                // Matches the process whose command line names aPLite.exe and whose parent is this
                // test process.
                lite = Process.GetProcesses().FirstOrDefault(p => CommandLine(p).Contains("aPLite.exe") && Parent(p) == Process.GetCurrentProcess().Id);
            }
            Assert.NotNull(lite);
            lite.Kill();
        }

        [Fact]
        public void CloseClosesTheWindow()
        {
            runner.Open(deck);
            Assert.True(runner.ClickClose());
        }

        static string CommandLine(Process process)
        {
            // /proc cmdline separates arguments with NUL; unreadable entries, for example of
            // processes that have exited, give "".
            try { return File.ReadAllText("/proc/" + process.Id + "/cmdline").Replace('\0', ' '); } catch (Exception) { return ""; }
        }

        static int Parent(Process process)
        {
            // A /proc stat line reads "pid (comm) state ppid …"; text after the ')' trims to state
            // then ppid, so "1234 (x) S 1200" gives 1200, and -1 on failure never matches a real
            // id.
            try { return Int32.Parse(File.ReadAllText("/proc/" + process.Id + "/stat").Split(')')[1].Trim().Split(' ')[1]); } catch (Exception) { return -1; }
        }
    }
}
