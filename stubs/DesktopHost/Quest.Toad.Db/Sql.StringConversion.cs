// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class Sql
    {
        /// <summary>A statement given as text (the same for every server).</summary>
        public static implicit operator Sql(string text)
        {
            if (text == null) return null;
            var sql = new Sql(typeof(Sql), "Statement", "Statement");
            sql.Add(text);
            return sql;
        }
    }
}
