/*
 * Shows the options of one database as a single-row node that is not cached. The static CreateTrl
 * places it under the database's path with "/DATABASEOPTIONS", assigns the options query and binds
 * the database name without brackets. Each property then reads a positional column, option1
 * through option16. The order of the columns the query returns therefore decides which flag each
 * property sees.
 */
using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Database
{
    public sealed class DatabaseOptionTrl : SybaseShowTrlNoCache
    {
        /// <summary>
        /// Private, so instances are made only through CreateTrl, which fills in Name, Sql and
        /// Parameters.
        /// </summary>
        private DatabaseOptionTrl(string trl, IConnection conn, ShowTrlCallback showCallback)
            : base(trl, conn, showCallback)
        {
        }

        public static ITrl CreateTrl(DatabaseTrl databaseTrl, IConnection conn)
        {
            DatabaseOptionTrl trl = new DatabaseOptionTrl(databaseTrl.Location + "/DATABASEOPTIONS", conn, null);

            trl.Name = Global.GetString("Options");
            trl.Sql = InitSql.DatabaseOptionsSql;

            string databaseTrlName = databaseTrl.Name;

            // Both kinds of bracket are removed wherever they appear in the name: "[my]db" becomes
            // "mydb".
            databaseTrlName = databaseTrlName.Replace("[", "");
            databaseTrlName = databaseTrlName.Replace("]", "");
            trl.Parameters = new object[] { databaseTrlName };
            return trl;
        }

        #region public properties

        /// <summary>
        /// The mapping from property to column number exists only in these getters; for example,
        /// ReadOnly is option5 and SingleUser is option7.
        /// </summary>
        public bool SelectInto
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "option1"); }
        }

        public bool TruncateLogOnCheckpoint
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "option2"); }
        }

        public bool NoCheckpointOnRecovery
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "option3"); }
        }

        public bool DDLInTransaction
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "option4"); }
        }

        public bool ReadOnly
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "option5"); }
        }

        public bool DBOUseOnly
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "option6"); }
        }

        public bool SingleUser
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "option7"); }
        }

        public bool AllowNullsByDefault
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "option8"); }
        }

        public bool AbortTransactionOnLogFull
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "option9"); }
        }

        public bool NoFreeSpaceAcctg
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "option10"); }
        }

        public bool AutoIdentity
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "option11"); }
        }

        public bool IdentityInNonUniqueIndex
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "option12"); }
        }

        /// <summary>
        /// option13 to option16 follow the same pattern. Adding an option means adding a column to
        /// the query and a getter here with the next number.
        /// </summary>
        public bool UniqueAutoIdentityIndex
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "option13"); }
        }

        public bool AsyncLogService
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "option14"); }
        }

        public bool DelayedCommit
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "option15"); }
        }

        public bool ScratchDatabase
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "option16"); }
        }

        #endregion public properties
    }
}
