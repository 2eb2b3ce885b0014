/*
 * Builds the "Information" view for a cloud database object. Show returns a new property-view
 * control bound to this instance, with a clock warning for snapshots. Reading Data calls
 * GetObjectInfo, which queries hub_information_schema for the object's metadata, user and group
 * shares, provenance and, for snapshots, the joined schedule rows. It adds provider details, tags
 * and a key-mode label, then returns a one-row FastTable whose columns depend on the object type
 * and the server checks. GetInterval_NextRefresh and AddOrdinal turn the schedule rows into
 * readable interval and next-refresh text. GetStatusInfo can replace the snapshot status with live
 * values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using System.Globalization;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Quest.Toad.CloudDB.AppServer;
using Quest.Toad.CloudDB.Trl.SnapshotStatusUtils;
using Quest.Toad.ConnectionManager;
using Quest.Toad.CloudDB.TeamServer;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>
    /// Read-only information page for one object, with its schema, name and type taken from Parser;
    /// both the control and the row data are built on demand from the connection.
    /// </summary>
    class CloudInformationTrl : ShowTrl
    {
        public CloudInformationTrl(string trl, IConnection conn) : base(trl, conn)
        {
            Name = Global.GetString("Information");
        }

        internal static void Init()
        {

        }

        /// <summary>
        /// A fresh control is built on each call, and a previous control of the same type is
        /// disposed first. Only snapshots on a CloudDBConnection get a warning, with the type
        /// matched case-insensitively here; every other case clears the warning.
        /// </summary>
        public override Control Show(Control previous)
        {
            CloudInfoPropertyViewControl res = new CloudInfoPropertyViewControl();
            if (previous is CloudInfoPropertyViewControl pr)
                pr.Dispose();
            res.Trl = this;
            CloudDBConnection vcon = Connection as CloudDBConnection;
            if (vcon != null && Parser.Type.Equals("SNAPSHOT", System.StringComparison.InvariantCultureIgnoreCase))
            {
                res.WarningMessage = vcon.GetTimeDifference();
            }
            else
            {
                res.WarningMessage = null;
            }
            return res;
        }

      

        /// <summary>
        /// Each read of Data runs GetObjectInfo again, so every access issues all of its queries
        /// and builds a new table; callers that need the result twice should keep it.
        /// </summary>
        public override object Data
        {
            get { return GetObjectInfo(); }
        }

        /// <summary>
        /// Columns are declared first and one row of values is added last, matched by position.
        /// Hidden columns still occupy a slot, so every value array below must list a value for
        /// them. Returns a table with columns but no row when the object or its snapshot schedule
        /// is not found.
        /// </summary>
        private FastTable GetObjectInfo()
        {
            FastTable res = new FastTable();
            res.Columns.Add("Type");
            res.Columns.Add("Description");
            // Snapshots get six schedule and status columns in place of the two timestamp columns,
            // so a snapshot row has 19 base values and any other type has 15.
            if (Parser.Type == "SNAPSHOT")
            {
                res.Columns.Add("Linked to view");
                res.Columns.Add("Last successful refresh");
                res.Columns.Add("Last attempted refresh");
                res.Columns.Add("Last refresh status");
                res.Columns.Add("Next refresh");
                res.Columns.Add("Refresh interval");
            }
            else
            {
                res.Columns.Add("Created at");
                res.Columns.Add("Modified at");
            }
            res.Columns.Add("Visibility");
            res.Columns.Add("Owner");
            res.Columns.Add("Users shared with");
            res.Columns.Add("Managers");
            res.Columns.Add("Groups shared with");
            res.Columns.Add("Group managers");
            // The group columns are always added but hidden when the IsTeamServer25 check fails;
            // the group values are then "none" or "anyone" but not shown.
            if (!CloudDBConnection.IsTeamServer25(Connection, true))
            {
                FastUtil.HideColumn(res, "Groups shared with");
                FastUtil.HideColumn(res, "Group managers");
            }
            res.Columns.Add("Locked by");
            res.Columns.Add("Source database type");
            res.Columns.Add("Source server name");
            res.Columns.Add("Source Server(s)");
            // Datasets show only the combined "Source Server(s)" column, and every other type
            // shows the type and server-name pair; all three columns stay in the table either way.
            if (Parser.Type == "DATASET")
            {
                FastUtil.HideColumn(res, "Source database type");
                FastUtil.HideColumn(res, "Source server name");
            }
            else
            {
                FastUtil.HideColumn(res, "Source Server(s)");
            }

            res.Columns.Add("Tags");

            // This condition must stay identical to the one before the final row is added, because
            // the extra column and the appended value must both be present or both be absent.
            if (CloudDBConnection.IsTeamServer25(Connection, true))
            {
                if (Parser.Type == "SNAPSHOT" || Parser.Type == "VIEW" || Parser.Type == "TABLE")
                {
                    res.Columns.Add("Authentication Key");
                }
            }
            // The two placeholders are bound in order to Parser.Schema as database_name and
            // Parser.DatabaseObject as object_name; the same binding is used by every query in
            // this method.
            string infoztsql = "select visibility, public_can_manage, owner, created_at, modified_at, locked_by, locked_at, description \r\n        from hub_information_schema.hub_get_objects where database_name = ? && object_name = ?";

            // Object names beginning with an underscore are read from the hidden-objects view
            // instead, with the same column list, so the code below reads both results the same
            // way.
            if (Parser.DatabaseObject.StartsWith("_"))
            {
                infoztsql = "select visibility, public_can_manage, owner, created_at, modified_at, locked_by, locked_at, description \r\n        from hub_information_schema.hub_get_hidden_objects where database_name = ? && object_name = ?";
            }

            // Fill returns a list of tables; only the first row of the first table is used below.
            // The adapter is disposed right after filling.
            ToadDataAdapter ad1 = ((Connection)Connection).Adapter(ConnectionType.Default, infoztsql, Parser.Schema, Parser.DatabaseObject);
            var merge1 = ad1.Fill();
            ad1.Dispose();
            // An unknown object yields the empty table with headers only, and no share, tag or
            // schedule queries are run.
            if (merge1.Count == 0 || merge1[0].Rows.Count == 0) return res;

            List<FastTable> snapshotTimeList = null;

            if (Parser.Type == "SNAPSHOT")
            {
                // When the server lacks schedule end dates, a literal NULL is selected under the
                // same alias, so the end_at column still exists and later code can test it for
                // DBNull.
                string extra_col = CloudDBConnection.IsSupportScheduleEndDate(Connection) ? "e.end_at" : "NULL";

                // The LEFT JOIN gives one row per schedule entry ordered by sequence, or a single
                // row with null schedule fields when the snapshot has none. Snapshot status fields
                // repeat on every row, which is why only row 0 is read for them.
                string timezsql = string.Format(@"select 
            s.linked_to_view, 
            s.last_refresh, 
            s.last_executed,
            s.status,
            s.status_reason,
            e.repeat_quantity,
            e.repeat_time_unit,
            e.start_at,
            {0} as end_at,
            e.refresh_type
         
            FROM hub_information_schema.hub_get_snapshots s
            LEFT JOIN hub_information_schema.hub_get_snapshot_schedule e
                     ON  s.database_name = e.database_name
                    AND  s.snapshot_name = e.snapshot_name
            WHERE s.database_name = ? && s.snapshot_name = ?
            order by sequence", extra_col);

                using (ToadDataAdapter ad2 = ((Connection)Connection).Adapter(ConnectionType.Default, timezsql, Parser.Schema, Parser.DatabaseObject))
                {
                    snapshotTimeList = ad2.Fill();
                }

                // A snapshot missing from hub_get_snapshots returns the header-only table, just
                // like an object missing from the object query.
                if (snapshotTimeList.Count == 0 || snapshotTimeList[0].Rows.Count == 0) return res;
            }

            // A second parser is built from this instance with Extra cleared and resolved through
            // TrlScheme. If the result is not an ITrlProviderType, the dictionary stays empty and
            // the provider type and server values end up null.
            TrlParser parser = new TrlParser(this);
            parser.Extra = null;
            ITrlProviderType trlProv = TrlScheme.CreateTrl(parser.Trl, Connection) as ITrlProviderType;
            Dictionary<string, string> providerdescrdic = new Dictionary<string, string>();
            if (trlProv != null)
            {
                // ProviderInfo is read as lines of key/value text. For example, "Host = db1"
                // becomes key "host" with value "db1", and blank lines are dropped.
                string[] splitarr = trlProv.ProviderInfo.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string splitrow in splitarr)
                {
                    string[] splitsec = splitrow.Split(new char[] { '=', ':' });
                    if (splitsec.Length == 2)
                    {
                        // Keys are trimmed and lowercased, so "Server", "SERVER" and "server" all
                        // land on one entry.
                        string mykey = splitsec[0].Trim().ToLower();
                        if (providerdescrdic.ContainsKey(mykey))
                        {
                            // Repeated keys are joined in order: "server=a" followed by "server=b"
                            // gives "a, b".
                            providerdescrdic[mykey] = string.Format("{0}, {1}", providerdescrdic[mykey], splitsec[1].Trim());
                        }
                        else
                        {
                            providerdescrdic.Add(mykey, splitsec[1].Trim());
                        }
                    }
                }

                // The type falls back to ProviderType. The server falls back to the uri value,
                // then the host value, then an empty string, so both keys exist whenever a
                // provider was found.
                if (!providerdescrdic.Keys.Contains("type"))
                {
                    providerdescrdic.Add("type", trlProv.ProviderType);
                }
                if (!providerdescrdic.Keys.Contains("server"))
                {
                    if (providerdescrdic.Keys.Contains("uri"))
                    {
                        providerdescrdic.Add("server", providerdescrdic["uri"]);
                    }
                    else if (providerdescrdic.Keys.Contains("host"))
                    {
                        providerdescrdic.Add("server", providerdescrdic["host"]);
                    }
                    else
                    {
                        providerdescrdic.Add("server",string.Empty);
                    }
                }
            }

            // olaText stays null unless the provider also implements ITrlObjectLevelKey with
            // UseOLA set. It then labels which key dictionaries have entries: both, shared only,
            // private only, or neither.
            ITrlObjectLevelKey trlobjkey2 = trlProv as ITrlObjectLevelKey;
            string olaText = null;
            if (trlobjkey2 != null && trlobjkey2.UseOLA)
            {
                if (trlobjkey2.SharedOLAKeysToUpdate.Keys.Count > 0
                    && trlobjkey2.PrivateOLAKeysToUpdate.Keys.Count > 0)
                {
                    olaText = Global.GetString("Both");
                }


                else if (trlobjkey2.SharedOLAKeysToUpdate.Keys.Count > 0)
                {
                    olaText = Global.GetString("Shared");
                }
                else if (trlobjkey2.PrivateOLAKeysToUpdate.Keys.Count > 0)
                {
                    olaText = Global.GetString("Private");
                }
                else
                {
                    olaText = Global.GetString("Not set");
                }
            }



            // Every user the object is shared with goes into us, and those whose can_manage flag
            // is true also go into us_can_man, so the manager list is always a subset of the
            // shared list.
            List<string> us = new List<string>();
            List<string> us_can_man = new List<string>();
            using (IDataReader rd = ((Connection)Connection).Query(ConnectionType.Default, "select X.username, Y.can_manage from hub_information_schema.hub_get_all_users X inner join hub_information_schema.hub_get_object_shares Y where Y.database_name = ? && Y.object_name = ? && X.username = Y.shared_with", Parser.Schema, Parser.DatabaseObject))
            {
                while (rd.Read())
                {
                    us.Add(rd.GetString(0));

                    if (rd.GetBoolean(1))
                    {
                        us_can_man.Add(rd.GetString(0));
                    }
                }
            }

            List<string> groups = new List<string>();
            List<string> groups_can_man = new List<string>();

            // Group shares are read only when the IsTeamServer25 check passes, and groups are
            // listed by their full name rather than the group name used in the join.
            if (CloudDBConnection.IsTeamServer25(Connection, true))
            {
                using (IDataReader grouprd = ((Connection)Connection).Query(ConnectionType.Default, "SELECT hub_get_groups.fullname, hub_get_object_groups.can_manage FROM hub_information_schema.hub_get_object_groups hub_get_object_groups INNER JOIN hub_information_schema.hub_get_groups hub_get_groups ON (hub_get_object_groups.shared_with = hub_get_groups.groupname)WHERE (hub_get_object_groups.database_name = ?) AND (hub_get_object_groups.object_name = ?)", Parser.Schema, Parser.DatabaseObject))
                {
                    while (grouprd.Read())
                    {
                        groups.Add(grouprd.GetString(0));
                        if (grouprd.GetBoolean(1))
                        {
                            groups_can_man.Add(grouprd.GetString(0));
                        }
                    }
                }
            }

            List<string> tags_res = new List<string>();

            // Tags are fetched unless the IsTeamServer21 check holds; a provider that does not
            // implement ITrlTags leaves the list empty, which shows as "none".
            if (!CloudDBConnection.IsTeamServer21(Connection, false))
            {
                TrlParser parser2 = new TrlParser(this);
                parser2.Extra = null;
                ITrlTags tags = TrlScheme.CreateTrl(parser2.Trl, Connection) as ITrlTags;
                if (tags != null)
                {
                    tags_res = new List<string>(tags.Tags);
                }
            }

            object[] resobject = null;
            // Visibility, owner, lock and description all come from the first row of the object
            // query.
            string visstr = merge1[0].Rows[0]["visibility"].ToString();
            // Only the text "0" counts as false; any other value, including an empty value,
            // becomes "TRUE".
            string man = merge1[0].Rows[0]["public_can_manage"].ToString().Equals("0") ? "FALSE" : "TRUE";

            string class_us = "none";
            string man_us = "none";
            string class_us_group = "none";
            string man_us_group = "none";

            // PUBLIC visibility, compared case-insensitively, makes both the user and group share
            // columns read "anyone" regardless of the share rows; otherwise the names are
            // comma-joined, or "none" when the list is empty.
            if (visstr.Equals("PUBLIC", StringComparison.CurrentCultureIgnoreCase))
            {
                class_us_group = class_us = "anyone";
            }
            else
            {
                class_us = us.Count == 0 ? "none" : string.Join(", ", us.ToArray());
                class_us_group = groups.Count == 0 ? "none" : string.Join(", ", groups.ToArray());
            }

            // Public management likewise overrides both manager lists with "anyone".
            if (man.Equals("TRUE"))
            {
                man_us_group = man_us = "anyone";
            }
            else
            {
                man_us = us_can_man.Count == 0 ? "none" : string.Join(", ", us_can_man.ToArray());
                man_us_group = groups_can_man.Count == 0 ? "none" : string.Join(", ", groups_can_man.ToArray());
            }

            //get the source server name:
            string source_server_name = null;
            // Provenance is read only when the IsTeamServer30 check passes. If several rows come
            // back, the last one read wins; with no rows the value stays null.
            if (CloudDBConnection.IsTeamServer30(Connection, true))
            {
                using (IDataReader rd = ((Connection)Connection).Query(ConnectionType.Default, "select X.data_source from hub_information_schema.hub_get_object_provenance X where X.database_name = ? AND X.object_name = ?", Parser.Schema, Parser.DatabaseObject))
                {
                    while (rd.Read())
                    {
                        // GetString on a null data_source would throw, so this column is expected
                        // to be filled for each provenance row.
                        source_server_name = rd.GetString(0);
                    }
                }
            }

            if (Parser.Type == "SNAPSHOT")
            {
                string interval = "none";
                string nextRefresh = "none";

                // The server's own clock is used so that the next refresh is judged in the
                // server's time. The local clock is kept only when the query returns no row or a
                // null.
                DateTime servNow = DateTime.Now;
                using (IDataReader rd = Connection.Query(ConnectionType.Warehouse, "select Now()"))
                {
                    if (rd.Read() && !rd.IsDBNull(0))
                    {
                        servNow = rd.GetDateTime(0);
                    }
                }

                // These defaults come from the joined snapshot row and are used unless the live
                // status call below replaces them.
                string art_status = snapshotTimeList[0].Rows[0]["status"].ToString();
                string art_status_reason = snapshotTimeList[0].Rows[0]["status_reason"].ToString();
                string art_last_refresh = snapshotTimeList[0].Rows[0]["last_refresh"].ToString();

                //Get interval and next refresh
                GetInterval_NextRefresh(snapshotTimeList, servNow, out interval, out nextRefresh);

                // When the IsTeamServer27 check passes, status, reason, last refresh and next
                // refresh are all overwritten by GetStatusInfo, while the interval text from the
                // schedule rows is kept. On failure the four values become "Fetching status
                // failed".
                if (CloudDBConnection.IsTeamServer27(Connection, true))
                {
                    GetStatusInfo((Connection)Connection, Parser.Schema, Parser.DatabaseObject, out art_status, out art_status_reason, out art_last_refresh, out nextRefresh);
                }

                // Values follow the snapshot column order exactly. Locked-by reads "no one" when
                // empty, or otherwise "user at time", and status and reason are shown as "status.
                // reason".
                resobject = new object[]{
                    Parser.Type,
                    merge1[0].Rows[0]["description"],
                    snapshotTimeList[0].Rows[0]["linked_to_view"],
                    art_last_refresh,
                    snapshotTimeList[0].Rows[0]["last_executed"].ToString(),
                    string.Format("{0}. {1}", art_status, art_status_reason),
                    nextRefresh,
                    interval,
                    visstr,
                    merge1[0].Rows[0]["owner"],
                    class_us,
                    man_us,
                    class_us_group,
                    man_us_group,
                    string.IsNullOrEmpty(merge1[0].Rows[0]["locked_by"].ToString()) ? "no one" : merge1[0].Rows[0]["locked_by"].ToString() + " at " + merge1[0].Rows[0]["locked_at"].ToString(),
                    providerdescrdic.ContainsKey("type") ? providerdescrdic["type"] : null,
                    providerdescrdic.ContainsKey("server") ? providerdescrdic["server"] : null,
                    source_server_name,
                    tags_res.Count == 0 ? "none" : string.Join(", ", tags_res)

                };
            }
            else
            {
                // The non-snapshot row has the created and modified timestamps in the two
                // schedule-free slots, and the remaining values are in the same order as the
                // snapshot row.
                resobject = new object[]{
                    Parser.Type,
                    merge1[0].Rows[0]["description"],
                    merge1[0].Rows[0]["created_at"].ToString(),
                    merge1[0].Rows[0]["modified_at"].ToString(),
                    visstr,
                    merge1[0].Rows[0]["owner"],
                    class_us,
                    man_us,
                    class_us_group,
                    man_us_group,
                    string.IsNullOrEmpty(merge1[0].Rows[0]["locked_by"].ToString()) ? "no one" : merge1[0].Rows[0]["locked_by"].ToString() + " at " + merge1[0].Rows[0]["locked_at"].ToString(),
                    providerdescrdic.ContainsKey("type") ? providerdescrdic["type"] : null,
                    providerdescrdic.ContainsKey("server") ? providerdescrdic["server"] : null,
                    source_server_name,
                    tags_res.Count == 0 ? "none" : string.Join(", ", tags_res)

                };


            }
            // The same condition that added the "Authentication Key" column decides whether
            // olaText is appended, which keeps the value count equal to the column count.
            if (CloudDBConnection.IsTeamServer25(Connection, true))
            {
                if (Parser.Type == "SNAPSHOT" || Parser.Type == "VIEW" || Parser.Type == "TABLE")
                {
                    // Array.Resize copies into a new array one slot longer, and the label,
                    // possibly null, goes into the last slot.
                    Array.Resize(ref resobject, resobject.Length + 1);
                    resobject[resobject.Length - 1] = olaText;


                }
            }

            // Exactly one row is added, so the returned table holds either zero rows or one row.
            res.AddRowAccepted(resobject);

            return res;


        }

        /// <summary>
        /// Fetches snapshot status over HTTPS from the app server instead of SQL. All four outputs
        /// start as "Fetching status failed", and any exception is swallowed. A failure partway
        /// keeps whatever was assigned before it, so, for example, status can be real while both
        /// refresh values keep the failure text.
        /// </summary>
        public static void GetStatusInfo_Old(Connection conn, string schema, string name, out string status, out string status_reason
            , out string last_refresh, out string next_refresh)
        {
            HttpWebRequest request = null;
            status = "Fetching status failed";
            status_reason = "Fetching status failed";
            last_refresh = "Fetching status failed";
            next_refresh = "Fetching status failed";

            try
            {
                // The validation callback is added to the process-wide ServicePointManager
                // delegate for the length of the call, so other requests made meanwhile also pass
                // through it.
                ServicePointManager.ServerCertificateValidationCallback = (ServicePointManager.ServerCertificateValidationCallback
                    + new RemoteCertificateValidationCallback(AppServerCertificateValidationCallback));

                // Host and port come from the connection's TeamServerConnectMediator options, and
                // the schema and object name are wrapped in backticks inside the path.
                request = (HttpWebRequest)WebRequest.Create(string.Format("https://{0}:{1}/rallerex/v1/artifacts/`{2}`.`{3}`/status",
                    ((TeamServerConnectMediator)conn.ConnectOptions).HostName, ((TeamServerConnectMediator)conn.ConnectOptions).AppServerPort, schema, name));

                if (request == null)
                {
                    return;
                }

               
                request.Method = "GET";
                request.ContentLength = 0;

                // The password is stored encrypted and is decrypted only to build the request
                // header.
                string username = conn.ConnectOptions.UserName;
                string password = Encryption.Decrypt(conn.ConnectOptions.Password);

                // Only when both username and password are empty are the current Windows network
                // credentials used; otherwise a Basic header is built, even if one of the two is
                // empty.
                if (string.IsNullOrEmpty(username) && string.IsNullOrEmpty(password))
                {
                    request.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
                else
                {
                    // For example, user "u" and password "p" give the header value "Basic dTpw".
                    string cred = username + ":" + password;
                    cred = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(cred));
                    request.Headers["Authorization"] = "Basic " + cred;
                }

                // The timeout comes from the global settings and applies to the whole GetResponse
                // call; a timeout raises an exception that ends in the catch block.
                request.Timeout = Global.Settings.RallerexRequestTimeout;

                JObject resJson = null;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    {
                        // Dates in the JSON are parsed as DateTimeOffset, so the checks below can
                        // tell real timestamps apart from other values such as text.
                        resJson = JsonConvert.DeserializeObject<JObject>(sr.ReadToEnd(),
                            new JsonSerializerSettings()
                            {
                                DateFormatHandling = DateFormatHandling.IsoDateFormat
                                ,
                                DateParseHandling = DateParseHandling.DateTimeOffset
                                ,
                                DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind
                            }
                            );
                    }
                }

                // A missing key or null value here throws, and the outputs not yet assigned keep
                // the failure text.
                status = ((JValue)resJson["status"]).Value.ToString();
                status_reason = ((JValue)resJson["status_reason"]).Value.ToString();

                // A parsed timestamp is shown through its DateTime part, which is the clock time
                // as sent, with the offset dropped. Any other value is shown as its plain text.
                if (((JValue)resJson["last_refresh"]).Value is DateTimeOffset)
                {
                    last_refresh = ((DateTimeOffset)((JValue)resJson["last_refresh"]).Value).DateTime.ToString();
                }
                else
                {
                    last_refresh = ((JValue)resJson["last_refresh"]).Value.ToString();
                }

                if (((JValue)resJson["next_refresh"]).Value is DateTimeOffset)
                {
                    next_refresh = ((DateTimeOffset)((JValue)resJson["next_refresh"]).Value).DateTime.ToString();
                }
                else
                {
                    next_refresh = ((JValue)resJson["next_refresh"]).Value.ToString();
                }



            }
            catch
            {

            }
            finally
            {

                // Removing a new delegate instance works because delegates to the same static
                // method compare equal, so this undoes exactly the addition made above.
                request = null;
                ServicePointManager.ServerCertificateValidationCallback = (ServicePointManager.ServerCertificateValidationCallback
                    - new RemoteCertificateValidationCallback(AppServerCertificateValidationCallback));
            }
        }

        /// <summary>
        /// Gets live snapshot status through SnapshotStatusHelper, which fills an ArtifactStatus
        /// that is then copied into the four outputs. The helper is handed this instance's
        /// Connection property.
        /// </summary>
        private void GetStatusInfo(Connection conn, string schema, string name, out string status, out string status_reason
            , out string last_refresh, out string next_refresh)
        {
            // Outputs must be assigned before the try block, because out parameters have to be set
            // on every path.
            status = "Fetching status failed";
            status_reason = "Fetching status failed";
            last_refresh = "Fetching status failed";
            next_refresh = "Fetching status failed";

            try
            {
                SnapshotStatusHelper helper = new SnapshotStatusHelper(schema, name);
                ArtifactStatus artifactStatus = new ArtifactStatus();
                helper.DealWithSnapshot(Connection, artifactStatus);
                status = artifactStatus.Status;
                status_reason = artifactStatus.StatusReason;
                last_refresh = artifactStatus.LastRefresh;
                next_refresh = artifactStatus.NextRefresh;

            }
            catch
            {
                // Reassigning all four on failure keeps a value copied before the exception from
                // being mixed with failure text.
                status = "Fetching status failed";
                status_reason = "Fetching status failed";
                last_refresh = "Fetching status failed";
                next_refresh = "Fetching status failed";
            }
        }

        /// <summary>
        /// Used by the HTTP status call above; the decision itself is made by
        /// CertificateValidation.
        /// </summary>
        protected static bool AppServerCertificateValidationCallback(
                                                        object sender,
                                                        X509Certificate certificate,
                                                        X509Chain chain,
                                                        SslPolicyErrors sslPolicyErrors)
        {
            return CertificateValidation.IsAppServerCertificateValidation(sender, certificate, chain, sslPolicyErrors);
        }

        /// <summary>
        /// Turns the joined schedule rows into interval and next-refresh text, measured against
        /// servNow. A single non-DYNAMIC row is treated as a one-off or absent schedule. Otherwise
        /// every recurring row must share one time unit, the interval text is built from that unit,
        /// and the next refresh is the earliest future time among all rows. Either output stays
        /// "Unknown" when it cannot be worked out.
        /// </summary>
        public static void GetInterval_NextRefresh(List<FastTable> snapshotTimeList, DateTime servNow, out string interval, out string nextRefresh)
        {
            interval = "Unknown";
            nextRefresh = "Unknown";

            // An empty schedule table gives "No Schedule" and "None" without reading any columns.
            if (snapshotTimeList[0].Rows.Count == 0)
            {
                interval = "No Schedule";
                nextRefresh = "None";
                return;
            }

            // A snapshot with no schedule comes back as one row with a null refresh_type, which is
            // not DYNAMIC, so it takes this path and reports "No Schedule".
            if (snapshotTimeList[0].Rows.Count == 1 && !snapshotTimeList[0].Rows[0]["refresh_type"].ToString().StartsWith("DYNAMIC"))
            {
                // Only a STATIC_LATER start still in the future counts as a next refresh; the
                // start_at text is parsed only in that case, because the && stops evaluation
                // first.
                if (snapshotTimeList[0].Rows[0]["refresh_type"].Equals("STATIC_LATER")
                    && DateTime.Parse(snapshotTimeList[0].Rows[0]["start_at"].ToString()) > servNow)
                {
                    nextRefresh = snapshotTimeList[0].Rows[0]["start_at"].ToString();
                }
                else
                {
                    nextRefresh = "None";
                }

                // An end date already passed forces "None", even for a pending STATIC_LATER start;
                // a missing end_at column or a null end date skips this test.
                if (snapshotTimeList[0].Columns.Contains("end_at")
                    && snapshotTimeList[0].Rows[0]["end_at"] != null
                    && !(snapshotTimeList[0].Rows[0]["end_at"] is DBNull)
                    && DateTime.Parse(snapshotTimeList[0].Rows[0]["end_at"].ToString()) < servNow)
                {
                    nextRefresh = "None";
                }

                interval = "No Schedule";
                return;
            }

            // Collects the start times of recurring rows, ignoring STATIC_LATER and STATIC_NOW
            // rows. The quantity and the end date are taken from the last recurring row that has
            // them, and maxdaystart keeps the largest day of the month seen.
            List<DateTime> starts = new List<DateTime>();
            DateTime? end = null;

            int interval_value = -1;
            int maxdaystart = -1;
            string interval_unit = null;
            foreach (FastRow row in snapshotTimeList[0].Rows)
            {
                if (!row["refresh_type"].Equals("STATIC_LATER") && !row["refresh_type"].Equals("STATIC_NOW"))
                {
                    // Units that differ between rows, such as one DAY row and one WEEK row, end
                    // the method at once with both outputs left as "Unknown".
                    if (interval_unit == null)
                    {
                        interval_unit = row["repeat_time_unit"].ToString();
                    }
                    else if (interval_unit != row["repeat_time_unit"].ToString())
                    {
                        return;
                    }

                    interval_value = int.Parse(row["repeat_quantity"].ToString());

                    // A direct cast is used here, so a recurring row needs a real DateTime in
                    // start_at.
                    DateTime start = (DateTime)row["start_at"];
                    int day = start.Day;

                    starts.Add(start);

                    if (maxdaystart < day)
                    {
                        maxdaystart = day;
                    }

                    // A null end date turns into empty text and is skipped, so only a filled
                    // end_at replaces the stored end.
                    if (row.Table.Columns.Contains("end_at")
                        && !string.IsNullOrEmpty(row["end_at"].ToString()))
                    {
                        end = (DateTime)row["end_at"];
                    }
                }
            }

            // A passed end date wins over any interval text: for example, an end of yesterday
            // gives "Expired by <that date>" and "Never", and the next-refresh loop is not run.
            if (end.HasValue && end.Value < servNow)
            {
                interval = "Expired by " + end.Value.ToString();
                nextRefresh = "Never";
                return;
            }


            // All interval texts use the time of the first start only. For example, DAY with
            // quantity 2 starting at 08:30 gives "Every 2 days at" followed by 08:30 in the
            // current culture's short time format.
            if (interval_unit != null)
            {
                switch (interval_unit)
                {
                    case "DAY":
                        if (interval_value == 1)
                        {
                            interval = string.Format("Every day at {0}", starts[0].ToShortTimeString());
                        }
                        else
                        {
                            interval = string.Format("Every {0} days at {1}", interval_value, starts[0].ToShortTimeString());
                        }
                        break;
                    case "WEEK":
                        // Each recurring row adds its weekday, in row order, so starts on a Monday
                        // and a Thursday with quantity 1 read "Every week at <time> on Monday,
                        // Thursday".
                        List<DayOfWeek> dayOfWeeks = new List<DayOfWeek>();
                        foreach (DateTime weekStart in starts)
                        {
                            dayOfWeeks.Add(weekStart.DayOfWeek);
                        }

                        StringBuilder sb_interval = new StringBuilder();
                        if (interval_value == 1)
                        {
                            sb_interval.AppendFormat("Every week at {0} on ", starts[0].ToShortTimeString());
                        }
                        else
                        {
                            sb_interval.AppendFormat("Every {0} weeks at {1} on ", interval_value, starts[0].ToShortTimeString());
                        }
                        bool first = true;
                        foreach (DayOfWeek weekDay in dayOfWeeks)
                        {
                            if (first)
                                first = false;
                            else
                                sb_interval.Append(", ");

                            sb_interval.AppendFormat("{0}", weekDay);
                        }
                        interval = sb_interval.ToString();
                        break;
                    // Several starts with a quantity of 12 are shown as a list of months. For
                    // example, starts on January 15 and July 15 give "Every January, July on the
                    // 15th at <time>". Otherwise the day shown is maxdaystart.
                    case "MONTH":
                        if (starts.Count > 1 && interval_value == 12)
                        {
                            List<int> months = new List<int>();
                            foreach (DateTime dt in starts)
                            {
                                months.Add(dt.Month);
                            }

                            var sb_interval_mo = new StringBuilder();
                            sb_interval_mo.AppendFormat("Every ", interval_value);
                            bool first_month = true;
                            foreach (int month in months)
                            {
                                if (first_month)
                                    first_month = false;
                                else
                                    sb_interval_mo.Append(", ");

                                sb_interval_mo.AppendFormat("{0}", DateTimeFormatInfo.CurrentInfo.GetMonthName(month));
                            }
                            sb_interval_mo.AppendFormat(" on the {0} at {1}", AddOrdinal(maxdaystart), starts[0].ToShortTimeString());
                            interval = sb_interval_mo.ToString();
                        }
                        else if(interval_value == 1)
                        {
                            // With one start, for example the 3rd of the month, quantity 1 gives
                            // "Every month on the 3rd at <time>".
                            interval = string.Format("Every month on the {0} at {1}", AddOrdinal(maxdaystart), starts[0].ToShortTimeString());
                        }
                        else
                        {
                            interval = string.Format("Every {0} months on the {1} at {2}", interval_value, AddOrdinal(maxdaystart), starts[0].ToShortTimeString());
                        }
                        break;
                    // Month names come from the current culture and follow the row order; the day
                    // shown is again the largest day seen.
                    case "YEAR":
                        List<int> monthsyr = new List<int>();
                        foreach (DateTime dt in starts)
                        {
                            monthsyr.Add(dt.Month);
                        }

                        var sb_interval_mo2 = new StringBuilder();
                        if (interval_value == 1)
                        {
                            sb_interval_mo2.Append("Every year on ");
                        }
                        else
                        {
                            sb_interval_mo2.AppendFormat("Every {0} years on ", interval_value);
                        }

                        bool first_year_month = true;
                        foreach (int yearMonth in monthsyr)
                        {
                            if (first_year_month)
                                first_year_month = false;
                            else
                                sb_interval_mo2.Append(", ");

                            sb_interval_mo2.AppendFormat("{0}", DateTimeFormatInfo.CurrentInfo.GetMonthName(yearMonth));
                        }
                        sb_interval_mo2.AppendFormat(" on the {0} at {1}", AddOrdinal(maxdaystart), starts[0].ToShortTimeString());
                        interval = sb_interval_mo2.ToString();
                        break;
                    // For HOUR and MINUTE the short time of the first start is kept as an anchor,
                    // for example "Every 15 minutes at <time>".
                    case "HOUR":
                        if (interval_value == 1)
                        {
                            interval = string.Format("Every hour at {0}", starts[0].ToShortTimeString());
                        }
                        else
                        {
                            interval = string.Format("Every {0} hours at {1}", interval_value, starts[0].ToShortTimeString());
                        }
                        break;
                    case "MINUTE":
                        if (interval_value == 1)
                        {
                            interval = string.Format("Every minute at {0}", starts[0].ToShortTimeString());
                        }
                        else
                        {
                            interval = string.Format("Every {0} minutes at {1}", interval_value, starts[0].ToShortTimeString());
                        }
                        break;
                }
            }

            // DateTime.MaxValue marks that no candidate has been found yet; each row can only
            // lower it, so the earliest future time across all rows wins.
            DateTime nextRf = DateTime.MaxValue;
            foreach (FastRow row in snapshotTimeList[0].Rows)
            {
                // A STATIC_LATER row becomes the candidate only when its start is in the future
                // and earlier than the current best; any other static row adds nothing.
                if (row["refresh_type"].Equals("STATIC_LATER")
                    && nextRf > DateTime.Parse(row["start_at"].ToString())
                    && DateTime.Parse(row["start_at"].ToString()) > servNow)
                {
                    nextRf = (DateTime)row["start_at"];
                    continue;
                }
                else if (row["refresh_type"].Equals("STATIC_LATER")
                    || row["refresh_type"].Equals("STATIC_NOW"))
                {
                    continue;
                }

                // From here on the row is recurring and its next occurrence after servNow is
                // computed from its start, unit and quantity.
                DateTime r_start = (DateTime)row["start_at"];
                string r_interval_unit = (row["repeat_time_unit"]).ToString();

                // A quantity that is not a number skips the row, so it never lowers the candidate.
                int r_interval_value = -9999;
                if (!int.TryParse(row["repeat_quantity"].ToString(), out r_interval_value))
                {
                    continue;
                }

                // Fixed-length units become a TimeSpan, where WEEK is seven days per unit. MONTH
                // is handled by calendar arithmetic because months differ in length.
                TimeSpan interval_span = new TimeSpan();
                bool month_extra = false;
                switch (r_interval_unit)
                {
                    case "DAY":
                        interval_span = new TimeSpan(r_interval_value, 0, 0, 0);
                        break;
                    case "HOUR":
                        interval_span = new TimeSpan(0, r_interval_value, 0, 0);
                        break;
                    case "MINUTE":
                        interval_span = new TimeSpan(0, 0, r_interval_value, 0);
                        break;
                    case "MONTH":
                        month_extra = true;
                        break;
                    case "WEEK":
                        interval_span = new TimeSpan(7 * r_interval_value, 0, 0, 0);
                        break;
                    // Any other unit, YEAR included, replaces the interval text with "Unsupported
                    // interval <unit>" and adds no candidate.
                    default:
                        interval = "Unsupported interval " + r_interval_unit;
                        continue;
                }

                // A start still in the future is its own next occurrence and is left unchanged by
                // both branches.
                DateTime now = servNow;

                DateTime nextStart = r_start;
                if (month_extra)
                {
                    // Each step adds a multiple of the quantity to the original start rather than
                    // to the last result. So a January 31 monthly start gives the last day of
                    // February and then March 31, not March 28. The loop stops as soon as the date
                    // is no longer before now.
                    int intervalmonth = 1;
                    while (nextStart < now)
                    {
                        nextStart = r_start.AddMonths(r_interval_value * intervalmonth);
                        intervalmonth++;
                    }
                }
                else
                {
                    // The occurrence always lands strictly after now. For example, start 08:00,
                    // span 1 hour and now 10:30 give a difference of 2.5 hours, so multi is 2 and
                    // the next start is 11:00. A now of exactly 10:00 also gives 11:00.
                    if (now.Ticks > nextStart.Ticks)
                    {
                        long multi = (now.Ticks - nextStart.Ticks) / interval_span.Ticks;
                        nextStart = nextStart.AddTicks(interval_span.Ticks * (multi + 1));
                    }
                }

                if (nextRf > nextStart)
                {
                    nextRf = nextStart;
                }
            }

            // With no candidate found, nextRefresh keeps "Unknown" from the start of the method.
            if (nextRf != DateTime.MaxValue)
            {
                nextRefresh = nextRf.ToString();
            }
        }

        /// <summary>
        /// Adds an English ordinal suffix, for example 1 to "1st", 22 to "22nd", 23 to "23rd", 11
        /// to "11th" and 112 to "112th". Zero and negative numbers are returned without a suffix.
        /// </summary>
        private static string AddOrdinal(int num)
        {
            if (num <= 0) return num.ToString();

            // Endings 11 to 13 must be checked before the last digit, or 11 would become "11st".
            switch (num % 100)
            {
                case 11:
                case 12:
                case 13:
                    return num.ToString() + "th";
            }

            switch (num % 10)
            {
                case 1:
                    return num.ToString() + "st";
                case 2:
                    return num.ToString() + "nd";
                case 3:
                    return num.ToString() + "rd";
                default:
                    return num.ToString() + "th";
            }
        }

        /// <summary>
        /// Computes a next refresh from the first row's interval_value, interval_field and starts
        /// columns, using the local clock. When any of these is null, it falls back to execute_at,
        /// and then to "none".
        /// </summary>
        private string GetNextRefresh(List<FastTable> snapshotTimeList)
        {
            string nr = "none";


            if (!(snapshotTimeList[0].Rows[0]["interval_value"] is DBNull)
                && !(snapshotTimeList[0].Rows[0]["interval_field"] is DBNull)
                && !(snapshotTimeList[0].Rows[0]["starts"] is DBNull))
            {

                DateTime nextStart = (DateTime)snapshotTimeList[0].Rows[0]["starts"];
                string interval = snapshotTimeList[0].Rows[0]["interval_field"].ToString();
                int interval_i = int.Parse(snapshotTimeList[0].Rows[0]["interval_value"].ToString());
                TimeSpan interval_span = new TimeSpan();
                bool month_extra = false;
                // The units map to spans as in GetInterval_NextRefresh, with MONTH handled by
                // calendar steps; an unknown unit returns the "Unsupported interval" text
                // immediately.
                switch (interval)
                {
                    case "DAY":
                        interval_span = new TimeSpan(interval_i, 0, 0, 0);
                        break;
                    case "HOUR":
                        interval_span = new TimeSpan(0, interval_i, 0, 0);
                        break;
                    case "MINUTE":
                        interval_span = new TimeSpan(0, 0, interval_i, 0);
                        break;
                    case "MONTH":
                        month_extra = true;
                        break;
                    case "WEEK":
                        interval_span = new TimeSpan(7 * interval_i, 0, 0, 0);
                        break;
                    default:
                        return string.Format("Unsupported interval {0}", interval);
                }

                DateTime now = DateTime.Now;
                if (month_extra)
                {
                    // Here each step adds the quantity to the previous result, so a day clamped at
                    // the end of a short month stays clamped in the months after it.
                    while (nextStart < now)
                    {
                        nextStart = nextStart.AddMonths(interval_i);
                    }
                }
                else
                {
                    // Same tick arithmetic as above: the result is the first occurrence strictly
                    // after now, while a start still in the future is kept as is.
                    if (now.Ticks > nextStart.Ticks)
                    {
                        long multi = (now.Ticks - nextStart.Ticks) / interval_span.Ticks;
                        nextStart = nextStart.AddTicks(interval_span.Ticks * (multi + 1));
                    }
                }


                nr = nextStart.ToString();
            }
            else if (!(snapshotTimeList[0].Rows[0]["execute_at"] is DBNull))
            {
                // A one-time execution time is shown as its raw text without any comparison to the
                // current time.
                nr = snapshotTimeList[0].Rows[0]["execute_at"].ToString();
            }

            // Returns "none" only when both the recurring columns and execute_at are null.
            return nr;
        }
    }
}
