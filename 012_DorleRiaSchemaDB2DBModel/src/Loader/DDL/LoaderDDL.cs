/*
 * Loads a DB2 UDB DDL script into the CNS2Database model. The text comes from Script or, when that
 * is empty, from the connection's Path, which may list several files separated by semicolons. Fill
 * splits the script into chunks with Shell and logs each chunk's parse messages. It then asks
 * StatementAdapterFactory for an adapter and gives it the shared ReaderContext and the chunk's
 * parse tree before processing. Errors are logged rather than thrown, and the LoadLog with the
 * node count is handed to the database's root manager.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    using DorleRia.Schema.DB2.DBModel;
    public class LoaderDDL : LoaderBase
    {
        /// <summary>
        /// Holds the script text. Null or empty means not loaded, and the Script getter then reads
        /// it from ScriptFilePath.
        /// </summary>
        private string _script;

        public LoaderDDL(CNS2Database database, CNSPLProgress progress, CNS2Loader.LimitationsPack limitationsPack)
            : base(database, progress, limitationsPack)
        {
        }

        public string ScriptFilePath
        {
            get
            {
                // Returns null when any link in Database.Connection.Parameters is missing, instead
                // of throwing.
                if (Database == null || Database.Connection == null || Database.Connection.Parameters == null)
                {
                    return null;
                }
                return Database.Connection.Parameters.Path;
            }
        }

        /// <summary>
        /// Script to load as text.
        /// If not set then will be loaded from ScriptFilePath.
        /// </summary>
        public string Script
        {
            get
            {
                if (string.IsNullOrEmpty(_script))
                {
                    LoadScript(ScriptFilePath);
                }

                return _script;
            }
            set { _script = value; }
        }

        /// <summary>
        /// Load script to <see cref="Script"/> from file.
        /// </summary>
        /// <param name="scriptFilePath">Script file path.</param>
        private void LoadScript(string scriptFilePath)
        {
            if (string.IsNullOrEmpty(scriptFilePath))
            {
                throw new InvalidOperationException("Path to DDL file was not set.");
            }

            // Empty entries are dropped and file texts are appended in order with nothing between
            // them. For example, "a.sql;b.sql;" gives the text of a.sql followed directly by that
            // of b.sql.
            var scriptFilePaths = scriptFilePath.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            if (scriptFilePaths != null)
            {
                StringBuilder scriptBuilder = new StringBuilder();
                foreach (var scriptPath in scriptFilePaths)
                {
                    if (!File.Exists(scriptPath))
                    {
                        // A missing file throws before _script is assigned, so texts already read
                        // are discarded and _script keeps its previous value.
                        throw new InvalidOperationException("Path to DDL file not found.");
                    }
                    scriptBuilder.Append(File.ReadAllText(scriptPath));
                }
                _script = scriptBuilder.ToString();
            }
            else
            {
                _script = File.ReadAllText(scriptFilePath);
            }
        }

        /// <summary>
        /// Loads script from <see cref="Script"/> and fills meta elements from it.
        /// </summary>
        public override void Fill()
        {
            // One context is shared by every adapter for the whole run, so state one adapter sets
            // on it, such as CurrentSchema, is visible to later statements.
            var context = new ReaderContext { RootNode = Database, LoadLog = new LoadLog() };
            try
            {
                // Fixes the current thread's culture so culture-sensitive parsing and formatting
                // during the load give the same results on every machine.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                if (!string.IsNullOrEmpty(ScriptFilePath) && string.IsNullOrEmpty(_script))
                {
                    // When a path is set and no Script has been assigned, the file is read.
                    LoadScript(ScriptFilePath);
                }



                using (Shell shell = new Shell(Language.UDB_DB2))
                {
                    using (ChunkList chunkList = shell.Chunks(Script, ParseInfoVersion.V2010))
                    {
                        foreach (Chunk chunk in chunkList)
                        {
                            // Parse messages are logged even for chunks that later turn out to be
                            // unsupported or fail.
                            LogParsingProblems(context, chunk);
                            try
                            {
                                IStatementAdapter adapter = StatementAdapterFactory.CreateAdapter(chunk);
                                if (adapter == null)
                                {
                                    context.LoadLog.LogWarning(string.Format("Unsupported statement: \nType: {0}\n{1}", chunk.ChunkType, chunk.Text));
                                    continue;
                                }
                                adapter.Context = context;
                                // Context and ParseInfo are set before ProcessStatement; adapters
                                // read their data from ParseInfo and shared state from Context.
                                adapter.ParseInfo = chunk.SelectSingleItem("/PARSEINFO/CHUNK");
                                adapter.ProcessStatement();
                            }
                            catch (Exception ex)
                            {
                                // A failing statement is logged with its line, type and text, and
                                // the loop carries on with the next chunk.
                                context.LoadLog.LogException(ex, string.Format("Line: {0} Type: {1}\n{2}", chunk.Line, chunk.ChunkType, chunk.Text));
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors outside the per-chunk handler end the load and are logged without chunk
                // details. One example is LoadScript throwing on an unset or missing path.
                context.LoadLog.LogException(ex, null);
            }
            finally
            {
                // Runs after failures too. The count covers every node in Database at this point.
                context.LoadLog.LoadedCount = Database.GetNodesFullList().Count();
                (Database.RootManager as CNS2RootManager).LoadLog = context.LoadLog;
            }
        }

        protected override INodeAdapter GetNodeAdapter(ICNSNode node)
        {
            // The DDL loader works statement by statement (IStatementAdapter), not node by node.
            return null;
        }

        /// <summary>
        /// Sends parser errors and warnings to the log; messages of any other severity are dropped.
        /// </summary>
        private static void LogParsingProblems(ReaderContext context, Chunk chunk)
        {
            foreach (var message in chunk.Messages)
            {
                if (message.Severity == Severity.Error)
                {
                    context.LoadLog.LogError(message.Text);
                }
                else if (message.Severity == Severity.Warning)
                {
                    context.LoadLog.LogWarning(message.Text);
                }
            }
        }
    }
}
