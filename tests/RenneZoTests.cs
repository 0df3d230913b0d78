/*
 * Tests one run of the RenneZo update controller: it reads a version number from the stub server,
 * compares it with the Version registry value, and on a newer one downloads update.zip, unpacks it
 * into Exchange and records the new version. The constructor sets process-wide state as the
 * program does: Program.AppPath, a single TextLog, the ErrorHandler and a default proxy that sends
 * every request to the stub server. Dispose stops the server and restores the proxy, the log and
 * the registry value, then deletes the temporary root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;
using Microsoft.Win32;
using RenneZo;
using SyviTor.Controllers;
using SyviTor.Errors;
using SyviTor.Logger;
using SyviTor.Stubs;
using Xunit;

namespace SyviTor.Tests
{
    public class RenneZoTests : IDisposable
    {
        const string KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\TelnoVik\Lanlavik";
        readonly string m_Root = Path.Combine(Path.GetTempPath(), "rennezo-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read at construction so Dispose can write it back, or delete the value if there was
        /// none.
        /// </summary>
        readonly object m_SavedVersion = Registry.GetValue(KEY, "Version", null);
        readonly IWebProxy m_SavedProxy = WebRequest.DefaultWebProxy;
        readonly StubServer m_Server;

        public RenneZoTests()
        {
            // Как в Program.Main: текстовый журнал уровня Information и ErrorHandler без сообщений
            typeof(Program).GetProperty("AppPath").SetValue(null, Path.Combine(m_Root, "app"));
            AbstractLog.SingleLog = new TextLog();
            AbstractLog.SingleLog.Open(new Dictionary<string, object> { { "logdirectory", Path.Combine(m_Root, "logs") }, { "loglevel", AbstractLog.EventImportance.Information } });
            ErrorHandler.Initialize(AbstractLog.SingleLog, true);

            m_Server = new StubServer("update", Path.Combine(m_Root, "server"), 0);
            m_Server.Start();
            // Requests made with the default proxy reach the stub server, whatever host the
            // controller names.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + m_Server.Port);
        }

        public void Dispose()
        {
            m_Server.Stop();
            WebRequest.DefaultWebProxy = m_SavedProxy;
            AbstractLog.SingleLog = null;
            if (m_SavedVersion != null)
                Registry.SetValue(KEY, "Version", m_SavedVersion);
            else
                Registry.LocalMachine.OpenSubKey(@"SOFTWARE\TelnoVik\Lanlavik", true).DeleteValue("Version");
            Directory.Delete(m_Root, true);
        }

        /// <summary>
        /// Writes the served version and builds update.zip from a folder with a nested subfolder;
        /// it returns the Exchange path, which should exist only after an update.
        /// </summary>
        string serve(string version)
        {
            File.WriteAllText(Path.Combine(m_Root, "server", "version.txt"), version);
            string content = Path.Combine(m_Root, "content");
            Directory.CreateDirectory(Path.Combine(content, "sub"));
            File.WriteAllText(Path.Combine(content, "readme.txt"), "hello");
            File.WriteAllText(Path.Combine(content, "sub", "inner.txt"), "deep");
            ZipFile.CreateFromDirectory(content, Path.Combine(m_Root, "server", "update.zip"));
            return Path.Combine(m_Root, "Exchange");
        }

        // Один запуск по таймеру: doWork, а его ошибка - в handleException
        string runOnce()
        {
            // Calls the private _tick on a fresh UpdateController with null state, so exactly one
            // run happens without starting a timer; the log text is "" when nothing was written.
            typeof(TimerController).GetMethod("_tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new UpdateController(), new object[] { null });
            string[] logs = Directory.GetFiles(Path.Combine(m_Root, "logs"));
            return logs.Length == 0 ? "" : File.ReadAllText(logs[0]);
        }

        [Fact]
        public void NewerVersionIsDownloadedUnpackedAndRecorded()
        {
            string exchange = serve("2");
            Registry.SetValue(KEY, "Version", 1);

            string log = runOnce();

            Assert.Equal("hello", File.ReadAllText(Path.Combine(exchange, "readme.txt")));
            Assert.Equal("deep", File.ReadAllText(Path.Combine(exchange, "sub", "inner.txt")));
            // The registry value must be raised to the served version.
            Assert.Equal(2, Convert.ToInt32(Registry.GetValue(KEY, "Version", 0)));
            Assert.Contains("Текущая версия: 1. Новая версия: 2.", log);
            Assert.Contains("Файл обновления загружен", log);
            Assert.Contains("Выполнена распаковка в каталог", log);
            Assert.Contains("Обновление до версии 2 успешно выполнено.", log);
        }

        [Fact]
        public void SameVersionChangesNothing()
        {
            string exchange = serve("2");
            Registry.SetValue(KEY, "Version", 2);

            string log = runOnce();

            Assert.False(Directory.Exists(exchange));
            Assert.Equal(2, Convert.ToInt32(Registry.GetValue(KEY, "Version", 0)));
            // With equal versions nothing is downloaded and not even an Information entry is
            // written.
            Assert.Equal("", log);
        }

        [Fact]
        public void UnreachableServerOrBadVersionIsLoggedAsScheduledRunError()
        {
            // "two" is not a number, so the run must end in the scheduled-run error.
            string exchange = serve("two");
            Registry.SetValue(KEY, "Version", 1);
            Assert.Contains("Ошибка запуска по расписанию", runOnce());

            m_Server.Stop();
            // Deleting the first log file means the next read sees only the second run's entries.
            File.Delete(Directory.GetFiles(Path.Combine(m_Root, "logs"))[0]);
            string log = runOnce();
            Assert.Contains("Ошибка запуска по расписанию", log);
            // With the server stopped the download request fails, and the error text names
            // WebException.
            Assert.Contains("WebException", log);
            Assert.False(Directory.Exists(exchange));
            Assert.Equal(1, Convert.ToInt32(Registry.GetValue(KEY, "Version", 0)));
        }
    }
}
