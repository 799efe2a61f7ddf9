/*
 * Flattens an exception chain into one text: the optional prefix first, then each message from the
 * outermost to the innermost, each on its own line.
 */
using System;

namespace MiveTra.Utils
{
    public static class ExceptionUtils
    {
        public static string UnpackExceptions(Exception ex, string msg = "")
        {
            string s;
            Exception e = ex;
            s = (msg == "") ? $"{ex.Message}" : $"{msg}\n{ex.Message}";
            while (e.InnerException != null)
            {
                e = e.InnerException;
                s += $"\n{e.Message}";
            }
            return s;
        }

    }
}
