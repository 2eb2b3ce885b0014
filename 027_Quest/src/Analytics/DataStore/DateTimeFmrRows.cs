using STSdb4.Data;
using STSdb4.Database;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Analytics.DataStore
{
    // Date and time columns keep their fmr tables under date keys, not the Int64 keys the base
    // column rewrites, so they rebuild the table under their own keys when rows are removed.

    public partial class STSDBDateColumn
    {
        public override void RemoveFMRRowsByRowIDs(IEnumerable<uint> rowIds, bool keepRowIds)
        {
            CacheFmrByRowBuffer();
            DateKeyedFmrRows.Rebuild(this, rowIds, keepRowIds, GetDateTimeFromDimValue);
        }
    }

    public partial class STSDBTimeColumn
    {
        public override void RemoveFMRRowsByRowIDs(IEnumerable<uint> rowIds, bool keepRowIds)
        {
            CacheFmrByRowBuffer();
            DateKeyedFmrRows.Rebuild(this, rowIds, keepRowIds, GetDateTimeFromDimValue);
        }
    }

    internal static class DateKeyedFmrRows
    {
        /// <summary>
        /// Drops the removed rows from the row buffer, then writes the fmr table again: one entry per
        /// remaining date, holding its packed row ids.
        /// </summary>
        public static void Rebuild(STSDBColumn col, IEnumerable<uint> rowIds, bool keepRowIds, Func<double?, DateTime?> toDate)
        {
            var ids = new HashSet<uint>(rowIds);
            var remove = col.t_existing_fmrbyrow_buffer.Keys.Where(r => keepRowIds ? !ids.Contains(r) : ids.Contains(r)).ToList();
            foreach (var row in remove)
                col.t_existing_fmrbyrow_buffer.Remove(row);

            var groups = col.t_existing_fmrbyrow_buffer.GroupBy(kv => kv.Value).ToList();
            col.ClearFmrByRowBuffer();
            col.DropFmrTable();
            var table = col.FmrStorageEngine.OpenXTable<DateTime?, byte[]>(col.fmrTableName);
            if (table.Descriptor.KeyComparer == null)
                table.Descriptor.KeyComparer = new NullableDataComparer<DateTime>();
            foreach (var group in groups)
                table[toDate(group.Key)] = group.SelectMany(kv => BitConverter.GetBytes(kv.Key)).ToArray();
        }
    }
}
