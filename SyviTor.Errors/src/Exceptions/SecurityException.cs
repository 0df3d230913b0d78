/*
 * Application exception for security failures, carrying only a message.
 */
using System;

namespace SyviTor.Errors.Exceptions
{
    public class SecurityException : ApplicationException
    {
        public SecurityException(string message)
            : base(message)
        {
        }
    }
}
