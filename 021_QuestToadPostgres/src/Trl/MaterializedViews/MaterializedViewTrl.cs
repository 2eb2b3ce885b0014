/*
 * Tree nodes for a PostgreSQL materialized view. MaterializedViewTrl has four children (info,
 * columns, data and script), reports an empty source and no relations, and builds quoted drop SQL.
 * MvScriptTrl runs the ShowQueryOfMvDDL statement and joins one result column under a header line.
 * TableColumnListTrl runs CommonSql.DescribeTableColumns for the schema and object and shortens
 * long type names to PostgreSQL aliases. It replaces the textual not_null flag with a boolean "Not
 * Null" column, and each row yields a ColumnTrl built from those two values.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Postgres.Trl.BaseTrls;
using Quest.Toad.Postgres.Trl.Indexes;
using Quest.Toad.Postgres.Trl.Tables;
using Quest.Toad.Postgres.Trl.Utils;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Postgres.SQLs;
using Quest.Toad.Trl.Columns;

namespace Quest.Toad.Postgres.Trl.MaterializedViews {
	public sealed class MaterializedViewTrl : ObjectTrl, ITrlSource, ITrlColumnList, ITrlRelation, ITrlDrop, ITrlComment, ICloneable {
		public MaterializedViewTrl(string location, IConnection conn)
			: base(location, conn) {
			this.Description = Global.GetString("Materialized View {0}.{1}", Parser.Schema, Parser.DatabaseObject);
			this.Name = Parser.DatabaseObject;
		}

		public override int ImageIndex {
			get { return (int)Icons.MaterializedView; }
		}

		/// <summary>
		/// Child order here sets the order of the nodes under the view.
		/// </summary>
		public override TrlCollection GetTrls() {
			return new TrlCollection(
			  new ITrl[] {
                 new TableInfoTrl(Location + "/INFO", Connection),
                 new TableColumnListTrl(Location + "/COLUMNS", Connection), 
                 new MaterializedViewDataTrl(Location + "/DATA", Connection), 
                 new MvScriptTrl(Location + "/SCRIPT", Connection)
			  });
		}

		/// <summary>
		/// The source text is always empty, and RecreateSource returns the same value.
		/// </summary>
		public string Source {
			get { return string.Empty; }
		}

		public string RecreateSource {
			get { return Source; }
		}

		public string Comment {
			get {
				return Description;
			}
		}

		/// <summary>
		/// Builds a fresh column list at the same "/COLUMNS" location as the child node and returns
		/// its children.
		/// </summary>
		public TrlCollection GetColumnTrls() {
			return new TableColumnListTrl(Location + "/COLUMNS", Connection).GetTrls();
		}

		/// <summary>
		/// No relations are reported in either direction; callers get empty arrays, not null.
		/// </summary>
		public TrlRelation[] GetReferedTo() {
			TrlRelation[] relations = new TrlRelation[0];
			return relations;
		}

		public TrlRelation[] GetReferedBy() {
			TrlRelation[] relations = new TrlRelation[0];
			return relations;
		}

		/// <summary>
		/// Identifiers are quoted with inner quotes doubled. For example, schema s and view a"b
		/// give DROP MATERIALIZED VIEW "s"."a""b";
		/// </summary>
		public string GetDropSql(object options) {
			return string.Format("DROP MATERIALIZED VIEW \"{0}\".\"{1}\";", Parser.Schema.Replace("\"", "\"\""), Parser.DatabaseObject.Replace("\"", "\"\""));
		}

		public ITrl[] GetDropExtraTrls(object options) {
			return null;
		}
		
		#region IClonable Members

		public object Clone() {
			return new MaterializedViewTrl(Location, Connection);
		}

		#endregion

	}
    public sealed class MvScriptTrl : PgBaseScriptTrl
    {
        #region Constructor
        public MvScriptTrl(string uri, IConnection conn) :
            base(uri, conn)
        {
            // The static statement is filled in by InitSql.
            this.Sql = mvQueryScript;
        }
        #endregion


        #region Static functions

        internal static void InitSql()
        {
            mvQueryScript.Add(SelectStatements.CreateMVScriptSql, PostgresProvider.PostgresType, PostgresProvider.MinVersion);
        }
        #endregion

        /// <summary>
        /// Appends the chosen column of every row in order, with no separator, after a fixed header
        /// line. For example, rows "SELECT a" and " FROM t" give the header line followed by
        /// "SELECT a FROM t".
        /// </summary>
        internal override string GetScript(int colNumber)
        {
            FastTable table = this.FastTable;

            var sb = new StringBuilder();
            sb.AppendLine("-- This query is used to define the materialized view ");
            if (table != null && table.Rows.Count > 0)
            {
                foreach (var fastRow in table.Rows)
                {
                    sb.Append(fastRow[colNumber].ToString());
                }
            }
            if (sb.Length > 0)
            {
                return sb.ToString();
            }
            else
            {
                return cannotGetDDL;
            }
        }

        internal static Sql mvQueryScript = new Sql(typeof(MvScriptTrl), "ShowQueryOfMvDDL", "Provide query that is used in materialized view create DDL.");
    }
    public class TableColumnListTrl : PgShowListTrl {
		#region Constructor

		public TableColumnListTrl(string location, IConnection connection)
			: base(location, connection, (ShowTrlCallback)CreateControl, (CreateTrlCallback)CreateChildTrl) {
			Sql = CommonSql.DescribeTableColumns;
			Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
			this.Name = Global.GetString("Columns");
		}
        #endregion

        /// <summary>
        /// The raw not_null text column is hidden; OnQueryDone exposes its value as the boolean
        /// "Not Null".
        /// </summary>
        static readonly string[] columnToHide = new string[] { "not_null" };

		#region Event handler
		/// <summary>
		/// Type names are normalised before the new column is added. Any exception replaces the
		/// table's data with the message, and the finally block still accepts changes and ends the
		/// load.
		/// </summary>
		protected override void OnQueryDone(object sender) {
			FastTable table = FastTable;

            table.BeginLoadData();
			try {
			    FixedDataType(table);

                // With five columns, insertPoint goes from 4 to 5, so "Not Null" is appended as
                // the last column.
                int insertPoint = table.Columns.Count - 1;
                CommonUtils.HideColumns(table, columnToHide);
                table.Columns.Insert(++insertPoint, new FastColumn("Not Null", typeof(bool)));

                CommonUtils.SetCaption(table, "col_name", "Name");
                CommonUtils.SetCaption(table, "data_type", "Type");

                foreach (FastRow row in table.Rows)
				{
					// DBNull maps to null, "1" to true, "0" to false, and any other text to null.
					// A value that is not a string fails the cast, and the catch then replaces the
					// table with the error message.
					if (row["not_null"] is DBNull)
					{
						row["Not Null"] = null;
					}
					else if (((string)row["not_null"]).Equals("1"))
					{
						row["Not Null"] = true;
					}
					else if (((string)row["not_null"]).Equals("0"))
					{
						row["Not Null"] = false;
					}
					else
					{
						row["Not Null"] = null;
					}
				}
			}
			catch (Exception exc) {
                CommonUtils.ReplaceDataWithMessage(table, exc.Message);
			} finally {
				table.AcceptChanges();
				table.EndLoadData();
			}
		}

	    /// <summary>
	    /// Shortens information_schema type names to PostgreSQL aliases, keeping any suffix for the
	    /// replaced forms. "character varying(20)" becomes "varchar(20)" and "numeric(10,2)"
	    /// becomes "decimal(10,2)", while "bigint", "boolean", "double precision", "integer" and
	    /// "smallint" become fixed names. "character varying" must be tested before "character", or
	    /// it would become "char varying".
	    /// </summary>
	    private static void FixedDataType(FastTable table)
	    {
	        foreach (var row in table.Rows)
	        {
	            string dataType = string.Empty;

	            var oldType = row["data_type"].ToString();
	            var newType = oldType;

	            if (oldType.StartsWith("bigint"))
	            {
	                newType = "int8";
	            }
	            else if (oldType.StartsWith("bit varying"))
                {
                    newType = oldType.Replace("bit varying", "varbit");
	            }
	            else if (oldType.StartsWith("boolean"))
	            {
                    newType = "bool";
	            }
	            else if (oldType.StartsWith("character varying"))
	            {
                    newType = oldType.Replace("character varying", "varchar");
	            }
                else if (oldType.StartsWith("character"))
                {
                    newType = oldType.Replace("character", "char");
                }
                else if (oldType.StartsWith("double precision"))
                {
                    newType = "float8";
                }
                else if (oldType.StartsWith("integer"))
                {
                    newType = "int4";
                }
                else if (oldType.StartsWith("numeric"))
                {
                    newType = oldType.Replace("numeric", "decimal");
                }
                else if (oldType.StartsWith("smallint"))
                {
                    newType = "int2";
                }

                row["data_type"] = newType;
	        }

	        table.AcceptChanges();
	    }

	    /// <summary>
	    /// CheckControl gets a grid view for this node from the old control and passes
	    /// CreateChildTrl for making row nodes.
	    /// </summary>
	    public static Control CreateControl(ShowTrl trl, Control oldControl) {
			BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, (CreateTrlCallback)CreateChildTrl);
			control.Trl = trl;
			return control;
		}

		/// <summary>
		/// Builds a column node from a result row, or returns null if the row has no col_name
		/// column.
		/// </summary>
		private static ITrl CreateChildTrl(ITrl parent, FastRow row) {
            if (!row.Table.Columns.Contains("col_name"))
				return null;

            string column_name = ((row["col_name"]).ToString());
			try {
                ColumnTrl.ColumnProperties props = new ColumnTrl.ColumnProperties();
                props.DataType = ((row["data_type"]).ToString());
                // A null or false "Not Null" means the column allows nulls.
                props.AllowNull = row["Not Null"] == null || !((bool)row["Not Null"]);

				ColumnTrl trl = new ColumnTrl(parent.Location + '/' + TrlParser.Encode(column_name), parent.Connection, props);
				return trl;
			} catch {
				return null;
			}
		}
		#endregion


    }
}
