/*
 * Lists every object that depends on one user-defined type, directly or through a chain of
 * dependencies, and lets the grid open supported rows as object nodes. The query walks
 * public_dependency hierarchically, starting from the type's object id. It reads owner, type, name
 * and status from the ALL_ or DBA_ objects view that Init registers. Show gives the grid
 * CreateChildTrl as its callback, which maps each row's object type to the matching node class.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Trl.Procedures;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.Triggers;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.Oracle.Trl.Views;
using Quest.Toad.Oracle.Common;

namespace Quest.Toad.Oracle.Trl.UserDefinedTypes
{
    public sealed class UserDefinedTypeUsedTrl : SqlTrl, ITrlShowExtended
    {
        private static Sql UsedBySql = new Sql(typeof(UserDefinedTypeUsedTrl), "UsedByUserDefinedType", "Get objects that use this Type");

        /// <summary>
        /// {0} appears twice, and both take the same view name. The innermost select finds the
        /// type's object_id, and CONNECT BY PRIOR object_id = referenced_object_id then follows
        /// dependents level by level. If view V uses the type and procedure P uses V, both V and P
        /// are listed.
        /// </summary>
        private static string GetUsedBy =
            @"Select owner ""Owner"", object_type ""Type"", object_name ""Name"", status ""Status""
  from  {0} where object_id in (
  Select object_id
    from public_dependency
    connect by prior object_id = referenced_object_id
    start with referenced_object_id = ( 
  Select object_id from {0}
   where owner        = :f1
   and   object_name  = :f2
   and   object_type  = 'TYPE'))";

        public UserDefinedTypeUsedTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = UsedBySql;
            TrlParser trlParser = new TrlParser(uri);
            Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
            Name = GlobalString.UsedBy;
        }

        public static void Init()
        {
            UsedBySql.Add(String.Format(GetUsedBy, "SYS.ALL_OBJECTS"), "Oracle", "8.1", "NONDBA");
            UsedBySql.Add(String.Format(GetUsedBy, "SYS.DBA_OBJECTS"), "Oracle", "8.1", "DBA");
        }

        /// <summary>
        /// Columns are read by position: 0 owner, 1 object type, 2 object name. Returns null for a
        /// null row and for any type outside the six cases below, such as TYPE or SYNONYM.
        /// </summary>
        private static ITrl CreateChildTrl(ITrl parent, FastRow row)
        {
            if (row != null)
            {
                string type = "";
                if (row != null)
                {
                    type = row[1].ToString();
                }
                // A package body row opens the package node, since the switch below has no body
                // case.
                if (type == "PACKAGE BODY")
                {
                    type = "PACKAGE";
                }
                // Starts from the parent's parsed location and replaces the type, schema and
                // encoded name. Extra is cleared so no extra part of the parent's location carries
                // into the child.
                TrlParser newParser = new TrlParser(parent);
                newParser.Type = type;
                newParser.Schema = (string)row[0];
                newParser.DatabaseObject = TrlParser.Encode((string)row[2]);
                newParser.Extra = null;
                switch (type)
                {
                    case "VIEW":
                        return new ViewTrl(newParser.Trl, parent.Connection);
                    case "TRIGGER":
                        return new TriggerTrl(newParser.Trl, parent.Connection);
                    case "PACKAGE":
                        return new PackageTrl(newParser.Trl, parent.Connection);
                    case "PROCEDURE":
                        return new ProcedureTrl(newParser.Trl, parent.Connection);
                    case "FUNCTION":
                        return new FunctionTrl(newParser.Trl, parent.Connection);
                    case "TABLE":
                        return new TableTrl(newParser.Trl, parent.Connection, "STANDARD");

                }
                return null;
            }
            return null;
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        public Control Show(Control previous)
        {
            // CreateChildTrl is passed to CheckControl as the callback that turns rows into nodes.
            // A new grid is made only when CheckControl returns null.
            Quest.Toad.Dov.BaseGridViewControl control = Quest.Toad.Dov.BaseGridViewControl.CheckControl(this, previous, new CreateTrlCallback(CreateChildTrl));
            if (control == null)
            {
                control = new Quest.Toad.Dov.BaseGridViewControl();
            }
            control.Trl = this;
            return control;
        }

        Control ITrlShow.Show()
        {
            return Show(null);
        }
    }
}
