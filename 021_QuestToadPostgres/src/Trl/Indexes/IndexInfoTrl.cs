/*
 * Index nodes for the tree. IndexListTrl runs CommonSql.ListIndexes and makes an IndexTrl for each
 * row, named by its trimmed Name column. An IndexTrl has a single child, an IndexInfoTrl at
 * "/INFO", and also builds DROP INDEX text and clones itself. IndexInfoTrl runs the IndexInfo
 * statement, whose Postgres text is added by InitSql, with the parsed schema and object. It passes
 * the Columns values through CommonUtils.FixIndexColumns and is shown in a property view.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Postgres.Trl.BaseTrls;
using Quest.Toad.Postgres.Trl.Utils;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Postgres.SQLs;


namespace Quest.Toad.Postgres.Trl.Indexes {
	public sealed class IndexInfoTrl : PgBaseSqlTrl, ITrlShowExtended, ITrlShow {
		
        private static Sql IndexInfo = new Sql(typeof(IndexInfoTrl), "IndexInfo", "Get information about an index");
		#region Constructor
		public IndexInfoTrl(string uri, IConnection conn)
			: base(uri, conn) {
			this.Sql = IndexInfo;
			string fullTableName = CommonUtils.GetFullName(Parser.Schema, Parser.DatabaseObject);

            Parameters = new object[2] {  Parser.Schema, Parser.DatabaseObject };
			this.Name = Global.GetString("Properties");
		}
    #endregion
    #region Static functions
		public static void InitSql() {
			IndexInfo.Add(SelectStatements.IndexInfo, PostgresProvider.PostgresType, PostgresProvider.MinVersion);
		}
    #endregion
		/// <summary>
		/// An empty or missing result is left as it is.
		/// </summary>
		protected override void OnQueryDone(object sender) {
            FastTable table = FastTable;
            if (table == null || table.Rows.Count == 0)
            {
                return;
            }

            foreach (var row in table.Rows)
            {
                var value = table.Rows[0]["Columns"].ToString();
                row["Columns"] = CommonUtils.FixIndexColumns(value);
            }
            table.AcceptChanges();
		}

		#region ITrlShowExtended Members
		/// <summary>
		/// CheckControl gets the property view for this node from the previous control, and the
		/// node is then bound to it.
		/// </summary>
		public Control Show(Control previous) {
			BasePropertyViewControl control = BasePropertyViewControl.CheckControl(this, previous);
			control.Trl = this;
			return control;
		}
		#endregion

		#region ITrlShow Members

		/// <summary>
		/// Shows without a previous control to reuse.
		/// </summary>
		public Control Show() {
			return Show(null);
		}
		#endregion
	}


    public class IndexListTrl : PgBaseListTrl
    {
        #region Constructor

        public IndexListTrl(string location, IConnection conn)
            : base(location, conn)
        {           
            Sql = CommonSql.ListIndexes;
            Description = Global.GetString("Indexes {0}", Parser.Schema);
            Name = Global.GetString("Indexes");
        }

        #endregion

        protected override ITrl CreateTrl(FastRow row)
        {
            // When the result has no Name column, the row yields no child.
            if (!row.Table.Columns.Contains("Name"))
                return null;

            // Trailing whitespace is trimmed from the name before it is encoded into the child
            // location.
            IndexTrl trl = new IndexTrl( Location + '/' + TrlParser.Encode((row["Name"]).ToString().TrimEnd())
                                        , Connection);
            return trl;
        }

        #region Properties

        public override string Name { get { return "Indexes"; } }
        public override int ImageIndex { get { return (int)Icons.Index; } }

        #endregion
    }
    public sealed class IndexTrl : ObjectTrl, ICloneable, ITrlDropOption
    {

        #region Constructor

        public IndexTrl(string location, IConnection conn)
            : base(location, conn)
        {
            // Schema and index name come from parsing this node's location.
            Description = Global.GetString("Index {0}.{1}", Parser.Schema, Parser.DatabaseObject);
            this.Name = Parser.DatabaseObject;
        }

        #endregion

        public override int ImageIndex
        {
            get { return (int)Icons.Index; }
        }

        public override TrlCollection GetTrls()
        {
            return
                new TrlCollection(new ITrl[] {
			        new IndexInfoTrl( string.Concat(Location,@"/INFO") 
                                    , Connection)
			  });
        }

        public string Comment { get { return Description; } }

        /// <summary>
        /// Quotes each identifier and doubles any quote inside it. For example, schema public and
        /// index my"idx give DROP INDEX "public"."my""idx";
        /// </summary>
        public string GetDropSql(object options)
        {
            return string.Format("DROP INDEX \"{0}\".\"{1}\";", Parser.Schema.Replace("\"", "\"\""), Parser.DatabaseObject.Replace("\"", "\"\""));
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        public object DropOptions
        {
            get { return null; }
        }

        public object GenerateSqlDropOptions
        {
            get { return null; }
        }

        #region ICloneable Members

        /// <summary>
        /// The copy shares location and connection; its Name and Description are rebuilt by the
        /// constructor from the parsed location.
        /// </summary>
        public object Clone()
        {
            return new IndexTrl(Location, Connection);
        }

        #endregion
    }

}
