/*
 * Supplies the property view for one index extension. The query reads its catalog row, and the
 * caption map gives localized names to four of its columns; DEFINER and REMARKS have no entry in
 * the map.
 */
using System.Collections.Generic;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.IndexExtension
{
    public sealed class IndexExtensionPropertyTrl : DB2BasePropertyListTrl
    {
        public IndexExtensionPropertyTrl(string trl, IConnection conn) : base(trl, conn)
        {
        }

        protected internal override Sql GenerateSql()
        {
            // The Sql is named after the runtime type's full name. The first marker takes the
            // extension name and the second the schema.
            return new Sql(GetType(), GetType().FullName, "Index Extension Properties",

            @"SELECT
    IESCHEMA, IENAME, KEYGENSPECIFICNAME, TEXT, DEFINER, REMARKS

FROM SYSCAT.INDEXEXTENSIONS
WHERE IENAME = ? AND IESCHEMA = ?

FOR FETCH ONLY WITH UR",
            "DB2", "8");

        }

        protected override IDictionary<string, string> GenerateColumnCaptions()
        {
            return new Dictionary<string, string>()
            {
                {"IESCHEMA", Global.GetString("Schema") },
                {"IENAME", Global.GetString("Name")},
                {"KEYGENSPECIFICNAME", Global.GetString("Key generation function specific name.")},
                {"TEXT", Global.GetString("Full statement")}
            };
        }
    }
}
