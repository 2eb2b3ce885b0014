using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// A database object node of the SQL Server browser. Its TRL is
    /// scheme://user@host/TYPE/database/name/extra0/owner: the database in the Schema part, the
    /// owner (schema) in Extra[1]. Its source is the object's script tab.
    /// </summary>
    public abstract class SqlObjectTrl : LhsSqlObjectInSchemaTrl, ITrlObject
    {
        protected SqlObjectTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        /// <summary>The location of an object of a type in a database (owner null: an object without owner).</summary>
        public static string GetObjectTrlLocation(IConnection conn, string type, string database, string owner, string name)
        {
            TrlParser parser = new TrlParser(conn.TypeTrl) { Type = type, Schema = database, DatabaseObject = name };
            if (owner != null)
                parser.Extra = new[] { string.Empty, owner };
            return parser.Trl;
        }

        public override string Name
        {
            get { return Parser.DatabaseObject; }
            set { base.Name = value; }
        }

        public override string Description
        {
            get { return string.IsNullOrEmpty(Owner) ? Name : Owner + "." + Name; }
            set { }
        }

        public string FilterName
        {
            get { return Name; }
        }

        public override string DisplayName
        {
            get { return Name; }
        }

        /// <summary>The script tab of the object (its definition as the server keeps it).</summary>
        protected override ITrlSourceAsynchronous CreateTrlSource()
        {
            return new ModuleScriptTrl(BaseObjectScriptTrl.GetObjectScriptTrlLocation(Location), Connection, this);
        }

        protected override TrlCollection GetListOfTrls()
        {
            return new TrlCollection { (ITrl)CreateTrlSource() };
        }
    }
}
