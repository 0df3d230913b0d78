/*
 * Tests ErrorHandler against RecordingLog, a log that keeps every event in a list and can be made
 * to throw. The tests cover how importance is chosen and which log receives events: the handler's
 * own, the shared SingleLog, or none. They also check that a failing log lets nothing escape
 * HandleException and what silent mode prints. Each test re-initializes the shared handler, so the
 * tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SyviTor.Errors;
using SyviTor.Errors.Exceptions;
using SyviTor.Logger;
using Xunit;

// Тесты меняют общее состояние (ErrorHandler, SingleLog, прокси, реестр): по одному
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyviTor.Tests
{
    /// <summary>Журнал теста: запоминает события</summary>
    public class RecordingLog : AbstractLog
    {
        public List<KeyValuePair<EventImportance, Exception>> Events = new List<KeyValuePair<EventImportance, Exception>>();
        public bool Throw;
        public override void Close() { }
        public override void Dispose() { }
        protected override void _open() { }
        protected override void _addEvent(EventImportance importance, Exception ex)
        {
            if (Throw) throw new InvalidOperationException("log failed");
            Events.Add(new KeyValuePair<EventImportance, Exception>(importance, ex));
        }
        public static RecordingLog Opened()
        {
            var log = new RecordingLog();
            // Debug level lets the Debug events in the silent-mode test be recorded too.
            log.Open(new Dictionary<string, object> { { "loglevel", EventImportance.Debug } });
            return log;
        }
    }

    public class ErrorsTests
    {
        [Fact]
        public void InternalExceptionKeepsItsImportanceAndOthersAreErrors()
        {
            var log = RecordingLog.Opened();
            // The second call goes through ErrorHandler.Current and still reaches the log given to
            // Initialize.
            ErrorHandler.Initialize(log, true).HandleException(new InternalException(SyviTor.Errors.EventImportance.Warning, "w"));
            ErrorHandler.Current.HandleException(new Exception("plain"));

            Assert.Equal(AbstractLog.EventImportance.Warning, log.Events[0].Key);
            Assert.Equal(AbstractLog.EventImportance.Error, log.Events[1].Key);
            Assert.Equal("plain", log.Events[1].Value.Message);
        }

        [Fact]
        public void OwnLogWinsOverTheSharedOneWhichServesWhenThereIsNoOwn()
        {
            var own = RecordingLog.Opened();
            var shared = RecordingLog.Opened();
            AbstractLog.SingleLog = shared;
            try
            {
                ErrorHandler.Initialize(own, true).HandleException(new Exception("first"));
                // With a null log the handler falls back to SingleLog; once SingleLog is cleared,
                // the third exception reaches neither list and must not throw.
                ErrorHandler.Initialize(null, true).HandleException(new Exception("second"));
                AbstractLog.SingleLog = null;
                ErrorHandler.Current.HandleException(new Exception("nowhere"));
            }
            finally
            {
                // SingleLog is cleared again in finally, so a failure does not leave the shared
                // log installed for later tests.
                AbstractLog.SingleLog = null;
            }

            Assert.Equal("first", Assert.Single(own.Events).Value.Message);
            Assert.Equal("second", Assert.Single(shared.Events).Value.Message);
        }

        [Fact]
        public void AFailingLogNeverThrowsOutOfHandleException()
        {
            var log = RecordingLog.Opened();
            log.Throw = true;
            ErrorHandler.Initialize(log, true).HandleException(new Exception("lost"));
            // The test passes only if nothing left HandleException; the list stays empty because
            // _addEvent throws before adding.
            Assert.Empty(log.Events);
        }

        [Fact]
        public void SilentModeLogsWithoutShowingAndOtherwiseDebugGoesToTheConsole()
        {
            var log = RecordingLog.Opened();
            var debug = new InternalException(SyviTor.Errors.EventImportance.Debug, "to console");
            var information = new InternalException(SyviTor.Errors.EventImportance.Information, "log only");
            TextWriter console = Console.Out;
            var silent = new StringWriter();
            var shown = new StringWriter();
            try
            {
                Console.SetOut(silent);
                // The silent handler prints nothing, even for a Debug exception, which the empty
                // silent writer confirms.
                ErrorHandler.Initialize(log, true).HandleException(debug);
                Console.SetOut(shown);
                // The non-silent handler writes the Debug exception's ToString text to the
                // console, while the Information one is only logged.
                ErrorHandler.GetErrorHandler(false).HandleException(debug);
                ErrorHandler.Current.HandleException(information);
            }
            finally
            {
                Console.SetOut(console);
            }

            // There are three events because every HandleException call is logged, silent or not.
            Assert.Equal(3, log.Events.Count);
            Assert.Equal("", silent.ToString());
            Assert.StartsWith(debug.ToString(), shown.ToString());
            Assert.DoesNotContain("log only", shown.ToString());
        }
    }
}
