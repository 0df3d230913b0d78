/*
 * Provides one process-wide error handler that logs exceptions and, unless silenced, shows them to
 * the user according to their importance. Callers reach the shared instance through Current,
 * GetErrorHandler or Initialize; the first two create it with ProgramLog unset, so logging then
 * falls back to AbstractLog.SingleLog. HandleException picks a log and records the exception, then
 * passes it to showException. showException routes an InternalException by its importance level
 * and shows any other exception in the ExceptionForm dialog.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using SyviTor.Forms;

namespace SyviTor.Errors
{
    /// <summary>
    /// Underlying values run from 0 to 4 in declared order. HandleException converts them to the
    /// log's own importance type by numeric cast, so reordering these members changes the level
    /// that gets logged.
    /// </summary>
    public enum EventImportance
    {
        Debug,
        Information,
        Warning,
        Error,
        Fatal
    }

    public class ErrorHandler
    {
        #region Static
        /// <summary>
        /// Created on first access by the accessors, or replaced outright by Initialize.
        /// </summary>
        private static ErrorHandler _singleObject;

        public bool SilentMode { get; set; }
        public Logger.AbstractLog ProgramLog { get; set; }

        protected Dictionary<string, string> m_CommonErrors { get; private set; }

        #endregion

        /// <summary>
        /// Private, so instances come only from the static accessors.
        /// </summary>
        private ErrorHandler()
        {
            m_CommonErrors = new Dictionary<string, string>();
        }

        public static ErrorHandler Current
        {
            get
            {
                return GetErrorHandler();
            }
        }

        public static ErrorHandler GetErrorHandler()
        {
            if (_singleObject == null)
                _singleObject = new ErrorHandler();
            return _singleObject;
        }

        /// <summary>
        /// Overwrites SilentMode on every call, so the latest caller's choice applies to everyone
        /// holding the shared instance.
        /// </summary>
        public static ErrorHandler GetErrorHandler(bool silentMode)
        {
            if (_singleObject == null)
                _singleObject = new ErrorHandler();
            _singleObject.SilentMode = silentMode;
            return _singleObject;
        }

        /// <summary>
        /// Always builds a new instance, so references taken earlier keep pointing at the old
        /// handler and its settings.
        /// </summary>
        public static ErrorHandler Initialize(Logger.AbstractLog log, bool silentMode)
        {
            _singleObject = new ErrorHandler();
            _singleObject.ProgramLog = log;
            _singleObject.SilentMode = silentMode;
            return _singleObject;
        }

        public virtual void HandleException(Exception ex, bool showMessage)
        {
            try
            {
                // ProgramLog takes priority, then the global SingleLog; with neither, nothing is
                // logged but display still proceeds.
                Logger.AbstractLog log;
                if (ProgramLog != null)
                {
                    log = ProgramLog;
                }
                else if (Logger.AbstractLog.SingleLog != null)
                {
                    log = Logger.AbstractLog.SingleLog;
                }
                else
                {
                    log = null;
                }

                if (log != null)
                {
                    // An InternalException is logged at its own level, cast by number; all other
                    // exceptions are logged as Error.
                    if (ex is Exceptions.InternalException)
                    {
                        log.AddEvent((Logger.AbstractLog.EventImportance)((Exceptions.InternalException)ex).Importance, ex);
                    }
                    else
                    {
                        log.AddEvent(Logger.AbstractLog.EventImportance.Error, ex);
                    }
                }


            }
            catch (Exception) { }
            // Any failure while logging is swallowed above, so display still happens. SilentMode
            // and showMessage gate only the display, never the logging.
            if (!SilentMode)
            {
                if (showMessage)
                {
                    showException(ex);
                }
            }
        }

        public void HandleException(Exception ex)
        {
            HandleException(ex, true);
        }

        protected virtual void showException(Exception ex)
        {
            // Services and other non-interactive sessions get no console or dialog output. Outside
            // Windows (Mono) UserInteractive is always false, so there it tells nothing.
            if (!Environment.UserInteractive && Environment.OSVersion.Platform == PlatformID.Win32NT)
                return;
            // Debug writes to the console only, Information shows nothing, Warning opens a message
            // box, and Error shows the full dialog.
            if (ex is Exceptions.InternalException)
            {
                switch (((Exceptions.InternalException)ex).Importance)
                {
                    case EventImportance.Debug:
                    {
                        System.Console.WriteLine(ex.ToString());
                        System.Console.WriteLine(ex.StackTrace);
                        System.Console.WriteLine("---");
                        break;
                    }
                    case EventImportance.Information:
                    {
                        break;
                    }
                    case EventImportance.Warning:
                    {
                        MessageBox.Show(ex.Message, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }
                    case EventImportance.Error:
                    {
                        showCommonMessage(ex);
                        break;
                    }
                    case EventImportance.Fatal:
                    {
                        showCommonMessage(ex);
                        // After the dialog, Yes restarts the application; any other answer exits
                        // it.
                        if (MessageBox.Show("Произошла ошибка, попробовать перезапустить приложение?", "Ошибка", MessageBoxButtons.YesNo, MessageBoxIcon.Stop) == DialogResult.Yes)
                        {
                            Application.Restart();
                        }
                        else
                        {
                            Application.Exit();
                        }
                        break;
                    }
                    default:
                    {
                        break;
                    }
                }
            }
            else
            {
                showCommonMessage(ex);
            }
        }

        protected virtual void showCommonMessage(Exception ex)
        {
            // Modal; the form is disposed once the user closes it.
            using (var dialog = new ExceptionForm(ex))
            {
                dialog.ShowDialog();
            }
        }

    }
}
