/*
 * Lists the triggers in a database and turns each result row into a TriggerTrl with its table,
 * owner, events, status, creation date and order filled in. Init must run first. It registers one
 * query body under ASE 11.0.0 and another under 16.0, and from each it derives three Sql entries:
 * the ordered full list, the list for one table and the lookup of one trigger by name. CreateTrl
 * reads columns both by position and by name, so the select list order in Init and the indexes in
 * CreateTrl have to change together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using TriggerTab = Quest.Toad.SAP.Trl.ASE.Tabs.TriggerTab;

namespace Quest.Toad.SAP.Trl.ASE.Trigger
{
    public sealed class TriggerListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType,ITrlExtraColumnsAvailable, ITrlListSource
    {
        /// <summary>
        /// The database name goes into the trl string, and the list query is always
        /// CommonSql.ListTriggers.
        /// </summary>
        public TriggerListTrl(string database,IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(TriggerListTrl), database, null, null, null, conn), conn) {
            Sql = CommonSql.ListTriggers;
        }

        /// <summary>
        /// Column positions follow Init's select list: 0 is trigger_name, 2 create_date, 3
        /// table_name, 4 table_owner, 5 to 7 the delete, insert and update flags, and 9 order.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row) {
            TriggerData tData = new TriggerData();
            string owner = string.Empty;
            // A null or empty owner, table name or table owner is left as an empty string.
            if (row["user_name"] != null && !string.IsNullOrEmpty(row["user_name"].ToString()))
            {
                owner = row["user_name"].ToString();
            }
            string tableName = string.Empty;
            if (row[3] != null && !string.IsNullOrEmpty(row[3].ToString()))
            {
                tableName = row[3].ToString();
            }
            string tableOwner = string.Empty;
            if (row[4] != null && !string.IsNullOrEmpty(row[4].ToString()))
            {
                tableOwner = row[4].ToString();
            }
            bool enable = false;
            // trig_status is 1 when the query finds no matching status row, and Convert.ToBoolean
            // turns that 1 into true; the value is stored as Status.
            enable = Convert.ToBoolean(row["trig_status"]);
            tData.TableName = tableName;
            tData.TableOwner = tableOwner;

            int order = 0;
            // Only a ten-column row carries the order column. With any other row length, or a
            // value that does not parse, order stays 0; a colid of 2 gives order 2.
            if (row.ItemArray.Length == 10)
            {
                int.TryParse((row[9]).ToString(), out order);
            }
            // The row itself is passed on, so the TriggerTrl can read trig_status and keep the row
            // for cloning.
            TriggerTrl tTrl = new TriggerTrl(this.Parser.Schema, row[0].ToString(), owner, tableName, tData, order, this.Connection, row);
            tTrl.OnDelete = bool.Parse(row[5].ToString());
            tTrl.OnInsert = bool.Parse(row[6].ToString());
            tTrl.OnUpdate = bool.Parse(row[7].ToString());
            // Status is set again here from the same trig_status value the constructor already
            // read from the row.
            tTrl.Status = enable;
            // A missing creation date leaves CreateDate at DateTime's default.
            if (row[2] != null && !string.IsNullOrEmpty(row[2].ToString()))
            {
                tTrl.CreateDate = DateTime.Parse(row[2].ToString());
            }
            return tTrl;
        }

        public static void Init()
        {
            StringBuilder sqlBuilder = new StringBuilder();
            // Trigger rows are sysobjects entries of type TR or IT. so.deltrig is joined to so2.id
            // to find the trigger's table, and each event flag is 1 when that table's deltrig,
            // instrig or updtrig points back at this trigger. The *= outer joins to st keep every
            // trigger; st.id is null, which gives trig_status 1, unless the table row has the
            // sysstat2 mask set for the event the trigger fills.
            sqlBuilder.AppendLine(@"SELECT so.name AS 'trigger_name', 
                                USER_NAME (so.uid) AS 'user_name', 
                                so.crdate AS 'create_date', 
                                so2.name AS 'table_name', 
                                USER_NAME (so2.uid) as 'table_owner', 
                                convert (bit, case when so2.deltrig = so.id then 1 else 0 end) AS 'delete_trigger', 
                                convert (bit, case when so2.instrig = so.id then 1 else 0 end) AS 'insert_trigger', 
                                convert (bit, case when so2.updtrig = so.id then 1 else 0 end) AS 'update_trigger', 
                                case when st.id is null then 1 else 0 end trig_status,
                                (select colid from sysconstraints sc where so.id = sc.constrid) as 'order'
                                FROM sysobjects so, sysobjects so2,sysobjects st/*for retrieving trigger's status enable or disable*/
                                WHERE so.type in ('TR', 'IT') AND so.deltrig = so2.id 
                                AND so2.id *= st.id
                                AND so.deltrig *= st.id 
                                AND ((so.id *= st.deltrig AND st.sysstat2 & 2097152 <> 0)
                                OR (so.id *= st.updtrig AND st.sysstat2 & 4194304 <> 0)
                                OR (so.id *= st.instrig AND st.sysstat2 & 1048576 <> 0))");
            StringBuilder orderSql = new StringBuilder();
            orderSql.AppendLine(" order by so.name asc");
            // Only the full list gets the order by. The two narrower queries append more
            // and-conditions to the where clause, so nothing may follow the base text there. Their
            // placeholders take table name then owner, and table name, trigger name then owner.
            CommonSql.ListTriggers.Add(sqlBuilder.ToString() + orderSql.ToString(), "ASE", "11.0.0");
            InitSql.ListTriggersForTable.Add(sqlBuilder.ToString() + " and so2.name = {{StringQuote(?)}} and USER_NAME(so2.uid)  = {{StringQuote(?)}}", "ASE", "11.0.0");
            InitSql.TriggerByName.Add(sqlBuilder.ToString() + " and so2.name = {{StringQuote(?)}} and so.name = {{StringQuote(?)}} and so.uid = user_id({{StringQuote(?)}})", "ASE", "11.0.0");

            //for ASE 16
            sqlBuilder.Clear();
            // The builder was cleared just before, so this text does not carry the first query.
            // Here trig_status comes from exists subqueries: it is 0 when the trigger's table row
            // has the event's sysstat2 mask set, 0 when a sysconstraints row for the trigger has
            // the 4096 status bit set, and 1 otherwise.
            sqlBuilder.AppendLine(@"SELECT so.name AS 'trigger_name', 
                                USER_NAME (so.uid) AS 'user_name', 
                                so.crdate AS 'create_date', 
                                so2.name AS 'table_name', 
                                USER_NAME (so2.uid) as 'table_owner', 
                                convert (bit, case when so2.deltrig = so.id then 1 else 0 end) AS 'delete_trigger', 
                                convert (bit, case when so2.instrig = so.id then 1 else 0 end) AS 'insert_trigger', 
                                convert (bit, case when so2.updtrig = so.id then 1 else 0 end) AS 'update_trigger', 
                                case WHEN exists (select 1 from sysobjects trig, sysobjects tab
        		                        where trig.id = so.id
        		                        and   trig.deltrig = tab.id
        		                        and ((trig.id = tab.deltrig and tab.sysstat2 & 2097152 <> 0)
        		                        or   (trig.id = tab.updtrig and tab.sysstat2 & 4194304 <> 0)
        		                        or   (trig.id = tab.instrig and tab.sysstat2 & 1048576 <> 0))) 
                                  THEN 0
                                  WHEN exists (select status from sysconstraints trig
        			                        where trig.constrid = so.id
        			                        and trig.status & 4096 > 0)
                                  THEN 0
                                  ELSE 1
                                END as trig_status,
                                (select colid from sysconstraints sc where so.id = sc.constrid) as 'order'
                                FROM sysobjects so, sysobjects so2,sysobjects st/*for retrieving trigger's status enable or disable*/
                                WHERE so.type in ('TR', 'IT') AND so.deltrig = so2.id 
                                AND so2.id *= st.id
                                AND so.deltrig *= st.id 
                                AND ((so.id *= st.deltrig AND st.sysstat2 & 2097152 <> 0)
                                OR (so.id *= st.updtrig AND st.sysstat2 & 4194304 <> 0)
                                OR (so.id *= st.instrig AND st.sysstat2 & 1048576 <> 0))");
            // The same three entries are registered under 16.0, reusing the order by text built
            // for the first query.
            CommonSql.ListTriggers.Add(sqlBuilder.ToString() + orderSql.ToString(), "ASE", "16.0");
            InitSql.ListTriggersForTable.Add(sqlBuilder.ToString() + " and so2.name = {{StringQuote(?)}} and USER_NAME(so2.uid)  = {{StringQuote(?)}}", "ASE", "16.0");
            InitSql.TriggerByName.Add(sqlBuilder.ToString() + " and so2.name = {{StringQuote(?)}} and so.name = {{StringQuote(?)}} and so.uid = user_id({{StringQuote(?)}})", "ASE", "16.0");
        }


        public int ImageIndex
        {
            get { return 113; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        public override string Description
        {
            get { return Global.GetString("List of Triggers"); }
        }

        public override string Name
        {
            get { return Global.GetString("Triggers"); }
        }

        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        /// <summary>
        /// The list data is wrapped in a DBObjectLiveCache tied to this trl.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #region ITrlExtraColumnsAvailable Members
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // The second argument of each column is its position in the result row, matching
                // create_date at 2 and table_name at 3.
                List<TrlExtraColumn> retVal = new List<TrlExtraColumn>
                                                  {
                                                      new SimpleExtraColumn(Global.GetString("CreationDate"), "2", Convert.ToBoolean("False")),
                                                      new SimpleExtraColumn(Global.GetString("Table"), "3", Convert.ToBoolean("True"))
                                                  };
                return retVal;
            }
        }
        #endregion

        public bool Sources
        {
            get { return true; }
        }

        public string Caption
        {
            get { return Name; }
        }

        public string DeeperTrlLocation { get { return null; } }

    }
}
