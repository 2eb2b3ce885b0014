/*
 * Represents a single storage group as a tree node with children, a drop statement, a rename
 * statement and dependency lists. Name and Description are parsed from Location on every read, so
 * they follow the current location. CreateTlrCollection picks the children by connection type. The
 * dependency and rename members build new nodes from the same location.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.Volume;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.StorageGroup
{
    public sealed class StorageGroupTrl : DB2ObjectTrl, ITrlDrop, ITrlSource, ITrlDependencies, ITrlRename
    {
        public StorageGroupTrl(string trl, Quest.Toad.Db.IConnection conn)
            : base(trl, conn)
        {
            ImageIndex = 480;
        }

        /// <summary>
        /// Wraps loaded data in an AccessObjectCache tied to this node.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new AccessObjectCache(this, data);
        }

        public override string Description
        {
            get
            {
                TrlParser parser = new TrlParser(Location);
                return string.Format(DB2Captions.StorageGroup + @" {0}", parser.DatabaseObject);
            }
        }

        public override string Name
        {
            get
            {
                TrlParser parser = new TrlParser(Location);
                return parser.DatabaseObject;
            }
        }

        /// <summary>
        /// Properties come first, and dependency and script history come last. DB2ZOS adds volumes
        /// and privileges between them, and other types add storage paths.
        /// </summary>
        protected internal override Quest.Toad.Trl.TrlCollection CreateTlrCollection()
        {
            TrlCollection result =new TrlCollection{
                new StorageGroupPropertySQLTrl(Location + "/PROPERTIES", this.Connection)
                };

            if (Connection.Type == "DB2ZOS")
            {
                result.Add(new VolumeListTrl(Location + "/VOLUMES", Connection));
                result.Add(new StorageGroupAuthTrl(Location + "/PRIVILEGES", this.Connection));
            }
            else
            {
                result.Add(new StoragePathListTrl(Location + "/STORAGEPATHS", Connection));
            }
            result.Add(new StorageGroupDependencyTrl(Location + "/DEPENDENCY", this.Connection));
            result.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));

            return result;
        }

        public override bool InSchema
        {
            get { return false; }
        }


        #region ITrlDrop Members

        /// <summary>
        /// The name is trimmed and passed through DoubleQuote, and the configured statement
        /// terminator is appended after it.
        /// </summary>
        public string GetDropSql(object optons)
        {
            return string.Format("DROP STOGROUP {0}{1}", DB2TrlParser.DoubleQuote(Name.Trim()), DB2Settings.Instance.StatementTerminator);
        }

        #endregion

        #region ITrlDependencies Members

        /// <summary>
        /// Each call makes a new dependency node under /DEPENDENCY and asks it, so no results are
        /// kept between calls.
        /// </summary>
        public TrlCollection GetDependUses()
        {
            return new StorageGroupDependencyTrl(this.Location + "/DEPENDENCY", this.Connection).GetDependUses();
        }

        public TrlCollection GetDependUsedBy()
        {
            return new StorageGroupDependencyTrl(this.Location + "/DEPENDENCY", this.Connection).GetDependUsedBy();
        }
        #endregion

        #region ITrlRename Members

        /// <summary>
        /// The old name comes from Location, trimmed and passed through DoubleQuote, while newName
        /// is inserted as given.
        /// </summary>
        public string GetRenameSQL(string newName)
        {
            TrlParser p = new TrlParser(Location);
            return "RENAME STOGROUP " + DB2TrlParser.DoubleQuote(p.DatabaseObject.Trim()) + " TO " + newName + DB2Settings.Instance.StatementTerminator;
        }

        public ITrl GetRenamedTrl(string newName)
        {
            
            // The new node keeps the rest of this location and uses
            // TrlUtil.RealObjectName(newName) as its object part.
            TrlParser p = new TrlParser(this);
            p.DatabaseObject = TrlUtil.RealObjectName(newName);
            return new StorageGroupTrl(p.ToString(), Connection);
        }

        #endregion

    }
}
