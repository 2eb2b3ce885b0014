/*
 * Lists running utilities on a z/OS subsystem by running the fixed command "-DISPLAY UTILITY(*)"
 * through the connection's special-execute path in the background. BackgroundData splits the
 * command into parser chunks, builds a SpecialExecuteContext for a pooled connection and executes
 * the chosen chunk. The result is taken as a single table or the first of a list of tables. Show
 * invalidates the cache and binds this node to a reused or new utilities view.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Quest.Toad.DB2.Map;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Parser;
using Quest.QP5;

namespace Quest.Toad.DB2.Trl.Subsystem
{
    /// <summary>
    /// Tree node that shows the utilities running on the subsystem.
    /// </summary>
    public sealed class UtilityDetailTrlZos :
        BackgroundCachedTrl, ITrlShowExtended, ITrlHelpTopic
    {
        /// <summary>
        /// Fixed by the constructor; it does not change with any filter.
        /// </summary>
        readonly string command = string.Empty;

        public UtilityDetailTrlZos(string trl, IConnection conn)
            : base(trl, conn)
        {
            command = "-DISPLAY UTILITY(*)";
            Name = DB2.DB.DB2Captions.Utilities;
            Description = DB2.DB.DB2Captions.Utilities;

            this.BackgroundProcessing = true;
        }

        #region Background Processing

        protected override object BackgroundData
        {
            get
            {
                FastTable dt = null;

                // The connection taken here is released in finally, even when parsing or execution
                // throws; exceptions are not caught and leave the getter.
                var conn = Connection.Db();
                try
                {
                    var context = new SpecialExecuteContext((Connection)Connection);
                    context.DbConnection = conn;
                    context.Processing = Quest.Toad.Db.SpecialExecuteContext.SpecialExecuteProcessing.None;
                    context.AllowProcessing = true;
                    IParserChunk chunk = null;
                    // Stops at the first chunk of Unknown type; if there is none, the last chunk
                    // is used.
                    foreach (var c in ((DB2ToadConnection)this.Connection).Parser.Chunks(this.command))
                    {
                        chunk = c;
                        if (chunk.ChunkType == ChunkTypes.Unknown)
                        {
                            break;
                        }
                    }
                    // With no chunks at all nothing runs and the getter returns null.
                    if (chunk != null)
                    {
                        context.Chunk = ParserShell.ToChunk(chunk);
                        context.SetSql(chunk.Text);
                        ((Connection)Connection).SpecialExecute(context);
                        // A list result yields its first table, or null when the list is empty;
                        // any other result is cast to FastTable, which gives null when it is not
                        // one.
                        if (context.Result is List<FastTable>)
                        {
                            var tables = context.Result as List<FastTable>;
                            if (tables.Count > 0)
                            {
                                // use first result in the list
                                dt = tables[0];
                            }
                        }
                        else
                        {
                            dt = context.Result as FastTable;
                        }
                    }
                }
                finally
                {
                    Connection.Release(conn);
                }
                return dt;
            }
        }

        #endregion

        #region Control

        public string Command
        {
            get { return this.command; }
        }


        public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
        {
            // Cache is dropped on each show so the utility list is fetched again.
            InvalidateCache();
            var view = previous as Quest.Toad.DB2.Dov.UtilitiesViewControlZos;
            if (view == null)
            {
                view = new Quest.Toad.DB2.Dov.UtilitiesViewControlZos();
                // The action wrapper is attached only when a new view is created.
                new Quest.Toad.ActionManagement.SimpleExtensible(view, Connection);
            }
            view.Trl = this;

            return view;
        }

        public Control Show()
        {
            return Show(null);
        }

        #endregion

        #region ITrlHelpTopic Members
        public string HelpTopic
        {
            get
            {
                // Only DB2ZOS connections get a help page; other types return null.
                switch (Connection.Type)
                {
                    case "DB2ZOS":
                        return "Utilities\\Utilities.htm";
                }
                return null;
            }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

        #endregion
    }
}
