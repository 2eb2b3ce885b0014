using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Exceptions;
using Quest.Toad.Parser;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.BufferPool
{
    /// <summary>
    /// Class to represent a Buffferpool's Dependencies TRL
    /// </summary>
    internal sealed class BufferPoolDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        /// <summary>
        /// Shared by every instance and built once by Init; it stays null until Init runs, so Init
        /// must run before any dependency node is expanded.
        /// </summary>
        private static Sql sqlUsedByTablespace = null;
        private readonly object[] parameters;

        /// <summary>
        /// Use .ctor for this instance when the buffer pool is identified by the object in the trl
        /// </summary>
        /// <param name="trl"></param>
        /// <param name="conn"></param>
        public BufferPoolDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Common();
            // The parser is only needed for the object name; the parameter bound to the query is
            // the buffer pool name taken from the location.
            TrlParser parser = new TrlParser(trl);
            // This name lands in the BUFFERPOOLID or BPOOL placeholder of the dependency query, so
            // the mainframe query matches on name here.
            parameters = new object[] { parser.DatabaseObject };
            this.Description = "Bufferpool Dependencies " + parser.DatabaseObject;
        }

        /// <summary>
        /// Use .ctor for this instance when you already know the ID of the buffer pool
        /// </summary>
        /// <param name="trl"></param>
        /// <param name="conn"></param>
        /// <param name="bufferPoolID"></param>
        public BufferPoolDependencyTrl(string trl, IConnection conn, object bufferPoolID)
            : base(trl, conn)
        {
            Common();
            TrlParser parser = new TrlParser(trl);
            // The parser result is not used in this overload; the caller's ID is the query
            // parameter instead.
            parameters = new object[] { bufferPoolID };
            this.Description = "Bufferpool Dependencies " + bufferPoolID;
        }

        private void Common()
        {
            HelpFile = "Toad.chm";
            HelpTopic = "1003";
        }

        /// <summary>
        /// Initialize static Objects for this class
        /// </summary>
        public static void Init()
        {
            // Guarded so that repeated calls keep the first Sql object instead of building a
            // second one.
            if (sqlUsedByTablespace == null)
            {
                sqlUsedByTablespace = new Sql(typeof(BufferPoolDependencyTrl),
                    "BufferpoolUsedBy", "Bufferpool Used By", strBufferPoolTablespaceLUW8, "DB2", "8.1");
                // The 9.0 text matches the 8.1 text; it is added as a separate version entry under
                // the same key.
                sqlUsedByTablespace.Add(strBufferPoolTablespaceLUW9, "DB2","9.0");
                sqlUsedByTablespace.Add(strBufferPoolTablespaceZOS, "DB2ZOS", "8.1");
            }
        }

        /// <summary>
        /// QueryDone  method.
        /// </summary>
        /// <param name="sender">
        /// A <see cref="System.Object"/>
        /// </param>
        /// <param name="e">
        /// A <see cref="System.EventArgs"/>
        /// </param>
        public static void QueryDone(object sender, System.EventArgs e)
        {
            FastTable t = TrlUtil.GetDataTable(sender);
            if (t == null)
            {
                return;
            }
            TrlUtil.SetColumnCaption(t, "NAME", DB2Captions.Name);
            TrlUtil.SetColumnCaption(t, "OWNER", DB2Captions.Owner);
            TrlUtil.SetColumnName(t, "TYPE", "OBJECT TYPE", DB2Captions.ObjectType);
            // Captions and renames are accepted before the owner column is hidden, so the hide
            // acts on the final column set.
            t.AcceptChanges();
            // The owner is always null on Linux/Unix/Windows, so the column carries no information
            // in the grid.
            TrlUtil.HideColumn(t, "OWNER");
        }

        /// <summary>
        /// Gets the dependencies used by this buffer pool
        /// </summary>
        /// <returns></returns>
        protected override TrlCollection GenerateDependUsedBy()
        {
            TrlCollection c = new TrlCollection();
            // The "/USEDBY/SQL1" suffix becomes the child node location, so each used-by query
            // needs a distinct suffix.
            c.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1",
                       Connection, sqlUsedByTablespace, parameters, new
                       QueryDoneProcessing(BufferPoolDependencyTrl.QueryDone)));
            return c;
        }

        /// <summary>
        /// Gets the objects this buffer pool uses (none)
        /// </summary>
        /// <returns></returns>
        protected override TrlCollection GenerateDependUses()
        {
            // A buffer pool depends on nothing, so this list is always empty.
            return new TrlCollection();
        }

        public int ImageIndex
        {
            get 
            { 
                return (int)DB2Images.BufferPool; 
            }
        }

        public int SelectedImageIndex
        {
            get 
            { 
                return ImageIndex; 
            }
        }

        public int StateImageIndex
        {
            get
            { 
                // -1 means no state image is drawn.
                return -1; 
            }
        }

        const string strBufferPoolTablespaceLUW8 = "SELECT cast(null as varchar(128)) AS OWNER, SYSIBM.RTRIM(TBSPACE) AS NAME, "
            + "'TABLESPACE' AS TYPE FROM SYSCAT.TABLESPACES WHERE BUFFERPOOLID = ? FOR FETCH ONLY WITH UR";
        const string strBufferPoolTablespaceLUW9 = "SELECT cast(null as varchar(128)) AS OWNER, SYSIBM.RTRIM(TBSPACE) AS NAME, "
            + "'TABLESPACE' AS TYPE FROM SYSCAT.TABLESPACES WHERE BUFFERPOOLID = ? FOR FETCH ONLY WITH UR";
        /// <summary>
        /// On the mainframe the owning database name fills OWNER, which QueryDone then hides.
        /// </summary>
        const string strBufferPoolTablespaceZOS = "SELECT SYSIBM.RTRIM(DBNAME) AS OWNER, SYSIBM.RTRIM(NAME) AS NAME, "
            + "'TABLESPACE' AS TYPE FROM SYSIBM.SYSTABLESPACE WHERE BPOOL = ? FOR FETCH ONLY WITH UR";

    }
}
