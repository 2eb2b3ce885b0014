using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;

namespace Quest.Analytics.Utils
{
    /// <summary>
    /// DataTable extensions for query result grids
    /// or DataTables that are loaded from tabular
    /// delimited source.
    /// </summary>
    public static class DataTableExtensions
    {

        /// <summary>
        /// Used to merge columns together when a table is build 
        /// from multiple sql queries.
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        public static void CustomMerge
            (this DataTable d1, DataTable d2)
        {
            
            // Columns with the same name in both tables act as the join key. Source-only columns
            // are appended to the target. Each source row either fills an existing target row, is
            // added as a new row, or, on a second hit for the same target row, is added as a copy
            // of it. Example: target (Region, Sales) merged with source (Region, Cost) joins on
            // Region and adds Cost.
            List<string> lstMergingColumns = new List<string>();
            List<DataColumn> colsToAdd = new List<DataColumn>();

            // If no columns in target, then result table gets the content of the merge table
            if (d1.Columns.Count == 0)
            {
                // With an empty target there is nothing to join on, so the source is taken over by
                // DataTable.Merge.
                d1.Merge(d2);
                return;
            }

            // Build up a list of names for columns that need to be merged.  Track
            // columns that will be added to the target DataTable for handling.
            int hasRowID = 0;
            foreach (DataColumn dc1 in d2.Columns)
            {
                bool found = false;
                foreach (DataColumn dc2 in d1.Columns)
                {
                    if (dc2.ColumnName == dc1.ColumnName)
                    {
                        if (dc2.ColumnName.Contains(".theRowID"))
                            hasRowID++;

                        // Track the name so we can use it as the key for the 
                        // merge operation.
                        lstMergingColumns.Add(dc2.ColumnName);
                        // Key columns on both sides must accept DBNull, because rows added later
                        // may lack values for them.
                        dc2.AllowDBNull = true;
                        dc1.AllowDBNull = true;

                        found = true;
                    }

                }

                // Mark for adding to target as a new column
                if (!found)
                {
                    colsToAdd.Add(dc1);
                }
            }

            // Copy columns from source into target with the same name/datatype.
            foreach (DataColumn dc in colsToAdd)
            {
                d1.Columns.Add(dc.Clone());
            }

            // If the are no matching columns we cant merge.  Just return the 
            // merged target DataTable.  
            if (lstMergingColumns.Count == 0)
            {
                // With no shared column there is no key, so the rows are appended by
                // DataTable.Merge instead.
                d1.Merge(d2);
                return;
            }

            // Handle the case where a rowid (auto number id) is used as one of the merging columns
            if (hasRowID < lstMergingColumns.Count)
            {
                // Row-id keys are dropped only when some other key remains; when every shared
                // column is a row id they stay as the key. Example: keys ["A.theRowID", "Region"]
                // become ["Region"].
                for (int i = 0; i < lstMergingColumns.Count; i++)
                {
                    if (lstMergingColumns[i].Contains(".theRowID"))
                    {
                        lstMergingColumns.RemoveAt(i);
                        // Stepping back after RemoveAt keeps the element that shifted into slot i
                        // from being skipped.
                        i--;
                    }
                }
            }

            // DataView.Find searches on the sort columns, so the key values built below must
            // follow this same column order.
            d1.DefaultView.Sort = String.Join(",",lstMergingColumns.ToArray());

            List<int> duplicatedCategoryRows = new List<int>();
            foreach (DataRow dr in d2.Rows)
            {
                // Build up matching key object array using same column order as supplied to the default view
                object[] findTheseVals = new object[lstMergingColumns.Count];
                int x = 0;
                foreach (var key in lstMergingColumns)
                {
                    findTheseVals[x] = dr[key];
                    x++;
                }

                // See if this key already exists, need to convert it to a target table index number.
                int arrayIndex = d1.DefaultView.Find(findTheseVals);
                if (arrayIndex != -1)
                {
                    // Find returns a position in the sorted view. It is turned into an index in
                    // Rows, because the branches below address d1.Rows.
                    arrayIndex = d1.Rows.IndexOf(d1.DefaultView[arrayIndex].Row);
                }

                // Category merge datatables may contain duplicate rows, require adding rows rather than merging
               if (duplicatedCategoryRows.Contains(arrayIndex))
                {
                    // Only a target row that has already taken one source row lands here, so
                    // arrayIndex is never -1. The source row's values are combined with the
                    // target-only values of that earlier row.
                    DataRow newDr = d1.NewRow();

                    // Set the items in the row for only rows that exist in this merge table (result set)
                    foreach (DataColumn dc in d1.Columns)
                    {
                        if (d2.Columns.Contains(dc.ColumnName))
                            newDr.SetField<object>(dc.ColumnName, dr[dc.ColumnName]);
                        else
                            newDr.SetField<object>(dc.ColumnName, d1.Rows[arrayIndex][dc.ColumnName]);
                    }

                    d1.Rows.Add(newDr);

                }
                else if (arrayIndex == -1)
               {
                    // Unique Key pair, add a new row and merge
                    DataRow newDr = d1.NewRow();

                    // Set the items in the row for only rows that exist in this merge table (result set)
                    foreach (DataColumn dc in d1.Columns)
                    {
                        if (d2.Columns.Contains(dc.ColumnName))
                            newDr.SetField<object>(dc.ColumnName, dr[dc.ColumnName]);
                        else
                              newDr.SetField<object>(dc.ColumnName, dc.DataType.NullValue());
                    }

                    // Target columns the source lacks get the type's placeholder from NullValue
                    // rather than DBNull.
                    d1.Rows.Add(newDr);
                }
                else
                {
                    // Existing Key Pair, just set the fields
                    foreach (DataColumn dc in colsToAdd)
                    {
                        // Only columns new to the target are written. The shared columns already
                        // equal the key.
                        d1.Rows[arrayIndex].SetField<object>(dc.ColumnName, dr[dc.ColumnName]);
                    }

                    // Recording the index sends any later source row with the same key to the copy
                    // branch.
                    duplicatedCategoryRows.Add(arrayIndex);
                }
            }
        }

