/*
 * Represents one ASE stored procedure, which may be one numbered member of a procedure group, as a
 * tree node. Its ProcedureData comes from the list or is created by the ProcedureID setter, and it
 * supplies the id and the group number. GetTrlSource reads the procedure text from syscomments for
 * that owner, name and group number, adds the batch terminator, and rewrites the CREATE PROCEDURE
 * header to carry the owner. GetTrls builds the child tabs, dependency members delegate to
 * ObjectDependencyTrl, and DisplayName adds ";n" for group numbers above 1.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Security;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Dov.ASE.Procedure;
using Quest.Toad.SAP.Trl.ASE.Dependency;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Procedure
{
    public sealed class ProcedureTrl : BaseDatabaseObjectWithSourceTrl, ITrlDrop, ITrlCode, ITrlDependencies
    {
        /// <summary>
        /// Null after GetObjectTrl until ProcedureID is set.
        /// </summary>
        private ProcedureData m_ProcedureData = null;

        public ProcedureTrl(string database, string procedure, string owner, object procedureData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ProcedureTrl), database, procedure, owner, procedureData, conn), conn)
        {
            m_ProcedureData = (ProcedureData)procedureData;
        }
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// The getter returns 0 without data; the setter first creates a ProcedureData, whose
        /// GroupNumber starts at 1, when none exists.
        /// </summary>
        public int ProcedureID
        {
            get
            {
                if (m_ProcedureData != null)
                    return m_ProcedureData.ID;

                return 0;
            }
            set
            {
                if (m_ProcedureData == null)
                    m_ProcedureData = new ProcedureData();
                m_ProcedureData.ID = value;
            }
        }
        public ProcedureData ProcedureData
        {
            get { return m_ProcedureData; }
        }

        /// <summary>
        /// Falls back to 1 without data; this value filters syscomments.number in GetTrlSource.
        /// </summary>
        public int GroupNumber
        {
            get
            { 
                if (this.ProcedureData != null)
                    return this.ProcedureData.GroupNumber;
                return 1;
            }
        }

        #region Overrides of BaseFullTrl

        /// <summary>
        /// Children in display order: info tab, full dependencies under Location +
        /// "/FULLDEPENDENCES", permissions, script view.
        /// </summary>
        public override TrlCollection GetTrls()
        {
             TrlCollection trlCollection = new TrlCollection()
                                                { 
                ProcedureInfoTab.CreateTrl(this, Connection),
                new ProcedureDependencyTrl(Location + "/FULLDEPENDENCES", Connection) {ProcedureTrl = this},
                PermissionInfoTab.CreateTrl(this, Connection),
                ProcedureScriptViewControl.CreateTrl(this, Connection)
                                                };
            return trlCollection;
        }

        public override int ImageIndex
        {
            get
            {
                return 96;
            }
        }

        public ITrl ProcedurePermissions
        {
            get
            {
                return ObjectPermissionsTabTrl.CreateTrl(this, Connection);
            }
        }

        /// <summary>
        /// A new parameters tab trl is created on each access.
        /// </summary>
        public ITrl Parameters
        {
            get
            {
                return ProcedureInfoTab.CreateParametersTrl(this, Connection);
            }
        }

        #endregion

        #region BaseTrl implementation

        public override string Description
        {
            get
            {
                return Global.GetString("Procedure - ") + Parser.DatabaseObject;
            }
        }

        #endregion

        #region ITrlDrop Members

        /// <summary>
        /// Drops by the base name: "p;2" drops p.
        /// </summary>
        public string GetDropSql(object options)
        {
            string procedure = Name;

            if (Name.Contains(";"))
                procedure = Name.Substring(0, Name.LastIndexOf(";"));

            AseSqlBuilder sb = new AseSqlBuilder(Connection);
            sb.Batch = false;
            //Parser.Extra[0] is owner name
            sb.DropProcedure(procedure, Parser.Extra[0], 1);
            return sb.ToString();
        }

        /// <summary>
        /// Returns null rather than an empty array, so callers must handle null.
        /// </summary>
        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        #region ITrlCode Members

        /// <summary>
        /// Doubles single quotes so that a name like O'x becomes O''x inside the quoted object_id
        /// argument; null passes through unchanged.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        protected override string GetTrlSource()
        {
            string procedure = Name;

            StringBuilder sbUserSql = new StringBuilder();

            CheckForegroundConnection();

            // Owner and name are quoted inside object_id('owner.name'), while GroupNumber is an
            // int and goes in unquoted; each text chunk is appended with nothing between chunks.
            using (IDataReader rdrSource = Connection.Query(string.Format("select text from syscomments where id = object_id('{0}.{1}') and number ={2}", EscapeLiteral(Parser.Extra[0]), EscapeLiteral(procedure), GroupNumber)))
            {
                while (rdrSource.Read())
                {                    
                    sbUserSql.Append(rdrSource.GetString(0));
                }
            }
            // These are used only by the final header step, after the regex rewrites below.
            String replaceString = "create procedure " + procedure;
            String replaceWith = string.Format( "create procedure {0}.{1}", Parser.Extra[0], procedure);
       
            // The terminator is appended before the header is rewritten, so it is part of the text
            // the rewrites search.
            sbUserSql.AppendFormat("\n{0}\n\n", Connection.BatchTerminator);

            Regex rx = new Regex("(create|CREATE) (prodecure|PROCEDURE) (\\w)+");
            Regex procedureSchemaRegex = new Regex("(create|CREATE) (prodecure|PROCEDURE) ((\\w)+)\\.((\\w)+)");

            // The owner-qualified form is tried first, so an existing header such as CREATE
            // PROCEDURE dbo.p with owner "sa" becomes CREATE PROCEDURE sa.p. Every match is
            // replaced, ignoring case.
            if (procedureSchemaRegex.IsMatch(sbUserSql.ToString()))
            {
                sbUserSql = new StringBuilder(Regex.Replace(sbUserSql.ToString(), "(create|CREATE) (prodecure|PROCEDURE) (\\w)+\\.(\\w)+", string.Format("CREATE PROCEDURE {0}.{1}", Parser.Extra[0], this.Name), RegexOptions.IgnoreCase));
            }
            else if (rx.IsMatch(sbUserSql.ToString()))
            {
                // An unqualified header is normalized to CREATE PROCEDURE followed by Name, so the
                // step below can find it and add the owner.
                sbUserSql = new StringBuilder(Regex.Replace(sbUserSql.ToString(), "(create|CREATE) (prodecure|PROCEDURE) (\\w)+", string.Format("CREATE PROCEDURE {0}", this.Name), RegexOptions.IgnoreCase));
            }

            // Finds the first case-insensitive "create procedure " + Name and swaps it for the
            // owner-qualified form. Example: "CREATE PROCEDURE p as ..." with owner dbo becomes
            // "create procedure dbo.p as ...". Text already qualified by the regex step does not
            // match here.
            if (sbUserSql.ToString().IndexOf(replaceString, StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                int position = sbUserSql.ToString().IndexOf(replaceString, StringComparison.CurrentCultureIgnoreCase);
                int newPosition = position + replaceString.Length;
                sbUserSql = new StringBuilder(sbUserSql.ToString().Substring(0, position) + replaceWith + sbUserSql.ToString().Substring(newPosition));
            } 
            return sbUserSql.ToString();
        }

        public string Language
        {
            get { return "TSQL"; }
        }

        /// <summary>
        /// Name is compared with itself, so this returns true for every procedure.
        /// </summary>
        public bool CanDebugInformation()
        {
            return Name.Equals(Name, StringComparison.InvariantCultureIgnoreCase);
        }

        public string TextFromServer
        {
            get
            {
                return Source;
            }
        }

        #endregion

        #region Overrides of Object

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Both sides are re-parsed from their Parser strings and compared part by part,
        /// case-sensitively; the symmetric checks make the swapped names "other" and "self"
        /// irrelevant.
        /// </summary>
        public override bool Equals(object obj)
        {
            ITrl trlOther = obj as ITrl;
            if (trlOther == null)
                return false;
            SybaseTrlParser other = new SybaseTrlParser(Parser.ToString());
            SybaseTrlParser self = new SybaseTrlParser(trlOther.Parser.ToString());
            return
                other.BaseTrl.Equals(self.BaseTrl) &&
                other.Schema.Equals(self.Schema) &&
                other.Type.Equals(self.Type) &&
                other.DatabaseObject.Equals(self.DatabaseObject) &&
                other.Owner.Equals(self.Owner);
        }

        /// <summary>
        /// Built without data: GroupNumber is 1, ProcedureID is 0 until set, and DisplayName has no
        /// suffix.
        /// </summary>
        public static ProcedureTrl GetObjectTrl(IConnection conn, string databaseName, string name, string owner)
        {
            return new ProcedureTrl(databaseName, name, owner, null, conn);
        }

        /// <summary>
        /// A new ObjectDependencyTrl of kind Procedure is created on every access, and the Get
        /// methods below query through it.
        /// </summary>
        public ObjectDependencyTrl DependUsesTrl
        {
            get { return new ObjectDependencyTrl(this, Connection, ObjDependency.Procedure, DependencyType.DependUses); }
        }

        public ObjectDependencyTrl DependUsedByTrl
        {
            get { return new ObjectDependencyTrl(this, Connection, ObjDependency.Procedure, DependencyType.DependUsedBy); }
        }

        public TrlCollection GetDependUses()
        {
            return DependUsesTrl.GetDependences();
        }

        public TrlCollection GetDependUsedBy()
        {
            return DependUsedByTrl.GetDependences();
        }

        #endregion
        public override string DisplayName
        {
            get
            {
                // Group number 2 gives base.DisplayName + ";2"; group 1, or no data, shows the
                // base name alone.
                if (m_ProcedureData != null && m_ProcedureData.GroupNumber > 1)
                    return base.DisplayName + ";" + m_ProcedureData.GroupNumber.ToString();
                return base.DisplayName;
            }
        }
    }
}
