/*
 * Exception carrying an EventImportance level, which ErrorHandler uses both as the log level and
 * to decide whether and how the error is shown.
 */
using System;
using SyviTor.Forms;

namespace SyviTor.Errors.Exceptions
{
    public class InternalException : ApplicationException
    {
        public InternalException(EventImportance importance, string message)
            : this(importance, message, null)
        {
        }

        public InternalException(EventImportance importance, string message, Exception innerException)
            : base(message, innerException)
        {
            this.Importance = importance;
        }

        public EventImportance Importance { get; set; }
    }
}
