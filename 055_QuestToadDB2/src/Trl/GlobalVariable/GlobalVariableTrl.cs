/*
 * Represents one DB2 global variable as a leaf node with no children and builds its DROP VARIABLE
 * statement. The constructor marks variables whose schema is in SchemaTrl.SystemSchemas as system
 * objects. The drop dialog gets a RestrictDropOption, and GetDropSql reads its Restrict setting
 * back.
 */
using System;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.DropObjects;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.GlobalVariable
{
    public class GlobalVariableTrl : DB2ObjectTrl, ITrlDrop, ITrlDropOption
    {
        public GlobalVariableTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            ImageIndex = 751;
            // Parser.Schema is compared as parsed from the TRL, so it must match the SystemSchemas
            // entry exactly.
            if (SchemaTrl.SystemSchemas.Contains(Parser.Schema))
            {
                SystemObject = true;
            }
        }

        protected internal override TrlCollection CreateTlrCollection()
        {
            TrlCollection collection = new TrlCollection();
            return collection;
        }

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            // Schema and name are parsed from this node's Location.
            TrlParser parser = new TrlParser(this.Location);
            RestrictDropOption dropOptions = options as RestrictDropOption;
            string schemaName = parser.Schema;
            // Trailing blanks are trimmed only when something remains, so an all-blank value is
            // kept as it is.
            if (schemaName.TrimEnd().Length != 0)
            {
                schemaName = schemaName.TrimEnd();
            }
            string dbObjectName = parser.DatabaseObject;
            if (dbObjectName.TrimEnd().Length != 0)
            {
                dbObjectName = dbObjectName.TrimEnd();
            }
            // For schema "APP  " and name "V1", this gives DROP VARIABLE followed by the quoted
            // APP and V1 joined by a dot.
            string retVal = String.Format("DROP VARIABLE {0}.{1}", DB2TrlParser.DoubleQuote(schemaName), DB2TrlParser.DoubleQuote(dbObjectName));
            // RESTRICT is appended only when options is a RestrictDropOption with Restrict set;
            // null or any other type gives the plain statement.
            if (dropOptions != null && dropOptions.Restrict)
            {
                retVal += " RESTRICT";
            }
            retVal += DB2Settings.Instance.StatementTerminator;
            return retVal;
        }

        #endregion

        #region ITrlDropOption Members

        /// <summary>
        /// Drop option to prompt user
        /// </summary>
        public object DropOptions
        {
            // A new option object is returned on each read, so settings don't carry over between
            // drops.
            get
            {
                return new RestrictDropOption();
            }
        }

        object ITrlDropOption.GenerateSqlDropOptions
        {
            // The explicit member goes back through the interface and so returns the same kind of
            // object as DropOptions.
            get
            {
                return ((ITrlDropOption)this).DropOptions;
            }
        }
        #endregion
    }
}
