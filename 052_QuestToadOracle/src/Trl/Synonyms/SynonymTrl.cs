/*
 * Represents one synonym and forwards most of its work to the object it points to. The location
 * carries the target owner, target name and db link as three extra parts. When those parts are
 * missing, the static InitializeLocation fills them from the schema's synonym list before the base
 * constructor runs. The target's type is queried once and cached. GetRealTrl turns it into a node
 * for the target, and cache invalidation, column lists and relations are delegated to that node.
 * Drop SQL and display text are built from the parsed location.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Exceptions;
using Quest.Toad.GlobalizedProperties;
using Quest.FastData;

using Quest.Toad.Dov;
using Quest.Toad.Oracle.Trl.Users;

namespace Quest.Toad.Oracle.Trl.Synonyms
{
    public sealed class SynonymTrl : BaseTrl, ITrlImages, ITrlShowExtended, ITrlShow, ITrlSynonym, ITrlCache, ITrlObjectLink, ITrlDrop, ITrlDropOption, ITrlColumnList, ITrlRelation, ITrlObject
    {
        /// <summary>
        /// Assigned in Init, so Init must run before any instance queries the synonym type.
        /// </summary>
        private static Sql SynonymTypeSql;

        /// <summary>
        /// This cached target type stays null until a query finds a row. Show clears it so that the
        /// type is read again.
        /// </summary>
        string synonymType;

        /// <summary>
        /// This flag is set only for public synonyms and stays false for synonyms in a schema.
        /// </summary>
        bool systemObject;

        #region Methods
        /// <summary>
        /// Queries the object type of the synonym's target only while no type is cached. If the
        /// target is missing, nothing is cached and the next call queries again.
        /// </summary>
        private string GetSynonymType()
        {
            if ( synonymType == null) 
            { 
                string sql = SynonymTypeSql.String(Connection, false); 
                // The target name binds to :name and the target owner to :owner, matching their
                // order in the query text.
                System.Data.IDataReader dr = Connection.Query(sql, new object[] { Parser.Extra[1], Parser.Extra[0] });

                if (dr.Read())
                {
                    synonymType = dr.GetString(0);
                }
                dr.Close();
            }
            return synonymType;
        }

        /// <summary>
        /// This is static because it must produce the parser before the base constructor is called.
        /// A location that already has exactly three extra parts is returned unchanged.
        /// </summary>
        static TrlParser InitializeLocation(string location, IConnection connection)
        {
            TrlParser p = new TrlParser(location);

            if (p.Extra == null || p.Extra.Length != 3)
            {
                TrlScheme scheme = (TrlScheme) connection.Scheme;

                // This fetches the synonym list of the same schema and searches column 0, the
                // synonym name, for this object's name.
                SynonymListTrl synonymList = (SynonymListTrl) scheme.ImplementTrl("SYNONYM", p.Schema, "", "", "", connection);
                int rowIndex = -1;

                // Find is only attempted when the list has columns; otherwise rowIndex stays -1
                // and the object is reported unknown.
                if (synonymList.FastTable.Columns.Count > 0)
                {
                    rowIndex = synonymList.FastTable.Find(synonymList.FastTable.Columns[0], p.DatabaseObject);
                }

                if (rowIndex >= 0)
                {
                    FastRow row = synonymList.FastTable.Rows[rowIndex];
                    // The target owner and name come from the list row. The db link is set to
                    // empty, so the description omits the "@link" part.
                    p.Extra = new string[] { (string)row[1], (string)row[2], "" };
                }
                else
                {
                    throw new BaseException(Global.GetString("Unknown database object."));
                }
            }
            return p;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Example: extras (SCOTT, EMP, REMOTE) describe the target as "SCOTT.EMP@REMOTE", and with
        /// an empty link they give "SCOTT.EMP".
        /// </summary>
        public SynonymTrl(string location, IConnection connection) : base(InitializeLocation(location, connection), connection)
        {
            Name = Parser.DatabaseObject;
            String description_link_table;

            if (Parser.Extra.Length > 2 && Parser.Extra[2].Length > 0) 
            {
                       description_link_table = string.Format("{0}.{1}@{2}", Parser.Extra[0], Parser.Extra[1], Parser.Extra[2]);
            }
            else
            {
                description_link_table = string.Format("{0}.{1}", Parser.Extra[0], Parser.Extra[1]);
            }

            // For public synonyms, the system-object flag follows whether the target owner is a
            // system schema.
            if (Parser.Schema == "PUBLIC")
            {
                systemObject = SchemaTrl.IsSystemSchema(Parser.Extra[0]);
                Description = Global.GetString("Public Synonym {0} for {1}", Name, description_link_table);
                }
            else
            {
                Description = Global.GetString("Synonym {0}.{1} for {2}", Parser.Schema, Name, description_link_table);
            }
        }

        public static void Init()
        {
            SynonymTypeSql = new Sql(typeof(SynonymTrl), "SynonymType", "Get the type of a synonym");
            SynonymTypeSql.Add("SELECT object_type FROM all_objects WHERE subobject_name is NULL AND object_name = :name AND owner = :owner", "Oracle", "8.1", "NONDBA");
            SynonymTypeSql.Add("SELECT object_type FROM dba_objects WHERE subobject_name is NULL AND object_name = :name AND owner = :owner", "Oracle", "8.1", "DBA");
        }

        #endregion
        #region ITrlSynonym Members

        /// <summary>
        /// Returns null when the target's type cannot be found. Otherwise it builds a location for
        /// the target from the connection's type template, filling in type, target owner and target
        /// name, and creates the node for it.
        /// </summary>
        public ITrl GetRealTrl()
        {
            string synonymType = GetSynonymType();
            if (!String.IsNullOrEmpty(synonymType))
            {
                TrlParser rp = new TrlParser(Location);
                TrlParser tp = new TrlParser(Connection.TypeTrl);
                tp.Type = synonymType;
                tp.Schema = rp.Extra[0];
                tp.DatabaseObject = rp.Extra[1];

                return TrlScheme.CreateTrl(tp.ToString(), Connection);
            }
            return null;
        }

        #endregion
        #region ITrlImages Members

        public int ImageIndex
        {
            get
            {
                return (int)TrlImages.Synonym;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return ImageIndex;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return (int)StateImages.None;
            }
        }

        #endregion

        /// <summary>
        /// Reported as memory-only; the synonym keeps just its cached target type.
        /// </summary>
        public bool OnlyMemory
        {
            get { return true; }
        }

        /// <summary>
        /// Invalidation is passed on to the target's node, and nothing happens when that node
        /// cannot be resolved or has no cache.
        /// </summary>
        public void InvalidateCache()
        {
            ITrlCache cachableTrl = GetRealTrl() as ITrlCache;
            if (cachableTrl != null)
            {
                cachableTrl.InvalidateCache();
            }
        }

        #region ITrlShow Members
        public Control Show()
        {
            return Show(null);
        }

        public Control Show(Control previous)
        {
            // The cached type is cleared so the control shown for this synonym works against a
            // freshly queried target type.
            synonymType = null;
            // An existing SynonymControl passed in is reused and rebound to this synonym; anything
            // else causes a new control to be created.
            SynonymControl sdc = previous as SynonymControl;
            if (sdc == null)
            {
                sdc = new SynonymControl();
            }
            sdc.Trl = this;
            return sdc;
        }

        #endregion
        #region ITrlObjectLink Members

        public ITrl GetLinkObjectTrl()
        {
            return this;
        }

        #endregion
        #region ITrlDrop Members

        /// <summary>
        /// The options argument is ignored. Example: a public synonym FOO gives DROP PUBLIC SYNONYM
        /// "FOO", and synonym EMP in SCOTT gives DROP SYNONYM "SCOTT"."EMP". The quotes keep the
        /// names' exact case.
        /// </summary>
        public string GetDropSql(object options)
        {
            string schema = "PUBLIC";

            TrlParser tp = new TrlParser(this);
            System.Text.StringBuilder sql = new System.Text.StringBuilder();

            sql.Append("DROP ");

            if (tp.Schema.Equals(schema))
            {
                sql.Append(schema).Append(" ");
                sql.Append("SYNONYM \"");
                sql.Append(tp.DatabaseObject);
                sql.Append("\"");
            }
            else
            {
                sql.Append("SYNONYM \"");
                sql.Append(tp.Schema);
                sql.Append("\".\"");
                sql.Append(tp.DatabaseObject);
                sql.Append("\"");
            }

            return sql.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        #region ITrlDropOption Members

        /// <summary>
        /// A new option object with Force false is returned on each read, so changes to one
        /// instance are not kept here.
        /// </summary>
        public object DropOptions
        {
            get
            {
                return new SynonymDropOption();
            }
        }
        #endregion

        #region ITrlDropOption Members

        /// <summary>
        /// Reads DropOptions through the interface, so both properties return the same kind of
        /// fresh object.
        /// </summary>
        public object GenerateSqlDropOptions
        {
            get
            {
                return ((ITrlDropOption)this).DropOptions;
            }
        }

        #endregion

        #region ITrlColumnList Members
        /// <summary>
        /// Returns the target's columns, or an empty collection when the target is unresolved or
        /// has no column list.
        /// </summary>
        public TrlCollection GetColumnTrls()
        {
           ITrlColumnList realTrl = GetRealTrl() as ITrlColumnList;
            if (realTrl != null)
            {
                return realTrl.GetColumnTrls();
            }
            return new TrlCollection();
        }

        #endregion
        #region ITrlRelation Members

        /// <summary>
        /// Delegates to the target's relations and falls back to an empty array, never null.
        /// </summary>
        public TrlRelation[] GetReferedTo()
        {
            ITrlRelation realTrl = GetRealTrl() as ITrlRelation;
            if (realTrl != null)
            {
                return realTrl.GetReferedTo();
            }
            return new TrlRelation[0];
        }

        /// <summary>
        /// Same fallback as GetReferedTo: an empty array when the target cannot supply relations.
        /// </summary>
        public TrlRelation[] GetReferedBy()
        {
            ITrlRelation realTrl = GetRealTrl() as ITrlRelation;
            if (realTrl != null)
            {
                return realTrl.GetReferedBy();
            }
            return new TrlRelation[0];
        }

        #endregion

        #region ITrlObject Members

        bool ITrlObject.SystemObject
        {
          get { return systemObject; }
        }

        #endregion

        #region ITrlObject Members

        string ITrlObject.FilterName
        {
          get { return Name; }
        }
        #endregion

        #region ITrlObject Members
        string ITrlObject.DisplayName
        {
          get { return Name; }
        }
        #endregion
    }
}
