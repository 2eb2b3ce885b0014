/*
 * Shows the properties of a z/OS buffer pool by running a DB2 display command and handing the
 * first result table to a dedicated view control. The constructor builds the command text from the
 * object name in the trl string. BackgroundData splits that text into parser chunks, runs the
 * first chunk through the connection's special-execute path and returns the table it yields. Show
 * clears the cache before binding the control. The help topic and help file are fixed values.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Parser;
using Quest.Toad.Trl;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.BufferPool
{
    /// <summary>
    /// Class to represent Bufferpool properties TRL for z/OS.
    /// </summary>
    public sealed class BufferPoolPropertyZosTrl : BackgroundCachedTrl, ITrlShowExtended, ITrlShow, ITrlHelpTopic
    {
        /// <summary>
        /// Set once in the constructor and read by BackgroundData, so the command matches the
        /// node's name for the node's whole life.
        /// </summary>
        private readonly string bpCmd = string.Empty;

        public string BpCmd
        {
            get
            {
                return bpCmd;
            }
        }

        /// <summary>
        /// Managed constructor.
        /// </summary>
        /// <param name="trl">The Trl string</param>
        /// <param name="conn">The connection</param>
        public BufferPoolPropertyZosTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);
            string bpName = parser.DatabaseObject;

            // Names starting with "G" are treated as group buffer pools. For example, "GBP0" gives
            // "-DISPLAY GROUPBUFFERPOOL(GBP0)" and "BP0" gives "-DISPLAY BUFFERPOOL(BP0)".
            if (bpName.StartsWith("G"))
                this.bpCmd = "-DISPLAY GROUPBUFFERPOOL(" + bpName + ")";
            else
                this.bpCmd = "-DISPLAY BUFFERPOOL(" + bpName + ")";

            this.Name = DB2Captions.Properties;
            // Tells the base class to fetch the data through BackgroundData.
            this.BackgroundProcessing = true;
        }

        protected override Object BackgroundData
        {
            get
            {
                FastTable ret = null;
                // The database connection is taken here and handed back in the finally block, even
                // when parsing or execution throws.
                IDbConnection conn = this.Connection.Db();
                try
                {
                    SpecialExecuteContext context = new SpecialExecuteContext((Connection)this.Connection);
                    context.DbConnection = conn;

                    // The result is left unprocessed, so context.Result holds the command output
                    // as produced.
                    context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.None;
                    context.AllowProcessing = true;

                    // Both branches break, so only the first chunk is executed. If the parser
                    // yields no chunks, the getter returns null.
                    foreach (IParserChunk chunk in ((DB2ToadConnection)this.Connection).Parser.Chunks(this.bpCmd))
                    {
                        context.Chunk = ParserShell.ToChunk(chunk);
                        context.SetSql(chunk.Text);
                        ((Connection)this.Connection).SpecialExecute(context);
                        // A list result contributes its first table, or null when the list is
                        // empty. Any other result goes through "as", so a non-table result also
                        // gives null.
                        if (context.Result is System.Collections.Generic.List<Quest.FastData.FastTable>)
                        {
                            System.Collections.Generic.List<Quest.FastData.FastTable> list = (context.Result as System.Collections.Generic.List<Quest.FastData.FastTable>);
                            if (list.Count > 0)
                                ret = list[0];
                            break;
                        }
                        else
                        {
                            ret = context.Result as FastTable;
                            break;
                        }
                    }
                }
                finally
                {
                    this.Connection.Release(conn);
                }
            
                return ret;
            }
        }

        /// <summary>
        /// Implements Show for ITrlShow
        /// </summary>
        /// <param name="previous">Previous Control created that can be reused or upgraded</param>
        /// <returns>The user control for view</returns>
        public Control Show(Control previous)
        {
            // Clearing the cache first makes the control load fresh command output rather than
            // data from an earlier display.
            this.InvalidateCache();
            // A previous control of the same type is reused. Otherwise a new one is created and
            // wrapped in SimpleExtensible with this connection.
            BufferpoolPropertyZosViewControl control = previous as BufferpoolPropertyZosViewControl;
            if (control == null)
            {
                control = new BufferpoolPropertyZosViewControl();
                if (control != previous)
                    new SimpleExtensible(control, this.Connection);
            }
            control.Trl = this;
            return control;
        }

            /// <summary>
            /// Implement Show for ITrlShow
            /// </summary>
            /// <returns>The new user control (view)</returns>
            public Control Show()
            {
                // Same as Show(previous) with nothing to reuse, so a new control is always built.
                return this.Show(null);
            }

        /// <summary>
        /// Help ID.
        /// </summary>
        public string HelpTopic
        {
            get 
            { 
                return "1003"; 
            }
        }

        /// <summary>
        /// Help chm file.
        /// </summary>
        public string HelpFile
        {
            get 
            { 
                return "TS90.chm"; 
            }
        }

    }
}
