using System;

namespace SyviTor.Examples
{
    /// <summary>
    /// Примеры библиотек: SyviTor.Examples.exe &lt;library&gt; [args]
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "logger":
                    LoggerExample.Run(args);
                    return 0;
                default:
                    Console.WriteLine("usage: SyviTor.Examples.exe logger <folder> <firebird connection string> <log server url>");
                    return 1;
            }
        }
    }
}
