using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Databases
{
    /// <summary>A database of the server (its name is the Schema part of the TRL).</summary>
    public sealed class DatabaseTrl : LhsObjectTrl
    {
        public DatabaseTrl(string trl, IConnection conn, DatabaseStatus status, bool systemObject)
            : base(trl, conn)
        {
            Status = status;
            SystemObject = systemObject;
        }

        public DatabaseStatus Status { get; private set; }

        public override string Name
        {
            get { return Parser.Schema; }
            set { base.Name = value; }
        }

        /// <summary>The folders of the database's objects.</summary>
        protected override TrlCollection GetListOfTrls()
        {
            return new TrlCollection { Udfs.UdfListTrl.GetUdfListTrl(Connection, Name) };
        }

        public static string GetDatabaseTrlLocation(IConnection conn, string database)
        {
            return new TrlParser(conn.TypeTrl) { Type = "DATABASE", Schema = database }.Trl;
        }
    }
}
