/*
 * Sends mail through the SMTP client to a local receiving server that writes each message into one
 * user's Maildir, reads mailboxes back through the POP3 client, and checks the text the message
 * classes build. A shared fixture starts both server processes once for the class. Each test
 * instance has its own GUID subject, so Arrived can pick this test's mail out of a Maildir that
 * other tests also fill. A second class checks the static encoding helpers and the multipart
 * bookkeeping with no server.
 */
using System;
using System.IO;
using System.Linq;
using IM.quabeRia.Web.Mail;
using IM.quabeRia.Web.Mail.Mime;
using IM.quabeRia.Web.Pop3;
using Xunit;

namespace RensaLio.Tests
{
    // 013's SMTP and POP3 clients against aiosmtpd (port 25, as Smtp.Send connects there) delivering into the
    // Maildir of "lio", and dovecot serving the Maildirs of "lio" and "rensa".
    public class QuabeRiaMailTests : IClassFixture<QuabeRiaMailTests.Servers>
    {
        public class Servers : IDisposable
        {
            public readonly string Folder = ServerProcess.NewFolder("mail");
            public readonly ServerProcess Pop3, Smtp;

            public Servers()
            {
                // POP3 serves the whole folder on a free port, with one Maildir for each listed
                // user.
                Pop3 = new ServerProcess("pop3d.py", Folder, ServerProcess.FreePort(), "lio:secret", "rensa:secret");
                // Delivery goes into the lio subfolder, so every mail sent here lands in the
                // mailbox that POP3 serves for that user.
                Smtp = new ServerProcess("smtpd.py", Path.Combine(Folder, "lio"), 25, "rensa:secret");
            }

            public void Dispose()
            {
                Smtp.Dispose();
                Pop3.Dispose();
            }
        }

        readonly Servers servers;
        readonly string subject = "Slides " + Guid.NewGuid().ToString("N");

        public QuabeRiaMailTests(Servers servers) => this.servers = servers;

        /// <summary>
        /// Fills in the sender, the recipient and this test's subject, then returns the same object
        /// with its own type, so callers keep its members.
        /// </summary>
        T Message<T>(T message) where T : ArpaTextMessage
        {
            message.From = new MailAddress("Rensa", "rensa@127.0.0.1");
            message.To.Add(new MailAddress("Lio", "lio@127.0.0.1"));
            message.Subject = subject;
            return message;
        }

        /// <summary>
        /// Single throws unless exactly one new mail holds this test's subject; line ends become
        /// LF, so the expected text can use \n.
        /// </summary>
        string Arrived() => Directory.GetFiles(Path.Combine(servers.Folder, "lio", "new")).Select(File.ReadAllText).Single(m => m.Contains(subject)).Replace("\r\n", "\n");

        [Fact]
        public void SendsAMultipartMailThatArrives()
        {
            var message = Message(new MimeMessage());
            message.Bcc.Add(new MailAddress("Archive", "archive@127.0.0.1"));
            // The alternative part gets its own boundary and is given the outer boundary it nests
            // in.
            var alternative = new MultipartAlternative(MimeMessage.GenerateBoundary(), message.Boundary);
            // HTML is added first, yet the mail checked below has text/plain before text/html.
            alternative.AddContentType(MultipartAlternative.TextHtml, "<p>Slides</p>", null);
            alternative.AddContentType(MultipartAlternative.TextPlain, "Slides", null);
            message.MimeParts.Add(alternative);
            Smtp.Send("127.0.0.1", message);

            string mail = Arrived();
            Assert.StartsWith("From: \"Rensa\" <rensa@127.0.0.1>\nTo: \"Lio\" <lio@127.0.0.1>\nSubject: " + subject + "\nMIME-Version: 1.0\n"
                + "Content-Type: multipart/mixed; boundary=\"" + message.Boundary + "\"\nX-Priority: 3\n", mail);
            Assert.Contains("\n\nThis is a MIME encoded message.\n\n"
                + "--" + message.Boundary + "\ncontent-type: multipart/alternative; boundary=\"" + alternative.Boundary + "\"\n\n\n"
                + "--" + alternative.Boundary + "\ncontent-type: text/plain\n\nSlides\n\n"
                + "--" + alternative.Boundary + "\ncontent-type: text/html\n\n<p>Slides</p>\n\n"
                + "--" + alternative.Boundary + "--\n\n--" + message.Boundary + "--\n", mail);
            // The Bcc address is still a delivery recipient but appears in no header.
            Assert.Contains("X-RcptTo: lio@127.0.0.1, archive@127.0.0.1", mail);
            Assert.DoesNotContain("Bcc", mail);
        }

