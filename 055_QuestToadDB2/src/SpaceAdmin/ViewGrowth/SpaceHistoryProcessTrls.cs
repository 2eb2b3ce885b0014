using System;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.SpaceAdmin.ViewGrowth
{
    /// <summary>
    /// Turns the nodes the space history was opened on into the tablespaces to graph: a tablespace
    /// node gives itself, a table or an index gives the tablespaces it is stored in, and any other
    /// node (the database, a list) gives all tablespaces of the database.
    /// </summary>
    public class SpaceHistoryProcessTrls
    {
        private const string sqlAllTablespaces =
            "SELECT TBSPACE, PAGESIZE, TBSPACETYPE FROM SYSCAT.TABLESPACES ORDER BY TBSPACE";

        private const string sqlTableTablespaces =
            "SELECT T.TBSPACE, T.INDEX_TBSPACE, T.LONG_TBSPACE FROM SYSCAT.TABLES T WHERE T.TABSCHEMA = ? AND T.TABNAME = ?";

        private const string sqlIndexTablespace =
            "SELECT S.TBSPACE FROM SYSCAT.INDEXES I JOIN SYSCAT.TABLESPACES S ON S.TBSPACEID = I.TBSPACEID WHERE I.INDSCHEMA = ? AND I.INDNAME = ?";

        private readonly IConnection connection;

        public SpaceHistoryProcessTrls(IConnection connection)
        {
            this.connection = connection;
        }

        /// <summary>
        /// Adds one tablespace object (partition 0) per tablespace of the nodes to the list, marked
        /// Selected. When restrictToGraphedData is false the other tablespaces of the database are
        /// added too, not selected, so they can be picked later.
        /// </summary>
        public void Process(TrlCollection trls, List<CaptureSpaceTsObject> tablespaces, bool restrictToGraphedData)
        {
            HashSet<string> wanted = new HashSet<string>(StringComparer.Ordinal);
            bool all = false;

            foreach (ITrl trl in trls)
            {
                switch (trl.Parser.Type)
                {
                    case "TABLESPACE":
                        wanted.Add(trl.Name);
                        break;
                    case "TABLE":
                        foreach (FastRow row in connection.ExecuteQuery(sqlTableTablespaces, trl.Parser.Schema, trl.Name).Rows)
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                string name = row[i] as string;
                                if (!string.IsNullOrEmpty(name))
                                    wanted.Add(name.TrimEnd());
                            }
                        }
                        break;
                    case "INDEX":
                        foreach (FastRow row in connection.ExecuteQuery(sqlIndexTablespace, trl.Parser.Schema, trl.Name).Rows)
                        {
                            wanted.Add(Convert.ToString(row[0]).TrimEnd());
                        }
                        break;
                    default:
                        all = true;
                        break;
                }
            }

            foreach (FastRow row in connection.ExecuteQuery(sqlAllTablespaces).Rows)
            {
                string name = Convert.ToString(row["TBSPACE"]).TrimEnd();
                bool selected = all || wanted.Contains(name);
                if (!selected && restrictToGraphedData)
                    continue;
                if (tablespaces.Exists(ts => ts.TablespaceName == name && ts.TablespacePartition == 0))
                    continue;

                CaptureSpaceTsObject tablespace = new CaptureSpaceTsObject();
                tablespace.Name = name;
                tablespace.TablespaceName = name;
                tablespace.TablespacePartition = 0;
                tablespace.PageSize = Convert.ToInt64(row["PAGESIZE"]);
                tablespace.Type = Convert.ToString(row["TBSPACETYPE"]).TrimEnd();
                tablespace.Selected = selected;
                tablespaces.Add(tablespace);
            }
        }
    }
}
