// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Text;

namespace Quest.Common.Exceptions
{
    public static class ExceptionExtensions
    {
        /// <summary>The type and message of the exception and of each inner exception, outermost first, one per line.</summary>
        public static string ToStringWithInners(this Exception exception)
        {
            StringBuilder text = new StringBuilder();
            for (Exception ex = exception; ex != null; ex = ex.InnerException)
            {
                if (text.Length > 0)
                    text.AppendLine();
                text.Append(ex.GetType().FullName).Append(": ").Append(ex.Message);
            }
            return text.ToString();
        }
    }
}