        [Fact]
        public void SendsAfterLoggingInAndRefusesAWrongPassword()
        {
            Smtp.Send("127.0.0.1", Message(new ArpaTextMessage { Message = "Hello" }), "rensa", "secret");
            string mail = Arrived();
            Assert.StartsWith("From: \"Rensa\" <rensa@127.0.0.1>\nTo: \"Lio\" <lio@127.0.0.1>\nSubject: " + subject + "\n", mail);
            Assert.Contains("\n\nHello\n", mail);
            var e = Assert.Throws<ApplicationException>(() => Smtp.Send("127.0.0.1", Message(new ArpaTextMessage()), "rensa", "wrong"));
            // 235 is the SMTP reply for a successful login; when the password is refused, the
            // exception message carries that code.
            Assert.Contains("235", e.Message);
        }

        [Fact]
        public void ListsRetrievesAndDeletesMail()
        {
            string text = "From: lio@127.0.0.1\r\nSubject: Hello\r\n\r\nSee you.\r\n";
            // Written straight into the Maildir, not through SMTP, so the exact text can be
            // compared.
            File.WriteAllText(Path.Combine(servers.Folder, "rensa", "new", "1.rensalio"), text);
            var pop3 = Pop3.Connect("127.0.0.1", servers.Pop3.Port, "rensa", "secret");
            IM.quabeRia.Web.Pop3.Message[] messages = pop3.List(null);
            Assert.Equal(new[] { "1" }, messages.Select(m => m.Id));
            // Size counts every character, CRLFs included.
            Assert.Equal(text.Length, messages[0].Size);
            Assert.Equal(text, pop3.Retrieve("1"));
            // Delete only marks the message; after Quit, the next session lists nothing.
            Assert.StartsWith("+OK", pop3.Delete("1"));
            pop3.Quit();

            pop3 = Pop3.Connect("127.0.0.1", servers.Pop3.Port, "rensa", "secret");
            Assert.Empty(pop3.List(null));
            pop3.Quit();
            Assert.Throws<ApplicationException>(() => Pop3.Connect("127.0.0.1", servers.Pop3.Port, "rensa", "wrong"));
        }

        [Fact]
        public void LinesStartingWithAPeriodComeThroughSmtpAndPop3()
        {
            Smtp.Send("127.0.0.1", Message(new ArpaTextMessage { Message = ".hidden\r\n..two\r\n." }));
            var pop3 = Pop3.Connect("127.0.0.1", servers.Pop3.Port, "lio", "secret");
            // The mailbox is shared with other tests, so each listed message is retrieved and the
            // one with this subject is chosen.
            IM.quabeRia.Web.Pop3.Message message = pop3.List(null).Single(m => pop3.Retrieve(m.Id).Contains(subject));
            // The leading periods, the doubled one and the lone final period all arrive as sent,
            // because stuffing on send and unstuffing on retrieve cancel out.
            Assert.Contains("\r\n\r\n.hidden\r\n..two\r\n.\r\n", pop3.Retrieve(message.Id));
            pop3.Delete(message.Id);
            pop3.Quit();
        }
    }

    // The rules of 013's MIME encoding.
    public class QuabeRiaMimeTests
    {
        [Fact]
        public void ToAsciiReplacesWhatAsciiLacks()
        {
            // Each non-ASCII character becomes one question mark, so ü and ß give ??.
            Assert.Equal("Gr??e, \"rensaLio\"", ArpaTextMessage.ToAscii("Grüße, \"rensaLio\""));
        }

        [Fact]
        public void MakeTransparentDoublesEveryLeadingPeriod()
        {
            // A period is doubled only at the start of the text or after CRLF, even on a line that
            // is just a period; other periods stay as they are.
            Assert.Equal("..a\r\nb.c\r\n..\r\n...d", ArpaTextMessage.MakeTransparent(".a\r\nb.c\r\n.\r\n..d"));
            Assert.Equal("a.", ArpaTextMessage.MakeTransparent("a."));
        }

        [Fact]
        public void GeneratedBoundariesDifferAndHoldNoForbiddenCharacters()
        {
            string first = MimeMessage.GenerateBoundary(), second = MimeMessage.GenerateBoundary();
            Assert.NotEqual(first, second);
            foreach (string boundary in new[] { first, second })
            {
                Assert.StartsWith("--=_HB@Web@Mail@", boundary);
                Assert.True(boundary.Length <= 64);
                // Substring(4) skips the leading --=_, whose dash and equals sign are themselves
                // in the forbidden set.
                Assert.Equal(-1, boundary.Substring(4).IndexOfAny(".,/+\\-=?".ToCharArray()));
            }
        }

        [Fact]
        public void AlternativePartsAreFoundByContentType()
        {
            var alternative = new MultipartAlternative("inner", "outer");
            alternative.AddContentType(MultipartAlternative.TextPlain, "Slides", null);
            Assert.Equal("Slides", alternative.GetContent(MultipartAlternative.TextPlain));
            // A content type may be added only once; adding it again throws, and after it is
            // removed it can no longer be read.
            Assert.Throws<ApplicationException>(() => alternative.AddContentType(MultipartAlternative.TextPlain, "again", null));
            alternative.RemoveContentType(MultipartAlternative.TextPlain);
            Assert.Throws<ApplicationException>(() => alternative.GetContent(MultipartAlternative.TextPlain));
        }
    }
}
