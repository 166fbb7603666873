/*
 * Joins the message of an exception and of each inner exception, one per line, then adds only the
 * outer exception's stack trace.
 */
using System;

namespace CreateApplication
{
    internal static class ExceptionExtensions
    {
        public static string GetAllMessagesAndStackTrace(this Exception x)
        {
            var text = "";
            for (var e = x; e != null; e = e.InnerException)
            {
                text += e.Message + "\n";
            }
            return text + x.StackTrace;
        }
    }
}
