/*
 * Dispatches on the first argument to one example's Run and passes the whole array, so each
 * example reads its options from index 1 onward. A missing or unknown name prints the usage text
 * and returns exit code 1.
 */
using System;

namespace SyviTor.Examples
{
    /// <summary>
    /// Примеры библиотек: SyviTor.Examples.exe &lt;library&gt; [args]
    /// </summary>
    static class Program
    {
        /// <summary>
        /// STAThread is needed by the Windows Forms examples (designer, baseform), because Windows
        /// Forms requires a single-threaded apartment on its UI thread.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // With no arguments the switch gets the empty string, which matches no case, so it
            // reaches the usage text instead of failing on args[0].
            switch (args.Length > 0 ? args[0] : "")
            {
                case "logger":
                    LoggerExample.Run(args);
                    return 0;
                case "errors":
                    ErrorsExample.Run(args);
                    return 0;
                case "settings":
                    SettingsExample.Run(args);
                    return 0;
                case "plugins":
                    PluginsExample.Run(args);
                    return 0;
                case "designer":
                    DesignerExample.Run(args);
                    return 0;
                case "baseform":
                    BaseFormExample.Run(args);
                    return 0;
                default:
                    Console.WriteLine("usage: SyviTor.Examples.exe logger <folder> <firebird connection string> <log server url>");
                    Console.WriteLine("       SyviTor.Examples.exe errors <Debug|Information|Warning|Error|Fatal|plain> [log folder]");
                    Console.WriteLine("       SyviTor.Examples.exe settings [folder]");
                    Console.WriteLine("       SyviTor.Examples.exe plugins [folder]");
                    Console.WriteLine("       SyviTor.Examples.exe designer <layout.xml>");
                    Console.WriteLine("       SyviTor.Examples.exe baseform [position file]");
                    return 1;
            }
        }
    }
}
