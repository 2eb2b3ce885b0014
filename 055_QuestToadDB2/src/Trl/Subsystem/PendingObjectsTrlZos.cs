/*
 * Runs the DB2 command -DISPLAY DATABASE(*) SPACENAM(*) RESTRICT LIMIT(*) in background processing
 * and uses the first table it returns as this trl's data, shown in a PendingObjectsViewControlZos.
 * BackgroundData splits the command text into chunks with the connection's parser and picks one.
 * It then runs that chunk through SpecialExecute on a borrowed database connection, which is
 * released in a finally block. Show invalidates the cache first, so each display reruns the
 * command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.QP5;
using Quest.Toad.ActionManagement;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Db;
using Quest.Toad.Parser;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Subsystem
{
    public sealed class PendingObjectsTrlZos : BackgroundCachedTrl, ITrlShowExtended, ITrlShow, ITrlHelpTopic
    {

        /// <summary>
        /// The empty initializer is replaced in the constructor; being readonly, the command is
        /// fixed after construction.
        /// </summary>
        private readonly string _command = string.Empty;

        public PendingObjectsTrlZos(string trl, IConnection conn)
            : base(trl, conn)
        {
            this._command = "-DISPLAY DATABASE(*) SPACENAM(*) RESTRICT LIMIT(*)";
            this.Name = DB2Captions.PendingObjects;
            this.Description = DB2Captions.PendingObjects;
            // Turns on the base class's background processing, which reads its data through the
            // BackgroundData property.
            BackgroundProcessing = true;
        }

        protected override object BackgroundData
        {
            get
            {
                FastTable table = null;
                // The database connection is borrowed here and released in the finally block even
                // if parsing or execution throws.
                System.Data.IDbConnection conn = this.Connection.Db();
                try
                {
                    SpecialExecuteContext ctxt = new SpecialExecuteContext((Quest.Toad.Db.Connection)this.Connection);
                    ctxt.DbConnection = conn;
                    ctxt.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Discrete;
                    ctxt.AllowProcessing = true;
                    IParserChunk parserChunk = null;

                    // The loop stops at the first OpenIngresCommandChunk. If there is none,
                    // parserChunk ends as the last chunk. If the parser yields no chunks, it stays
                    // null, nothing runs and the result is null.
                    foreach (IParserChunk chunk in ((DB2ToadConnection)this.Connection).Parser.Chunks(_command))
                    {
                        parserChunk = chunk;
                        if (parserChunk.ChunkType == ChunkTypes.OpenIngresCommandChunk)
                        {
                            break;
                        }
                    }

                    if (parserChunk != null)
                    {
                        ctxt.Chunk = ParserShell.ToChunk(parserChunk);
                        ctxt.SetSql(parserChunk.Text);
                        ((Quest.Toad.Db.Connection)this.Connection).SpecialExecute(ctxt);

                        // SpecialExecute may produce a list of tables, and only the first is kept;
                        // an empty list gives null. Any other result is cast to FastTable, which
                        // also gives null when it is some other type.
                        if (ctxt.Result is List<FastTable>)
                        {
                            List<FastTable> list = ctxt.Result as List<FastTable>;
                            if (list.Count > 0)
                            {
                                table = list[0];
                            }
                        }
                        else
                        {
                            table = ctxt.Result as FastTable;
                        }
                    }
                }
                finally
                {
                    this.Connection.Release(conn);
                }
                // A null here means no chunk ran or no table came back.
                return table;
            }
        }

        public string Command
        {
            get { return _command; }
        }

        #region ITrlShow

        /// <summary>
        /// Show the trl. Recreates the Pending Objects dataset.
        /// </summary>
        /// <param name="previous">Existing UI</param>
        public Control Show(Control previous)
        {
            // Invalidating first forces a fresh run of the display command each time the view is
            // shown.
            this.InvalidateCache();
            PendingObjectsViewControlZos ctrl = previous as PendingObjectsViewControlZos;
            if (ctrl == null)
            {
                ctrl = new PendingObjectsViewControlZos();
                if (ctrl != previous)
                {
                    new SimpleExtensible(ctrl, this.Connection);
                }
            }
            ctrl.Trl = this;
            return ctrl;
        }

        /// <summary>
        /// Convenience version.
        /// </summary>
        public Control Show()
        {
            return Show((Control)null);
        }

        #endregion ITrlShow
        #region ITrlHelpTopic Members

        /// <summary>
        /// The help topic is 94 only for DB2ZOS connections; any other connection type gets null.
        /// </summary>
        public string HelpTopic
        {
            get
            {
                if (this.Connection.Type == "DB2ZOS")
                {
                    return "94";
                }
                return null;
            }
        }

        public string HelpFile
        {
            get
            {
                // No matter where the trl is located, this dialog is "global" and has only one help file.
                return "TS90.chm";
            }
        }
        #endregion
    }
}
