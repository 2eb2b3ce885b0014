/*
 * Stores dropdown lists and their fixed values through hub stored procedures and reads them back
 * from hub views. Create and update both turn the list's values into one multi-row INSERT
 * statement, capped at MaxRows, and pass that text to the procedure as insert_values_sql.
 * GetValueList runs a query supplied by the caller. It turns one specific MySQL error number into
 * the service's fatal database exception and rethrows every other MySqlException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;

using MySql.Data.MySqlClient;
using RALLEREXService.DBConnector;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL
{
    public class DropdownListDAL : BaseDAL, IDropdownListDAL
    {
        private string BuildInsertValuesSql(string guid, DropdownList _list, Dictionary<string, object> parameters)
        {
            // A null list, null parameters or an empty value list yield an empty string, so the
            // procedure receives an empty insert_values_sql.
            if(parameters == null || _list == null || _list.ValueList.Count < 1)
                return string.Empty;

            int rowCount = _list.ValueList.Count;
            // MaxRows caps the row count: with 10 values and MaxRows 3 only the first 3 are
            // inserted, and MaxRows 0 gives an empty result.
            rowCount = (_list.MaxRows.HasValue)
                ? (_list.MaxRows.Value < rowCount) ? _list.MaxRows.Value : rowCount
                : rowCount;
            if (rowCount == 0)
                return string.Empty;
            
            StringBuilder strBdr = new StringBuilder("insert into hub_dropdown_list_value (parent_id, value) values ");
            // The guid and each value are escaped with MySqlHelper.EscapeString and single-quoted,
            // giving ('id', 'v1'),('id', 'v2'), with a comma after the last tuple.
            for (int index = 0; index < rowCount; index++)
                strBdr.AppendFormat(CultureInfo.CurrentCulture, "('{0}', '{1}'),", MySqlHelper.EscapeString(guid ?? string.Empty), MySqlHelper.EscapeString(_list.ValueList[index]));

            var result = strBdr.ToString();
            // This removes that final comma so the statement ends at the last tuple.
            result = result.Substring(0, result.Length -1);

            return result;
        }
        
        public List<string> GetValueList(string queryText)
        {
            try
            {
                return DBHelper.Query<string>(queryText, null);
            }
            catch(MySqlException tce)
            {
                // Only this error number becomes a TICDBException with FatalDatabaseOperation
                // status.
                if(tce.Number == 4222)
                {
                    throw new Common.Exception.TICDBException(tce.Message, Common.Exception.DBStatusCode.FatalDatabaseOperation, tce);
                }

                throw tce;
            }
        }
        
        public DropdownList GetDropdownListEntity(string key)
        {
            var sql = @"select id as ID, name as Name, query_text as QueryText, display_query_text as DisplayQueryText, 
                order_by as OrderBy, max_rows as MaxRows, created_at as CreatedAt, refreshed_at as RefreshedAt 
                from hub_get_dropdown_list where id = @key or name = @key";

            // The key is matched against both id and name, so either one finds the list; the
            // single @key value fills both places.
            return DBHelper.QueryOne<DropdownList>(sql, new {key});
        }
        
        public List<string> GetDropdownListSubValues(string id)
        {
            var sql = @"select value from hub_get_dropdown_list_value where parent_id = @id";
            return DBHelper.Query<string>(sql, new {id});
        }
        
        public void InsertValues(string guid, DropdownList _list)
        {
            if(_list == null)
                return;
            
            Dictionary<string, object> parms = new Dictionary<string, object>();
            parms.Add("id", guid);
            parms.Add("name", _list.Name);
            parms.Add("query_text", _list.QueryText);
            parms.Add("order_by", _list.OrderBy);
            parms.Add("max_rows", _list.MaxRows);
            parms.Add("display_query_text", _list.DisplayQueryText);
            // The parms argument only has to be non-null; BuildInsertValuesSql neither reads nor
            // changes it.
            parms.Add("insert_values_sql", BuildInsertValuesSql(guid, _list, parms));

            DBHelper.CallStoredProcedure("hub_dropdown_list_create", parms);
        }
        
        public void DeleteDropdownList(string name)
        {
            var paramList = new Dictionary<string, object>();
            paramList.Add("name", name);
            DBHelper.CallStoredProcedure("hub_dropdown_list_drop", paramList);
        }
        
        public void UpdateDropdownList(DropdownList list)
        {
            if(list == null)
                return;
            
            var paramList = new Dictionary<string, object>();
            paramList.Add("id", list.ID);
            paramList.Add("name", list.Name);
            paramList.Add("query_text", list.QueryText);
            paramList.Add("display_query_text", list.DisplayQueryText);
            paramList.Add("order_by", list.OrderBy);
            paramList.Add("max_rows", list.MaxRows);
            // list.ID serves as the parent id, so the rebuilt value rows belong to the list being
            // updated.
            paramList.Add("insert_values_sql", BuildInsertValuesSql(list.ID, list, paramList));

            DBHelper.CallStoredProcedure("hub_dropdown_list_update", paramList);
        }
    }
}
