/*
 * Builds the tree node for one DB2 schema. The constructor flags built-in schemas and sets the
 * icon. CreateTlrCollection fills the child list with one object-list node for each object kind
 * the connected server supports, choosing by platform (LUW or z/OS) and by server version. One
 * TrlParser is shared while the children are built, and its Type is changed before each child that
 * reads parser.Trl. The remaining members give the schema's description, its DROP statement,
 * dependency lookups and drop options; dependency lookups return empty collections on plain DB2
 * connections.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Cor;
using Quest.Toad.DB2.Cor.Constraints;
using Quest.Toad.DB2.Trl.Alias;
using Quest.Toad.DB2.Trl.CGTTable;
using Quest.Toad.DB2.Trl.Constraint;
using Quest.Toad.DB2.Trl.CursorType;
using Quest.Toad.DB2.Trl.ArrayType;
using Quest.Toad.DB2.Trl.AssociativeArrayType;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.DropObjects;
using Quest.Toad.DB2.Trl.ExtTable;
using Quest.Toad.DB2.Trl.Index;
using Quest.Toad.DB2.Trl.JarObjects;
using Quest.Toad.DB2.Trl.MQTable;
using Quest.Toad.DB2.Trl.Nickname;
using Quest.Toad.DB2.Trl.Package;
using Quest.Toad.DB2.Trl.RowType;
using Quest.Toad.DB2.Trl.Sequence;
using Quest.Toad.DB2.Trl.Synonym;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.Trigger;
using Quest.Toad.DB2.Trl.View;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Trl.Module;
using Quest.Toad.DB2.Trl.AuxTable;
using Quest.Toad.DB2.Trl.CloneTable;
using Quest.Toad.DB2.Trl.DatasetTemplate;
using Quest.Toad.DB2.Trl.StructuredType;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;


namespace Quest.Toad.DB2.Trl.Schema
{
    /// <summary>
    /// Tree node for a single schema; children are produced lazily by CreateTlrCollection and
    /// sorted separately by SortSubschemaLists.
    /// </summary>
    public sealed class SchemaTrl : DB2ObjectTrl, ITrlDrop, ITrlSource, ITrlDependencies, ITrlDropOption
    {
        public SchemaTrl(string trl, IConnection conn)
            :  base(trl, conn)
        {
            // The match against SystemSchemas is an exact, case-sensitive List lookup, so "syscat"
            // would not be flagged while "SYSCAT" would.
            if (SystemSchemas.Contains(Parser.DatabaseObject))
            {
                SystemObject = true;
            }
            ImageIndex = (int)Common.DB2Images.Schema;
        }

        #region TrlObject overrides

        /// <summary>
        /// A schema is not itself contained in a schema, so this node always reports false.
        /// </summary>
        public override bool InSchema
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Connections that are neither LUW nor z/OS fall through both branches and get an empty
        /// collection.
        /// </summary>
        protected internal override TrlCollection CreateTlrCollection()
        {
            TrlParser parser = new TrlParser( Location );
            TrlCollection collection = new TrlCollection();

            // The schema location parses with the schema name in DatabaseObject; moving it into
            // Schema and clearing DatabaseObject makes the paths built from parser.Trl point at
            // the schema rather than at an object inside it.
            parser.Schema = parser.DatabaseObject;
            parser.DatabaseObject = null;

            if (Connection.IsLuw())
            {   
                // Because one parser is shared, each Type assignment must come directly before the
                // constructor that reads parser.Trl; moving a constructor past the next assignment
                // would give it the wrong object type.
                parser.Type = Constants.ObjectTypes.TABLE;
                collection.Add(new TableListTrl(parser.Trl, parser, Connection));
                // External tables are listed only when the server type string contains LINUX in
                // any letter case and the version is at least V115.
                if (Connection.DbType.ToUpper().Contains("LINUX")
                && Connection.Version >= Constants.Versions.V115)
                {
                    parser.Type = Constants.ObjectTypes.EXTTABLE;
                    collection.Add(new ExtTableListTrl(parser.Trl, Connection));
                }
                parser.Type = Constants.ObjectTypes.ALIAS;
                collection.Add(new AliasListTrl(parser.Trl, Connection));
                parser.Type = Constants.ObjectTypes.CONSTRAINT;
                collection.Add(new ConstraintListTrl(parser.Trl, parser, Connection));

                if (Connection.Version >= Constants.Versions.V97)
                {
                    collection.Add(new CursorTypeListTrl(Connection, parser.Schema));
                    collection.Add(new AssociativeArrayTypeListTrl(Connection, parser.Schema));
                }

                if (Connection.Version >= Constants.Versions.V95)
                {
                    collection.Add(new ArrayTypeListTrl(Connection, parser.Schema));
                }

                collection.Add(new DistinctTypeListTrl(Connection, parser.Schema));
                // Functions and procedures both use SubroutineListTrl; only the Type in parser.Trl
                // (FUNCTION here, PROCEDURE below) tells the two lists apart.
                parser.Type = Constants.ObjectTypes.FUNCTION;
                collection.Add(new SubroutineListTrl(parser.Trl, Connection));
                collection.Add(new IndexListTrl(Connection, parser.Schema));

                if (Connection.Version >= Constants.Versions.V97)
                {
                    collection.Add(new ModuleListTrl(Connection, parser.Schema));
                }

                parser.Type = Constants.ObjectTypes.MQTABLE;
                collection.Add(new MQTableListTrl(parser.Trl, Connection));
                // Nicknames appear only on federated databases; the cast requires the connection
                // to be a DB2ToadConnection and would throw InvalidCastException otherwise.
                if (((DB2ToadConnection)Connection).IsDB2Federated())
                {
                    parser.Type = Constants.ObjectTypes.NICKNAME;
                    collection.Add(new NicknameListTrl(parser.Trl, parser, Connection));
                }
                parser.Type = Constants.ObjectTypes.PACKAGE;
                collection.Add(new PackageListTrl(parser.Trl, Connection));
                parser.Type = Constants.ObjectTypes.PROCEDURE;
                collection.Add(new SubroutineListTrl(parser.Trl, Connection));

                if (Connection.Version >= Constants.Versions.V97)
                {
                    parser.Type = Constants.ObjectTypes.ROWTYPE;
                    collection.Add(new RowTypeListTrl(Connection, parser.Schema));
                }
                parser.Type = Constants.ObjectTypes.SEQUENCE;
                collection.Add(new SequenceListTrl(parser.Trl, Connection));
                parser.Type = Constants.ObjectTypes.STRUCTUREDTYPE;
                collection.Add(new StructuredTypeListTrl(parser.Trl, Connection));

                if (Connection.Version >= Constants.Versions.V97)
                {
                    parser.Type = Constants.ObjectTypes.CGTTABLE;
                    collection.Add(new CGTTableListTrl(parser.Trl, parser, Connection));
                }

                collection.Add(new TriggerListTrl(Connection, parser.Schema));
                parser.Type = Constants.ObjectTypes.VIEW;
                collection.Add(new ViewListTrl(parser.Trl, Connection));
                // Transforms and index extensions come from the DB2ObjectTypeInfo factory keyed by
                // object type, using the schema name rather than parser.Trl.
                collection.Add(DB2ObjectTypeInfo.CreateObjectListTrl(Constants.ObjectTypes.TRANSFORM, Connection, parser.Schema));
                collection.Add(DB2ObjectTypeInfo.CreateObjectListTrl(Constants.ObjectTypes.INDEXEXTENSION, Connection, parser.Schema));

                if (Connection.Version >= Constants.Versions.V95)
                {
                    collection.Add(DB2ObjectTypeInfo.CreateObjectListTrl(Constants.ObjectTypes.VARIABLE, Connection, parser.Schema));
                }
                // PL/SQL packages need both V97 or later and a database that reports PL/SQL
                // compatibility.
                if (Connection.Version >= Constants.Versions.V97 && ((DB2ToadConnection)Connection).DBIsPLSQLCompat())
                {
                    collection.Add(DB2ObjectTypeInfo.CreateObjectListTrl(Constants.ObjectTypes.PLSQLPACKAGE, Connection, parser.Schema));
                }
                // Properties, privileges and script history are fixed children addressed by
                // suffixes on this node's own Location, not by parser.Trl.
                collection.Add(new SchemaPropertyTrl(Location + "/PROPERTIES", Connection));
                collection.Add(new SchemaAuthTrl(Location + "/PRIVILEGES", Connection));
                collection.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
                // From V10, masks, row permissions and usage lists are added; z/OS below adds only
                // masks and row permissions.
                if (Connection.Version >= Constants.Versions.V10)
                {
                    collection.Add(DB2ObjectTypeInfo.CreateObjectListTrl(Constants.ObjectTypes.MASK, Connection, parser.Schema));
                    collection.Add(DB2ObjectTypeInfo.CreateObjectListTrl(Constants.ObjectTypes.ROWPERMISSION, Connection, parser.Schema));
                    collection.Add(DB2ObjectTypeInfo.CreateObjectListTrl(Constants.ObjectTypes.USAGELIST, Connection, parser.Schema));
                }
                collection.Add(new JarObjectListTrl(Connection, parser.Schema));
            }
            else if (Connection.IsZos())
            {
                // The z/OS branch adds auxiliary tables, dataset templates, synonyms and a
                // dependency node, and has no properties or script history children.
                parser.Type = Constants.ObjectTypes.TABLE;
                collection.Add(new TableListTrl(parser.Trl, parser, Connection));

                parser.Type = Constants.ObjectTypes.CGTTABLE;
                collection.Add(new CGTTableListTrl(Connection, parser.Schema));

                parser.Type = Constants.ObjectTypes.ALIAS;
                collection.Add(new AliasListTrl(parser.Trl, Connection));
                parser.Type = Constants.ObjectTypes.AUXTABLE;
                collection.Add(new AuxTableListTrl(parser.Trl, Connection));
                parser.Type = Constants.ObjectTypes.CONSTRAINT;
                collection.Add(new ConstraintListTrl(parser.Trl, parser, Connection));
                parser.Type = Constants.ObjectTypes.DATASETTEMPLATE;
                collection.Add(new DatasetTemplateListTrl(parser.Trl, Connection));
                // On z/OS, array and associative array types need V11, while on LUW they are gated
                // on V95 and V97.
                if (Connection.Version >= Constants.Versions.V11)
                {
                    collection.Add(new ArrayTypeListTrl(Connection, parser.Schema));
                    collection.Add(new AssociativeArrayTypeListTrl(Connection, parser.Schema));
                }
                collection.Add(new DistinctTypeListTrl(Connection, parser.Schema));
                parser.Type = Constants.ObjectTypes.FUNCTION;
                collection.Add(new SubroutineListTrl(parser.Trl, Connection));
                collection.Add(new IndexListTrl(Connection, parser.Schema));
                parser.Type = Constants.ObjectTypes.MQTABLE;
                collection.Add(new MQTableListTrl(parser.Trl, Connection));
                parser.Type = Constants.ObjectTypes.PROCEDURE;
                collection.Add(new SubroutineListTrl(parser.Trl, Connection));
                parser.Type = Constants.ObjectTypes.SEQUENCE;
                collection.Add(new SequenceListTrl(parser.Trl, Connection));
                parser.Type = Constants.ObjectTypes.SYNONYM;
                collection.Add(new SynonymListTrl(parser.Trl, Connection));
                collection.Add(new TriggerListTrl(Connection, parser.Schema));
                parser.Type = Constants.ObjectTypes.VIEW;
                collection.Add(new ViewListTrl(parser.Trl, Connection));
                // These checks use Version.Major instead of a Versions constant; for example,
                // major version 9 gives clone tables but no masks or row permissions.
                if (Connection.Version.Major >= 9)
                {
                    collection.Add(new CloneTableListTrl(Connection, parser.Schema));
                }
                if (Connection.Version.Major >= 10)
                {
                    collection.Add(DB2ObjectTypeInfo.CreateObjectListTrl(Constants.ObjectTypes.MASK, Connection, parser.Schema));
                    collection.Add(DB2ObjectTypeInfo.CreateObjectListTrl(Constants.ObjectTypes.ROWPERMISSION, Connection, parser.Schema));
                }
                collection.Add(new SchemaAuthTrl(Location + "/PRIVILEGES", Connection));
                // Uses the same "/DEPENDENCY" suffix that GetDependUses and GetDependUsedBy build.
                collection.Add(new SchemaDependencyTrl(Location + "/DEPENDENCY", Connection));
                if (Connection.Version >= Constants.Versions.V11)
                {
                    collection.Add(DB2ObjectTypeInfo.CreateObjectListTrl(Constants.ObjectTypes.VARIABLE, Connection, parser.Schema));
                }
                collection.Add(new JarObjectListTrl(Connection, parser.Schema));
            }
            return collection;
        }

        /// <summary>
        /// Sorts children by Name, but gives the TABLE list an empty key so it comes first: for
        /// Views, Aliases and the table list, the order becomes table list, Aliases, Views. Each
        /// child must have a non-null Parser, and string.Compare here is culture-sensitive.
        /// </summary>
        internal static void SortSubschemaLists(TrlCollection collection)
        {
            Func<ITrl, string> getCompareName = delegate(ITrl trl)
            {
                return trl.Parser.Type == Constants.ObjectTypes.TABLE ? "" : trl.Name;
            };

            collection.Sort(delegate(ITrl t1, ITrl t2)
            {
                return string.Compare(getCompareName(t1), getCompareName(t2));
            });
        }

        /// <summary>
        /// Fetched data is wrapped in an AccessObjectCache bound to this node before it is stored.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new AccessObjectCache(this, data);
        }

        /// <summary>
        /// Re-parses Location on every read; the setter discards assignments, so the text always
        /// follows the location.
        /// </summary>
        public override string Description
        {
            get
            {
                TrlParser parser = new TrlParser(Location);
                return Global.GetString("Schema {0}", parser.DatabaseObject);
            }
            set
            {
            }
        }
        #endregion

        #region ITrlDrop Members
        /// <summary>
        /// Trailing blanks are trimmed only when something remains, so "HR   " becomes "HR" but an
        /// all-blank name is kept as is. The statement is DROP, the schema object-type keyword, the
        /// double-quoted name, RESTRICT and the configured statement terminator.
        /// </summary>
        public string GetDropSql(object optons)
        {
            TrlParser parser = new TrlParser(Location);
            string name = parser.DatabaseObject;
            if (name.TrimEnd().Length != 0)
            {
                name = name.TrimEnd();
            }
            return "DROP " + Constants.ObjectTypes.SCHEMA
                + " " + DB2TrlParser.DoubleQuote(name)
                + " RESTRICT" + DB2Settings.Instance.StatementTerminator;
        }
        #endregion

        #region ITrlDependencies Members

        /// <summary>
        /// Plain DB2 connections get an empty collection; other connection types delegate to a
        /// SchemaDependencyTrl at this schema's "/DEPENDENCY" path.
        /// </summary>
        public TrlCollection GetDependUses()
        {
            if (Connection.Type == CoreConstants.ConnectionType.DB2)
            {
                return new TrlCollection();
            }
            else
            {
                return new SchemaDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUses();
            }
        }

        public TrlCollection GetDependUsedBy()
        {
            if (Connection.Type == CoreConstants.ConnectionType.DB2)
            {
                return new TrlCollection();
            }
            else
            {
                return new SchemaDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUsedBy();
            }
        }

        #endregion
        #region ITrlDropOption Members
        /// <summary>
        /// Every read creates a new SchemaDropOption, flagged with whether the connection is z/OS.
        /// </summary>
        object ITrlDropOption.DropOptions
        {
            get
            {
                return new SchemaDropOption(Connection.IsZos());
            }
        }
        /// <summary>
        /// SQL generation uses the same options as the interactive drop, again as a fresh instance
        /// on each read.
        /// </summary>
        object ITrlDropOption.GenerateSqlDropOptions
        {
            get
            {
                return ((ITrlDropOption)this).DropOptions;
            }
        }
        #endregion

        #region System stuff
        /// <summary>
        /// Read-only wrapper, so callers cannot add or remove entries; matching is exact and
        /// uppercase.
        /// </summary>
        public static readonly IList<string> SystemSchemas = new List<string> { "SYSCAT", "SYSFUN", "SYSIBM",
            "SYSIBMADM", "SYSPROC", "SYSPUBLIC", "SYSSTAT", "SYSTOOLS", "SYSIBMINTERNAL", "SYSIBMTS" }.AsReadOnly();
        #endregion
    }
}
