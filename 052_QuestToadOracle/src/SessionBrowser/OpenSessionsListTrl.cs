/*
 * Loads the open sessions of an Oracle connection and turns them into a two-level tree, grouped by
 * program, OS user, user or machine. The constructor fixes the grouping column once, Init
 * registers the query text, and each read of OpenSessions runs the query again and rebuilds the
 * tree. The column's name goes into the ORDER BY and its position picks the value to group on, so
 * the two must stay in step.
 */
using Quest.Toad.Gui;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using System;
using System.Windows.Forms;

namespace Quest.Toad.Oracle.SessionBrowser
{
    /// <summary>
    /// Summary description for OpenSessionsListTrl.
    /// </summary>
    public sealed class OpenSessionsListTrl
    {
        OracleToadConnection currcon;

        /// <summary>
        /// Init must run before OpenSessions is read, or this Sql has no text to hand back.
        /// </summary>
        static private Quest.Toad.Db.Sql OpenSessionSql = new Sql(typeof(OpenSessionsListTrl), "OpenSessions", "Get info on open Sessions");
        /// <summary>
        /// {0} is filled with the quoted grouping column, so sessions come back sorted by group and
        /// then by logical reads, highest first; the blank ID and ParentID columns only reserve
        /// slots for the tree links set in GetOpenSessions.
        /// </summary>
        static string GetSessionsSQL = @"SELECT          /*+ sqlab */
       DISTINCT DECODE (s.osuser,
                        NULL, 'Oracle',
                        'UNKNOWN', 'Oracle',
                        s.osuser
                       ) ""OS User"",
                DECODE (s.username, NULL, 'Sys', s.username) ""User"",
                LTRIM (TO_CHAR (s.SID)) sid1, s.SID SID, s.serial# ""Serial#"",
                s.process system_id,
                NVL (s.terminal, 'UNKNOWN') Terminal,
                   DECODE (s.program,
                           NULL, 'Unknown',
                           INITCAP (s.program)
                          )
                || ' '
                || DECODE (s.module,
                           NULL, '',
                           '(' || INITCAP (s.module)
                          )
                || ')'
                || DECODE (s.action,
                           NULL, '',
                           '(' || INITCAP (s.action)
                          ) ""Program"",
                a.sql_text sql_text,
                i.block_gets + i.consistent_gets ""Logical Reads"",
                i.physical_reads ""Physical Reads"",
                i.block_changes + i.consistent_changes ""Logical Changes"",
                UPPER (s.sql_address), s.status ""Status"", s.TYPE ""Type"",
                a.hash_value, s.machine ""Machine"", 
                ' ' ID, ' ' ParentID 
           FROM SYS.v_$sqlarea a, SYS.v_$session s, SYS.v_$sess_io i
						where a.hash_value(+) = s.sql_hash_value
            AND s.SID = i.SID
            AND UPPER (s.username) NOT IN
                                        ('SYS', 'SYSTEM', 'SYSMAN', 'DBSNMP')
       ORDER BY {0}, ""Logical Reads"" DESC
";

        /// <summary>
        /// Position of the grouping column in the select list: 0 "OS User", 1 "User", 7 "Program",
        /// 16 "Machine".
        /// </summary>
        int filterTypeId;
        string filterType = string.Empty;

        public OpenSessionsListTrl(Quest.Toad.Db.Connection conn, string Type)
        {
            currcon = conn as OracleToadConnection;
            filterType = Type;
            SetFilterTypeID();

        }

        public static void Init()
        {
            // The same text is registered under both the NONDBA and DBA keys, so either lookup
            // gets the same query.
            OpenSessionSql.Add(OpenSessionsListTrl.GetSessionsSQL, "Oracle", "10.0", "NONDBA");
            OpenSessionSql.Add(OpenSessionsListTrl.GetSessionsSQL, "Oracle", "10.0", "DBA");

        }

        public Quest.FastData.FastTable OpenSessions
        {
            get
            {
                return GetOpenSessions();
            }
        }

        private Quest.FastData.FastTable GetOpenSessions()
        {


            // filterType is wrapped in double quotes so names with spaces, such as OS User, work
            // as column names in the ORDER BY.
            Quest.Toad.Db.ToadDataAdapter tda = currcon.Adapter(string.Format(OpenSessionSql.String(currcon, false), "\"" + filterType + "\""));
            Quest.FastData.FastTable tmpResult = new Quest.FastData.FastTable();
            tda.Fill(tmpResult);
            Quest.FastData.FastTable Result = tmpResult.Clone();
            Result.TableName = "Table";
            // IDs run from 1 in row order; group rows get ParentId 0 and each session row gets the
            // ID of the group row above it.
            int nId = 0;
            int ParentId = -1;

            string lastFilterLabel = string.Empty;
            // This relies on the ORDER BY placing equal labels next to each other; an unsorted
            // label would open a second group. Example for Program values A, A, B: group A is ID 1
            // with parent 0, the sessions are IDs 2 and 3 with parent 1, group B is ID 4, and its
            // session is ID 5 with parent 4.
            foreach (Quest.FastData.FastRow r in tmpResult.Rows)
            {
                if (r[filterTypeId].ToString() != lastFilterLabel)
                {

                    Quest.FastData.FastRow groupRow = Result.AddRowEmpty();
                    groupRow[filterTypeId] = r[filterTypeId].ToString();

                    lastFilterLabel = r[filterTypeId].ToString();
                    ParentId = 0;
                    nId++;
                    groupRow["ID"] = nId;
                    groupRow["ParentId"] = ParentId;

                    ParentId = nId;

                    nId++;
                    r["ID"] = nId;
                    r["ParentId"] = ParentId;
                    // The label is cleared on session rows so it shows only on its group row.
                    r[filterTypeId] = string.Empty;
                    Result.AddRowAccepted(r.ItemArray);
                }
                else
                {
                    nId++;
                    r["ID"] = nId;
                    r["ParentId"] = ParentId;
                    r[filterTypeId] = string.Empty;
                    Result.AddRowAccepted(r.ItemArray);

                }
            }
            return Result;


        }


        private void SetFilterTypeID()
        {
            string Type = filterType;
            switch (Type)
            {

                case "Program":
                    filterTypeId = 7;
                    break;
                case "OS User":
                    filterTypeId = 0;
                    break;
                case "User":
                    filterTypeId = 1;
                    break;
                case "Machine":
                    filterTypeId = 16;
                    break;
                // Any other value, null included, falls back to Program, and filterType is reset
                // too so the ORDER BY names a real column.
                default:
                    filterTypeId = 7;
                    filterType = "Program";
                    break;
            }

        }

    }

}
