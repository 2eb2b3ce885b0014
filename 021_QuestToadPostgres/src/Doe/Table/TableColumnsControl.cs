/*
 * PostgreSQL column editor for table dialogs; it always reports alter support, and when altering
 * it loads the existing columns from freshly invalidated metadata. It then pairs each loaded
 * column object with a clone taken before any edits, so later code can compare a column against
 * its loaded state.
 */
using Quest.Toad.Odbc.Doe.Table;
using Quest.Toad.Postgres.Trl.Tables;
using Quest.Toad.Trl;
using System.Collections.Generic;

namespace Quest.Toad.Postgres.Doe.Table
{
    public class TableColumnsControl : Quest.Toad.Odbc.Doe.Table.TableColumnsControl
    {
        private Dictionary<ColumnProperties, ColumnProperties> newOldColumnMapping = new Dictionary<ColumnProperties, ColumnProperties>();

        protected override bool SupportsAlter
        {
            get { return true; }
        }

        protected override void AddExistingColumns()
        {
            CachedTrl cachedTrl = Trl as CachedTrl;
            if (cachedTrl != null)
            {
                cachedTrl.InvalidateCache();
            }
            base.AddExistingColumns();
            if (IsAlter)
            {
                foreach (ColumnProperties col in Columns)
                {
                    // The live column object is the key and its clone is the value, so edits to
                    // col leave the stored original unchanged; a repeated load overwrites the
                    // entry for the same object.
                    NewOldColumnMapping[col] = (ColumnProperties)col.Clone();
                }
            }
        }

        /// <summary>
        /// Mapping of newly created instances of ColumnsProperties to their original counterparts
        /// </summary>
        public Dictionary<ColumnProperties, ColumnProperties> NewOldColumnMapping
        {
            get { return newOldColumnMapping; }
        }
    }
}
