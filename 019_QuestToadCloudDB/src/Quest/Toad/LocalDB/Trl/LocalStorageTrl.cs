/*
 * Represents one local storage object as a table node. Name removes the leading space added by the
 * list node. GetDropSql builds two statements: one deletes the object's catalog row and one drops
 * its table. Referenced tables are built as the same node type.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.MySQL.Trl;
using Quest.Toad.Trl;

namespace Quest.Toad.LocalDB.Trl
{
    public class LocalStorageTrl : BaseTableTrl
    {
        public LocalStorageTrl(int typeIndex, string trl, string comment, IConnection conn)
          : base(typeIndex, trl, comment, conn)
        {
        }

        public LocalStorageTrl(string trl, IConnection conn) : base(trl, conn)
        {
        }

        public override string Name
        {
            get
            {
                string name = base.Name;

                // Remove leading space added by the TrlParser of the LocalStorageListTrl
                if (name.StartsWith(" "))
                    return name.Substring(1);
                else
                    return name;
            }
        }

        public override string GetDropSql(object options)
        {
            string table = Parser.DatabaseObject;
            // Single quotes in the id are doubled, so O'Brien becomes 'O''Brien'. The table name
            // is quoted by the connection's scheme.
            return $"DELETE FROM _TOADLS.OBJECTTABLE WHERE id = '{table.Replace("'", "''")}';" +
                $"\nDROP TABLE IF EXISTS _ToadLS.{Connection.Scheme.Quote(Connection, table, true)};";
        }

        public override bool InSchema => false;

        /// <summary>
        /// The description mirrors the stripped Name, not the base description.
        /// </summary>
        public override string Description => Name;

        /// <summary>
        /// Referenced locations are built as LocalStorageTrl, so they keep the same name and drop
        /// behaviour.
        /// </summary>
        protected override ITrl OtherTableTrl(string refLocation)
        {
            return new LocalStorageTrl(refLocation, Connection);
        }
    }
}
