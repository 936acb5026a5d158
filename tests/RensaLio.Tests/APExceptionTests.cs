/*
 * Exercises RensaLioException through its public members: two WriteLog calls on one temporary file
 * must both leave their descriptions, the first with its code after "---", and RaiseExceptionEvent
 * must pass each subscriber the customised message and the exception type as an int.
 */
using System.IO;
using WelteVan.APException;
using Xunit;

namespace RensaLio.Tests
{
    public class APExceptionTests
    {
        [Fact]
        public void WriteLogAppendsCodeAndDescription()
        {
            string log = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            RensaLioException ex = new RensaLioException();
            ex.Description = "first failure";
            ex.WriteLog(log, "E1");
            ex.Description = "second failure";
            ex.WriteLog(log, "E2", false);
            string text = File.ReadAllText(log);
            Assert.Contains("---E1", text);
            Assert.Contains("first failure", text);
            Assert.Contains("second failure", text);
        }

        [Fact]
        public void RaiseExceptionEventHandsOverMessageAndType()
        {
            RensaLioException ex = new RensaLioException();
            ex.CustomisedMessage = "Could not convert";
            ex.Description = "details";
            ex.SetExceptionType = RensaLioException.ExceptionType.Warning;
            // Stays null unless the handler runs, so an event that is not raised ends the test
            // with a NullReferenceException at the first Assert rather than an assertion failure.
            RensaLioExceptionEventArgs raised = null;
            ex.exceptionRaisedObject += (sender, e) => raised = e;
            ex.RaiseExceptionEvent();
            Assert.Equal("Could not convert", raised.UserMessage);
            Assert.Equal((int)RensaLioException.ExceptionType.Warning, raised.ExceptionType);
        }
    }
}
