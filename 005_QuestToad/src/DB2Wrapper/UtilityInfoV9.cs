/*
 * Runs a SELECT statement given by the caller through AdminApi and loads the XML result into a
 * DataTable with a fixed 18-column utility layout. Each value goes to a column by its position, so
 * the statement's select list must follow UtilityColNames in order. Every read of DataTable
 * resolves the instance through DBParametersCollection.getInstance, attaches, runs the query, and
 * then clears and refills the same table. The text NULL becomes DBNull, and numeric columns are
 * parsed with TryParse.
 */
using System;
using System.Data;
using System.Xml;

using Quest.Data.DB2.Admin;

using Quest.Toad.Util;

namespace Quest.Toad.DB2Wrapper 
{
    public sealed class UtilityInfoV9
    {
        /// <summary>
        /// Pairs with UtilityColTypes by index. A result row with more than 18 Value elements
        /// indexes past both arrays and throws.
        /// </summary>
        private static string[] UtilityColNames = { "UTILITY_DBNAME",
            "DBPARTITIONNUM", "UTILITY_ID", "UTILITY_TYPE", "UTILITY_PRIORITY",
            "UTILITY_DESCRIPTION", "UTILITY_STATE", "UTILITY_START_TIME",
            "UTILITY_INVOKER_TYPE", "PROGRESS_LIST_ATTR","PROGRESS_LIST_CUR_SEQ_NUM",
            "PROGRESS_SEQ_NUM", "PROGRESS_UTILITY_STATE", "PROGRESS_DESCRIPTION",
            "PROGRESS_START_TIME", "PROGRESS_WORK_METRIC",
            "PROGRESS_TOTAL_UNITS", "PROGRESS_COMPLETED_UNITS"};
        /// <summary>
        /// Example of the pairing: UTILITY_ID (index 2) is a String, while UTILITY_PRIORITY (index
        /// 4) is Int32.
        /// </summary>
        private static Type[] UtilityColTypes = { Type.GetType("System.String"),
            Type.GetType("System.Int16"), Type.GetType("System.String"),
            Type.GetType("System.String"), Type.GetType("System.Int32"),
            Type.GetType("System.String"), Type.GetType("System.String"),
            Type.GetType("System.String"), Type.GetType("System.String"),
            Type.GetType("System.String"), Type.GetType("System.Int32"),
            Type.GetType("System.Int32"), Type.GetType("System.String"),
            Type.GetType("System.String"), Type.GetType("System.String"),
            Type.GetType("System.String"), Type.GetType("System.Int64"),
            Type.GetType("System.Int64") };

        static Type typeInt16 = Type.GetType("System.Int16");
        static Type typeInt32 = Type.GetType("System.Int32");
        static Type typeInt64 = Type.GetType("System.Int64");


        private string m_dbAlias;
        private string m_userID;
        private string m_pswd;
        DataTable m_dt;
        string m_selectStmt;

        private void getUtilities()
        {
            m_dt.Clear();
            if (Util.CanUseAdminDll)
            {
                SqlCommunicationArea sqlCA = new SqlCommunicationArea();
                // Looked up on every refresh, so catalogue changes between reads take effect.
                string instance = DBParametersCollection.getInstance(m_dbAlias);
                IntPtr ptrApplicationContext = IntPtr.Zero;

                using (AdminApi api = new AdminApi())
                {
                    try
                    {
                        // Attach comes first, and Detach in finally runs even if Attach or the
                        // query throws.
                        api.Attach(instance, m_userID, m_pswd);
                        string xmlData = api.ExecuteSelect(m_dbAlias, m_userID, m_pswd, m_selectStmt);

                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        // With XmlResolver set to null, external resources named in the returned
                        // XML are not fetched.
                        xmlDoc.LoadXml(xmlData);

                        foreach (XmlElement data in xmlDoc.SelectNodes("/ResultSet/DataRows"))
                        {
                            foreach (XmlElement row in data.ChildNodes)
                            {
                                if (row.Name == "Row")
                                {
                                    // For each row, add a DataRow to the table
                                    int i = 0;
                                    DataRow dtRow = m_dt.NewRow();
                                    foreach (XmlElement val in row.ChildNodes)
                                    {
                                        if (val.Name == "Value")
                                        {
                                            XmlNode node = val.FirstChild;
                                            if (node != null)
                                            {
                                                // Text that reads NULL after trimming becomes DBNull
                                                // before the type is checked, so string columns also
                                                // get DBNull. For example, " NULL " becomes DBNull.
                                                if (node.Value.Trim().Equals("NULL"))
                                                {
                                                    dtRow[i] = DBNull.Value;
                                                }
                                                else if (UtilityColTypes[i] == typeInt16)
                                                {
                                                    short number = 0;
                                                    // When TryParse fails, the value stays 0. For
                                                    // example, "n/a" under DBPARTITIONNUM is stored as
                                                    // 0.
                                                    Int16.TryParse(node.Value, out number);
                                                    dtRow[i] = number;
                                                }
                                                else if (UtilityColTypes[i] == typeInt32)
                                                {
                                                    int number = 0;
                                                    Int32.TryParse(node.Value, out number);
                                                    dtRow[i] = number;
                                                }
                                                else if (UtilityColTypes[i] == typeInt64)
                                                {
                                                    long number = 0;
                                                    Int64.TryParse(node.Value, out number);
                                                    dtRow[i] = number;
                                                }
                                                else
                                                {
                                                    // Only the NULL test trims, so string values are
                                                    // stored with their original spacing.
                                                    dtRow[i] = node.Value;
                                                }
                                            }
                                            // i advances for every Value element, so an empty
                                            // Value leaves its column DBNull and later values keep
                                            // their columns.
                                            i+= 1;
                                        }
                                    }
                                    m_dt.Rows.Add(dtRow);
                                }
                            }
                        }
                    }
                    catch (AdminApiException adminEx)
                    {
                        // Only AdminApiException is converted, and it carries
                        // Global.CurrentConnection.
                        throw new Exceptions.DatabaseException(adminEx.Message,
                            adminEx.ErrorCode, Global.CurrentConnection, adminEx.InnerException);
                    }
                    finally
                    {
                        api.Detach();
                    }
                }
            }
        }

        public UtilityInfoV9(string dbAlias, string userID, string pswd, string selectStmt)
        {
            m_dbAlias = dbAlias;
            m_userID = userID;
            m_pswd = pswd;
            // The statement is stored as given and is run on every read of DataTable.
            m_selectStmt = selectStmt;

            m_dt = new DataTable();
            for (int i = 0; i < UtilityColNames.Length; i++)
            {
                // Columns are created straight from the two arrays, so names and types come out in
                // the positional order that getUtilities relies on.
                m_dt.Columns.Add(UtilityColNames[i], UtilityColTypes[i]);
            }
        }

        public DataTable DataTable
        {
            get
            {
                // When the admin DLL is unusable, the table is neither cleared nor refilled and
                // keeps its previous contents.
                if (Util.CanUseAdminDll)
                {
                    getUtilities();
                }
                return m_dt;
            }
        }
    }
}
