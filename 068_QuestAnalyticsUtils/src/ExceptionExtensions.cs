/*
 * Returns an exception's Message through an extension method.
 */
using System;

namespace Quest.Analytics.Utils
{
    public static class ExceptionExtensions
    {
        public static string getMessage(this Exception e)
        {
            return e.Message;
        }
    }
}
