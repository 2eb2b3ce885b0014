// Own code: how the engine words an exception for the user (short: the message; full: every inner exception
// with its stack), and where it reports one (the log).
using System;
using System.Text;

namespace DorleRia.General.Sys
{
    public static class ErrorSystem
    {
        public static string GetShortExceptionText(Exception ex)
        {
            if (ex == null)
                return string.Empty;
            while (ex.InnerException != null && ex is System.Reflection.TargetInvocationException)
                ex = ex.InnerException;
            return ex.Message;
        }

        public static string GetFullExceptionText(Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                if (sb.Length > 0)
                    sb.AppendLine("---");
                sb.AppendLine(e.GetType().FullName + ": " + e.Message);
                sb.AppendLine(e.StackTrace);
            }
            return sb.ToString();
        }

        public static void SendException(Exception ex)
        {
            if (ex != null)
                Logger.LoggerInstance.Log(GetFullExceptionText(ex));
        }
    }
}

namespace DorleRia.Schema.Common.PlInterfaces
{
    /// <summary>The DB2 platforms a model belongs to, as the model's DBInd values.</summary>
    public static class SystemInd
    {
        public const DBInd Unknown = DBInd.Unknown;
        public const DBInd UDB_LUW = DBInd.DB2_LUW;
        public const DBInd UDB_ZOS = DBInd.DB2_ZOS;
    }
}

namespace DorleRia.Schema.Common
{
    /// <summary>The compare states an object's picture shows (indexes of the pictures).</summary>
    public static class StandardPicObject
    {
        public const int eIdentical = 0;
        public const int eDifferent = 1;
        public const int eMissing = 2;
        public const int eHasUniqueLines = 3;
    }
}
