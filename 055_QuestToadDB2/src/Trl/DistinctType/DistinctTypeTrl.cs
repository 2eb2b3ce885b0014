namespace Quest.Toad.DB2.Trl.DistinctType
{
    using Db;
    using DB;
    using FastData;
    using Trl;
    using DropObjects;
    using Schema;
    using Toad.Trl;
    using Toad.Util;

    /// <summary>
    /// Distinct Type object in the tree
    /// </summary>
    public class DistinctTypeTrl : DB2ObjectTrl, ITrlDrop, ITrlDropOption, ITrlSource, ITrlDependencies
    {
        /// <summary>SourceTypeID</summary>
        private int sourceTypeID;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="trl">The location</param>
        /// <param name="conn">Database connection</param>
        public DistinctTypeTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            this.ImageIndex = 232;
            // Types in a system schema are flagged as system objects.
            if (SchemaTrl.SystemSchemas.Contains(Parser.Schema))
            {
                this.SystemObject = true;
            }
        } //DistinctTypeTrl

        /// <summary>Gets or sets the source type ID.</summary>
        /// <value>The source type ID.</value>
        public int SourceTypeID
        {
            get
            {
                // Zero means not yet loaded. A lookup that really returns 0 is repeated on each
                // read.
                if (this.sourceTypeID != 0)
                {
                    return this.sourceTypeID;
                }
                else
                {
                    // The extra "`" segment matches the backtick used by the property query's
                    // COALESCE for types outside a module.
                    DistinctTypePropertyTrl prop = new DistinctTypePropertyTrl(this.Location + "/`/PROPERTIES", this.Connection);
                    this.sourceTypeID = prop.SourceTypeID;
                    return this.sourceTypeID;
                }
            }
            set
            {
                this.sourceTypeID = value;
            }
        } //SourceTypeID

        /// <summary>
        /// Returns the module
        /// </summary>
        public override string Module
        {
            get
            {
                if (!Parser.HasExtra())
                {
                    return null;
                }
                return Parser.Extra[0];
            }
        }

        /// <summary>
        /// Returns the name
        /// </summary>
        public override string Name
        {
            get { return Parser.DatabaseObject; }
        }

        /// <summary>
        /// Create a collection of TRLs representing the elements under this object.
        /// </summary>
        /// <returns>collection of TRLs</returns>
        protected internal override TrlCollection CreateTlrCollection()
        {
            TrlCollection retVal = new TrlCollection();
            retVal.Add(new DistinctTypePropertyTrl(Location + "/PROPERTIES", Connection));
            // Only the mainframe edition gets an authorisation child node.
            if (Connection.Type == Constants.DB2ZOS)
            {
                retVal.Add(new DistinctTypeAuthTrl(Location + "/AUTH", Connection));
            }
            retVal.Add(new DistinctTypeDependencyTrl(Location + "/DEPENDENCY", Connection));
            retVal.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
            return retVal;
        } //CreateTlrCollection

        /// <summary>
        /// Drop SQL
        /// </summary>
        /// <param name="options">Options to use.</param>
        /// <returns>SQL Query</returns>
        public string GetDropSql(object options)
        {
            return GetDropSql(this, options);
        } //GetDropSql

        /// <summary>
        /// Drop SQL.
        /// </summary>
        /// <param name="trl">The TRL.</param>
        /// <param name="options">Options to use.</param>
        /// <returns>SQL Query.</returns>
        internal static string GetDropSql(ITrl trl, object options)
        {
            string schema = trl.Parser.Schema;
            // Trailing blanks are trimmed only when something remains, so an all-blank schema is
            // kept as it is.
            if (schema.TrimEnd().Length!=0)
            {
                schema = schema.TrimEnd();
            }

            string module = trl.Parser.HasExtra() ? trl.Parser.Extra[0] : null;

            string name = trl.Parser.DatabaseObject;
            // Same rule as the schema: an all-blank name keeps its blanks.
            if (name.TrimEnd().Length!=0)
            {
                name = name.TrimEnd();
            }
            
            bool restrict = false;

            // Any options object that is not a RestrictDropOption, including null, leaves RESTRICT
            // off.
            if (options is RestrictDropOption)
            {
                restrict = (options as RestrictDropOption).Restrict;
            }

            // Only DISTINCTTYPE locations get the DISTINCT keyword, so array types drop as plain
            // TYPE.
            string distinct = trl.Parser.Type == "DISTINCTTYPE" ? "DISTINCT " : null;
            string restrictStr = restrict ? " RESTRICT" : null;

            // Without a module the type is dropped directly. With one, the drop is issued through
            // ALTER MODULE on the module's schema and name.
            if (string.IsNullOrEmpty(module))
            {
                return string.Format("DROP {0}TYPE {1}.{2}{3}{4}",
                    distinct, //0
                    DB2TrlParser.DoubleQuote(schema), //1
                    DB2TrlParser.DoubleQuote(name), //2
                    restrictStr, //3
                    DB2Settings.Instance.StatementTerminator); //4
            }
            else
            {
                return string.Format("ALTER MODULE {0}.{1}\r\n" +
                                     "  DROP {2}TYPE {3}{4}",
                    DB2TrlParser.DoubleQuote(schema), //0
                    DB2TrlParser.DoubleQuote(module.TrimEnd()), //1
                    distinct, //2
                    DB2TrlParser.DoubleQuote(name), //3
                    DB2Settings.Instance.StatementTerminator); //4
            }
        } //GetDropSql

        #region ITrlDropOption Members

        /// <summary>
        /// Gets the drop options.
        /// </summary>
        /// <value>The drop options.</value>
        public object DropOptions
        {
            get
            {
                // A new option object is returned on each read, so any changes made to one are not
                // shared.
                return new TypeDropOption();
            }
        } //DropOptions

        /// <summary>Gets the options used to generate the drop SQL.</summary>
        /// <value>The drop options.</value>
        object ITrlDropOption.GenerateSqlDropOptions
        {
            get { return DropOptions; }
        }

        /// <summary>
        /// Called to encapsulate the data provided by the database in an object to
        /// minimize the number of times the data is retrieved from the database.
        /// </summary>
        /// <param name="data">Source database data.</param>
        /// <returns>Encapsulated data.</returns>
        protected override object EncapsulateData(object data)
        {
            // Wraps the fetched data so later reads can reuse it instead of querying again.
            return new AccessObjectCache(this, data);
        } //EncapsulateData
        #endregion

        #region ITrlDependency Members

        /// <summary>
        /// Gets the objects depended on by this objects.
        /// </summary>
        /// <returns>
        /// An array of <see cref="T:Toad.DependencyList" /> objects representing the objects used by
        /// this object.
        /// </returns>
        public TrlCollection GetDependUses()
        {
            // Each call builds a fresh dependency Trl for this location.
            DistinctTypeDependencyTrl depTrl = new DistinctTypeDependencyTrl(this.Location + "/DEPENDENCY", this.Connection);
            return depTrl.GetDependUses();
        } //GetDependUses

        /// <summary>
        /// Gets the objects that use this object.
        /// </summary>
        /// <returns>
        /// A collection of <see cref="T:Toad.DependencyList" /> objects representing the objects
        /// that use this object.
        /// </returns>
        public TrlCollection GetDependUsedBy()
        {
            DistinctTypeDependencyTrl depTrl = new DistinctTypeDependencyTrl(this.Location + "/DEPENDENCY", this.Connection);
            return depTrl.GetDependUsedBy();
        } //GetDependUsedBy
        #endregion
    }
} //Quest.Toad.DB2.Trl.DistinctType
