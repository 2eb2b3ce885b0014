/*
 * Immutable record of a row identifier column, the identifier value to match in it, and a value
 * column.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    internal class DatasourceMappingEntry
    {
        private readonly string rowIdenCol;
        private readonly string rowIdenVal;
        private readonly string rowValCol;

        /// <summary>
        /// The identifier value comes before its column in the parameter list, unlike the field
        /// order.
        /// </summary>
        public DatasourceMappingEntry(string rowIdentifierVal, string rowIdentifierCol, string rowValCol)
        {
            this.rowIdenCol = rowIdentifierCol;
            this.rowIdenVal = rowIdentifierVal;
            this.rowValCol = rowValCol;
        }

        public string RowIdentifierColumn
        {
            get { return rowIdenCol; }
        }

        public string RowIdentifierValue
        {
            get { return rowIdenVal; }
        }

        public string RowValueColumn
        {
            get { return rowValCol; }
        }
    }
}
