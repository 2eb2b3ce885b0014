/*
 * Reads DB2 configuration parameters through AdminApi, either database-level or, when isDBM is
 * set, database-manager. The API returns XML, and each /LogicalGrouping/Data element becomes a
 * ConfigParameter in a name-sorted list that is exposed through ICollection, an indexer and
 * enumeration. Each constructor stores its arguments, so Refresh can clear the list and reload it
 * the same way: the whole list, or one call per name when a parameter array was given. Readers
 * attach to the instance returned by getInstance. When node and catalogNode are both non-negative,
 * they switch to the partition node and reset to the catalog node in finally before detaching. The
 * static SetDBParameter and SetDBMParameter write a SetConfigurationParametersCollection back.
 * When Util.CanUseAdminDll is false, nothing is read or written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Xml;
using Quest.Data.DB2.Admin;
using Quest.Toad.Util;

namespace Quest.Toad.DB2Wrapper 
{
    /// <summary>
    /// Stores a map of the configuration parameters and gets and sets the parameters
    /// </summary>
    [Serializable]
    public sealed class DBParametersCollection : ICollection
    {
        /// <summary>
        /// Maps each parameter name to its ConfigParameter, sorted with
        /// StringComparer.InvariantCulture, which is case-sensitive. Enumeration and CopyTo yield
        /// DictionaryEntry items in that key order.
        /// </summary>
        private SortedList m_DBParametersList;

        // Toad Configuration Parameter database name
        string m_databaseName;
        string m_userName;
        string m_password;
        Array m_version;
        bool m_isDBM;
        /// <summary>
        /// -1 means "do not switch partitions". Node switching happens only when both node and
        /// catalogNode are 0 or greater.
        /// </summary>
        int m_node = -1;
        int m_catalogNode = -1;
        /// <summary>
        /// Set only by the constructor that takes a parameter array. Refresh uses it to choose
        /// per-name reads over the full-list read.
        /// </summary>
        string[] m_parameters;
        
        /// <summary>
        /// The first parameter added under a name wins, and later ones with the same name are
        /// dropped without notice. For example, if two results both carry "MAXAPPLS", only the
        /// first is kept.
        /// </summary>
        private void addConfigParameter(ConfigParameter dbconfigparam)
        {
            if (!m_DBParametersList.ContainsKey(dbconfigparam.Name))
            {
                m_DBParametersList.Add(dbconfigparam.Name, dbconfigparam);
            }
        }

        private void getDBParameters(string databaseAlias, string userName, string password,
            int node, int catalogNode,
            Array version)
        {
            getDBParameters(databaseAlias, userName, password, false, node, catalogNode, version);
        }

        /// <summary>
        /// Passes -1 for both nodes, so this path never switches partitions.
        /// </summary>
        private void getDBParameters(string databaseAlias, string userName, string password,
            Array version)
        {
            getDBParameters(databaseAlias, userName, password, false, -1, -1, version);
        }

        private void getDBParameters(string databaseAlias, string userName, string password, bool isDBM, Array version)
        {
            // Also passes -1 for both nodes. The isDBM flag alone then selects the
            // database-manager or the database list.
            getDBParameters(databaseAlias, userName, password, isDBM, -1, -1, version);
        }

        /// <summary>
        /// When the admin DLL is unavailable, snapShotXML stays empty and nothing is added
        /// to the collection.
        /// </summary>
        private void getDBParameters(string databaseAlias, string userName, string password, bool isDBM, int node, int catalogNode,
            Array version)
        {
            string snapShotXML = string.Empty;
            // When no catalogued alias matches, instance is null and is passed to Attach as it is.
            string instance = getInstance(databaseAlias);
            if (Util.CanUseAdminDll)
            {
                if (isDBM)
                {
                    using (AdminApi api = new AdminApi())
                    {
                        try
                        {
                            // Detach in finally runs even when Attach or the read throws.
                            api.Attach(instance, userName, password);

                            snapShotXML = api.GetDBMParameterList(version);
                        }
                        catch (AdminApiException adminEx)
                        {
                            // Only AdminApiException is converted to DatabaseException, which
                            // carries the API error code and Global.CurrentConnection. Any other
                            // exception passes through unchanged.
                            throw new Exceptions.DatabaseException(adminEx.Message, adminEx.ErrorCode, Global.CurrentConnection, adminEx.InnerException);
                        }
                        finally
                        {
                            api.Detach();
                        }
                    }
                }
                else
                {
                    // Holds the status of SetNode and ResetNode, and each call is checked with
                    // CheckSQLCAErrorMessage right after.
                    SqlCommunicationArea sqlCA = new SqlCommunicationArea();

                    using (AdminApi api = new AdminApi())
                    {
                        try
                        {
                            api.Attach(instance, userName, password);

                            // Example: node 2 with catalogNode 0 runs SetNode(2) before the read
                            // and ResetNode(0) in finally. Node 2 with catalogNode -1 switches
                            // nothing. Both values are cast to ushort.
                            if (node >= 0 && catalogNode >= 0)
                            {
                                //call admin api do set node
                                api.SetNode((ushort)node, sqlCA);
                                api.CheckSQLCAErrorMessage(sqlCA);
                            }

                            snapShotXML = api.GetDBParameterList(databaseAlias, userName, password, version);
                        }
                        catch (AdminApiException adminEx)
                        {
                            throw new Exceptions.DatabaseException(adminEx.Message, adminEx.ErrorCode, Global.CurrentConnection, adminEx.InnerException);
                        }
                        finally
                        {
                            // Tests the same condition as the switch above, so a reset is
                            // attempted whenever a switch was attempted, even when the read threw.
                            // An exception from this check replaces any exception from the try
                            // block.
                            if (node >= 0 && catalogNode >= 0)
                            {
                                //call admin api do set node
                                api.ResetNode((ushort)catalogNode, sqlCA);
                                api.CheckSQLCAErrorMessage(sqlCA);
                            }
                            api.Detach();
                        }
                    }
                }
            }
            // Stays empty when the admin DLL is unusable or the API returns nothing. Parsing is
            // skipped then, because LoadXml throws on an empty string.
            if (!string.IsNullOrEmpty(snapShotXML))
            {
                addParametersToCollection(snapShotXML, isDBM);
            }
        }

        private void getDBParameters(string databaseAlias, string userName, string password,
            Array version, string[] parameters, int node, int catalogNode)
        {
            string snapShotXML = string.Empty;
            SqlCommunicationArea sqlCA = new SqlCommunicationArea();
            string instance = getInstance(databaseAlias);
            if (Util.CanUseAdminDll)
            {
                using (AdminApi api = new AdminApi())
                {
                    try
                    {
                        api.Attach(instance, userName, password);

                        if (node >= 0 && catalogNode >= 0)
                        {
                            //call admin api do set node
                            api.SetNode((ushort)node, sqlCA);
                            api.CheckSQLCAErrorMessage(sqlCA);
                        }

                        // Makes one API call per requested name and parses each result at once. If
                        // a later call throws, the parameters already parsed stay in the list.
                        foreach (string p in parameters)
                        {
                            snapShotXML = api.GetDBParameter(databaseAlias, userName, password, version, p);
                            addParametersToCollection(snapShotXML, false);
                        }
                    }
                    catch (AdminApiException adminEx)
                    {
                        throw new Exceptions.DatabaseException(adminEx.Message, adminEx.ErrorCode, Global.CurrentConnection, adminEx.InnerException);
                    }
                    finally
                    {
                        if (node >= 0 && catalogNode >= 0)
                        {
                            //call admin api do set node
                            api.ResetNode((ushort)catalogNode, sqlCA);
                            api.CheckSQLCAErrorMessage(sqlCA);
                        }
                        api.Detach();
                    }
                }
            }
        }

        /// <summary>
        /// The database-manager subset read takes no node arguments, so it never switches
        /// partitions.
        /// </summary>
        private void getDBMParameters(string databaseAlias, string userName, string password,
            Array version, string[] parameters)
        {
            string snapShotXML = string.Empty;
            string instance = getInstance(databaseAlias);
            if (Util.CanUseAdminDll)
            {
                using (AdminApi api = new AdminApi())
                {
                    try
                    {
                        api.Attach(instance, userName, password);
                        foreach (string p in parameters)
                        {
                            snapShotXML = api.GetDBMParameter(version, p);
                            addParametersToCollection(snapShotXML,true);
                        }
                    }
                    catch (AdminApiException adminEx)
                    {
                        throw new Exceptions.DatabaseException(adminEx.Message, adminEx.ErrorCode, Global.CurrentConnection, adminEx.InnerException);
                    }
                    finally
                    {
                        api.Detach();
                    }
                }
            }
        }

        /// <summary>
        /// Setting XmlResolver to null stops external resources named in the XML from being
        /// fetched. The isDBM argument is not consulted. Every Data element becomes one
        /// ConfigParameter.
        /// </summary>
        private void addParametersToCollection(string snapShotXML, bool isDBM)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(snapShotXML);

            foreach (XmlElement node in xmlDoc.SelectNodes("/LogicalGrouping/Data"))
            {
                // create ConfigParameter object and add it into the collection
                ConfigParameter dbconfigparam = new ConfigParameter(null);
                // GetAttribute returns an empty string for a missing attribute, so absent values
                // become "" and not null. All nameless entries share the key "", and only the
                // first of them is kept.
                dbconfigparam.Name = node.GetAttribute("Name");
                dbconfigparam.Token = node.GetAttribute("Token");
                dbconfigparam.CurrentValue = node.GetAttribute("CurrentValue");
                dbconfigparam.DelayedValue = node.GetAttribute("DelayedValue");
                dbconfigparam.DefaultValue = node.GetAttribute("DefaultValue");
                dbconfigparam.Modifiable = node.GetAttribute("Modifiable");

                // toad's requared V9 attributes
                if (node.HasAttribute("CurrentFlags"))
                {
                    // The flag attributes may be missing from the XML. A missing flag keeps
                    // ConfigParameter's empty-string default.
                    dbconfigparam.CurrentFlags = node.GetAttribute("CurrentFlags");
                }
                if (node.HasAttribute("DelayedFlags"))
                {
                    dbconfigparam.DelayedFlags = node.GetAttribute("DelayedFlags");
                }
                if (node.HasAttribute("DefaultFlags"))
                {
                    dbconfigparam.DefaultFlags = node.GetAttribute("DefaultFlags");
                }

                addConfigParameter(dbconfigparam);
            }
        }

        /// <summary>
        /// Class for the SetDBParameter method to define a set of set configuration parameters.
        /// </summary>
        public sealed class SetConfigurationParametersCollection
        {
            /// <summary>
            /// Each entry records a name, token, value, flags and whether the change is delayed.
            /// Order and duplicates are kept exactly as added.
            /// </summary>
            private List<ConfigurationParameterSetInfo> m_parameters;

            /// <summary>
            /// Builds one ConfigurationParameterSetInfo from the arguments and appends it. Nothing
            /// is validated.
            /// </summary>
            public void addSetConfigurationParameter(string name, uint token, string value,
                string flags, bool isDelayed)
            {
                ConfigurationParameterSetInfo paramSet = new ConfigurationParameterSetInfo();
                paramSet.ParamName = name;
                paramSet.ParamToken = token;
                paramSet.ParamValue = value;
                paramSet.ParamFlags = flags;
                paramSet.ParamDelayed = isDelayed;
                m_parameters.Add(paramSet);
            }

            public void AddRange(List<ConfigurationParameterSetInfo> paramsList)
            {
                m_parameters.AddRange(paramsList);
            }

            /// <summary>
            /// Returns a new array on each read. Entries added after a caller has taken the array
            /// do not appear in it.
            /// </summary>
            public ConfigurationParameterSetInfo[] Parameters
            {
                get { return m_parameters.ToArray(); }
            }

            //Constructor
            public SetConfigurationParametersCollection()
            {
                m_parameters = new List<ConfigurationParameterSetInfo>();
            }
        }

        // Predefined static variables
        static DBParametersCollection()
        {
            // The static constructor runs once, before the first instance or static member of this
            // type is used. InitAdminApi.Init therefore runs at most once, and only when the admin
            // DLL is usable.
            if (Util.CanUseAdminDll)
            {
                InitAdminApi.Init();
            }
        }

        /// <summary>
        /// Gets the configuration parameters of a specified database and filters
        /// them by the version number
        /// </summary>
        /// <param name="version">The version number used to filter the set of returned
        /// configuration paramters</param>
        public DBParametersCollection(string databaseName, string userName, string password,
            bool isDBM, int node, int catalogNode,
            Array version)
        {
            // The capacity of 200 only preallocates space. The list grows past it as needed.
            m_DBParametersList = new SortedList(StringComparer.InvariantCulture, 200);

            m_databaseName = databaseName;
            m_userName = userName;
            m_password = password;
            // A shallow copy, so later changes to the caller's array do not change what Refresh
            // sends. A null version throws here, unlike in the parameter-subset constructor.
            m_version = (Array)version.Clone();
            m_isDBM = isDBM;
            m_node = node;
            m_catalogNode = catalogNode;

            // Loads at once, so AdminApi failures surface from the constructor as
            // DatabaseException.
            getDBParameters(databaseName, userName, password, isDBM, node, catalogNode, version);
        }

        public DBParametersCollection(string databaseName, string userName, string password,
            bool isDBM, Array version)
        {
            m_DBParametersList = new SortedList(StringComparer.InvariantCulture, 200);

            m_databaseName = databaseName;
            m_userName = userName;
            m_password = password;
            m_version = (Array)version.Clone();

            // Node fields keep their -1 defaults, so Refresh on this instance never switches
            // partitions.
            m_isDBM = isDBM;

            getDBParameters(databaseName, userName, password, isDBM, version);
        }

        public DBParametersCollection(string databaseName, string userName, string password,
            Array version)
        {
            m_DBParametersList = new SortedList(StringComparer.InvariantCulture, 200);

            m_databaseName = databaseName;
            m_userName = userName;
            m_password = password;
            m_version = (Array)version.Clone();

            // Leaves m_isDBM false, so Refresh reloads database-level parameters.
            getDBParameters(databaseName, userName, password, version);
        }

        /// <summary>
        /// This constructor stores the named parameters so Refresh reads the same subset again.
        /// </summary>
        public DBParametersCollection(string databaseName, string userName, string password,
            Array version, string[] parameters, bool isDBM, int node, int catalogNode)
        {
            m_DBParametersList = new SortedList(StringComparer.InvariantCulture, 200);

            m_databaseName = databaseName;
            m_userName = userName;
            m_password = password;
            // Null is accepted here and forwarded to the API as null.
            m_version = version != null ? (Array)version.Clone() : null;
            m_isDBM = isDBM;
            m_node = node;
            m_catalogNode = catalogNode;
            // Kept by reference, not copied, so later edits to the caller's array change the
            // subset that Refresh reads.
            m_parameters = parameters;

            if (isDBM)
            {
                getDBMParameters(databaseName, userName, password, version, parameters);
            }
            else
            {
                getDBParameters(databaseName, userName, password, version, parameters, node, catalogNode);
            }
        }

        /// <summary>
        /// Get the instance where the database is hosted
        /// </summary>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        public static string getInstance(string databaseName)
        {
            // Builds a new node catalogue on every call and scans its databases. The trimmed alias
            // is compared case-sensitively with databaseName as given. The first match wins. An
            // empty node name falls back to the DB2INSTANCE environment variable, which may be
            // null. With no match, the method returns null.
            DB2NodeCollection node = new DB2NodeCollection(true, true);
            DatabasesCollection databases = node.Databases;
            string instance = null;

            foreach (DictionaryEntry element in databases)
            {
                Database db = element.Value as Database;
                if (db.AliasName.Trim() == databaseName)
                {
                    instance = db.NodeName.Trim();
                    if (instance.Length > 0)
                    {
                        break;
                    }
                    else
                    { //!empty database entry
                        // Use instance from environment.
                        instance = Environment.GetEnvironmentVariable("DB2INSTANCE");
                        break;
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// Get the database name from given database name, alias name or alias name and node name pair.
        /// </summary>
        /// <param name="databaseNameOrAlias"></param>
        /// <returns></returns>
        public static string getDatabaseName(string databaseNameOrAlias)
        {
            // The input is returned unchanged unless an entry's alias equals it and that entry's
            // database name differs. For example, an alias "SAMP2" catalogued for database
            // "SAMPLE" yields "SAMPLE". Input "SAMPLE", catalogued with the alias equal to the
            // name, returns "SAMPLE".
            string databaseName = databaseNameOrAlias;
            DB2NodeCollection node = new DB2NodeCollection(true, true);
            DatabasesCollection databases = node.Databases;

            foreach (DictionaryEntry element in databases)
            {
                Database db = element.Value as Database;
                if (db.AliasName.Trim() == databaseNameOrAlias && db.DatabaseName.Trim() != databaseNameOrAlias)
                {
                    databaseName = db.DatabaseName.Trim();
                    break;
                }
            }
            return databaseName;
        }

        /// <summary>
        /// Refresh the collection of configuration parameters
        /// </summary>
        public void Refresh()
        {
            // The list is cleared first so that names missing from the new read disappear. If the
            // reload throws, the list is left empty or partly filled.
            m_DBParametersList.Clear();

            if (m_parameters != null)
            {
                if (m_isDBM)
                {
                    getDBMParameters(m_databaseName, m_userName, m_password, m_version, m_parameters);
                }
                else
                {
                    getDBParameters(m_databaseName, m_userName, m_password, m_version, m_parameters, m_node, m_catalogNode);
                }
            }
            else
            {
                // Without a subset, reloads the full list with the stored nodes. These are -1 for
                // constructors that took no node arguments.
                getDBParameters(m_databaseName, m_userName, m_password, m_isDBM, m_node, m_catalogNode, m_version);
            }
        }

        #region ICollection Members

        public bool IsSynchronized
        {
            get
            {
                return m_DBParametersList.IsSynchronized;
            }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// SortedList returns null for an unknown name and throws ArgumentNullException for a null
        /// name.
        /// </summary>
        public ConfigParameter this[string name]
        {
            get
            {
                return (ConfigParameter)m_DBParametersList[name];
            }
        }

        #endregion

        #region ICollection Members

        public int Count
        {
            get
            {
                return m_DBParametersList.Count;
            }
        }

        /// <summary>
        /// The copied items are DictionaryEntry pairs, not ConfigParameter objects.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            m_DBParametersList.CopyTo(array, index);
        }

        public object SyncRoot
        {
            get
            {
                return m_DBParametersList.SyncRoot;
            }
        }

        #endregion
        #region IEnumerable Members

        /// <summary>
        /// Yields DictionaryEntry items in sorted name order. Callers cast Value to
        /// ConfigParameter.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_DBParametersList.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Uses an application context instead of an instance attach, so no getInstance lookup is
        /// made. There is no catch block, so AdminApiException reaches the caller unconverted.
        /// </summary>
        public static void SetDBParameter(string databaseName, string userName, string password,
            Array version, SetConfigurationParametersCollection setParametersCollection,
            int node, int catalogNode
            )
        {
            if (Util.CanUseAdminDll)
            {
                IntPtr applicationContext = IntPtr.Zero;
                SqlCommunicationArea sqlCA = new SqlCommunicationArea();

                using (AdminApi api = new AdminApi())
                {
                    try
                    {
                        // Fills applicationContext through ref. The finally block detaches and
                        // destroys it, even after a failure here.
                        api.CreateAndAttachToApplicationContext(ref applicationContext, sqlCA);
                        api.CheckSQLCAErrorMessage(sqlCA);

                        if (node >= 0 && catalogNode >= 0)
                        {
                            //call admin api do set node
                            api.SetNode((ushort)node, sqlCA);
                            api.CheckSQLCAErrorMessage(sqlCA);
                        }

                        api.SetDBParameters(databaseName, userName, password,
                            version, setParametersCollection.Parameters);
                    }
                    finally
                    {
                        // An exception from the SQLCA checks in finally replaces any exception
                        // from the try block.
                        if (node >= 0 && catalogNode >= 0)
                        {
                            //call admin api do set node
                            api.ResetNode((ushort)catalogNode, sqlCA);
                            api.CheckSQLCAErrorMessage(sqlCA);
                        }

                        api.DetachAndDestroyApplicationContext(applicationContext, sqlCA);
                        api.CheckSQLCAErrorMessage(sqlCA);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the instance from databaseName and writes database-manager parameters.
        /// AdminApiException is converted to DatabaseException, as in the readers.
        /// </summary>
        public static void SetDBMParameter(string databaseName, string userName, string password,
            Array version, SetConfigurationParametersCollection setParametersCollection, int node, int catalogNode
            )
        {
            if (Util.CanUseAdminDll)
            {
                string instance = getInstance(databaseName);
                SqlCommunicationArea sqlCA = new SqlCommunicationArea();

                using (AdminApi api = new AdminApi())
                {
                    try
                    {
                        // Here the partition switch happens before Attach, which is the reverse of
                        // the readers' order.
                        if (node >= 0 && catalogNode >= 0)
                        {
                            //call admin api do set node
                            api.SetNode((ushort)node, sqlCA);
                            api.CheckSQLCAErrorMessage(sqlCA);
                        }

                        api.Attach(instance, userName, password);

                        api.SetDBMParameters(version, setParametersCollection.Parameters);
                    }
                    catch (AdminApiException adminEx)
                    {
                        throw new Exceptions.DatabaseException(adminEx.Message, adminEx.ErrorCode, Global.CurrentConnection, adminEx.InnerException);
                    }
                    finally
                    {
                        if (node >= 0 && catalogNode >= 0)
                        {
                            //call admin api do set node
                            api.ResetNode((ushort)catalogNode, sqlCA);
                            api.CheckSQLCAErrorMessage(sqlCA);
                        }
                        api.Detach();
                    }
                }
            }
        }
    }
}
