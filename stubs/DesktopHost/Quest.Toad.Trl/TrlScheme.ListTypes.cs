// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    public abstract partial class TrlScheme
    {
        /// <summary>The nodes of the objects of a type in a schema (the children of the type's list node); refresh reloads the list first.</summary>
        public static TrlCollection ListTypes(bool refresh, IConnection conn, string type, string schema)
        {
            var parser = new TrlParser(conn.TypeTrl == null ? null : conn.TypeTrl.Location) { Type = type, Schema = schema };
            ITrl list = CreateTrl(parser.Trl, conn);
            if (list == null) return null;
            if (refresh)
            {
                BaseTrl baseTrl = list as BaseTrl;
                if (baseTrl != null) baseTrl.Refresh();
            }
            return list.GetTrls();
        }
    }
}
