/*
 * Represents one default and builds the SQL to script it or drop it. Whether DefaultData is
 * present and marked as a table constraint decides the path taken by both GetDropSql and
 * GetTrlSource. A table-constraint default is scripted as an "alter table ... replace ... default"
 * statement and dropped as a constraint on its table. Any other default is unbound from each
 * binding found by DefaultBindingsTab, then dropped, and takes its source from the base class.
 * GetTrls supplies a dependency node and a source tab, and dependency lookups go through
 * ObjectDependencyTrl with kind Default.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Quest.FastData;
using Quest.Toad.CodeAnalysis.Text;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Dependency;
using Quest.Toad.SAP.Trl.ASE.Rule;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.ASE.User;
   
namespace Quest.Toad.SAP.Trl.ASE.Default
{
	public sealed class DefaultTrl : BaseDatabaseObjectWithSourceTrl, ITrlDrop, ITrlDependencies
    {
        #region DefaultData Class

        #endregion DefaultData Class

        #region Constructors
        /// <summary>
        /// Only a DefaultData argument is kept. Any other object, and null as passed by
        /// GetObjectTrl, leaves DefaultData null. GetDropSql and GetTrlSource then treat it as a
        /// standalone default.
        /// </summary>
        public DefaultTrl(string database, string columnDefault, string owner, object defaultData, IConnection conn) : 
					base(TrlStrings.CreateNewStringTrl(typeof(DefaultTrl), database, columnDefault, owner,defaultData,  conn), conn)
        {
            if (defaultData != null && defaultData is DefaultData)
            {
                DefaultData = (DefaultData)defaultData;
            }
            
            
        }
        #endregion Constructors

        #region CachedTrl Overrides

        public override TrlCollection GetTrls()
        {
            // The dependency child gets a back reference to this default and the path Location +
            // "/FULLDEPENDENCES".
            var trls = new TrlCollection
                           {
                               new DefaultDependencyTrl(Location + "/FULLDEPENDENCES", Connection) {DefaultTrl = this},
                               SourceTab.CreateTrl(this, Connection)
                           };
            return trls;
        }
        #endregion CachedTrl Overrides


        #region ITrlImages Members


        public override int ImageIndex
        {
            get { return (int)TrlIds.Default; }
        }


        public override int SelectedImageIndex
        {
            get { return ImageIndex; }
        }



        public override int StateImageIndex
        {
            get { return -1; }
        }

        #endregion ITrlImages Members

        public DefaultData DefaultData { get; set; }

        #region BaseSqlTrl Members

        public override string Description
        {
            get { return Global.GetString("Default - ") + Parser.DatabaseObject; }
        }

        public override string Name
        {
            get { return Parser.DatabaseObject; }
        }

        #endregion

        /// <summary>
        /// Returns the text after " as " in the source; Singleline lets it span lines. "create
        /// default d1 as 0" gives "0", and a source with no match gives an empty string.
        /// </summary>
        public string GetConstantExpression()
        {
            var result = string.Empty;
            var regexp =
                new Regex(@"create.*\sas\s(.*)",
                          RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.RightToLeft);
            Match match = regexp.Match(Source);
            if (match.Success)
            {
                result = match.Groups[1].Value;
            }
            return result;
        }


        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            AseSqlBuilder builder = new AseSqlBuilder(Connection);
            builder.Batch = false;
            // Each binding row is read as 0 column, 1 object, 2 owner. With a column, the call is
            // sp_unbindefault 't1.c1'; with a blank column, it is sp_unbindefault 't1'.
            if (DefaultData == null || !DefaultData.TableConstraint)
            {
                var sybTrl = (SybaseShowTrl)DefaultBindingsTab.CreateTrl(this, Connection);
                foreach (FastRow row in sybTrl.FastTable.Rows)
                {
                    // The current user is the first item's name. When the binding owner differs,
                    // each unbind is wrapped in "setuser 'owner'" and a bare "setuser", each
                    // followed by the batch terminator.
                    var curr = new CurrentUserTrl(Parser.Schema, Connection);
                    string currentUser = curr.GetTrls()[0].Name;
                    if (!String.IsNullOrEmpty(row[0].ToString().Trim()))
                    {
                        if (!currentUser.Equals(row[2]))
                        {
                            builder.AppendLine("setuser '" + EscapeLiteral(row[2]) + "'\n" + Connection.BatchTerminator);
                        }
                        builder.AppendLine("sp_unbindefault '" + EscapeLiteral(row[1]) + "." + EscapeLiteral(row[0]) + "'");
                        builder.AppendLine(Connection.BatchTerminator);
                        if (!currentUser.Equals(row[2]))
                        {
                            builder.AppendLine("setuser\n" + Connection.BatchTerminator);
                        }
                    }
                    else
                    {
                        if (!currentUser.Equals(row[2]))
                        {
                            builder.AppendLine("setuser '" + EscapeLiteral(row[2]) + "'\n" + Connection.BatchTerminator);
                        }
                        builder.AppendLine("sp_unbindefault '" + EscapeLiteral(row[1]) + "'");
                        builder.AppendLine(Connection.BatchTerminator);
                        if (!currentUser.Equals(row[2]))
                        {
                            builder.AppendLine("setuser\n" + Connection.BatchTerminator);
                        }
                    }
                }
                // The default itself is dropped only after every binding has been unbound.
                builder.DropDefault(Name, Parser.Extra[0]);
            }
            else
            {
                var tableName = DefaultData.TableName;
                var ownerName = DefaultData.TableOwner;
                
                // The table is located through Parser.Extra[1] and the owner stored in
                // DefaultData, and the constraint to drop is named after this default.
                builder.DropTableConstraint(new TableTrl(Parser.Extra[1],tableName, ownerName, null,Connection), Name);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Doubles single quotes, so o'b becomes o''b; a null value gives an empty string through
        /// Convert.ToString.
        /// </summary>
        private static string EscapeLiteral(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }


        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        protected override string GetTrlSource()
        {
            ITrlScheme scheme = Connection.Scheme;
            var sb = new StringBuilder();
            if (DefaultData != null && DefaultData.TableConstraint)
            {
                // Schema, Parser.Extra[0] and table are quoted only when the scheme requires it.
                // The column and value are inserted as stored, so db, dbo, t, c and 0 give "alter
                // table db.dbo.t replace c default 0".
                string schema = scheme.NeedsQuoteInSql(Connection, Parser.Schema)
                                    ? scheme.Quote(Connection, Parser.Schema, true)
                                    : Parser.Schema;

                string extra = scheme.NeedsQuoteInSql(Connection, Parser.Extra[0])
                                   ? scheme.Quote(Connection, Parser.Extra[0], true)
                                   : Parser.Extra[0];

                string table = scheme.NeedsQuoteInSql(Connection, DefaultData.TableName)
                                   ? scheme.Quote(Connection, DefaultData.TableName, true)
                                   : DefaultData.TableName;

                sb.Append("alter table " + schema + "." + extra + "." + table + " replace " + DefaultData.TableColumn + " default " +
                          DefaultData.DefaultValue);
            }
            else
            {
                sb = new StringBuilder(base.GetTrlSource());
            }
            return sb.ToString();
        }


        public static DefaultTrl GetObjectTrl(IConnection conn, string databaseName, string name, string owner)
        {
            return new DefaultTrl(databaseName, name, owner, null, conn);
        }

        #region ITrlDependencies Members

        /// <summary>
        /// <para>Retrieves the <see cref="ObjectDependencyTrl"/> that for all objects on which the current object depends.</para>
        /// </summary>
        public ObjectDependencyTrl DependUsesTrl
        {
            // Each access builds a new ObjectDependencyTrl; nothing is cached.
            get { return new ObjectDependencyTrl(this, Connection, ObjDependency.Default, DependencyType.DependUses); }
        }

        /// <summary>
        /// <para>Retrieves the <see cref="ObjectDependencyTrl"/> that for all objects which are depending on the current object.</para>
        /// </summary>
        public ObjectDependencyTrl DependUsedByTrl
        {
            get { return new ObjectDependencyTrl(this, Connection, ObjDependency.Default, DependencyType.DependUsedBy); }
        }

        #endregion

        #region ITrlDependencies Members

        public TrlCollection GetDependUses()
        {
            return DependUsesTrl.GetDependences();
        }

        public TrlCollection GetDependUsedBy()
        {
            return DependUsedByTrl.GetDependences();
        }
        #endregion
    }
}
