/*
 * Lists the containers of one table space as a DataTable. For each partition number in Partitions,
 * a SNAPSHOT_CONTAINER query runs through AdminApi and its XML rows are appended. The constructor
 * uses isDov to pick one of two query and column layouts and builds the table schema from it. Each
 * read of Table clears and refills that same table when the admin DLL is usable. Each partition
 * number is passed to SetNode and also formatted into the SQL, so every row carries the partition
 * it came from.
 */
using System;
using System.Data;
using System.Xml;

using Quest.Data.DB2.Admin;

using Quest.Toad.Util;

namespace Quest.Toad.DB2Wrapper 
{
    public sealed class TSContainers
    {
        /// <summary>
        /// Names and types pair by index, and both must follow the select order of the matching
        /// query, because getContainers fills row cells by position.
        /// </summary>
        private static string[] DoeColNames = { "STRIPE_SET", "CONTAINER_NAME", "DBPARTITIONNUM",
            "CONTAINER_TYPE", "TOTAL_PAGES" };
        private static Type[] DoeColTypes = { Type.GetType("System.Int64"), 
            Type.GetType("System.String"), Type.GetType("System.Int16"),
            Type.GetType("System.Int16"), Type.GetType("System.Int64") };

        /// <summary>
        /// The Dov layout puts DBPARTITIONNUM first and keeps CONTAINER_TYPE as a string, matching
        /// the VARCHAR cast in its query. The Doe layout types it as Int16.
        /// </summary>
        private static string[] DovColNames = { "DBPARTITIONNUM", "STRIPE_SET", "CONTAINER_NAME", 
            "CONTAINER_ID", "CONTAINER_TYPE", "TOTAL_PAGES", "USABLE_PAGES", "ACCESSIBLE" };
        private static Type[] DovColTypes = { Type.GetType("System.Int16"), Type.GetType("System.Int64"),
            Type.GetType("System.String"), Type.GetType("System.Int64"), Type.GetType("System.String"),
            Type.GetType("System.Int64"), Type.GetType("System.Int64"), Type.GetType("System.String") };

        /// <summary>
        /// getContainers compares these with the layout's types to decide how each value is parsed.
        /// </summary>
        static Type typeInt16 = Type.GetType("System.Int16");
        static Type typeInt64 = Type.GetType("System.Int64");

        /// <summary>
        /// {0} receives the partition number and {1} the table space name. ORDER BY 1, 2, 3 sorts
        /// by stripe set, container name, then partition. FOR FETCH ONLY WITH UR is a read-only
        /// query with uncommitted-read isolation.
        /// </summary>
        const string TSDoeSelectStmt =
            @"with result (STRIPE_SET, CONTAINER_NAME, DBPARTITIONNUM,
                     CONTAINER_TYPE, TOTAL_PAGES) as
                    (select STRIPE_SET, CONTAINER_NAME, CAST({0} AS SMALLINT),
                            CONTAINER_TYPE, TOTAL_PAGES
                        from table(SNAPSHOT_CONTAINER('', -1)) as c
                        where c.TABLESPACE_NAME = '{1}')
          select * from result
            order by 1, 2, 3
            for fetch only with UR";