       /// <summary>
        /// method to merge tables
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        public static void CustomMergeSplitValues(this DataTable d1, DataTable d2)
        {
            // Same merge as CustomMerge, except that ".theRowID" columns are never dropped from
            // the key.
            List<string> lstMergingColumns = new List<string>();
            List<DataColumn> colsToAdd = new List<DataColumn>();

            // If no columns in target, then result table gets the content of the merge table
            if (d1.Columns.Count == 0)
            {
                d1.Merge(d2);
                return;
            }

            // Build up a list of names for columns that need to be merged.  Track
            // columns that will be added to the target DataTable for handling.
            foreach (DataColumn dc1 in d2.Columns)
            {
                bool found = false;
                foreach (DataColumn dc2 in d1.Columns)
                {
                    if (dc2.ColumnName == dc1.ColumnName)
                    {
                        // Track the name so we can use it as the key for the 
                        // merge operation.
                        lstMergingColumns.Add(dc2.ColumnName);
                        dc2.AllowDBNull = true;
                        dc1.AllowDBNull = true;

                        found = true;
                    }

                }

                // Mark for adding to target as a new column
                if (!found)
                {
                    colsToAdd.Add(dc1);
                }
            }

            // Copy columns from source into target with the same name/datatype.
            foreach (DataColumn dc in colsToAdd)
            {
                d1.Columns.Add(dc.Clone());
            }

            // If the are no matching columns we cant merge.  Just return the 
            // merged target DataTable.  
            if (lstMergingColumns.Count == 0)
            {
                d1.Merge(d2);
                return;
            }

            // Find depends on this sort, and the key array below must follow the same column
            // order.
            d1.DefaultView.Sort = String.Join(",",lstMergingColumns.ToArray());

            List<int> duplicatedCategoryRows = new List<int>();
            foreach (DataRow dr in d2.Rows)
            {
                // Build up matching key object array using same column order as supplied to the default view
                object[] findTheseVals = new object[lstMergingColumns.Count];
                int x = 0;
                foreach (var key in lstMergingColumns)
                {
                    findTheseVals[x] = dr[key];
                    x++;
                }

                // See if this key already exists, need to convert it to a target table index number.
                int arrayIndex = d1.DefaultView.Find(findTheseVals);
                if (arrayIndex != -1)
                {
                    // Converts a view position into an index in Rows.
                    arrayIndex = d1.Rows.IndexOf(d1.DefaultView[arrayIndex].Row);
                }

                // Duplicate source rows for an already merged key are added as new rows
                if (duplicatedCategoryRows.Contains(arrayIndex))
                {
                    DataRow newDr = d1.NewRow();

                    // Set the items in the row for only rows that exist in this merge table (result set)
                    foreach (DataColumn dc in d1.Columns)
                    {
                        if (d2.Columns.Contains(dc.ColumnName))
                            newDr.SetField<object>(dc.ColumnName, dr[dc.ColumnName]);
                        else
                            newDr.SetField<object>(dc.ColumnName, d1.Rows[arrayIndex][dc.ColumnName]);
                    }

                    d1.Rows.Add(newDr);

                }
                else if (arrayIndex == -1)
                {
                    // Unique Key pair, add a new row and merge
                    DataRow newDr = d1.NewRow();

                    // Set the items in the row for only rows that exist in this merge table (result set)
                    foreach (DataColumn dc in d1.Columns)
                    {
                        if (d2.Columns.Contains(dc.ColumnName))
                            newDr.SetField<object>(dc.ColumnName, dr[dc.ColumnName]);
                        else
                            newDr.SetField<object>(dc.ColumnName, dc.DataType.NullValue());
                    }
                    d1.Rows.Add(newDr);
                }
                else
                {
                    // Existing Key Pair, just set the fields
                    foreach (DataColumn dc in colsToAdd)
                    {
                        d1.Rows[arrayIndex].SetField<object>(dc.ColumnName, dr[dc.ColumnName]);
                    }

                    // Later source rows with this key are added as copies rather than overwriting
                    // this row.
                    duplicatedCategoryRows.Add(arrayIndex);
                }
            }
        }
        
        
        /// <summary>
        /// True when the table has at least one row, not exactly one. An empty table is detected
        /// through the exception from Rows[0].
        /// </summary>
        public static bool HasOneRow(this DataTable dt)
        {
            try
            {
                DataRow dr = dt.Rows[0];
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Only captions change; ColumnName is untouched. Returns the new captions in column order.
        /// </summary>
        public static List<string> AdjustColumnNamesForLoad(this System.Data.DataTable dt)
        {
            List<string> colNames = new List<string>();

            // Make sure the column captions are valid and unique
            foreach (System.Data.DataColumn col in dt.Columns)
            {
                // Uniqueness is checked case-insensitively against the captions already fixed for
                // earlier columns.
                col.Caption = colNames.getValidColumnName(col.Caption);
                colNames.Add(col.Caption);
            }

            return colNames;
        }


        /// <summary>
        /// Column names have to be 64 characters or under.
        /// Names are made valid and unique, and spaces are
        /// replaced with _.
        /// </summary>
        /// <param name="dt"></param>
        public static void AdjustColumnNamesForTeamServerPublish(this DataTable dt)
        {

            List<string> names = new List<string>();
            foreach (DataColumn c in dt.Columns)
            {
                // Columns greater than 64 characters need to be shortened

                //have to trim spaces before as we need column names to not end in space
                string newVal = c.ColumnName;

                if (newVal.Length > 64)
                {
                    // Trimming first keeps the cut name from ending in a space. Cutting to 61
                    // leaves room for a numeric suffix of up to three digits within the
                    // 64-character limit. Example: a 70-character name becomes 61 characters, then
                    // "name1" if that is already taken.
                    newVal = newVal.Trim().Substring(0, 61);
                }

                // Names of columns not yet processed are also taken, so the rename cannot clash
                // with a later column.
                List<string> taken = new List<string>(names);
                for (int i = c.Ordinal + 1; i < dt.Columns.Count; i++)
                    taken.Add(dt.Columns[i].ColumnName);

                //If there are spaces in the column name, replace with _ so to handle any odd ball cases when building the mda 
                c.ColumnName = taken.getValidFriendlyColumnName(newVal.parseForFriendlyName().Replace(" ", "_"));

                // Caption is kept equal to the published name.
                c.Caption = c.ColumnName;

                names.Add(c.ColumnName);
            }
        }

        /// <summary>
        /// Renames a column, if it exists, and moves it to the given ordinal.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="oldColumnName"></param>
        /// <param name="newColumnName"></param>
        /// <param name="ordinal"></param>
        public static void UpdateColumnNameAndSetOrdinal(this System.Data.DataTable dt, string oldColumnName, string newColumnName, int ordinal)
        {
            if (dt.Columns.Contains(oldColumnName))
            {
                DataColumn col = dt.Columns[oldColumnName];
                col.ColumnName = newColumnName;
                // The ordinal must lie within 0..Columns.Count-1. A missing old name leaves the
                // table unchanged.
                col.SetOrdinal(ordinal);
            }
        }

        public static string GetJsonString(this System.Data.DataTable dt)
        {
            try
            {
                string r = JsonConvert.SerializeObject(dt, Formatting.Indented, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });
                return r;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Records Digits_Before_Decimal (at least 7) and Digits_After_Decimal (2 to 9) for each
        /// double column. A column that already has Digits_After_Decimal keeps its value, and only
        /// the before-decimal count is updated. Example: 12345678.125 gives 8 before and 3 after.
        /// </summary>
        public static void UpdateNumericTypePrecisionForPublish(this System.Data.DataTable dt)
        {
            Dictionary<string, int> dbcols = new Dictionary<string, int>();
            Dictionary<string, int> decimalCols = new Dictionary<string, int>();
            
            foreach (DataColumn dc in dt.Columns)
            {
                if (dc.DataType == typeof(double))
                {
                    dbcols.Add(dc.ColumnName, 7);
                    if (!dc.ExtendedProperties.ContainsKey("Digits_After_Decimal"))
                        decimalCols.Add(dc.ColumnName, 2);
                }
            }

            foreach (var row in dt.Rows)
            {
                DataRow dr = row as DataRow;
                // Looping by position instead of using foreach lets the loop assign dbcols values
                // without breaking an active enumeration.
                for (int c = 0; c < dbcols.Count; c++)
                {
                    //If not already large
                    KeyValuePair<string, int> cd = dbcols.ElementAt(c);
                    if (dr[cd.Key] != DBNull.Value)
                    {
                        double value = Convert.ToDouble(dr[cd.Key]);
                        value = Math.Abs(value);
                        double nonDecimalValue = Math.Truncate(value);
                        decimal roundedValue = Convert.ToDecimal(nonDecimalValue);
                        
                        // Digit count of the absolute integer part. Example: 0 gives 1 and
                        // 12345678.9 gives 8.
                        int maxDigits = nonDecimalValue.ToString("f0").Length;
                        if (maxDigits > cd.Value)
                        {
                            dbcols[cd.Key] = maxDigits;
                        }
                        if (decimalCols.ContainsKey(cd.Key))
                        {
                            // The "0." prefix is removed from the fraction's text. Example: 0.125
                            // gives 3. A binary fraction such as 1.1 - 1 prints as
                            // 0.10000000000000009, giving 17, which is capped to 9 below.
                            int decimalDigits = (value - nonDecimalValue).ToString().Length - 2;
                            decimalDigits = decimalDigits > 0 ? decimalDigits : 0;
                            decimalDigits = decimalDigits > 9 ? 9 : decimalDigits;
                            if (decimalDigits > decimalCols[cd.Key])
                            {
                                decimalCols[cd.Key] = decimalDigits;
                            }

                        }
                    }
                }
            }
            foreach (var c in dbcols)
            {
                DataColumn dc = dt.Columns[c.Key];
                dc.ExtendedProperties["Digits_Before_Decimal"] = c.Value;
                if (decimalCols.ContainsKey(c.Key))
                {
                    if (dc.ExtendedProperties.ContainsKey("Digits_After_Decimal"))
                    {
                        // The indexer updates the value when the key exists; Add would throw on a
                        // duplicate key.
                        dc.ExtendedProperties["Digits_After_Decimal"] = decimalCols[c.Key];
                    }
                    else
                    {
                        dc.ExtendedProperties.Add("Digits_After_Decimal", decimalCols[c.Key]);
                    }
                }
            }
        }
    }
}
