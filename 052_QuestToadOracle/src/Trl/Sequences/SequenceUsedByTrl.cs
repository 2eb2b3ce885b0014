/*
 * Lists every object that depends on one sequence, directly or through other objects, and opens a
 * child TRL for a selected row. The query finds the sequence's object_id, walks public_dependency
 * with CONNECT BY from that id to collect dependent ids, then reads owner, type, name and status
 * for those ids. Init fills the template with ALL_OBJECTS or DBA_OBJECTS for the two role
 * variants. Show gives the grid CreateChildTrl, which maps a row to a view, trigger, package,
 * procedure or function TRL.
 */
using System;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Oracle.Trl.Procedures;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.Triggers;
using Quest.Toad.Oracle.Trl.Views;

using Quest.Toad.Oracle.Common;
using Quest.Toad.Oracle.Dov;

namespace Quest.Toad.Oracle.Trl.Sequences
{
    public sealed class SequenceUsedByTrl : SqlTrl, ITrlShowExtended, ITrlShow
    {
        #region SQL
        private static Sql SequenceUsedBy = new Sql(typeof(SequenceUsedByTrl), "SequenceUsedBy",
            "Get objects that use this Sequence");
        #endregion

        #region SQL Text
        /// <summary>
        /// The {0} placeholder appears twice, and both are replaced with the same object view. The
        /// dependent rows and the lookup of the sequence's id therefore come from the same view.
        /// </summary>
        private static String GetUsedBy =
            "Select owner \"Owner\", object_type \"Type\", object_name \"Name\", status \"Status\"\n" +
            "  from  {0} where object_id in (\n" +
            "  Select object_id\n" +
            "    from public_dependency\n" +
            "    connect by prior object_id = referenced_object_id\n" +
            "    start with referenced_object_id = ( \n" +
            "  Select object_id from {0}\n" +
            "   where owner        = :f1\n" +
            "   and   object_name  = :f2\n" +
            "   and   object_type  = 'SEQUENCE'))";
        #endregion

        public SequenceUsedByTrl(string uri, IConnection conn)
			: base(uri, conn)
		{
			Sql = SequenceUsedBy;
			TrlParser trlp = new TrlParser(uri);
			Parameters = new object[] { trlp.Schema, trlp.DatabaseObject };
			this.Name = GlobalString.UsedBy;
		}
        public static void Init()
        {
            SequenceUsedBy.Add(string.Format(GetUsedBy, "SYS.ALL_OBJECTS"), "Oracle", "8.1", "NONDBA");
            SequenceUsedBy.Add(string.Format(GetUsedBy, "SYS.DBA_OBJECTS"), "Oracle", "8.1", "DBA");
        }
        private static ITrl CreateChildTrl(ITrl parent, FastRow row)
        {
            // Columns are read by position: 0 owner, 1 type, 2 name. The order follows the select
            // list.
            string type = row[1].ToString();
            // A package body row opens the package TRL, since no body type is handled below.
            if (type == "PACKAGE BODY") type = "PACKAGE";

            TrlParser trlp = new TrlParser(parent);
            trlp.Type = type;
            trlp.Schema = (string)row[0];
            trlp.DatabaseObject = TrlParser.Encode((string)row[2]);
            // Clearing Extra keeps any extra segments of the parent location out of the child TRL.
            trlp.Extra = null;

            switch (type)
            {
                case "VIEW":
                    return new ViewTrl(trlp.Trl, parent.Connection);
                case "TRIGGER":
                    return new TriggerTrl(trlp.Trl, parent.Connection);
                case "PACKAGE":
                    return new PackageTrl(trlp.Trl, parent.Connection);
                case "PROCEDURE":
                    return new ProcedureTrl(trlp.Trl, parent.Connection);
                case "FUNCTION":
                    return new FunctionTrl(trlp.Trl, parent.Connection);
            }
            // Any other dependent type, such as a table or type, yields no TRL.
            return null;
        }
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
        public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
        {
           // CreateChildTrl is handed to the grid so that rows can be turned into child TRLs.
           BaseGridViewControl control = BaseGridViewControl.CheckControl(this,previous, CreateChildTrl);

            if (control == null)
            {
                control = new BaseGridViewControl();
            }
            control.Trl = this;

            return control;

        }
        System.Windows.Forms.Control ITrlShow.Show()
        {
            return Show(null);
        }
    }
}
