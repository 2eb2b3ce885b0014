/*
 * Holds a ZOS column's name, label, type, size and subtype next to its original name and length.
 * SaveCnsColumn writes the column into a target table node, given the original table, an alter
 * flag, renamed columns and a sequence number. Validate takes script info, table properties, the
 * page control and the property grid.
 */
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Trl;
using System.Collections.Generic;

namespace Quest.Toad.DB2.Doe.Base
{
    internal interface IBaseColumnProperties_ZOS : IHasConnection, IHasComment
    {
        ITrl DatatypeTrl { get; set; }

        #region DistinctType

        ITrl DistinctType { get; set; }

        ITrl DistinctTypeSchema { get; set; }

        #endregion //DistinctType

        string Name { get; set; }
        string Label { get; set; }
        bool IsNotNulls { get; set; }
        int Precision { get; set; }
        int Scale { get; set; }
        int Length { get; set; }
        void SaveCnsColumn(CNS2Table_ZOS targetTable, CNS2Table_ZOS origTable, bool isAlter, SortedList<string, string> renamedColumns, int seqNo);
        string DataTypeDisplay { get; set; }
        string OriginalName { get; set; }
        /// <summary>
        /// Get-only: callers can add to or remove from the returned HashSet but cannot replace it
        /// with a new set.
        /// </summary>
        HashSet<string> Available { get; }
        int OrigLength { get; set; }
        TableZOS.TabColSubTypeEnum SubType { get; set; }
        void Validate(ScriptInfo info, IBaseTableProperties_ZOS tableProps, bool IsAlter, DoePageControl pageControl, Toad.GlobalizedProperties.LivePropertyGrid propertyGrid);
    }
}
