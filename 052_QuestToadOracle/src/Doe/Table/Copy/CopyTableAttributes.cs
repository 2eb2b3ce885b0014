/*
 * Builds the Oracle statement that copies one table into a new schema and name with CREATE TABLE
 * ... AS SELECT. The source comes from the old ITrl passed to the constructor, and the target from
 * NewSchemaName and NewTableName, which code sets outside the grid. IncludeData, the only editable
 * grid property, decides whether rows are copied.
 */
using System.Text;
using System.ComponentModel;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Doe.Table.Copy
{
    public sealed class CopyTableAttributes : GlobalizedObject
    {
        private string _newSchemaName = "";
        private string _newTableName = "";
        /// <summary>
        /// Source table reference. SourceTableName and SourceSchemaName both read it, so it must be
        /// non-null before either one is read.
        /// </summary>
        private ITrl _oldItrl;
        private ITrl _newItrl;

        private bool _includeData;

        public CopyTableAttributes(ITrl oldItrl, ITrl newItrl)
        {
            _oldItrl = oldItrl;
            _newItrl = newItrl;
        }

        /// <summary>
        /// Hidden from the property grid and set in code before GetCreateSql runs; if both names
        /// stay at their empty defaults, the first line reads "CREATE TABLE .".
        /// </summary>
        [Browsable(false)]
        public string NewTableName
        {
            get
            {
                return _newTableName;
            }
            set
            {
                _newTableName = value;
            }
        }
        [Browsable(false)]
        public string NewSchemaName
        {
            get
            {
                return _newSchemaName;
            }
            set
            {
                _newSchemaName = value;
            }
        }

        [PropertyOrder(10)]
        [ReadOnly(true)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Source Table")]
        public string SourceTableName
        {
            get
            {
                return _oldItrl.Name;
            }
        }

        [PropertyOrder(20)]
        [ReadOnly(true)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Schema")]
        public string SourceSchemaName
        {
            // The schema is parsed from the source reference on each read rather than stored.
            get
            {
                TrlParser trlParser = new TrlParser(_oldItrl);
                return trlParser.Schema;
            }
        }

        [PropertyOrder(30)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Include Data")]
        public bool IncludeData
        {
            get
            {
                return _includeData;
            }
            set
            {
                _includeData = value;
            }
        }

        public string GetCreateSql()
        {
            System.Text.StringBuilder strBld = new StringBuilder();
            // Names are joined as given. For example, target HR.EMP2 and source SCOTT.EMP give
            // "CREATE TABLE HR.EMP2" and then "AS SELECT * FROM SCOTT.EMP".
            strBld.AppendLine("CREATE TABLE " + NewSchemaName + "." + NewTableName);
            strBld.AppendLine("AS SELECT * FROM " + SourceSchemaName + "." + SourceTableName);
            // Without data, the WHERE compares two different literals, which no row satisfies, so
            // the new table gets the source's columns but no rows.
            if (!IncludeData)
            {
                strBld.AppendLine("WHERE 'p' = ''");
            }
            return strBld.ToString();
        }
    }
}
