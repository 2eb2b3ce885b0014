// Stand-in for the desktop application host framework (not in the repository): the background reading the analytics parts call.
using System;
using System.Data;
using System.Threading;
using Quest.FastData;
using Quest.Toad.LocalStorage;

namespace Quest.Toad.Db
{
    /// <summary>
    /// Reads the select command's rows on a background thread into a FastTable. After ReadRows rows
    /// (when AlwaysAllowPause is set) it pauses until ReadAllRows; from then on each row goes to
    /// PrePostProcess first and is kept in the table only if the handler leaves e.Data set. Done is
    /// raised when the reading ends.
    /// </summary>
    public partial class ToadDataAdapter : IActiveStorageSource, IDisposable
    {
        /// <summary>Called for each row an adapter reads; the handler may take or clear e.Data.</summary>
        public delegate void PrePostProcessHandler(object sender, PrePostProcessArgs e);

        private readonly object gate = new object();
        private Thread thread;
        private bool resume;
        private bool disposed;

        public event PrePostProcessHandler PrePostProcess;
        public event EventHandler Done;

        public bool AlwaysAllowPause { get; set; }
        /// <summary>Rows to read before pausing; 0 reads them all.</summary>
        public int ReadRows { get; set; }
        public CommandResult CommandResult { get; private set; }
        public bool IsPaused { get; private set; }
        public bool IsAlive { get { return thread != null && thread.IsAlive; } }

        public void FillBackground(FastTable table, CommandResult result)
        {
            CommandResult = result;
            thread = new Thread(() => Fill(table)) { IsBackground = true, Name = "ToadDataAdapter" };
            thread.Start();
        }

        public void Fill(FastTable table)
        {
            IDataReader reader = null;
            try
            {
                IDbCommand command = DbDataAdapter.SelectCommand;
                reader = command.ExecuteReader();
                if (table.Columns.Count == 0)
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                        table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                }
                int read = 0;
                bool handing = false;
                while (!disposed && reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    for (int i = 0; i < values.Length; i++)
                        if (values[i] is DBNull) values[i] = null;
                    read++;
                    object data = values;
                    if (handing && PrePostProcess != null)
                    {
                        var e = new PrePostProcessArgs(values, table);
                        PrePostProcess(this, e);
                        data = e.Data;
                    }
                    if (data != null)
                        lock (table) table.AddRowAccepted((object[])data);
                    CommandResult.RowsRead = read;
                    if (!handing && AlwaysAllowPause && ReadRows > 0 && read >= ReadRows)
                    {
                        lock (gate)
                        {
                            IsPaused = true;
                            while (!resume && !disposed)
                                Monitor.Wait(gate);
                            IsPaused = false;
                        }
                        handing = true;
                    }
                }
            }
            catch (Exception ex)
            {
                CommandResult.Exception = ex;
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
                IsPaused = false;
                Done?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Lets a paused reading go on to the last row.</summary>
        public void ReadAllRows()
        {
            lock (gate)
            {
                resume = true;
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Stops the reading at the next row.</summary>
        public void Dispose()
        {
            lock (gate)
            {
                disposed = true;
                Monitor.PulseAll(gate);
            }
        }
    }

    /// <summary>One row read by an adapter: its values as an object array.</summary>
    public class PrePostProcessEventArgs : EventArgs
    {
        public PrePostProcessEventArgs(object data)
        {
            Data = data;
        }

        public object Data { get; set; }
    }
}
