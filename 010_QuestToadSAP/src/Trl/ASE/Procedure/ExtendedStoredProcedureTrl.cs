/*
 * Represents one extended stored procedure as a tree node. GetTrls builds its info, dependency,
 * permission and script children. GetDropSql and GetTrlSource build DROP and CREATE ... AS
 * EXTERNAL NAME text from the name, the owner in Parser.Extra[0] and the
 * ExtendedStoredProcedureData given at construction. A name may end in ";suffix", which GroupName
 * and both SQL builders cut off at the last semicolon. Equals compares parsed location parts
 * rather than references.
 */
using System;
using System.Text;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Dov;
using Quest.Toad.SAP.Dov.ASE.Procedure;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Dependency;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Diagnostics.CodeAnalysis;

namespace Quest.Toad.SAP.Trl.ASE.Procedure
{
    public class ExtendedStoredProcedureTrl : BaseDatabaseObjectWithSourceTrl, ITrlDrop, ITrlCode, ITrlDependencies, ICloneable
    {
        /// <summary>
        /// Null when built through GetObjectTrl; the constructor's cast throws if the data object
        /// is of any other type.
        /// </summary>
        private ExtendedStoredProcedureData m_ProcedureData = null;
        public ExtendedStoredProcedureTrl(string database, string procedure, string owner, object procedureData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ExtendedStoredProcedureTrl), database, procedure, owner, procedureData, conn), conn)
        {
            m_ProcedureData = (ExtendedStoredProcedureData)procedureData;
        }

        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Cuts at the last semicolon: "xp_a;2" gives "xp_a", "a;b;3" gives "a;b", and a name
        /// without one is returned unchanged.
        /// </summary>
        public string GroupName
        {
            get
            {
                if (!Name.Contains(";"))
                    return Name;
                return Name.Substring(0, Name.LastIndexOf(";"));
            }
        }

        public ExtendedStoredProcedureData ExtenedStoredProcedureData
        {
            get { return m_ProcedureData; }
        }
    
        /// <summary>
        /// Children in display order: info tab, full dependencies under Location +
        /// "/FULLDEPENDENCES", permissions, script view.
        /// </summary>
        public override TrlCollection GetTrls()
        {
             TrlCollection trlCollection = new TrlCollection()
                                                { 
                                                    ExtendedStoredProcedureIntoTab.CreateTrl(this, Connection),
                                                    new ESProcedureDependencyTrl(Location + "/FULLDEPENDENCES", Connection) {ExtendedStoredProcedureTrl = this},
                                                    PermissionInfoTab.CreateTrl(this, Connection),
                                                    ExtenedStoredProcedureScriptViewControl.CreateTrl(this, Connection)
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

        public int ProcedureID { get; set; }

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
        /// Drops by the base name, so "xp_a;2" drops xp_a, with Parser.Extra[0] as the owner.
        /// </summary>
        public string GetDropSql(object options)
        {
            string procedure = Name;

            if (Name.Contains(";"))
                procedure = Name.Substring(0, Name.LastIndexOf(";"));

            AseSqlBuilder sb = new AseSqlBuilder(Connection);
            sb.Batch = false;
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
        /// Rebuilds the creation statement from the stored DLL name; the name is left empty if
        /// m_ProcedureData is null, as after GetObjectTrl.
        /// </summary>
        protected override string GetTrlSource()
        {
            // Example: Name "xp_a;1", owner "dbo", DLL "lib" gives CREATE PROCEDURE dbo.xp_a AS
            // EXTERNAL NAME 'lib', followed by a line holding the connection's batch terminator.
            string procedure = Name;
            if (procedure.Contains(";"))
                procedure = procedure.Substring(0, procedure.LastIndexOf(";"));

            return
            string.Format("CREATE PROCEDURE {0}.{1} AS EXTERNAL NAME '{2}'\n{3}\n"
                , Parser.Extra[0]
                , procedure
                , m_ProcedureData != null ? m_ProcedureData.DllName : string.Empty
                , Connection.BatchTerminator);
        }

        public string Language
        {
            get { return "TSQL"; }
        }

        /// <summary>
        /// True only when the name has no ";" suffix, because only then does GroupName equal Name;
        /// the comparison ignores case.
        /// </summary>
        public bool CanDebugInformation()
        {
            return Name.Equals(GroupName, StringComparison.InvariantCultureIgnoreCase);
        }

        public string TextFromServer
        {
            get
            {
                return this.Source;
            }
        }
        #endregion

        #region Overrides of Object

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Both sides are re-parsed from their Parser strings. "other" holds this object and "self"
        /// holds the argument; the checks are symmetric, so the naming does not change the result.
        /// Each part is compared case-sensitively.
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

        #endregion

        /// <summary>
        /// Built without data, so the script has an empty DLL name, ExtenedStoredProcedureData is
        /// null, and ProcedureID and CreationDate keep their defaults.
        /// </summary>
        public static ExtendedStoredProcedureTrl GetObjectTrl(IConnection conn, string databaseName, string tableName, string tableOwner)
        {
            return new ExtendedStoredProcedureTrl(databaseName, tableName, tableOwner, null, conn);
        }

        /// <summary>
        /// A new ObjectDependencyTrl of kind StoredProc is created on every access; the Get methods
        /// below query through a fresh instance each time.
        /// </summary>
        public ObjectDependencyTrl DependUsesTrl
        {
            get { return new ObjectDependencyTrl(this, Connection, ObjDependency.StoredProc, DependencyType.DependUses); }
        }

        public ObjectDependencyTrl DependUsedByTrl
        {
            get { return new ObjectDependencyTrl(this, Connection, ObjDependency.StoredProc, DependencyType.DependUsedBy); }
        }
        public TrlCollection GetDependUses()
        {
            return DependUsesTrl.GetDependences();
        }

        public TrlCollection GetDependUsedBy()
        {
            return DependUsedByTrl.GetDependences();
        }

        /// <summary>
        /// The clone gets Parser.Schema as its database and Parser.Extra[0] as its owner, and it
        /// shares the same data object. CreationDate and ProcedureID are not carried over and keep
        /// their defaults.
        /// </summary>
        public object Clone()
        {
            ExtendedStoredProcedureTrl clone = new ExtendedStoredProcedureTrl(this.Parser.Schema, this.Name, this.Parser.Extra[0], ExtenedStoredProcedureData, Connection);
            return clone;
        }
    }
}
