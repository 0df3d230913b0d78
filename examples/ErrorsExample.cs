/*
 * Opens a Debug-level text log in a folder and hands ErrorHandler either a plain
 * InvalidOperationException or that exception wrapped in an InternalException of the importance
 * named on the command line. It then prints every file the log wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SyviTor.Errors;
using SyviTor.Errors.Exceptions;
using SyviTor.Logger;

namespace SyviTor.Examples
{
    /// <summary>
    /// errors &lt;Debug|Information|Warning|Error|Fatal|plain&gt; [folder]: ErrorHandler журналирует и показывает исключение
    /// </summary>
    static class ErrorsExample
    {
        public static void Run(string[] args)
        {
            string folder = Path.GetFullPath(args.Length > 2 ? args[2] : "errors-log");
            AbstractLog log = new TextLog();
            log.Open(new Dictionary<string, object> { { "logdirectory", folder }, { "loglevel", AbstractLog.EventImportance.Debug } });
            ErrorHandler handler = ErrorHandler.Initialize(log, false);

            Exception error = new InvalidOperationException("Пример ошибки: файл не найден");
            // Enum.Parse ignores case, so "warning" works; a name that is not in EventImportance
            // throws ArgumentException before anything is handled.
            if (args[1] != "plain")
                error = new InternalException((EventImportance)Enum.Parse(typeof(EventImportance), args[1], true), "Пример исключения важности " + args[1], error);

            handler.HandleException(error);

            Console.WriteLine("Log {0}:", folder);
            foreach (string file in Directory.GetFiles(folder))
                Console.WriteLine(File.ReadAllText(file));
        }
    }
}
