/*
 * Represents one alias node. It keeps the AliasData from its list row, shows an objects tab and an
 * info tab, and writes the drop statement. The SQL builder's alias method is chosen only for
 * Sybase connections.
 */
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.ASE.Alias
{
    public sealed class AliasTrl : BaseDatabaseObjectTrl, ITrlDrop
    {
        /// <summary>
        /// Null when the object passed in is not an AliasData, since both constructors use as.
        /// </summary>
        AliasData m_data;

        public AliasTrl(string database, string userName, object userData, global::Quest.Toad.Db.IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(AliasTrl), database, userName, null, userData, conn), conn)
        {
            m_data = userData as AliasData;
        }

        /// <summary>
        /// Used when the list has no database, so the database slot is passed as null.
        /// </summary>
        public AliasTrl(string userName, object userData, global::Quest.Toad.Db.IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(AliasTrl), null, userName, null, userData, conn), conn)
        {
            m_data = userData as AliasData;
        }

        public AliasData AliasData
        {
            get
            {
                return m_data;
            }
        }

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            AseSqlBuilder strBuilder = new AseSqlBuilder(Connection);
            strBuilder.Batch = false;

            // Non-Sybase providers get a literal "drop alias" line built from Name, with a
            // trailing newline.
            if(this.Connection.Provider is SybaseProvider)
            {
                strBuilder.DropAlias(Name);
            }
            else
            {
                strBuilder.Append(string.Format("drop alias {0}\n", Name));
            }
            return strBuilder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        public override int ImageIndex
        {
            get { return 626; }
        }

        public override Quest.Toad.Trl.TrlCollection GetTrls()
        {
            global::Quest.Toad.Trl.TrlCollection coll = new global::Quest.Toad.Trl.TrlCollection();
            // Inserting at 0 and then at 1 fixes the tab order: objects first, info second.
            coll.Insert(0, AliasObjectsTab.CreateTrl(this, Connection));
            coll.Insert(1, AliasInfoTab.CreateTrl(this, Connection));
            return coll;
        }

        public override string Description
        {
            get { return global::Quest.Toad.Util.Global.GetString("Alias - ") + base.Parser.DatabaseObject; }
        }
    }
}
