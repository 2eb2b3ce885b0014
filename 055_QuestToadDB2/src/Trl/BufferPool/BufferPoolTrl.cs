using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.BufferPool
{
    /// <summary>
    /// Class to represent a DB2 Bufferpool Object TRL.
    /// </summary>
    public sealed class BufferPoolTrl : DB2ObjectTrl, ITrlDrop, ITrlSource
    {
        /// <summary>ObjID for the BufferPool</summary>
        readonly object m_BufferPoolID;
        /// <summary>
        /// Set only by the string constructor; when it is null, the node is not treated as a group
        /// pool.
        /// </summary>
        readonly string m_BPName;

        /// <summary>
        /// Constructor for BufferPool. Use this when you have the bufferpools ID
        /// </summary>
        public BufferPoolTrl(string trl, IConnection conn, object bufferPoolID)
            : base(trl, conn)
        {
            this.ImageIndex = (int)Common.DB2Images.BufferPool;
            this.m_BufferPoolID = bufferPoolID;
            // Linux/Unix/Windows pool names beginning with "IBM" are marked as system objects.
            if (conn.Type == "DB2" && this.Parser.DatabaseObject.StartsWith("IBM"))
            {
                this.SystemObject = true;
            }
        }

        /// <summary>
        /// Special constructor for DB2 ZOS when using a group bufferpool
        /// </summary>
        /// <param name="trl"></param>
        /// <param name="conn"></param>
        /// <param name="name"></param>
        public BufferPoolTrl(string trl, IConnection conn, string name)
            : base(trl, conn)
        {
            this.ImageIndex = (int)Common.DB2Images.BufferPool;
            this.m_BPName = name;
        }
        /// <summary>
        /// -1 stands for an unknown ID and should never match a real BUFFERPOOLID.
        /// </summary>
        public BufferPoolTrl(string trl, IConnection conn)
            : this(trl, conn, (object)(-1))
        {
        }

        /// <summary>
        /// Retrieves the description of this trl.
        /// </summary>
        public override string Description
        {
            get
            {
                TrlParser p = new TrlParser(this.Location);
                return string.Format(DB2Captions.BufferPool_WithParam, p.DatabaseObject);
            }

            // Description is always built from the location, so assignments are ignored.
            set { }
        }

        /// <summary>
        /// Create a collection of all the child TRLs
        /// </summary>
        /// <returns>Collection of TRLs</returns>
        protected internal override TrlCollection CreateTlrCollection()
        {
            if ((this.Connection.Type == "DB2"))
            {
                return new TrlCollection(
                    new BufferPoolPropertyTrl(this.Location + "/PROPERTIES", this.Connection),
                    new BufferPoolDependencyTrl(this.Location + "/DEPENDENCY", this.Connection, this.m_BufferPoolID),
                    DB2ScriptTrl.GetScriptHistoryTrl(this.Location, this.Connection));
            }
            else if (m_BPName != null && m_BPName.StartsWith("G"))
            {  //for Group Buffer Pools in z/OS
                return new TrlCollection(
                    new BufferPoolPropertyZosTrl(this.Location + "/PROPERTIES", this.Connection));
            }
            else
            {
                return new TrlCollection(
                    new BufferPoolPropertyZosTrl(this.Location + "/PROPERTIES", this.Connection),
                    new BufferPoolDependencyTrl(this.Location + "/DEPENDENCY", this.Connection));
            }

        }

        /// <summary>
        /// Gets a value indicating whether this instance is within a Toad Trl.?.Schema node
        /// </summary>
        public override bool InSchema
        {
            get
            {
                return false;
            }
        }

        ///<summary>
        /// Generates the SQL required to drop this Object.
        ///</summary>
        public string GetDropSql(object optons)
        {
            if (this.Connection.IsLuw())
            {
                TrlParser p = new TrlParser(this.Location);
                string connect = "DROP BUFFERPOOL " +
                      DB2TrlParser.DoubleQuote(p.DatabaseObject.Trim()) + this.Connection.StatementTerminator;
                return connect;
            }
            else
            {
                // On the mainframe the drop text is a comment, not a DROP statement.
                return "/* z/OS Bufferpool drop is not supported */";
            }
        }

        /// <summary>
        /// Get the script (SQL) to create this object
        /// </summary>
        public override string Source
        {
            get
            {
                if (this.Connection.IsLuw())
                {
                    return base.Source;
                }
                else
                {
                    return "/* z/OS Bufferpool scripting is not supported in this release */";
                }
            }
        }
    }
}
