/*
 * Looks up the original name of a recycle bin object from its recycled object name, using
 * USER_RECYCLEBIN or, for the DBA variant, dba_recyclebin. The TRL's database object is the only
 * bind value. OriginalName reads the first cell of the loaded result table, so it is only
 * meaningful after the query has run. Init registers both query variants and must run before use.
 */
using System;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

using Quest.Toad.Db;

using Quest.FastData;
using Quest.Toad.Cache;

using Quest.Toad.Oracle.Doe.Utils;

namespace Quest.Toad.Oracle.Trl.RecycleBin
{
    public sealed class RecycleBinOriginalnameTrl : SqlTrl
    {
        #region SQL
        private static readonly Sql RecycleBinOrigName = new Sql(typeof(RecycleBinOriginalnameTrl), "RecycleBinOriginalname",
            "Retrieve original name of Recycle Bin Object.");
        #endregion

        #region SQL Text
        private static String recycleBinSql =
             "select original_name from USER_RECYCLEBIN a where a.OBJECT_NAME = :f1";

         private static String recycleBinSqlDBA =
              "select original_name from dba_recyclebin a where a.OBJECT_NAME = :f1";
         #endregion

         public RecycleBinOriginalnameTrl(string uri, IConnection conn)
			: base(uri, conn)
		{
			Sql = RecycleBinOrigName;
			TrlParser trlp = new TrlParser(uri);
			// The database object is bound as is, without decoding, to :f1, which is compared with
			// OBJECT_NAME (the recycled name).
			Parameters = new object[] { trlp.DatabaseObject };
		}
        public static void Init()
        {
            RecycleBinOrigName.Add(recycleBinSqlDBA, "Oracle", "8.1", "DBA");
            RecycleBinOrigName.Add(recycleBinSql, "Oracle", "8.1", "NONDBA");
        }

        /// <summary>
        /// Returns the first column of the first row, or an empty string when the lookup found no
        /// row.
        /// </summary>
        public string OriginalName
        {
            get
            {
                if (FastTable.Rows.Count > 0)
                {
                    return FastTable.Rows[0][0].ToString();
                }
                else
                {
                    return string.Empty;
                }

            }
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
