/*
 * Changes the priority of a running DB2 utility on one partition through AdminApi. The constructor
 * creates the API object and SQL communication area and resolves the instance only when the admin
 * DLL is usable. SetUtilImpact switches to the target partition when it differs from the default,
 * attaches, applies the priority, and then resets the node and detaches in finally.
 */
using System;

using Quest.Data.DB2.Admin;

using Quest.Toad.Util;

namespace Quest.Toad.DB2Wrapper 
{
    public sealed class UtilityControl
    {
        private SqlCommunicationArea m_communicationArea;
        private AdminApi m_api;
        private string m_instance;
        private string m_userName;
        private int m_defaultPartition;

        public UtilityControl(string instance, string userName, int defaultPartition)
        {
            if (Util.CanUseAdminDll)
            {
                m_communicationArea = new SqlCommunicationArea();
                m_api = new AdminApi();

                if (!String.IsNullOrEmpty(instance))
                {
                    m_instance = instance;
                }
                else
                {
                    // An empty or null instance falls back to the DB2INSTANCE environment
                    // variable, which may itself be null.
                    m_instance = Environment.GetEnvironmentVariable("DB2INSTANCE");
                }

                m_userName = userName;
                m_defaultPartition = defaultPartition;
            }
        }

        public void SetUtilImpact(string password,
            int partition, int utilID, int utilPriority)
        {
            if (Util.CanUseAdminDll)
            {
                try
                {
                    // Example: with default 0, partition 2 runs SetNode(2) here and ResetNode(0)
                    // in finally. Partition 0 switches nothing.
                    if (partition != m_defaultPartition)
                    {
                        m_api.SetNode((ushort)partition, m_communicationArea);
                        m_api.CheckSQLCAErrorMessage(m_communicationArea);
                    }

                    m_api.Attach(m_instance, m_userName, password);
                    // utilID and utilPriority pass through unchanged. The outcome is read from the
                    // communication area on the next line.
                    m_api.SetUtilImpact(utilID, utilPriority,
                        (ushort)partition, m_communicationArea);
                    m_api.CheckSQLCAErrorMessage(m_communicationArea);
                }
                catch (AdminApiException adminEx)
                {
                    throw new Exceptions.DatabaseException(adminEx.Message, adminEx.ErrorCode, Global.CurrentConnection, adminEx.InnerException);
                }
                finally
                {
                    if (partition != m_defaultPartition)
                    {
                        m_api.ResetNode((ushort)m_defaultPartition, m_communicationArea);
                        m_api.CheckSQLCAErrorMessage(m_communicationArea);
                    }
                    m_api.Detach();
                }
            }
        }
    }
}
