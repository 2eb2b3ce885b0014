/*
 * DBRow holds one row as a list of column definitions and a dictionary of values keyed by each
 * column's IMDBColumnName. InitDataRow fills that dictionary with one null per column. Duplicate,
 * DuplicateForTranspose and FromFactColumns rely on it to build the value slots. The three Compare
 * methods match columns between this row and another list by FriendlyColumnName to find deleted,
 * added and modified columns.
 */
using Quest.Analytics.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Analytics.Model
{
    public class DBRow
    {
        public List<DBColumn> columns;
        public Dictionary<string, object> data;

        public DBRow()
        {
            columns = new List<DBColumn>();
            data = new Dictionary<string, object>();
        }

        /// <summary>
        /// True when data is empty or every value is null. The loop stops at the first non-null
        /// value.
        /// </summary>
        public bool IsRowEmpty
        {
            get
            {
                bool blnRet = true;
                foreach (KeyValuePair<string, object> pair in data)
                {
                    if (pair.Value != null)
                        blnRet = false;
                    if (!blnRet)
                        break;
                }
                return blnRet;
            }
        }

        /// <summary>
        /// Clones each column and copies its value under the same name. A column with no entry in
        /// data throws KeyNotFoundException, and data keys without a column are not carried over.
        /// The values themselves are not cloned.
        /// </summary>
        public virtual DBRow CloneCopy()
        {
            DBRow objDBRow = new DBRow();
            objDBRow.data = new Dictionary<string, object>();
            objDBRow.columns = new List<DBColumn>();

            foreach (DBColumn objClmn in columns)
            {
                objDBRow.columns.Add(objClmn.CloneCopy());
                objDBRow.data.Add(objClmn.IMDBColumnName, data[objClmn.IMDBColumnName]);
            }
            return objDBRow;
        }

        /// <summary>
        /// Replaces data with one null entry per column. Two columns sharing an IMDBColumnName make
        /// Add throw.
        /// </summary>
        public virtual void InitDataRow()
        {
            this.data = new Dictionary<string, object>();
            foreach (DBColumn clmn in this.columns)
            {
                this.data.Add(clmn.IMDBColumnName, null);
            }
        }

        /// <summary>
        /// The new row shares this row's column list object, so a change to one row's columns shows
        /// in the other. Only the values start out null.
        /// </summary>
        public virtual DBRow Duplicate()
        {
            DBRow row = new DBRow();
            row.columns = this.columns;
            row.InitDataRow();
            return row;
        }

        /// <summary>
        /// Like Duplicate, but every value from data is copied in, including keys that no column
        /// defines.
        /// </summary>
        public virtual DBRow DuplicateForTranspose()
        {
            DBRow row = new DBRow();
            row.columns = this.columns;
            row.InitDataRow();

            foreach (KeyValuePair<string, object> pair in data)
            {
                row.data[pair.Key] = pair.Value;
            }
            return row;
        }

        /// <summary>
        /// Returns this row's columns that have no FriendlyColumnName match in l2.
        /// </summary>
        public List<DBColumn> CompareGetDeleted(List<DBColumn> l2)
        {
            List<DBColumn> ret = new List<DBColumn>();
            foreach (DBColumn fc in columns)
            {
                DBColumn fcFound = l2.Where(x => x.FriendlyColumnName == fc.FriendlyColumnName).FirstOrDefault();
                if (fcFound == null)
                {
                    ret.Add(fc);
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the columns of l2 that have no FriendlyColumnName match in this row.
        /// </summary>
        public List<DBColumn> CompareGetAdded(List<DBColumn> l2)
        {
            List<DBColumn> ret = new List<DBColumn>();
            foreach (DBColumn fc in l2)
            {
                DBColumn fcFound = columns.Where(x => x.FriendlyColumnName == fc.FriendlyColumnName).FirstOrDefault();
                if (fcFound == null)
                {
                    ret.Add(fc);
                }
            }
            return ret;

        }

        /// <summary>
        /// Returns this row's columns whose first same-named column in l2 differs according to
        /// DBColumn.Equal.
        /// </summary>
        public List<DBColumn> CompareGetModified(List<DBColumn> l2)
        {
            List<DBColumn> ret = new List<DBColumn>();
            foreach (DBColumn fc in columns)
            {
                DBColumn fcFound = l2.Where(x => x.FriendlyColumnName == fc.FriendlyColumnName).FirstOrDefault();
                if (fcFound != null)
                {
                    if (fc.Equal(fcFound) == false)
                    {
                        ret.Add(fc);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts each fact column through DBColumnFactory, then creates a null value slot for
        /// each one.
        /// </summary>
        public static DBRow FromFactColumns(MirandaList<FactColumn> cols)
        {
            DBRow ret = new DBRow();
            ret.columns.AddRange(cols.Select(x => DBColumnFactory.FromFactColumn(x)).ToList());
            ret.InitDataRow();
            return ret;
        }

    }
}
