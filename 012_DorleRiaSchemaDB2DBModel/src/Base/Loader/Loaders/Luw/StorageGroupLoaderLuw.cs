/*
 * Loads DB2 LUW storage groups and their storage paths, for servers that IsBetween accepts against
 * Version10. The query joins each group to the rows of admin_get_storage_paths, which gives one
 * row per path. The extractor creates a group node on the group's first row and only appends a
 * path on later rows.
 */
using System.Data;
using PlInterfaces = DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.Luw
{
    class StorageGroupLoaderLuw : AbstractLoaderLuw
    {
        public override CNS2Loader.QueryInd[] Keys => new CNS2Loader.QueryInd[] {
            CNS2Loader.QueryInd.StorageGroups,
        };

        public override CNS2Loader.QueryParms GetQuery(CNS2Loader.QueryInd key, PlInterfaces.ICNSVersion version)
        {
            switch (key)
            {
                case CNS2Loader.QueryInd.StorageGroups:
                    return IsBetween(version, Version10, null) ? new CNS2Loader.QueryParms(key,
@"SELECT 
  sysibm.rtrim(s.sgname) AS sgname, p.db_storage_path, s.overhead, s.devicereadrate, s.datatag, s.defaultsg, s.remarks
  FROM syscat.stogroups AS s 
  INNER JOIN TABLE(sysproc.admin_get_storage_paths('',-1)) AS p 
  ON s.SGNAME = p.storage_group_name
  WHERE 1=1
--#>ClauseExtension
  AND 1=0
--#<ClauseExtension
  FOR FETCH ONLY WITH UR") : null;

                default:
                    throw QueryNotSupported();
            }
        }

        public override ExtractRecord GetExtractor(CNS2Loader.QueryInd key)
        {
            switch (key)
            {
                case CNS2Loader.QueryInd.StorageGroups:
                    return new ExtractRecord(StorageGroupsExtractor);
                default:
                    throw QueryNotSupported();
            }
        }

        /// <summary>
        /// Example: a group with two paths returns two rows. The first row creates the node and
        /// sets its properties, both rows add a path, and StoragePaths ends with 2 entries.
        /// </summary>
        private void StorageGroupsExtractor(IDataRecord row)
        {
            // Storage group ids have no schema part; the trimmed group name alone identifies the
            // node.
            PlInterfaces.NodeId sgId = PlInterfaces.NodeId.Create(
                 Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["SGNAME"]), PlInterfaces.SQLObject.StorageGroup);
            // FindNode runs first so that later rows for the same group reuse the existing node
            // instead of creating it again.
            CNS2StorageGroup_LUW sg = (CNS2StorageGroup_LUW)DB.FindNode(sgId);
            if (sg == null)
            {
                sg = (CNS2StorageGroup_LUW)DB.CreateAddNode(sgId);
                // Direct unboxing requires OVERHEAD and DEVICEREADRATE to arrive as double and
                // DATATAG as short.
                sg.Overhead = (double)row["OVERHEAD"];
                sg.DeviceReadRate = (double)row["DEVICEREADRATE"];
                sg.DataTag = (short)row["DATATAG"];
                // Character column containing 'Y' if this is the default storage group for the database or
                // 'N' otherwise.
                sg.Default = ((string)row["DEFAULTSG"])[0] == 'Y';
                sg.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            }
            sg.StoragePaths.Add((string)row["DB_STORAGE_PATH"]);
        }
    }
}
