/*
 * Runs a catalog query filtered by schema and turns each result row into a view or table node
 * under this list's location. The query is stored once, with one variant for DB2 and one for
 * DB2ZOS. Init must run first: until it does, the static query field is null, and the constructor
 * would copy that null.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2.Queries;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.FastData;

namespace Quest.Toad.DB2.Trl.Trigger
{
    [DB2InitStep(InitPriority.FileLowest)]
    public class TriggerBaseObjectListTrl : SqlTrl
    {
        private static Sql triggerBaseObjectListSql;

        public TriggerBaseObjectListTrl(IConnection conn, string objectSchema)
            : base(TrlUtil.CombineLocation(conn.TypeTrlPath, "TRIGGERBASEOBJECTLIST", objectSchema), conn)
        {
            this.Sql = triggerBaseObjectListSql;
            this.Parameters = new object[] { objectSchema };
        }

        public static void Init()
        {
            triggerBaseObjectListSql = new Sql(typeof(TriggerBaseObjectListTrl), typeof(TriggerBaseObjectListTrl).FullName,
              "Trigger base objects list", Triggers.LuwTriggerBaseObjectList81, "DB2", "8.1");
            triggerBaseObjectListSql.Add(Triggers.ZosTriggerBaseObjectList81, "DB2ZOS", "8.1");
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // Only a TYPE of exactly "V" yields a view; any other value yields a table. The child
            // name is column 0, right-trimmed and then encoded.
            string type = row["TYPE"].ToString();
            switch (type)
            {
                case "V":
                    return new DB2.Trl.View.ViewTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                default:
                    return new DB2.Trl.Table.TableTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
            }
        }
    }
}