        /// <summary>
        /// Ordinal ORDER BY here sorts by partition, stripe set, then container name, because
        /// DBPARTITIONNUM comes first.
        /// </summary>
        const string TSDovSelectStmt =
            @"with result (DBPARTITIONNUM, STRIPE_SET, CONTAINER_NAME, CONTAINER_ID,
                     CONTAINER_TYPE, TOTAL_PAGES, USABLE_PAGES, ACCESSIBLE) as 
                    (select CAST({0} AS SMALLINT), STRIPE_SET, CONTAINER_NAME,
                            CONTAINER_ID, CAST(CHAR(CONTAINER_TYPE ) AS VARCHAR(32)), 
                            TOTAL_PAGES, USABLE_PAGES, ACCESSIBLE
                        from table(SNAPSHOT_CONTAINER('', -1)) as c
                        where c.TABLESPACE_NAME = '{1}')
          select * from result
            order by 1, 2, 3
            for fetch only with UR";

        private bool m_bIsDov;
        private string m_TSName;
        private string m_dbAlias;
        private string m_userID;
        private string m_pswd;
        DataTable m_table;
        /// <summary>
        /// Defaults to new int[1], which is the single partition 0.
        /// </summary>
        int[] m_partitions;

        string m_baseSql;
        string[] m_colNames;
        Type[] m_colTypes;

        private void getContainers()
        {
            // The table is cleared even when the admin DLL is unusable, so Table then returns an
            // empty table.
            m_table.Clear();

            if (Util.CanUseAdminDll)
            {
                AdminApi api = new AdminApi();
                SqlCommunicationArea sqlCA = new SqlCommunicationArea();
                IntPtr ptrApplicationContext = IntPtr.Zero;

                // The context is created before the try, so a failure here skips the finally
                // block.
                api.CreateAndAttachToApplicationContext(ref ptrApplicationContext, sqlCA);
                try 
                {
                    api.CheckSQLCAErrorMessage(sqlCA);
                    string xmlData;
                    string sqlStmt;

                    try
                    {
                        foreach (int pnum in m_partitions)
                        {
                            // Selects the partition before its query so that the snapshot runs
                            // there.
                            api.SetNode((ushort)pnum, sqlCA);
                            api.CheckSQLCAErrorMessage(sqlCA);

                            // Example: partition 3 and table space MY'TS give CAST(3 AS SMALLINT)
                            // and TABLESPACE_NAME = 'MY''TS'. A null name becomes ''.
                            sqlStmt = string.Format(m_baseSql, pnum, (m_TSName ?? string.Empty).Replace("'", "''"));

                            xmlData = api.ExecuteSelect(
                                m_dbAlias, m_userID, m_pswd, sqlStmt);

                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.XmlResolver = null;
                            // With XmlResolver set to null, external resources named in the
                            // returned XML are not fetched.
                            xmlDoc.LoadXml(xmlData);

                            // Expects ResultSet/DataRows/Row/Value. Children not named Row or
                            // Value are skipped.
                            foreach (XmlElement data in xmlDoc.SelectNodes("/ResultSet/DataRows"))
                            {
                                foreach (XmlElement row in data.ChildNodes)
                                {
                                    if (row.Name == "Row")
                                    {
                                        DataRow dtRow = m_table.NewRow();
                                        int i = 0;
                                        // i advances for every Value element, so an empty Value
                                        // leaves its column DBNull and later values keep their columns.
                                        foreach (XmlElement val in row.ChildNodes)
                                        {
                                            if (val.Name == "Value")
                                            {
                                                XmlNode node = val.FirstChild;
                                                if (node != null)
                                                {
                                                    // When TryParse fails, the value stays 0, so
                                                    // non-numeric text is stored as 0 and not DBNull.
                                                    // For example, "abc" under TOTAL_PAGES becomes 0.
                                                    if (m_colTypes[i] == typeInt16)
                                                    {
                                                        short number = 0;
                                                        Int16.TryParse(node.Value, out number);
                                                        dtRow[i] = number;
                                                    }
                                                    else if (m_colTypes[i] == typeInt64)
                                                    {
                                                        long number = 0;
                                                        Int64.TryParse(node.Value, out number);
                                                        dtRow[i] = number;
                                                    }
                                                    else
                                                    {
                                                        // String columns store the text untrimmed.
                                                        dtRow[i] = node.Value;
                                                    }
                                                }
                                                i += 1;
                                            }
                                        }
                                        // Rows add up across partitions. For example, partitions
                                        // {0, 1} with two containers each give four rows.
                                        m_table.Rows.Add(dtRow);
                                    }
                                }
                            }
                        }
                    }
                    catch (AdminApiException adminEx)
                    {
                        // Only AdminApiException is converted, and it carries
                        // Global.CurrentConnection.
                        throw new Exceptions.DatabaseException(adminEx.Message, adminEx.ErrorCode, 
                                                                Global.CurrentConnection, adminEx.InnerException);
                    }
                }
                finally
                {
                    // Runs after the work or a failure. An exception from the check below replaces
                    // any exception from the try.
                    api.DetachAndDestroyApplicationContext(ptrApplicationContext, sqlCA);
                    api.CheckSQLCAErrorMessage(sqlCA);
                }
            }
        }

        public TSContainers(string TSName, string dbAlias, string userID, string pswd, bool isDov)
        {
            m_bIsDov = isDov;
            m_TSName = TSName;
            m_dbAlias = dbAlias;
            m_userID = userID;
            m_pswd = pswd;

            if (m_bIsDov)
            {
                m_baseSql = TSDovSelectStmt;
                m_colNames = DovColNames;
                m_colTypes = DovColTypes;
            }
            else
            {
                m_baseSql = TSDoeSelectStmt;
                m_colNames = DoeColNames;
                m_colTypes = DoeColTypes;
            }

            m_table = new DataTable();
            for (int i = 0; i < m_colNames.Length; i++)
            {
                Util.addColumn(m_table, m_colTypes[i], m_colNames[i], m_colNames[i]);
            }
            // With this default, only partition 0 is queried until Partitions is set.
            m_partitions = new int[1];
        }

        public int[] Partitions
        {
            get 
            {
                return m_partitions;
            }
            set
            {
                // Stores the caller's array by reference. It must be set before Table is read to
                // query other partitions.
                m_partitions = value; 
            }
        }

        /// <summary>
        /// Each read queries again and returns the same DataTable instance, so earlier references
        /// see the fresh contents.
        /// </summary>
        public DataTable Table
        {
            get
            {
                if (Util.CanUseAdminDll)
                {
                    getContainers();
                }
                return m_table;
            }
        }
    }
}
