/*
 * Supplies the Dependencies tabs for ASE objects. CreateTrl prepares a trl whose parameter is the
 * object name, owner-qualified where possible. CreateControl then runs sp_depends on that name
 * plus a user-datatype query on the object's columns, and merges every result into one four-column
 * grid table. The other factories build trls for rules, defaults, encryption keys and user
 * datatypes, each paired with a callback that only binds the trl to a grid or filter view.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Trl;
using Sybase.Data.AseClient;
using Quest.Toad.Db;
using Quest.Toad.Util;
using System.Data;
using Quest.FastData;
using Quest.Toad.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Util;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class DependInfoTab
    {
        public static System.Windows.Forms.Control CreateControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            BaseGridViewControl ctl = BaseGridViewControl.CheckControl(trl, oldControl);
            object oo = null;

            oo = trl.Data;

            // The name is embedded into SQL text rather than passed as a parameter, so single
            // quotes are doubled: o'x becomes o''x.
            string objectName = Convert.ToString(((object[])trl.Parameters)[0]).Replace("'", "''");

            // sp_depends can return several result sets; each arrives here as a separate table,
            // and its columns decide how its rows are mapped below.
            List<IFastTable> tables = trl.Connection.Adapter(string.Format("exec sp_depends '{0}'", objectName), Array.Empty<object>()).Fill().ConvertAll(t => (IFastTable)t);

            // Every result set is copied into this table so the grid shows a single list.
            FastTable combine = new FastTable();
            combine.Columns.Add("Name", typeof(string));
            combine.Columns.Add("Type", typeof(string));
            combine.Columns.Add("Column", typeof(string));
            combine.Columns.Add("DependType", typeof(string));

            foreach (FastTable table in tables)
            {
                // Result sets with a Column column hold the column at position 0, the type at 1
                // and the object name at 2, so they are reordered to Name, Type, Column; index and
                // statistics rows are dropped.
                if (table.Columns.Contains("Column"))
                {
                    foreach (FastRow row in table)
                    {
                        if ((!row["Type"].ToString().ToLower().Contains("index")) && !row["Type"].ToString().ToLower().Contains("statistics"))
                        {
                            // Type decides direction: a type containing foreign, such as foreign
                            // key, becomes Referenced by; one containing permission gets an empty
                            // direction; anything else becomes References.
                            if (row[1].ToString().ToLower().Contains("foreign"))
                            {
                                combine.AddRow(new object[] { row[2], row[1], row[0], "Referenced by" });
                            }
                            else if (row[1].ToString().ToLower().Contains("permission"))
                            {
                                combine.AddRow(new object[] { row[2], row[1], row[0], "" });
                            }
                            else
                            {
                                combine.AddRow(new object[] { row[2], row[1], row[0], "References" });
                            }
                        }
                    }
                }
                else
                {
                    foreach (FastRow row in table)
                    {
                        // Without a Column column, an updated column makes every row of that table
                        // References, otherwise Referenced by; Column stays empty.
                        if (table.Columns.Contains("updated"))
                        {
                            combine.AddRow(new object[] { row[0], row[1], "", "References" });
                        }
                        else
                        {
                            combine.AddRow(new object[] { row[0], row[1], "", "Referenced by" });
                        }
                    }
                }
            }

            // Lists owner.typename and column name for each column of the object whose type has
            // usertype above 100, reusing the quoted name.
            FastTable uddt = new FastTable();
            trl.Connection.Adapter(string.Format(
                        @"SELECT U.name+'.'+T.name,C.name
FROM syscolumns C, systypes T, sysusers U
WHERE C.usertype = T.usertype 
AND U.uid = T.uid
AND C.id = object_id ('{0}')
and T.usertype > 100", objectName), Array.Empty<object>()).Fill(uddt);

            foreach (FastRow row in uddt)
            {
                combine.AddRow(new object[] { row[0], "UDDT", row[1], "References" });
            }

            // Sorting by Type groups rows that came from different result sets.
            combine.SortColumn = combine.Columns["Type"];
            combine.AcceptChanges();
            ctl.Grid.DataSource = combine;
            
            return ctl;
        }
        public static ITrl CreateTrl(ITrl objectTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(string.Format("{0}/{1}", objectTrl.Location, "DEPENDS"), conn, new ShowTrlCallback(CreateControl));
            trl.Name = Global.GetString("Dependencies");
            trl.Sql = SQL.InitSql.DependsInfoSql;
            // Procedures always get owner.name from Extra[0]; other objects get it only when Extra
            // has an entry, else the bare name. Example: Extra[0] dbo and Name p1 give dbo.p1,
            // which CreateControl passes to sp_depends.
            if (objectTrl is Quest.Toad.SAP.Trl.ASE.Procedure.ProcedureTrl)
            {
                trl.Parameters = new object[] { string.Format("{0}.{1}", objectTrl.Parser.Extra[0], (objectTrl as SAP.Trl.ASE.Procedure.ProcedureTrl).Name) };
            }
            else
            {
                if (objectTrl.Parser.Extra != null && objectTrl.Parser.Extra.Length > 0)
                {
                    trl.Parameters = new object[] { string.Format("{0}.{1}", objectTrl.Parser.Extra[0], objectTrl.Name) };
                }
                else
                {
                    trl.Parameters = new object[] { objectTrl.Name };
                }
            }
            return trl;
        }
        /// <summary>
        /// Both branches use ListDependsForRule and pass the ID twice; only the extra-data type
        /// differs, RuleData for a RuleTrl and DefaultData for anything else.
        /// </summary>
        public static ITrl CreateDependsTrlForRuleAndDefault(ITrl ruleTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(string.Format("{0}/{1}", ruleTrl.Location, "DEPENDS"), conn, new ShowTrlCallback(CreateControlForRule));
            trl.Name = Global.GetString("Dependencies");
            trl.Sql = Quest.Toad.SAP.Trl.ASE.Rule.RuleTrl.ListDependsForRule;
            if (ruleTrl is Quest.Toad.SAP.Trl.ASE.Rule.RuleTrl)
            {
                SybaseTrlParser parser = new SybaseTrlParser(ruleTrl);
                Quest.Toad.SAP.Trl.ASE.Rule.RuleData data = parser.ExtraData<Quest.Toad.SAP.Trl.ASE.Rule.RuleData>();
                trl.Parameters = new object[] { data.ID, data.ID };
            }
            else
            {
                SybaseTrlParser parser = new SybaseTrlParser(ruleTrl);
                Quest.Toad.SAP.Trl.ASE.Default.DefaultData data = parser.ExtraData<Quest.Toad.SAP.Trl.ASE.Default.DefaultData>();
                trl.Parameters = new object[] { data.ID, data.ID };

            }
            return trl;
        }

        /// <summary>
        /// Only encryption keys get Sql and Parameters here; any other trl comes back with just
        /// location, name and callback.
        /// </summary>
        public static ITrl CreateDependsTrlForObject(ITrl trl, IConnection conn)
        {
            SybaseShowTrl depTrl = new SybaseShowTrl(string.Format("{0}/{1}", trl.Location, "DEPENDS"), conn, new ShowTrlCallback(CreateControlForRule));
            depTrl.Name = Global.GetString("Dependencies");
            if (trl is Quest.Toad.SAP.Trl.ASE.EncryptionKey.EncryptionKeyTrl)
            {
                // A database key is looked up by bare name, any other key by Extra[0], a dot and
                // the name.
                if ((trl as SAP.Trl.ASE.EncryptionKey.EncryptionKeyTrl).EncryptionKeyData.IsDatabaseKey)
                {
                    depTrl.Sql = Quest.Toad.SAP.Trl.ASE.EncryptionKey.EncryptionKeyListTrl.ListDependsForDBEncryption;
                    depTrl.Parameters = new object[] { trl.Name };
                }
                else
                {
                    depTrl.Sql = Quest.Toad.SAP.Trl.ASE.EncryptionKey.EncryptionKeyListTrl.ListDependsForEncryption;
                    depTrl.Parameters = new object[] { trl.Parser.Extra[0] + "." + trl.Name };
                }
            }
            return depTrl;
        }

        /// <summary>
        /// Unlike CreateControl it builds no table itself; it only hands the trl to the grid
        /// control.
        /// </summary>
        public static System.Windows.Forms.Control CreateControlForRule(ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            BaseGridViewControl ctl = BaseGridViewControl.CheckControl(trl, oldControl);
            ctl.Trl = trl;
            return ctl;
        }

        public static ITrl CreateDependsTrlForUDDT(SAP.Trl.ASE.UDDT.UserDefinedDatatypeTrl trl, IConnection conn)
        {
            // Parameters are the type name, then Extra[0].
            SybaseShowTrl depTrl = new SybaseShowTrl(string.Format("{0}/{1}", trl.Location, "UDDTDEPENDS"), conn, new ShowTrlCallback(CreateControlForUDDT));
            depTrl.Name = Global.GetString("Dependencies");
            depTrl.Sql = Quest.Toad.SAP.Trl.ASE.UDDT.UserDefinedDatatypeListTrl.ListUDDTDepends;
            depTrl.Parameters = new object[] { trl.Name, trl.Parser.Extra[0] };
            return depTrl;
        }
        public static System.Windows.Forms.Control CreateControlForUDDT(ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            // Uses a filter view rather than a plain grid, with TypeColumn pointed at the Type
            // column of the result.
            Quest.Toad.SAP.Doe.Base.Controls.FilterDataViewControl ctl = Quest.Toad.SAP.Doe.Base.Controls.FilterDataViewControl.CreateControl(trl, oldControl);
            ctl.Trl = trl as SybaseShowTrl;
            ctl.TypeColumn = "Type";
            return ctl;
        }
    }
}
