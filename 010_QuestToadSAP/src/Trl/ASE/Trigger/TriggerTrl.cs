/*
 * Represents one trigger. It carries the details read by the list query, builds drop and rename
 * SQL, supplies dependency trls and can clone itself. When no trigger data was passed in, the
 * table data behind TriggerData is loaded on first access through a query keyed by the trigger
 * name. The drop, rename and renamed-trl code treats Parser.Extra[0] as the owner and Extra[1] as
 * the table name.
 */
using System;
using System.Text;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.SAP.Dov.ASE;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.ASE.Dependency;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.SAP.Dov;

namespace Quest.Toad.SAP.Trl.ASE.Trigger
{
    public sealed class TriggerTrl : BaseDatabaseObjectWithSourceTrl, ITrlDrop, ITrlRename, ITrlDependencies,ICloneable
    {

        /// <summary>
        /// The list row this trl was built from, or null. It is kept only to hand on to clones.
        /// </summary>
        private readonly FastRow row;

        private TriggerData m_TriggerData;

        public TriggerData TriggerData
        {

            get
            {
                // A null value, from the short constructor or a lookup that found nothing, starts
                // a query. If that query returns no row, the field stays null and the next access
                // queries again.
                if (m_TriggerData == null)
                {
                    LoadExtraData();
                }
                return m_TriggerData;
            }
        }

        /// <summary>
        /// Builds a trl without a list row, as GetRenamedTrl and GetObjectTrl do; Status then keeps
        /// its default of false.
        /// </summary>
        public TriggerTrl(string database, string name, string owner, string tableName, object triggerData, int order, IConnection conn) :
            base(TrlStrings.CreateNewStringTrl(typeof(TriggerTrl), database, name, owner, tableName, null, triggerData, conn), conn)

        {
            Owner = owner;
            TableName = tableName;
            m_TriggerData = (TriggerData)triggerData;
            Order = order;
        }

        public TriggerTrl(string database, string name, string owner, string tableName, object triggerData, int order, IConnection conn, FastRow row) :
            base(TrlStrings.CreateNewStringTrl(typeof(TriggerTrl), database, name, owner, tableName, null, triggerData, conn), conn)

        {
            this.row = row;
            Owner = owner;
            TableName = tableName;
            m_TriggerData = (TriggerData)triggerData;
            // With a row, the enabled state comes from its trig_status column.
            if (row != null)
            {
                this.Status = Convert.ToBoolean(row["trig_status"]);
            }
            Order = order;
        }



        public string Owner { get; set; }

        public DateTime CreateDate { get; set; }

        public string TableName { get; set; }

        public bool OnDelete { get; set; }

        public bool OnInsert { get; set; }

        public bool OnUpdate { get; set; }

        public bool OnSelect { get; set; }

        public bool Status { get; set; }

        public int Order { get; set; }

        public override string Description
        {
            get { return Global.GetString("Trigger - ") + this.Parser.DatabaseObject; }
        }

        private void LoadExtraData()
        {
            FastTable table = new FastTable();
            // The query takes the trigger name as its only parameter, and only the first returned
            // row is read.
            Connection.Adapter(InitSql.TriggerExtraData.String(Connection, false), new object[] { Name }).Fill(table);

            if (table.Rows.Count != 0)
            {

                TriggerData td = new TriggerData();
                // Each column is checked for presence and for null, so a result without one leaves
                // that property unset.
                if (table.Columns.Contains("table_name") && table.Rows[0]["table_name"] != null)
                {
                    td.TableName = table.Rows[0]["table_name"].ToString();
                }
                if (table.Columns.Contains("table_owner") && table.Rows[0]["table_owner"] != null)
                {
                    td.TableOwner = table.Rows[0]["table_owner"].ToString();
                }
                m_TriggerData = td;
            }
        }

        public override TrlCollection GetTrls()
        {
            TrlCollection retVal = new TrlCollection();

            // The dependency tab is added only for a SybaseProvider connection.
            if (this.Connection.Provider is SybaseProvider)
            {
                retVal.Insert(0, new TriggerDependencyTrl(this.Location + "/FULLDEPENDENCES", this.Connection) { TriggerTrl = this });
            }
            // Inserting at 0 after the dependency trl puts the trigger tab first and the
            // dependency tab second.
            retVal.Insert(0, TriggerTab.CreateTrl(this, this.Connection));
            return retVal;
        }

