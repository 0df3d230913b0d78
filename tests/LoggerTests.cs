/*
 * Tests of the log writers: TextLog level filtering, raw format and default folder, Logger's daily
 * HTML file and its culture-dependent name, FbSqlLog rows in a Firebird table, and RemoteLog
 * packets posted to a stub server. xUnit builds a new instance per test, so each test writes into
 * its own temporary m_Dir, which Dispose deletes with everything in it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using FirebirdSql.Data.FirebirdClient;
using SyviTor.Logger;
using SyviTor.Stubs;
using Xunit;

namespace SyviTor.Tests
{
    public class LoggerTests : IDisposable
    {
        /// <summary>
        /// A fresh Guid per instance keeps the tests' log folders apart.
        /// </summary>
        readonly string m_Dir = Path.Combine(Path.GetTempPath(), "logger-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(m_Dir))
                Directory.Delete(m_Dir, true);
        }

        /// <summary>
        /// Throwing and catching gives the exception a stack trace naming this method, which the
        /// log outputs are checked for.
        /// </summary>
        static Exception thrown(string message)
        {
            try { throw new InvalidOperationException(message); }
            catch (Exception ex) { return ex; }
        }

        /// <summary>
        /// Opens a TextLog with the given parameters, runs the writes, and returns the text of the
        /// first file in m_Dir; it relies on the log having created a file there.
        /// </summary>
        string textLog(Dictionary<string, object> parameters, Action<AbstractLog> write)
        {
            var log = new TextLog();
            log.Open(parameters);
            write(log);
            return File.ReadAllText(Directory.GetFiles(m_Dir)[0]);
        }

        [Fact]
        public void TextLogWritesTxtEntriesAndDropsThoseBelowItsLevel()
        {
            // Level Warning: the Information entry falls below it and is dropped, the Error entry
            // is written.
            string text = textLog(new Dictionary<string, object> { { "logdirectory", m_Dir }, { "loglevel", AbstractLog.EventImportance.Warning } }, log =>
            {
                log.AddEvent(AbstractLog.EventImportance.Information, "dropped");
                log.AddEvent(AbstractLog.EventImportance.Error, thrown("broken"));
            });

            // The file is named by the local date as yyyy-MM-dd with an upper-case .TXT extension.
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd") + ".TXT", Path.GetFileName(Directory.GetFiles(m_Dir)[0]));
            Assert.DoesNotContain("dropped", text);
            // An entry holds " - importance - ", the full exception type and message, the stack
            // trace, and ends with a "---" line.
            Assert.Contains(" - Error - System.InvalidOperationException: broken", text);
            Assert.Contains("at SyviTor.Tests.LoggerTests.thrown", text);
            Assert.EndsWith("---" + Environment.NewLine, text);
        }

        [Fact]
        public void TextLogRawWritesTheMessageAlone()
        {
            // Raw format writes only the exception message and a newline, with no date, level or
            // trace.
            string text = textLog(new Dictionary<string, object> { { "logdirectory", m_Dir }, { "fileformat", "raw" } }, log =>
                log.AddEvent(AbstractLog.EventImportance.Warning, thrown("just this")));

            Assert.Equal("just this" + Environment.NewLine, text);
        }

        [Fact]
        public void TextLogWithoutDirectoryWritesUnderTheApplicationFolder()
        {
            // A unique application name keeps this folder under LocalApplicationData\SyviTor apart
            // from other runs; it is deleted before the assert so a failure does not leave it
            // behind.
            string app = "SyviTorTests-" + Guid.NewGuid().ToString("N");
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SyviTor", app);
            var log = new TextLog();
            log.Open(new Dictionary<string, object> { { "appname", app } });
            log.AddEvent(AbstractLog.EventImportance.Warning, "here");

            string[] files = Directory.GetFiles(folder);
            Directory.Delete(folder, true);
            Assert.Single(files);
        }

        [Fact]
        public void LoggerWritesHtmlEntriesToTheDailyFile()
        {
            // Disposing the logger ends the write before the file is read.
            using (var log = new Logger.Logger(m_Dir, AbstractLog.EventImportance.Warning))
            {
                log.AddEvent(AbstractLog.EventImportance.Error, "Сообщение об ошибке");
            }

            // The file name is the date in the current culture's short pattern "d" with .html.
            string html = File.ReadAllText(Path.Combine(m_Dir, DateTime.Now.ToString("d") + ".html"));
            Assert.StartsWith("<p><b>", html);
            Assert.Contains("<b><i>Error</i></b>", html);
            Assert.Contains("Сообщение об ошибке</DT>", html);
        }

        [Fact]
        public void LoggerFileNameTakesNoSlashFromTheCultureDate()
        {
            // Culture is per thread, so it is restored in finally for the tests that run after
            // this one on the same thread.
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                using (var log = new Logger.Logger(m_Dir, AbstractLog.EventImportance.Warning))
                    log.AddEvent(AbstractLog.EventImportance.Error, "en-US");
                // The en-US short date is M/d/yyyy; the expected name has dashes instead, since a
                // slash cannot appear in a file name.
                Assert.Contains("en-US</DT>", File.ReadAllText(Path.Combine(m_Dir, DateTime.Now.ToString("M-d-yyyy") + ".html")));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void LoggerWriteThatFailsBlocksNoOtherThread()
        {
            // Writing after Close makes AddEvent fail; the second thread must still finish within
            // five seconds, so the failed write must not leave its lock held.
            var log = new Logger.Logger(m_Dir, AbstractLog.EventImportance.Warning);
            log.Close();
            log.AddEvent(AbstractLog.EventImportance.Error, "closed");
            // A background thread cannot keep the test process alive if it hangs.
            var other = new Thread(() => log.AddEvent(AbstractLog.EventImportance.Error, "other")) { IsBackground = true };
            other.Start();
            Assert.True(other.Join(5000));
        }

        [Fact]
        public void FbSqlLogInsertsRowsIntoTheLogTable()
        {
            // The test fails instead of skipping when no connection string is set.
            string connection = Environment.GetEnvironmentVariable("SYVITOR_FB_CONNECTION");
            Assert.False(string.IsNullOrEmpty(connection), "SYVITOR_FB_CONNECTION is not set (build.sh sets it)");
            // A unique message lets the query find exactly this test's row.
            string message = "fb-" + Guid.NewGuid();

            // The log is disposed before the row is read back on a separate connection.
            using (var log = new FbSqlLog())
            {
                log.Open(new Dictionary<string, object> { { "connectionstring", connection } });
                log.AddEvent(AbstractLog.EventImportance.Error, thrown(message));
            }

            using (var db = new FbConnection(connection))
            using (var cmd = new FbCommand("SELECT IMPORTANCE, TRACE FROM LOG WHERE \"MESSAGE\" = @message", db))
            {
                db.Open();
                cmd.Parameters.AddWithValue("@message", message);
                using (var reader = cmd.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    // Importance is stored as its name and TRACE holds the stack trace.
                    Assert.Equal("Error", reader.GetString(0));
                    Assert.Contains("LoggerTests.thrown", reader.GetString(1));
                }
            }
        }

        [Fact]
        public void FbSqlLogRefusesATableNameThatIsNoIdentifier()
        {
            var log = new FbSqlLog();
            // A table name with a semicolon and spaces must be refused with ArgumentException when
            // the log is opened.
            Assert.Throws<ArgumentException>(() => log.Open(new Dictionary<string, object> { { "connectionstring", "DataSource=localhost" }, { "logtable", "LOG; DELETE FROM LOG" } }));
        }

        [Fact]
        public void RemoteLogPostsTheLogPacketToTheServer()
        {
            // The stub server stores each request under the "log" route as a file in m_Dir; it is
            // given port 0 and the test uses whatever Port it reports.
            var server = new StubServer("log", m_Dir, 0);
            server.Start();
            try
            {
                var log = new RemoteLog();
                log.Open(new Dictionary<string, object> { { "serverurl", "http://127.0.0.1:" + server.Port + "/log/" }, { "appkey", "key" }, { "appname", "Tests" } });
                log.AddEvent(AbstractLog.EventImportance.Error, thrown("remote"));

                // Waits up to about ten seconds for a stored file, then 100 ms more so writing can
                // finish before the XML is parsed.
                for (int i = 0; i < 100 && Directory.GetFiles(m_Dir).Length == 0; i++)
                    Thread.Sleep(100);
                Thread.Sleep(100);
                string file = Directory.GetFiles(m_Dir)[0];
                var packet = new XmlDocument();
                packet.Load(file);

                // The stored name ends with the route, the appkey and the appname joined by
                // underscores.
                Assert.EndsWith("_log_key_Tests.xml", file);
                Assert.Equal("Error", packet.SelectSingleNode("/LogPacket/Event/Importance").InnerText);
                // ExceptionType holds the short type name, without namespace.
                Assert.Equal("InvalidOperationException", packet.SelectSingleNode("/LogPacket/Event/ExceptionType").InnerText);
                Assert.Equal("remote", packet.SelectSingleNode("/LogPacket/Event/Message").InnerText);
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
