/*
 * Manages the columns offered for a full-text index as three lists: available (original), selected
 * and applied. Loading through an ITrl stores the connection and fills the available list. The
 * select and unselect methods then move entries between the available and selected lists, matching
 * each column by name. GetScript turns the selected list into a quoted column list for the index,
 * using the stored connection. That connection is only set by the ITrl load, so
 * LoadIndexColumnsList(ITrl) must run before GetScript.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using Quest.Toad.SAPHana.Trl;
using Quest.Toad.SAPHana.Util.Column;
using Quest.Toad.SAPHana.Util.Index;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Doe.SAPHana.FTIndex
{
    public sealed class IndexColumnsList
    {
        // Member variables

        private List<IndexColumnProperties> _originalColumnsList;
        /// <summary>
        /// Holds the selected columns in the order they were picked. GetScript emits columns in
        /// this same order.
        /// </summary>
        private List<IndexColumnProperties> _selectedColumnsList;
        /// <summary>
        /// No method here adds to this list, but GetColumnsList returns the live list, so callers
        /// can fill it.
        /// </summary>
        private List<IndexColumnProperties> _appliedColumnList;
        /// <summary>
        /// Set only by LoadIndexColumnsList(ITrl). GetScript reads its Connection.
        /// </summary>
        private ITrl _trl;

        public IndexColumnsList()
        {
            _originalColumnsList = new List<IndexColumnProperties>();
            _selectedColumnsList = new List<IndexColumnProperties>();
            _appliedColumnList = new List<IndexColumnProperties>();
        }

        // Events
        public event EventHandler Changed;
        public void OnChanged(EventArgs e)
        {
            // Copying the delegate to a local stops a handler that unsubscribes between the null
            // check and the call from causing a null invocation.
            EventHandler tmp = Changed;
            if (tmp != null)
                tmp(this, e);
        }

        public static IndexColumnsList CreateInstance()
        {
            return new IndexColumnsList();
        }

        // Sets the columns list
        public void LoadIndexColumnsList(ITrl trl)
        {
            _trl = trl;
            LoadIndexColumnsList(ColumnsUtil.GetIndexColumnProperties(trl));
        }

        private void LoadIndexColumnsList(List<IndexColumnProperties> columnsList)
        {
            // Clear all the list
            _originalColumnsList.Clear();
            // A reload resets the available and selected lists but leaves the applied list as it
            // was.
            _selectedColumnsList.Clear();

            // Entries are copied one by one, so later moves between lists never change the list
            // passed in.
            foreach (var field in columnsList)
            {
                _originalColumnsList.Add(field);
            }

            // Changed is raised only here. Selecting, unselecting and Clear do not raise it.
            OnChanged(EventArgs.Empty);
        }

        // Gets the columns list
        public List<IndexColumnProperties> GetColumnsList(EnumIndexColumnType indexColumnType)
        {
            // Returns the live list rather than a copy. An enum value outside the three cases
            // returns null.
            List<IndexColumnProperties> list = null;

            if (indexColumnType == EnumIndexColumnType.Original)
                list = _originalColumnsList;
            else if (indexColumnType == EnumIndexColumnType.Selected)
                list = _selectedColumnsList;
            else if (indexColumnType == EnumIndexColumnType.Applied)
                list = _appliedColumnList;

            return list;
        }

        public void SelectIndexColumn(string columnName)
        {


            // Find uses an exact, case-sensitive string comparison and returns the first match. An
            // unknown name leaves both lists unchanged.
            var col = Find(columnName, EnumIndexColumnType.Original);

            if (col != null)
            {
                _originalColumnsList.Remove(col);
                _selectedColumnsList.Add(col);
            }
        }

        public void SelectedAllColumns()
        {
            foreach (var colProp in _originalColumnsList)
                _selectedColumnsList.Add(colProp);

            // The list is cleared after the loop, because removing items inside a foreach over the
            // same list would throw.
            _originalColumnsList.Clear();

        }

        public void UnselectedIndexColumn(string columnName)
        {
            var col = Find(columnName, EnumIndexColumnType.Selected);

            if (col != null)
            {
                _selectedColumnsList.Remove(col);
                // The column goes to the end of the available list, not back to its original
                // position.
                _originalColumnsList.Add(col);
            }

        }

        public void UnselectedAllColumns()
        {
            foreach (var colProp in _selectedColumnsList)
                _originalColumnsList.Add(colProp);

            _selectedColumnsList.Clear();
        }


        public IndexColumnProperties Find(string columnName, EnumIndexColumnType indexColumnType)
        {
            List<IndexColumnProperties> list = null;

            if (indexColumnType == EnumIndexColumnType.Original)
                list = _originalColumnsList;
            else if (indexColumnType == EnumIndexColumnType.Selected)
                list = _selectedColumnsList;
            else if (indexColumnType == EnumIndexColumnType.Applied)
                list = _appliedColumnList;

            foreach (var col in list)
            {
                var list_colName = col.ColumnName;
                if (list_colName.Equals(columnName))
                    return col;
            }

            return null;
        }

        // Gets the list count
        public int Count(EnumIndexColumnType indexColumnType)
        {
            List<IndexColumnProperties> list = null;

            if (indexColumnType == EnumIndexColumnType.Original)
                list = _originalColumnsList;
            else if (indexColumnType == EnumIndexColumnType.Selected)
                list = _selectedColumnsList;
            else if (indexColumnType == EnumIndexColumnType.Applied)
                list = _appliedColumnList;

            // An enum value outside the three cases leaves list null, so the count is reported as
            // 0.
            if (list == null)
                return 0;

            return list.Count;
        }

        // Clears all the lists
        public void Clear()
        {
            _originalColumnsList.Clear();
            _selectedColumnsList.Clear();
            // Clear does not reset _trl and does not raise Changed.
            _appliedColumnList.Clear();
        }


        /// <summary>
        /// Returns a string containing the quoted selected columns for the index,
        /// separated by commas and enclosed in parentheses.
        /// </summary>
        public string GetScript()
        {
            StringBuilder builder = new StringBuilder();

            int count = 0;
            builder.Append("(");
            // The scheme is cast to SAPHanaScheme to quote names for this connection.
            SAPHanaScheme scheme = (SAPHanaScheme)_trl.Connection.Scheme;
            foreach (var col in _selectedColumnsList)
            {
                builder.Append(scheme.GetQuotedObjectName(_trl.Connection ,col.ColumnName));
                // A separator is written after every column except the last. For selected A, B, C
                // the result is "(A,B,C)" with each name quoted, and an empty selection gives
                // "()".
                if (count + 1 < _selectedColumnsList.Count)
                    builder.Append(",");

                count++;
            }
            builder.Append(")");

            return builder.ToString();
        }
    }
}
