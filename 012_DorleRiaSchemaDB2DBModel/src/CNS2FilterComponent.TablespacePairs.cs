/*
 * Collects object and storage-space pairs by running loaders against the first server. When no
 * connection is open, it opens one only for the duration of the call. The partial class also holds
 * a version field and the parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;

using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary> Handler for filter component.
    /// </summary>
    [Serializable]
    public partial class CNS2FilterComponent : CNS2FilterComponentBase, IFilterComponent
    {
        private short m_nVersion = 3;


        /// <summary>
        /// Returns an empty list for fake or nonexistent connection parameters. Each loader runs
        /// only if dictClauses has an entry for its Type, and it appends its pairs to the shared
        /// result in loader order.
        /// </summary>
        private IList<ObjectAndItsSpace> AssembleTableTablespacePairs(IEnumerable<ObjectsAndTheirSpacesLoader> listLoaders,
          IDictionary<SQLObject, IList<CNS2Loader.LimitationsGenerator.WhereClauseFormat>> dictClauses)
        {
            var listResult = new List<ObjectAndItsSpace>();
            bool bNeedToMigrateData = false;

            ICNSConnection connection = m_iRootMngr.ServerFirst.Connection;
            if (connection.Parameters.IsFake || connection.Parameters.NotExists)
            {
                return listResult;
            }
            // bNeedToMigrateData marks that the connection was opened here; if Connect leaves it
            // closed, an ApplicationException is thrown.
            if (connection.Connection == null || connection.Connection.State != ConnectionState.Open)
            {

                bNeedToMigrateData = true;
                connection.Connect();

                if (connection.Connection == null || connection.Connection.State != ConnectionState.Open)
                {
                    throw new ApplicationException(Properties.Resources.Exc_CanNotConnect);
                }
            }
            try
            {
                foreach (ObjectsAndTheirSpacesLoader loader in listLoaders)
                {
                    if (dictClauses.ContainsKey(loader.Type))
                    {
                        loader.Process(listResult, connection, dictClauses[loader.Type]);
                    }
                }

                return listResult;
            }
            finally
            {
                // Only a connection opened by this call is closed, and it is closed even when a
                // loader throws.
                if (bNeedToMigrateData)
                {
                    connection.Disconnect();
                }
            }
        }

        public CNS2FilterComponent()
        {
        }

    }
}
