using System;
using System.IO;
using System.Security;
using System.Runtime;
using DB2DataSourceNameSpace;

namespace AdminLogNamespace
{
    public class AdminLog
    {
        /// <summary>
        /// These fields are static, so the lock, file name, stream and buffer are shared by every
        /// AdminLog in the process.
        /// </summary>
        private static unsafe ATL.CComCriticalSection* m_lockObject;      // Critical Section of the process
        private static unsafe sbyte* m_logFileName;                       // The name of the Log File
        private static Boolean m_init = false;                            // TRUE after log file is initialized
        private static unsafe _iobuf* m_logFile;                          // File stream
        private static unsafe sbyte* m_msgBuffer;                         // buffer for error messages

        public AdminLog()
        {
        }
    }
}
