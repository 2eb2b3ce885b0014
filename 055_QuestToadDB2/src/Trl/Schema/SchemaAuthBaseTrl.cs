/*
 * Supplies shared column captions and authority-column names for DB2 schema privilege views.
 * Subclasses call Localize once a query has filled FastTable; it relabels the raw catalog columns
 * and runs DBUtil.ReplaceGrant over the twelve authority columns.
 */
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Schema
{
    public abstract class SchemaAuthBaseTrl : DB2BaseSqlTrl
    {
        /// <summary>
        /// Authority columns that ReplaceGrant rewrites. Every name here is also a key in
        /// localizeDictionary, so these columns get both a caption and a replaced value.
        /// </summary>
        public static readonly string[] strArray = new string[]
                                                       {
                                                           "CREATEINAUTH", 
                                                           "DROPINAUTH",
                                                           "ALTERINAUTH", 
                                                           "SELECTINAUTH", "INSERTINAUTH", "UPDATEINAUTH", 
                                                           "DELETEINAUTH", "EXECUTEINAUTH", "SCHEMAADMAUTH","ACCESSCTRLAUTH", "DATAACCESSAUTH", "LOADAUTH"
                                                       };

        /// <summary>
        /// Maps catalog column names to display captions: the three grantee, grantor and schema
        /// columns plus the twelve authority columns listed in strArray.
        /// </summary>
        public static readonly Dictionary<string, string> localizeDictionary = new Dictionary<string, string>()
        {
                   {"GRANTEE", DB2Captions.Grantee},
                   {"GRANTOR", DB2Captions.Grantor},
                   {"SCHEMA", DB2Captions.Schema},
                   {"CREATEINAUTH", DB2Captions.CreateIn}, {"DROPINAUTH", DB2Captions.DropIn}, {"ALTERINAUTH", DB2Captions.AlterIn}, {"SELECTINAUTH", DB2Captions.SelectIn}, {"INSERTINAUTH", DB2Captions.InsertIn}, {"UPDATEINAUTH", DB2Captions.UpdateIn}, {"DELETEINAUTH", DB2Captions.DeleteIn}, {"EXECUTEINAUTH", DB2Captions.ExecuteIn}, 
                   {"SCHEMAADMAUTH", DB2Captions.SchemaAdmAuth}, {"ACCESSCTRLAUTH", DB2Captions.AccessCtrlAuth}, {"DATAACCESSAUTH", DB2Captions.DataAccessCtrlAuth}, {"LOADAUTH", DB2Captions.LoadAuth}
        };

        public SchemaAuthBaseTrl(string trl, IConnection conn) : base(trl, conn)
        {
        }

        /// <summary>
        /// Must run after FastTable holds the query result. Captions are set first, then grant
        /// values are replaced in the columns named in strArray.
        /// </summary>
        protected void Localize()
        {
            SetColumnCaptions(localizeDictionary);
            DBUtil.ReplaceGrant(FastTable, strArray);
        }
    }
}
