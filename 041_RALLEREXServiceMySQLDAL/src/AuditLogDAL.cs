/*
 * Turns the hub's audit view into CSV text and writes new audit entries through a stored
 * procedure. GetAuditLogData builds its query, optionally limited to entries after a given time
 * and ordered newest first. It reads the rows on a connection it opens itself and returns a header
 * line plus one line per row. The shorter InsertAuditLog overload fills an entity with the current
 * user's name from UserContext and hands it to the entity overload.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using RALLEREXService.DBConnector;
using RALLEREXService.Entity.AuditLog;
using RALLEREXService.Entity.Log;
using RALLEREXService.IDAL;
using ToadBIIdentityService;

namespace RALLEREXService.MySQLDAL
{
    public class AuditLogDAL : BaseDAL, IAuditLogDAL
    {
        public AuditLogData GetAuditLogData(DateTime? after)
        {
            // The quoted aliases become the CSV header names, because the header is built from the
            // reader's column names.
            var sql = "SELECT audit_time as `Timestamp`, " +
                      "audit_event as `Event Type`, " +
                      "audit_description as `Event Description`, " +
                      "username as `User`, " +
                      "database_name as `Database` " +
                      "FROM hub_get_audit";
            if (after != null)
            {
                // The "s" format gives a sortable yyyy-MM-ddTHH:mm:ss value without a zone. The
                // comparison is strictly greater, so an entry at exactly that time is left out.
                sql += $" WHERE audit_time > '{after.Value.ToString("s")}'";
            }

            sql += " ORDER BY audit_time DESC";

            // The connection comes from Connector rather than DBHelper and asks for the external
            // port explicitly, whatever this instance's UseInternalPort says.
            using (var conn = Connector.GetOpenConnection(useInternalPort: false))
            {
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    using (var reader = cmd.ExecuteReader())
                    {
                        StringBuilder fieldsSb = new StringBuilder();
                        for (var i = 0; i < reader.FieldCount; i++)
                            fieldsSb.Append(reader.GetName(i)).Append(",");
                        // This drops the trailing comma after the last column name; the fixed
                        // select list always yields five columns here.
                        fieldsSb.Remove(fieldsSb.Length - 1, 1).Append(Environment.NewLine);

                        List<string> dataRows = new List<string>();
                        StringBuilder rowData = new StringBuilder();
                        while (reader.Read())
                        {
                            // One builder is reused for every row, and Clear keeps the previous
                            // row's values from carrying over.
                            rowData.Clear();
                            for (var i = 0; i < reader.FieldCount; i++)
                            {
                                // Format timestamp in csv-importable format yyyy-MM-dd hh:mm:ss +/-hh:mm
                                string val = i == 0 ? reader.GetDateTime(i).ToString("yyyy-MM-dd HH:mm:ss K") : reader.GetValue(i).ToString();
                                // Every value, including the formatted timestamp, goes through the
                                // shared CSV sanitiser before it is joined.
                                val = Common.Utils.SanitizeStringForCSV(val);
                                rowData.Append(val).Append(",");
                            }

                            // As with the header, the trailing comma is removed and the line ends
                            // with Environment.NewLine.
                            rowData.Remove(rowData.Length - 1, 1).Append(Environment.NewLine);
                            dataRows.Add(rowData.ToString());
                        }

                        return new AuditLogData()
                        {
                            Fields = fieldsSb.ToString(),
                            DataRows = dataRows
                        };
                    }
                }
            }
        }
        
        
        public void InsertAuditLog(AuditLogEntity entity)
        {
            var paramList = new Dictionary<string, object>();
            // @id is always sent as NULL; only the event, text, user and object fields come from
            // the entity.
            paramList.Add("@id", DBNull.Value);
            // The event is stored as the string that Name() returns for the AuditLogEvent value.
            paramList.Add("@event", entity.Event.Name());
            paramList.Add("@description", entity.Description);
            paramList.Add("@username", entity.UserName);
            paramList.Add("@database_name", entity.DatabaseName);
            paramList.Add("@object_name", entity.ObjectName);

            DBHelper.CallStoredProcedure("hub_add_audit_entry", paramList);
        }

        public void InsertAuditLog(AuditLogEvent logEvent, string databaseName, string objectName, string description)
        {
            AuditLogEntity entity = new AuditLogEntity() {
                Event = logEvent,
                Description = description,
                UserName = UserContext.Instance.UserName,
                DatabaseName =  databaseName,
                ObjectName = objectName
            };
            InsertAuditLog(entity);
        }

        public AuditLogDAL() : base()
        {
        }
    }
}
