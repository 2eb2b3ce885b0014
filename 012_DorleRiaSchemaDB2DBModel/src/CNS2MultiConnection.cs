/*
 * Runs batches of DB2 queries on worker threads that share a pool of DB2Connection objects. Each
 * ExecuteReader call starts one thread. That thread borrows an idle connection or opens a new one,
 * feeds every result reader to the caller's action, then hands the connection back or discards it.
 * m_Connections marks each pooled connection Open when idle and Executing when borrowed.
 * m_CountOfExecutable counts threads still running, so OK can report when all have finished.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IBM.Data.DB2;
using System.Threading;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2MultiConnection : IDisposable
    {
        readonly string m_sConnectionString;
        readonly Dictionary<DB2Connection, ConnectionState> m_Connections = new Dictionary<DB2Connection, ConnectionState>();
        const int m_LimitConnections = 0;
        
        int m_CountOfExecutable;

        public CNS2MultiConnection(string connectionString)
        {
            m_sConnectionString = connectionString;
        }

        /// <summary>
        /// Returns as soon as the thread is started, so results arrive later on that thread. With
        /// several calls in flight, the action can run concurrently and must tolerate that.
        /// Failures are only written to Trace and never reach the caller.
        /// </summary>
        public void ExecuteReader(IList<string> queries, Action<IDataReader> action)
        {
            var started = System.DateTime.Now;
            // Reuses the first connection marked Open, otherwise creates one. m_Connections is
            // read and written here under its own lock.
            ThreadStart ts = () =>
            {
                DB2Connection activeConnection = null;
                try
                {
                    // This counter is what OK reads, so it is raised before the thread starts and
                    // lowered in finally.
                    lock (m_Connections)
                    {
                        foreach (var pair in m_Connections)
                            if (pair.Value == ConnectionState.Open)
                            {
                                activeConnection = pair.Key;
                                break;
                            }
                        // Marking the connection Executing inside the same lock keeps two threads
                        // from borrowing it.
                        if (activeConnection != null)
                            m_Connections[activeConnection] = ConnectionState.Executing;
                    }

                    if (activeConnection == null)
                    {
                        activeConnection = new DB2Connection(m_sConnectionString);
                        lock (m_Connections)
                            m_Connections.Add(activeConnection, ConnectionState.Executing);
                        activeConnection.Open();
                    }

                    // Queries run one after another on the same connection, and each reader is
                    // disposed before the next command executes.
                    foreach (var query in queries)
                    {
                        var command = new DB2Command(query, activeConnection);
                        using (var dr = command.ExecuteReader())
                        {
                            action(dr);
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex);
                }
                finally
                {
                    // If creating the connection failed, activeConnection is still null; a
                    // connection that is not open is dropped instead of being offered for reuse.
                    if (activeConnection != null)
                        lock (m_Connections)
                        {
                            if (activeConnection.State == ConnectionState.Open)
                                m_Connections[activeConnection] = ConnectionState.Open;
                            else
                            {
                                m_Connections.Remove(activeConnection);
                                activeConnection.Dispose();
                            }
                        }
                    lock (this)
                        m_CountOfExecutable--;
                }
            };
            var thread = new Thread(ts);
            lock (this)
                m_CountOfExecutable++;
            thread.Start();
        }

        public bool OK { get { return m_CountOfExecutable == 0; } }
        /// <summary>
        /// Disposes every pooled connection whatever its state, including ones a running thread has
        /// borrowed, then empties the pool.
        /// </summary>
        public void Dispose()
        {
            lock (m_Connections)
            {
                foreach (var connection in m_Connections.Keys)
                    connection.Dispose();
                m_Connections.Clear();
            }
        }
    }

}