        public override int ImageIndex
        {
            get { return 113; }
        }

        public string GetDropSql(object options)
        {
            AseSqlBuilder sqlBuild = new AseSqlBuilder(this.Connection);
            // The drop text is built without batching, unlike the rename text.
            sqlBuild.Batch = false;
            sqlBuild.DropTrigger(this.Name, this.Parser.Extra[0]);
            return sqlBuild.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        public string GetRenameSQL(string newName)
        {
            AseSqlBuilder sqlBuild = new AseSqlBuilder(this.Connection);

            sqlBuild.Batch = true;
            // The rename runs in the trigger's database, so the text begins with a use of
            // Parser.Schema.
            sqlBuild.Use(this.Parser.Schema);

            // Every user in that database is listed to find the one named Extra[0], whose login
            // name is then compared with the connected user.
            UserListTrl userlistTrl = new UserListTrl(this.Parser.Schema, this.Connection);
            UserTrl usertrl = null;
            foreach (ITrl trl in userlistTrl.GetTrls())
            {
                if (trl.Name == this.Parser.Extra[0])
                {
                    usertrl = trl as UserTrl;
                    break;
                }
            }
            // No impersonation is needed when the connected user is the owner or maps to the
            // owner's login. Otherwise the rename runs under setuser as the owner and is reset
            // after. usertrl is null when no user matches Extra[0], and then only the owner name
            // is compared.
            if (this.Parser.Extra[0].Equals(this.Connection.ConnectOptions.UserName) || (usertrl != null && usertrl.LoginName != null && usertrl.LoginName.Equals(this.Connection.ConnectOptions.UserName)))
            {
                
            }
            else
            {
                // Single quotes in the owner name are doubled so the literal stays intact; an
                // owner a'b becomes setuser 'a''b'.
                sqlBuild.AppendLine(string.Format("setuser '{0}' ", this.Parser.Extra[0].Replace("'", "''")));
                sqlBuild.AppendLine(this.Connection.BatchTerminator);
            }
            sqlBuild.RenameObject(this.Name, newName);
            if (this.Parser.Extra[0].Equals(this.Connection.ConnectOptions.UserName) || (usertrl != null && usertrl.LoginName != null && usertrl.LoginName.Equals(this.Connection.ConnectOptions.UserName)))
            {
            }
            else
            {
                // setuser with no name ends the impersonation started before the rename.
                sqlBuild.AppendLine("setuser");
                sqlBuild.AppendLine(this.Connection.BatchTerminator);
            }

            return sqlBuild.ToString();
        }

        public ITrl GetRenamedTrl(string newName)
        {
            // The renamed trl gets no trigger data and order 0, so TriggerData is looked up again
            // under the new name when first read.
            return new TriggerTrl(this.Parser.Schema, newName, Parser.Extra[0], this.Parser.Extra[1], null, 0, this.Connection);
        }

        public static TriggerTrl GetObjectTrl(IConnection conn, string databaseName, string name, string owner, string tablename)
        {
            return new TriggerTrl(databaseName, name, owner, tablename, null, 0, conn);
        }


        public ObjectDependencyTrl DependUsesTrl
        {
            get { return new ObjectDependencyTrl(this, this.Connection, ObjDependency.Trigger, DependencyType.DependUses); }
        }

        public ObjectDependencyTrl DependUsedByTrl
        {
            get { return new ObjectDependencyTrl(this, this.Connection, ObjDependency.Trigger, DependencyType.DependUsedBy); }
        }

        #region ITrlDependencies Members

        public TrlCollection GetDependUses()
        {
            return this.DependUsesTrl.GetDependences();
        }

        public TrlCollection GetDependUsedBy()
        {
            return this.DependUsedByTrl.GetDependences();
        }

        #endregion

        public object Clone()
        {
            // Trigger data is read through the lazy property; TableName is used when none is found.
            TriggerData td = this.TriggerData;
            // The clone keeps the same list row, so its Status is read from trig_status again.
            return new TriggerTrl(this.Parser.Schema, this.Name, this.Owner, td != null ? td.TableName : this.TableName, td, this.Order, this.Connection, this.row);
        }
    }
}
