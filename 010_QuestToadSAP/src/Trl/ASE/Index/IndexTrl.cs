/*
 * Represents one index and produces the SQL to drop, recreate and rename it, reading its flags
 * from the IndexData built by the index list. Drop and rename may first switch to the owning user
 * with setuser when the current user differs from the owner. The recreate script takes its column
 * and order lists from the index tab's data, and GetTrls also puts that tab first among the child
 * tabs. Dependency lookups go through ObjectDependencyTrl objects that are built fresh on each
 * access.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Trl;
using Quest.Toad.Trl.TABS;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Trl.TABS.Body;
using Quest.Toad.Trl.TABS.Dependencies;
using Quest.Toad.Forms;
using Quest.Toad.Trl.TABS.TableObjects;
using Quest.Toad.Trl.TABS.Edit;
using Quest.Toad.Trl.BJOBS;
using Quest.FastData;
using Quest.Toad.Trl.TABS.ObjectUtilities;
using Quest.Toad.Cache;
using Quest.Toad.Trl.TABS.BusRules;
using Quest.Toad.Trl.TABS.PlugInObjects;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Doe.ASE.Index;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Dependency;

namespace Quest.Toad.SAP.Trl.ASE.Index
{
    public sealed class IndexTrl : BaseDatabaseObjectWithSourceTrl, ITrlDrop, ITrlRename, ICloneable, ITrlDependencies
    {
        private string _subFolder;
        private IndexData _data;
        /// <summary>
        /// When true, GetDropSql skips the owner lookup and writes no setuser line.
        /// </summary>
        public bool ShowScript;

        public IndexTrl(string database, string indexName, string owner, string tableName, object indexData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(IndexTrl), database, indexName, owner, tableName, null, indexData, conn),
                    conn)
        {
            // Only an IndexData instance is kept; null or any other type leaves IndexData unset.
            if (indexData != null && indexData is IndexData)
            {
                IndexData = (IndexData)indexData;
            }
            ShowScript = false;
        }

        public IndexData IndexData
        {
            get { return _data; }
            set { _data = value; }
        }

        public override string SubFolder
        {
            get
            {
                // System indexes always report the localized "System Indexes" folder. A value
                // given to the setter shows only while SystemObject is false.
                if (SystemObject)
                {
                    return Global.GetString("System Indexes");   
                }

                return _subFolder;
            }
            set
            {
                _subFolder = value;
            }
        }

        #region ITrlGrammar Members

        public override string Description
        {
            get
            {
                return Global.GetString("Index - ") + Parser.DatabaseObject;
            }
        }

        #endregion

        public override TrlCollection GetTrls()
        {
            TrlCollection trlCollection = base.GetTrls();
            // Inserting at 0 puts the index tab ahead of the tabs that come from the base class.
            trlCollection.Insert(0, IndexTab.CreateTrl(this, Connection));
            return trlCollection;
        }

        #region ITrlImages Members

        public override int ImageIndex
        {
            get
            {
                return 88;
            }
        }

        #endregion

        #region ITrlDrop Members

        /// <summary>
        /// Builds drop SQL without batching. An index backing a constraint is dropped with alter
        /// table drop constraint on database.owner.table; any other index goes through DropIndex.
        /// </summary>
        public string GetDropSql(object options)
        {
            AseSqlBuilder sb = new AseSqlBuilder(Connection);
            sb.Batch = false;
            bool unique = IndexData.UniqueIndex;

            if (ShowScript == false)
            {
                // Finds the user trl whose name equals the owner name in Parser.Extra[0]. setuser
                // is added only when neither that owner name nor that user's login name matches
                // the connection's user name, and the login name is read only when the owner name
                // differs, since && stops at the first false test.
                User.UserListTrl ulist = new User.UserListTrl(this.Parser.Schema, Connection);
                User.UserTrl usertrl = null;
                foreach (ITrl itrl in ulist.GetTrls())
                {
                    if (itrl.Name == this.Parser.Extra[0])
                    {
                        usertrl = itrl as User.UserTrl;
                        break;
                    }
                }

                if (!this.Parser.Extra[0].Equals(Connection.ConnectOptions.UserName) && !usertrl.LoginName.Equals(Connection.ConnectOptions.UserName))
                {
                    sb.AppendLine(string.Format("setuser '{0}' ", Parser.Extra[0]));
                    sb.AppendLine(Connection.BatchTerminator);
                }
            }

            if (IndexData.Constraint)
            {
                string dropIndexname = Name;
                // The name is quoted only when the scheme reports that it needs quoting, so plain
                // names stay unquoted.
                if (Connection.Scheme.NeedsQuoteInSql(Connection, dropIndexname))
                {
                    dropIndexname = Connection.Scheme.Quote(Connection, dropIndexname, true);
                }
                sb.AppendLine(string.Format("alter table {0}.{1}.{2} drop constraint {3} ", Parser.Schema, Parser.Extra[0], Parser.Extra[2], dropIndexname));
            }
            else
            {
                sb.DropIndex(this);
            }
            return sb.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion


        /// <summary>
        /// setuser is passed to the builder as EnableSetUser, and addPartition appends a partition
        /// clause after the CREATE INDEX text. columns and orders are parallel arrays with one
        /// entry per row of the index tab's table.
        /// </summary>
        public string GetTrlSource(bool setuser, bool addPartition)
        {
            SybaseShowTrl sourceTrl = (SybaseShowTrl)IndexTab.CreateTrl(this, Connection);
            FastTable ft = (FastTable)sourceTrl.Data;
            // These four flags go to CreateIndex in the order Constraint, UniqueIndex,
            // ClusteredIndex, OnPrimaryKey.
            bool unique = IndexData.Constraint;
            bool idunique = IndexData.UniqueIndex;
            bool ldunique = IndexData.ClusteredIndex;
            bool pkunique = IndexData.OnPrimaryKey;

            IndexCompressionEnum compression = IndexCompressionEnum.Default;

            // Servers from major version 16 get Page or None depending on IsCompressed; earlier
            // servers keep Default.
            if (Connection.Version.Major >= 16)
            {
                compression = IndexData.IsCompressed ? IndexCompressionEnum.Page : IndexCompressionEnum.None;
            }
            
            string[] columns = new string[ft.Rows.Count];
            for (int i = 0; i < ft.Rows.Count; i++)
            {
                columns[i] = ft.Rows[i]["columns"].ToString();
            }

            string[] orders = new string[ft.Rows.Count];
            for (int i = 0; i < ft.Rows.Count; i++)
            {
                orders[i] = ft.Rows[i]["orders"].ToString();
            }

            AseSqlBuilder sb = new AseSqlBuilder(Connection);
            sb.Batch = false;
            sb.EnableSetUser = setuser;
            sb.CreateIndex(Name, Parser.Schema, Parser.Extra[0], Parser.Extra[2], columns, orders, unique, idunique, ldunique, pkunique, compression);
            
            if (addPartition)
            {
                StringBuilder pbuilder = new StringBuilder();
                // Example: a local index whose partition rows are p1 on seg1 and p2 on seg2
                // appends " local index p1 on 'seg1',p2 on 'seg2'".
                if (_data.IsLocalIndex)
                {
                    pbuilder.Append(" local index ");
                }

                ShowTrl parTrl = Tabs.PartitionInfoTab.CreateIndexPartitionTrl(this, Connection) as ShowTrl;
                int no = 0;
                int status = 0;
                FastTable parft = parTrl.FastTable;
                string li = string.Empty;

                // Lists each partition and its segment, skipping rows whose local_index already
                // names this index. A comma is placed before every listed partition but the first.
                foreach (FastRow frow in parft.Rows)
                {
                    status = int.Parse(frow["status"].ToString());
                    li = frow["local_index"].ToString();
                    if (li.IndexOf(Name) < 0)
                    {
                        if (no > 0)
                        {
                            pbuilder.Append(",");
                        }
                        no++;
                        pbuilder.Append(frow["partition_name"].ToString() + " on '" + frow["segment"].ToString() + "'");
                    }
                }

                sb.AppendLine(pbuilder.ToString());
            }
            return sb.ToString();
        }

        #region ITrlSource Members

        /// <summary>
        /// The plain source has no setuser line and no partition clause.
        /// </summary>
        protected override string GetTrlSource()
        {
            return GetTrlSource(false, false);
        }

        #endregion

        #region ITrlRename Members

        /// <summary>
        /// Builds a batched rename script. It issues use for the database, adds setuser with the
        /// owner when the first entry from CurrentUserTrl has a different name, then renames
        /// through the index's table name. It expects CurrentUserTrl to return at least one trl.
        /// </summary>
        public string GetRenameSQL(string newName)
        {
            AseSqlBuilder sb = new AseSqlBuilder(Connection);
            sb.Batch = true;
            sb.Use(this.Parser.Schema);
                
            User.CurrentUserTrl curTrl = new User.CurrentUserTrl(this.Parser.Schema, Connection);
            var itrlCur = curTrl.GetTrls();
            string curName = itrlCur[0].Name;
            
            if (!curName.Equals(this.Parser.Extra[0]))
            {
                sb.AppendLine(string.Format("setuser '{0}'", Parser.Extra[0]));
                sb.AppendLine(Connection.BatchTerminator);
            }
           
            sb.RenameTableObject(Name, newName, IndexData.TableName);
            return sb.ToString();
        }

        public ITrl GetRenamedTrl(string newName)
        {
            // Reuses the owner and table from Parser.Extra and the same IndexData, so the renamed
            // trl keeps every flag.
            return new IndexTrl(this.Parser.Schema, newName, Parser.Extra[0], Parser.Extra[2], _data, Connection);
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // SystemObject is copied by hand because the constructor never sets it. Owner and
            // table come from IndexData here rather than from Parser.Extra.
            IndexTrl newTrl = new IndexTrl(this.Parser.Schema, Name, IndexData.TableOwner, IndexData.TableName, IndexData, Connection);
            newTrl.SystemObject = this.SystemObject;
            return newTrl;
        }

        #endregion

        
        #region ITrlDependencies Members

        public ObjectDependencyTrl DependUsesTrl
        {
            get
            {
                // A new dependency trl is created on every property read, so GetDependUses and
                // GetDependUsedBy each build one per call.
                return new ObjectDependencyTrl(this, Connection, ObjDependency.Index, DependencyType.DependUses);
            }
        }

        public ObjectDependencyTrl DependUsedByTrl
        {
            get
            {
                return new ObjectDependencyTrl(this, Connection, ObjDependency.Index, DependencyType.DependUsedBy);
            }
        }

        public TrlCollection GetDependUses()
        {
            return DependUsesTrl.GetDependences();
        }

        public TrlCollection GetDependUsedBy()
        {
            return DependUsedByTrl.GetDependences();
        }

        #endregion
    }
}
