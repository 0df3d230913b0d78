using System;
using System.Collections.Generic;
using SyviTor.Errors;
using SyviTor.Errors.Exceptions;
using SyviTor.Logger;
using Xunit;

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
            log.Open(new Dictionary<string, object> { { "loglevel", EventImportance.Debug } });
            return log;
        }
    }

    [Collection("static")]
    public class ErrorsTests
    {
        [Fact]
        public void InternalExceptionKeepsItsImportanceAndOthersAreErrors()
        {
            var log = RecordingLog.Opened();
            ErrorHandler.Initialize(log, true).HandleException(new InternalException(SyviTor.Errors.EventImportance.Warning, "w"));
            ErrorHandler.Current.HandleException(new Exception("plain"));

            Assert.Equal(AbstractLog.EventImportance.Warning, log.Events[0].Key);
            Assert.Equal(AbstractLog.EventImportance.Error, log.Events[1].Key);
            Assert.Equal("plain", log.Events[1].Value.Message);
        }
    }
}
