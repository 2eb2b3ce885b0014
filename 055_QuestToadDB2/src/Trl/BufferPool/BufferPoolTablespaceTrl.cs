using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.BufferPool
{
    /// <summary>
    /// Class to represent the tablespaces of a bufferpool.
    /// </summary>
    public sealed class BufferPoolTablespaceTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        private static Sql sqlBufferPoolTablespace = null;
        /// <summary>
        /// The parameter is the value passed as bufferPoolID, which is a pool ID here and a pool
        /// name for mainframe pools.
        /// </summary>
        const string strBufferPoolTablespace = "SELECT TBSPACE from SYSCAT.TABLESPACES where BUFFERPOOLID = ? for fetch only with UR";
        const string strBufferPoolTablespaceZos = "SELECT * FROM SYSIBM.SYSTABLESPACE WHERE BPOOL = ? FOR FETCH ONLY WITH UR";

        /// <summary>
        /// Init DB2 bufferpool tablespace sql.
        /// </summary>
        public static void Init()
        {
            sqlBufferPoolTablespace = new Sql(typeof(BufferPoolTablespaceTrl),
                "ShowBufferPoolTablespaces", "Bufferpool Tablespaces",
                strBufferPoolTablespace, "DB2", "8.1");
            sqlBufferPoolTablespace.Add(strBufferPoolTablespaceZos, "DB2ZOS", "8.1");
        }

        /// <summary>
        /// Sub TRL class constructor.  Use this to create the TRL.
        /// </summary>
        /// <param name="trl">The Trl string</param>
        /// <param name="conn">The connection</param>
        /// <param name="bufferPoolID">Bufferpool ID</param>
        public BufferPoolTablespaceTrl(string trl, IConnection conn, object bufferPoolID)
            : base(trl, conn)
        {
            this.Sql = sqlBufferPoolTablespace;
            this.Name = DB2Captions.Tablespaces;
            this.Parameters = new object[] { bufferPoolID };
        }

        /// <summary>
        /// Implements GetControl for TRLs
        /// </summary>
        /// <param name="previous">Previous Control created that can be reused or upgraded</param>
        /// <returns>The user control for view</returns>
        protected override Control GetControl(Control previous)
        {
            BaseGridViewControl dovControl;
            if (previous is BaseGridViewControl)
            {
                dovControl = (BaseGridViewControl)previous;
            }
            else
            {
                dovControl = new BaseGridViewControl();
            }
            dovControl.Trl = this;
            return dovControl;
        }

        /// <summary>
        /// Set the VGrid row captions with user friendly names
        /// </summary>
        /// <param name="table">The table</param>
        protected override void SetColumnCaptions(FastTable table)
        {
            DB2Captions.SetDataTableCaptions(table);
        }

        /// <summary>
        /// Change data values of the underline DataTable so the VGrid can display them
        /// in more user friendly values
        /// </summary>
        /// <param name="table"></param>
        protected override void ReplaceRowValue(FastTable table)
        {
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
                return "Toad.chm"; 
            }
        }

    }
}
