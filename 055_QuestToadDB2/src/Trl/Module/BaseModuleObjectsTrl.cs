/*
 * Lists the user-defined objects inside one DB2 module in a script grid and maps each grid row to
 * the location object that edits it. GenerateSql queries the catalog using the module name and
 * schema from the parsed location. Done formats the result table, and Show binds that table, or a
 * copy of it, to a MasterScriptGridViewControl. The control then calls back into
 * GetTrlForRowObject and the subclass's GetModuleObjectScript for each row, so both depend on the
 * OBJECTTYPE, SPECIFICNAME, TYPEMETATYPE, CONDSQLSTATE and PUBLISHED columns the query returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Module
{
    public abstract class BaseModuleObjectsTrl : DB2BaseGridViewTrl
    {
        protected BaseModuleObjectsTrl(String trl, IConnection conn)
            : base(trl, conn)
        {
            Name = Global.GetString("Objects");
            // The order matters: the first value fills OBJECTMODULENAME = ? and the second fills
            // OBJECTSCHEMA = ? in GenerateSql's query.
            Parameters = new Object[] {Parser.DatabaseObject, Parser.Schema};
        }

        public override Control Show(Control previous, bool copy)
        {
            // The previous control is reused when it already has the right type, so the grid stays
            // in place.
            MasterScriptGridViewControl ctrl = previous is MasterScriptGridViewControl
                ? (MasterScriptGridViewControl) previous
                : new MasterScriptGridViewControl();

            ctrl.GetScriptForFocusedRowObject = GetModuleObjectScript;
            ctrl.GetTrlForRowObject = GetTrlForRowObject;

            // In copy mode the control gets a snapshot of the current table instead of being bound
            // to this object, so later reloads leave it unchanged.
            if (copy)
            {
                ctrl.DataSource = FastTable.Copy();
            }
            else
            {
                ctrl.Trl = this;
            }

            // InitControl runs only on newly created controls, so one-time setup such as event
            // subscriptions in a subclass is not repeated on a reused grid.
            if (!ReferenceEquals(ctrl, previous))
            {
                InitControl(ctrl);
            }

            return ctrl;
        }

        protected abstract String GetModuleObjectScript(Object row);

        protected virtual void InitControl(MasterScriptGridViewControl control)
        {
        }

        protected internal override Sql GenerateSql()
        {
            // Both LEFT joins match only when the trimmed OBJECTTYPE is TYPE or CONDITION, so
            // TYPEMETATYPE and CONDSQLSTATE are null on every other row; only USERDEFINED = 'Y'
            // rows come back, sorted by name.
            return NewSql(
                "Module Objects",
#region SQL
                @"
SELECT SYSIBM.RTRIM(mo.OBJECTNAME) AS OBJECTNAME,
  SYSIBM.RTRIM(mo.OBJECTTYPE) AS OBJECTTYPE,
  mo.PUBLISHED,
  SYSIBM.RTRIM(mo.SPECIFICNAME) AS SPECIFICNAME,
  t.METATYPE AS TYPEMETATYPE,
  c.SQLSTATE AS CONDSQLSTATE
FROM SYSCAT.MODULEOBJECTS mo
LEFT OUTER JOIN SYSCAT.DATATYPES t
  ON t.TYPESCHEMA = mo.OBJECTSCHEMA
  AND t.TYPEMODULENAME = mo.OBJECTMODULENAME
  AND t.TYPENAME = mo.OBJECTNAME
  AND SYSIBM.RTRIM(mo.OBJECTTYPE) = 'TYPE'
LEFT OUTER JOIN SYSCAT.CONDITIONS c
  ON c.CONDSCHEMA = mo.OBJECTSCHEMA
  AND c.CONDMODULENAME = mo.OBJECTMODULENAME
  AND c.CONDNAME = mo.OBJECTNAME
  AND SYSIBM.RTRIM(mo.OBJECTTYPE) = 'CONDITION'

WHERE OBJECTMODULENAME = ? AND OBJECTSCHEMA = ?    
  AND mo.USERDEFINED = 'Y'
ORDER BY OBJECTNAME
FOR FETCH ONLY WITH UR
",
#endregion
                "DB2", "9.7");
        }

        protected override void Done(Object sender, EventArgs args)
        {
            SetColumnCaptions(new Dictionary<String, String>
                                  {
                                      {"OBJECTNAME", DB.DB2Captions.Name},
                                      {"SPECIFICNAME", DB.DB2Captions.SpecificName},
                                      {"OBJECTTYPE", DB.DB2Captions.Type},
                                      {"PUBLISHED", Global.GetString("Published")},
                                      {"USERDEFINED", Global.GetString("User Defined")}
                                  });

            // PUBLISHED is replaced here by DictionaryYesNo text; later code tests this column
            // against the string "Yes".
            TrlUtil.SetCellValues(FastTable, new Dictionary<String, IDictionary<String, String>>
                                                 {
                                                     {"PUBLISHED", DictionaryYesNo},
                                                     {"USERDEFINED", DictionaryYesNo}
                                                 });

            // These columns only feed the row-to-location mapping, so they stay in the table but
            // are hidden.
            TrlUtil.HideColumn(FastTable, "TYPEMETATYPE");
            TrlUtil.HideColumn(FastTable, "CONDSQLSTATE");

            base.Done(sender, args);
        }

        /// <summary>
        /// Returns null for a null row and for any type that neither switch handles.
        /// </summary>
        protected Quest.Toad.Trl.ITrl GetTrlForRowObject(Object row)
        {
            if (row == null)
            {
                return null;
            }

            FastRow fr = (FastRow) row;

            String objectType = fr["OBJECTTYPE"] as String;
            switch (objectType)
            {
                // Routines are addressed by their specific name, so overloaded routines in the
                // module resolve to distinct locations.
                case "FUNCTION":
                case "PROCEDURE":
                    String subroutineTrl = DB2.Trl.Subroutine.SubroutineTrl.GetTrlLocation(
                        Connection, objectType, Parser.Schema, (String) fr["SPECIFICNAME"], null, Parser.DatabaseObject);
                    return new DB2.Trl.Subroutine.SubroutineTrl(subroutineTrl, Connection);
                case "TYPE":
                    // A TYPE row is narrowed to a concrete type code taken from its TYPEMETATYPE
                    // value, and the second switch matches that code; VARIABLE and CONDITION pass
                    // through unchanged.
                    objectType = Constants.Types.GetDataTypeObjectTypeByDataTypeMetaType(fr["TYPEMETATYPE"] as String,
                                                                                         Connection);
                    break;
            }

            // The location starts from the connection's type template and carries the module name
            // as its extra part.
            TrlParser tp = new TrlParser(Connection.TypeTrl);

            tp.Type = objectType;
            tp.Schema = Parser.Schema;
            tp.DatabaseObject = (String) fr["OBJECTNAME"];
            tp.Extra = new[] {Parser.DatabaseObject};

            switch (tp.Type)
            {
                case "ARRAYTYPE":
                    return new DB2.Trl.ArrayType.ArrayTypeTrl(tp.Trl, Connection);
                case "CURSORTYPE":
                    return new DB2.Trl.CursorType.CursorTypeTrl(tp.Trl, Connection);
                case "ROWTYPE":
                    return new DB2.Trl.RowType.RowTypeTrl(tp.Trl, Connection);
                case "ASSOCIATIVEARRAYTYPE":
                    return new DB2.Trl.AssociativeArrayType.AssociativeArrayTypeTrl(tp.Trl, Connection);
                case "DISTINCTTYPE":
                    return new DB2.Trl.DistinctType.DistinctTypeTrl(tp.Trl, Connection);
                case "VARIABLE":
                    return new DB2.Trl.Variable.VariableTrl(tp.Trl, Connection);
                case "CONDITION":
                    // The location also carries the SQL state and the published flag: PUBLISHED
                    // "Yes" appends "/True" after the state, and any other value appends "/False".
                    String trlCondition = tp.Trl + "/" + fr["CONDSQLSTATE"] + "/" + (((String) fr["PUBLISHED"]) == "Yes").ToString();
                    return new Condition.ConditionTrl(trlCondition, Connection);
            }

            return null;
        }
    }
}
