/*
 * Reads per-table storage sizes and DB2 compression estimates for one schema and turns each result
 * row into a CompressionInfoTable. The constructor binds a single query and supplies the schema
 * for both table functions, and FindCompressionInfoForTables maps the inherited result rows
 * through Read. For tables that are already compressed, Read scales the stored physical sizes back
 * up to estimate uncompressed figures. For the other tables, it shrinks the logical total by each
 * estimated saving percentage.
 */
using Quest.FastData;
using Quest.Toad.DB2.SpaceAdmin;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System;
using System.Collections.Generic;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class CompressionAnalysisService : SqlTrl
    {
        /// <summary>
        /// Joins size rows to compression estimates by schema and table name, and maps the
        /// one-letter row compression mode to a word that Read later tests by its first letter. It
        /// drops XML objects and sorts by schema, table and database partition number, so a table's
        /// rows come out grouped together.
        /// </summary>
        static Sql _sql = new Sql(typeof(CompressionAnalysisService), "CompressionAnalysisTableInfo", "CompressionAnalysisTableInfo",
            @"SELECT 
          sysibm.rtrim(ti.tabschema) as TABSCHEMA, sysibm.rtrim(ti.tabname) as TABNAME, 
          ti.DBPARTITIONNUM, ti.DATA_PARTITION_ID, 
          ti.DATA_OBJECT_L_SIZE, ti.DATA_OBJECT_P_SIZE, 
          ti.LONG_OBJECT_L_SIZE, ti.LONG_OBJECT_P_SIZE, 
          ti.LOB_OBJECT_L_SIZE, ti.LOB_OBJECT_P_SIZE, 
          case tc.rowcompmode  
            when 'S' then 'Static' 
            when 'A' then 'Adaptive' 
            when ' ' then 'None' 
            else 'Other' 
          end as COMPRESSION_MODE, 
          tc.PCTPAGESSAVED_CURRENT, 
          tc.AVGROWSIZE_CURRENT, 
          tc.PCTPAGESSAVED_STATIC, 
          tc.AVGROWSIZE_STATIC,
          tc.PCTPAGESSAVED_ADAPTIVE, 
          tc.AVGROWSIZE_ADAPTIVE, 
          tc.OBJECT_TYPE 
        FROM 
          sysibm.sysdummy1 as for_non_unicode_databases, table(sysproc.admin_get_tab_info_v97(?, '')) as ti 
        LEFT OUTER JOIN 
          table(sysproc.admin_get_tab_compress_info(?,'')) as tc 
        ON ti.tabschema = tc.tabschema and ti.tabname = tc.tabname 
        WHERE tc.object_type <> 'XML' 
        ORDER BY ti.tabschema, ti.tabname, ti.dbpartitionnum", "DB2", "10.0");

        public CompressionAnalysisService(IConnection connection, string schema) : base(connection.TypeTrl.Location + @"TABLE/COMPRESSIONINFO", connection)
        {
            this.Sql = _sql;

            // The query has two ? placeholders, one per table function, so the schema is supplied
            // once for each, in order.
            this.Parameters = new object[] { schema, schema };
        }

        public static CompressionInfoTable Read(IFastRow row)
        {
            CompressionInfoTable compressionInfo = new CompressionInfoTable();
            compressionInfo.TableName = Convert.ToString(row["tabname"]);
            compressionInfo.TableSchema = Convert.ToString(row["tabschema"]);
            compressionInfo.DataLogicalSize = Convert.ToInt64(row["DATA_OBJECT_L_SIZE"]);
            compressionInfo.DataPhysicalSize = Convert.ToInt64(row["DATA_OBJECT_P_SIZE"]);
            compressionInfo.LongLogicalSize = Convert.ToInt64(row["LONG_OBJECT_L_SIZE"]);
            compressionInfo.LongPhysicalSize = Convert.ToInt64(row["LONG_OBJECT_P_SIZE"]);
            compressionInfo.LOBLogicalSize = Convert.ToInt64(row["LOB_OBJECT_L_SIZE"]);
            compressionInfo.LOBPhysicalSize = Convert.ToInt64(row["LOB_OBJECT_P_SIZE"]);
            compressionInfo.CompressionMode = Convert.ToString(row["COMPRESSION_MODE"]);
            // Only the 'Static' and 'Adaptive' labels set Compressed here. 'None' and 'Other'
            // leave it untouched.
            if (compressionInfo.CompressionMode.StartsWith("S") || compressionInfo.CompressionMode.StartsWith("A"))
            {
                compressionInfo.Compressed = true;
            }
            compressionInfo.PctPagesSavedCurrent = Convert.ToInt16(row["PCTPAGESSAVED_CURRENT"]);
            compressionInfo.PagesSavedPct = compressionInfo.PctPagesSavedCurrent;
            compressionInfo.AvgRowSizeCurrent = Convert.ToInt16(row["AVGROWSIZE_CURRENT"]);
            compressionInfo.PctPagesSavedStatic = Convert.ToInt16(row["PCTPAGESSAVED_STATIC"]);
            compressionInfo.AvgRowSizeStatic = Convert.ToInt16(row["AVGROWSIZE_STATIC"]);
            compressionInfo.PctPagesSavedAdaptive = Convert.ToInt16(row["PCTPAGESSAVED_ADAPTIVE"]);
            compressionInfo.AvgRowSizeAdaptive = Convert.ToInt16(row["AVGROWSIZE_ADAPTIVE"]);
            if (compressionInfo.Compressed)
            {
                // The stored pages are already compressed, so dividing by the kept fraction
                // estimates the uncompressed size. With 40% saved the fraction is 0.6, and a
                // physical size of 600 becomes 1000. At 100% saved the fraction is 0, the division
                // gives infinity, and Convert.ToInt64 throws OverflowException.
                double percentDataOfAll = (1 - (compressionInfo.PctPagesSavedCurrent / 100.0));
                double percentDataOfStatic = (1 - (compressionInfo.PctPagesSavedStatic / 100.0));
                double percentDataOfAdaptive = (1 - (compressionInfo.PctPagesSavedAdaptive / 100.0));
                // Assigned before the physical sizes are replaced below, while they still hold the
                // values read from the row.
                compressionInfo.CompressedSize = compressionInfo.TotalLogicalSize;
                compressionInfo.DataPhysicalSize = Convert.ToInt64(compressionInfo.DataPhysicalSize / percentDataOfAll);
                compressionInfo.LongPhysicalSize = Convert.ToInt64(compressionInfo.LongPhysicalSize / percentDataOfAll);
                compressionInfo.LOBPhysicalSize = Convert.ToInt64(compressionInfo.LOBPhysicalSize / percentDataOfAll);
                // These run after the physical sizes are rescaled, so TotalPhysicalSize is read
                // after that change. With 30% static saving, the result is 0.7 times that total.
                compressionInfo.CompressedSizeStatic = compressionInfo.TotalPhysicalSize * percentDataOfStatic;
                compressionInfo.CompressedSizeAdaptive = compressionInfo.TotalPhysicalSize * percentDataOfAdaptive;
            }
            else
            {
                // Each estimate shrinks the logical total by its saving percentage. For example, a
                // 25% static saving on 1000 gives 1000 × 75 / 100.0 = 750. A zero percentage keeps
                // the full total, the same value the formula would give.
                if (compressionInfo.PctPagesSavedCurrent == 0)
                {
                    compressionInfo.CompressedSize = compressionInfo.TotalLogicalSize;
                }
                else
                {
                    compressionInfo.CompressedSize = compressionInfo.TotalLogicalSize * ((100 - compressionInfo.PctPagesSavedCurrent) / 100.0);
                }

                if (compressionInfo.PctPagesSavedStatic == 0)
                {
                    compressionInfo.CompressedSizeStatic = compressionInfo.TotalLogicalSize;
                }
                else
                {
                    compressionInfo.CompressedSizeStatic = compressionInfo.TotalLogicalSize * ((100 - compressionInfo.PctPagesSavedStatic) / 100.0);
                }

                if (compressionInfo.PctPagesSavedAdaptive == 0)
                {
                    compressionInfo.CompressedSizeAdaptive = compressionInfo.TotalLogicalSize;
                }
                else
                {
                    compressionInfo.CompressedSizeAdaptive = compressionInfo.TotalLogicalSize * ((100 - compressionInfo.PctPagesSavedAdaptive) / 100.0);
                }
            }

            return compressionInfo;
        }

        /// <summary>
        /// Adds one item per row in the table's order, so the query's sort is kept. An empty table
        /// gives an empty list.
        /// </summary>
        public static List<CompressionInfoTable> Read(FastTable table)
        {
            List<CompressionInfoTable> compressionInfos = new List<CompressionInfoTable>();
            foreach (FastRow row in table)
            {
                compressionInfos.Add(Read(row));
            }
            return compressionInfos;
        }

        /// <summary>
        /// Maps the rows of the inherited FastTable, which holds the results of the query and
        /// parameters bound in the constructor.
        /// </summary>
        public List<CompressionInfoTable> FindCompressionInfoForTables()
        {
            return CompressionAnalysisService.Read(this.FastTable);
        }

    }
}
