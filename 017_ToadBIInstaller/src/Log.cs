/*
 * Sends formatted log messages to one shared ToadBIBA; messages written before SetToadBIBA is
 * called are dropped.
 */
namespace ToadBIInstaller
{
    class Log
    {
        private static ToadBIBA m_ba;

        public static void SetToadBIBA(ToadBIBA ba)
        {
            m_ba = ba;
        }
        public static void WriteLog(string format, params object[] args)
        {
            if (m_ba != null)
            {
                m_ba.WriteLog(format, args);
            }
        }
    }
}
