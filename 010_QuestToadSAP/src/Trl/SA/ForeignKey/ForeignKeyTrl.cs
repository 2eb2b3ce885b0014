/*
 * Represents one foreign key, identified by database, key name and two extra strings read back
 * through Parser.Extra. GetRenamedTrl hands Extra[0] on as the owner argument and Extra[1] as the
 * table argument. The same two values locate the table in GetDropExtraTrls and GetRenameSQL.
 */
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.SA.Table;

namespace Quest.Toad.SAP.Trl.SA.ForeignKey
{
    public sealed class ForeignKeyTrl : BaseDatabaseObjectTrl, ITrlDrop, ITrlRename
    {
        public ForeignKeyTrl(string database, string indexName, string owner, string tableName, object foreignKeyData, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(ForeignKeyTrl), database, indexName, owner, tableName, null, foreignKeyData, conn), conn)
        {
        }

        public override string Description
        {
            get { return Global.GetString("Foreign Key - ") + Parser.DatabaseObject; }
        }

        public override TrlCollection GetTrls()
        {
            var trls = base.GetTrls();
            // Inserted at position 0 so the foreign key tab comes before the tabs from the base
            // class.
            trls.Insert(0, ForeignKeysTab.CreateTrl(this, Connection));
            return trls;
        }

        public override int ImageIndex
        {
            get
            {
                return (int)ImageEnum.ForeignKey;
            }
        }

        public string GetDropSql(object options)
        {
            var sb = new AseSqlBuilder(Connection) { Batch = false };
            sb.DropForeignKey(this);
            return sb.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            // Returns the key's table as an extra node, built from the same Extra values with the
            // table first and the owner second.
            ITrl[] trls = new TableTrl[] { new TableTrl(Parser.Schema, Parser.Extra[1], Parser.Extra[0], null, Connection) };
            return trls;
        }

        public string GetRenameSQL(string newName)
        {
            // Unlike the drop, this builds a batch that first switches to Parser.Schema through
            // Use.
            var sb = new AseSqlBuilder(Connection) { Batch = true };
            sb.Use(Parser.Schema).RenameTableObject(Name, newName, Parser.Extra[1]);
            return sb.ToString();
        }

        public ITrl GetRenamedTrl(string newName)
        {
            return new ForeignKeyTrl(Parser.Schema, newName, Parser.Extra[0], Parser.Extra[1], null, Connection);
        }
    }
}
