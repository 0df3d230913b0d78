/*
 * Sends the same four events to five logs: text files, the Logger class's folder, a Firebird
 * database, a remote server and a DummyLog. It then disposes the logs and lists every file under
 * the folder. Each log apart from Logger is configured through Open with the Debug-level base
 * settings plus its own key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using SyviTor.Logger;

namespace SyviTor.Examples
{
    /// <summary>
    /// logger &lt;folder&gt; &lt;firebird connection string&gt; &lt;log server url&gt;: события разной важности в каждый журнал
    /// </summary>
    static class LoggerExample
    {
        public static void Run(string[] args)
        {
            string folder = Path.GetFullPath(args[1]);
            // Each log that needs a key gets a copy of this dictionary, so keys added for one log
            // never reach another; DummyLog takes the base itself.
            var debug = new Dictionary<string, object> { { "loglevel", AbstractLog.EventImportance.Debug } };

            AbstractLog text = new TextLog();
            text.Open(new Dictionary<string, object>(debug) { { "logdirectory", Path.Combine(folder, "text") } });
            AbstractLog html = new Logger.Logger(Path.Combine(folder, "html"), AbstractLog.EventImportance.Debug);
            AbstractLog firebird = new FbSqlLog();
            firebird.Open(new Dictionary<string, object>(debug) { { "connectionstring", args[2] } });
            AbstractLog remote = new RemoteLog();
            remote.Open(new Dictionary<string, object>(debug) { { "serverurl", args[3] }, { "appkey", "example" } });
            AbstractLog dummy = new DummyLog();
            dummy.Open(debug);

            Exception error;
            try
            {
                // Reading a missing file gives a real exception with a stack trace to log; if the
                // file does exist, error stays null and the Error event receives null.
                File.ReadAllText(Path.Combine(folder, "missing.txt"));
                error = null;
            }
            catch (Exception ex)
            {
                error = ex;
            }

            foreach (AbstractLog log in new[] { text, html, firebird, remote, dummy })
            {
                log.AddEvent(AbstractLog.EventImportance.Debug, "Отладочное сообщение");
                log.AddEvent(AbstractLog.EventImportance.Information, "Пример запущен");
                log.AddEvent(AbstractLog.EventImportance.Warning, "Предупреждение");
                log.AddEvent(AbstractLog.EventImportance.Error, error);
                Console.WriteLine("{0}: 4 events", log.GetType().Name);
            }

            // RemoteLog отправляет из пула потоков: даём ему время
            Thread.Sleep(3000);
            // The logs are disposed only after the pause, and the folder is listed after that, so
            // the listing shows whatever each log has written by then.
            foreach (AbstractLog log in new[] { text, html, firebird, remote, dummy })
                log.Dispose();
            Console.WriteLine("Files in {0}:", folder);
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                Console.WriteLine("  " + file);
        }
    }
}
