/*
 * Entry point that runs the updater as a Windows service. It sets the application and data paths,
 * installs a text log as the shared log, opens it under the common application data folder at
 * Information level, and hands it to the error handler. It then runs UpdaterService until the
 * service stops. Any exception from the service run goes to the error handler, and the log is
 * disposed when Main exits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.ServiceProcess;

using SyviTor.Logger;
using SyviTor.Errors;

namespace RenneZo
{
    static class Program
    {
        public static string AppPath { get; private set; }
        public static string DataPath { get; private set; }

        static void Main()
        {
            AppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"TelnoVik\Lanlavik\Updater");

            // The shared log must exist and be opened before ErrorHandler.Initialize, because the
            // handler is given this same log instance.
            AbstractLog.SingleLog = new TextLog();
        
            // The using block disposes the shared log only after ServiceBase.Run returns, so the
            // service can log for its whole lifetime.
            using (AbstractLog.SingleLog)
            {
                AbstractLog.SingleLog.Open(new Dictionary<string, object>
                                               {
                                                   { "logdirectory", Path.Combine(DataPath, "logs") },
                                                   { "loglevel", AbstractLog.EventImportance.Information }
                                               });
                ErrorHandler.Initialize(AbstractLog.SingleLog, true);

                try
                {
                    ServiceBase[] ServicesToRun = new ServiceBase[] { new UpdaterService() };
                    ServiceBase.Run(ServicesToRun);
                }
                catch (Exception error)
                {
                    ErrorHandler.GetErrorHandler().HandleException(error);
                }
            }
        }
    }
}
