/*
 * Models one schema as a tree node whose children are the schema's property pages and one list per
 * object type, and supplies the DROP USER statement and its options. The account status passed in
 * by the list node drives the Locked and Expired flags, which pick a composite image. GetTrls
 * builds either a full or a reduced child set, depending on MapValidation.IsAnalystsApp. The
 * static systemSchemas set marks listed schema names as system objects when the three-argument
 * constructor runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.ComponentModel;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Filter;
using Quest.Toad.Doe;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Controls;
using Quest.Toad.Map;

using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.Views;
using Quest.Toad.Oracle.Trl.Sequences;
using Quest.Toad.Oracle.Trl.Procedures;
using Quest.Toad.Oracle.Trl.Triggers;
using Quest.Toad.Oracle.Trl.Indexes;
using Quest.Toad.Oracle.Trl.Synonyms;
using Quest.Toad.Oracle.Trl.RecycleBin;
using Quest.Toad.Oracle.Trl.MaterializedViews;
using Quest.Toad.Oracle.Trl.MaterializedViewLogs;
using Quest.Toad.Oracle.Trl.DDLScript;

namespace Quest.Toad.Oracle.Trl.Users
{
    /// <summary>
    /// Schema trl - contains all object types in a schema
    /// </summary>
    public sealed class SchemaTrl : ObjectTrl, ITrlList, ITrlDrop, ITrlDropOption
    {
		
		/// <summary>
		/// Raw account status text from the list query. It is null when the two-argument
		/// constructor is used, which makes Locked and Expired false.
		/// </summary>
		string accountStatus;

        public SchemaTrl(string trl, string accountStatus, IConnection conn)
            : base(trl, conn)
        {
            this.accountStatus = accountStatus;
            Description = Global.GetString("Schema {0}", Parser.Schema);
            // The lookup uses the default HashSet comparer, which is case-sensitive, so SYS
            // matches but sys does not.
            SystemObject = IsSystemSchema(Parser.Schema);
        }
        
        public static bool IsSystemSchema(string schema)
        {
            return systemSchemas.Contains(schema);
        }

        /// <summary>
        /// This constructor sets neither SystemObject nor accountStatus.
        /// </summary>
        public SchemaTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);
            Description = Global.GetString("Schema {0}", parser.Schema);
        }

        public bool Locked
        {
            get
            {
                // This is a substring test, so a status such as EXPIRED & LOCKED sets both this
                // flag and Expired.
                return (accountStatus != null) && (accountStatus.IndexOf("LOCKED") >= 0);
            }
        }

        public bool Expired
        {
            get
            {
                return (accountStatus != null) && (accountStatus.IndexOf("EXPIRED") >= 0);
            }
        }

        /// <summary>
        /// Create a list of children.  This is automitically called by the base.
        /// </summary>
        /// <returns></returns>
        public override TrlCollection GetTrls()
        {
            // In the analysts app only the properties page is kept among the user-info nodes. The
            // sequence, index, recycle bin and materialized view log lists are also left out
            // there.
            bool isCloudApp = MapValidation.IsAnalystsApp();
            TrlCollection trls = null;
            if(isCloudApp)
            {
                trls = new TrlCollection(new ITrl[]
                {
                    new UserInfoTrl(Location + "/PROPERTIES", Connection)
                });
            }
            else 
            {
                trls = new TrlCollection(new ITrl[]
                {
                    new UserInfoTrl(Location + "/PROPERTIES", Connection),
                    new UserRolesTrl(Location + "/USERROLES", Connection),
                    new UserSystemPrivsTrl(Location + "/USERPRIVS", Connection),
                    new UserObjectGrantsTrl(Location + "/USEROBJECTGRANTS", Connection),
                    new UserObjectGrantsMadeTrl(Location + "/OBJECTGRANTSMADE", Connection)
                });
            }

            // One parser is reused and only its Type changes before each ToString, so every list
            // gets this schema's location with a different type.
            TrlParser match = new TrlParser(Location);

            match.Type = "TABLE";
            trls.Add(new TableListTrl(match.ToString(), Connection));
            match.Type = "VIEW";
            trls.Add(new ViewListTrl(match.ToString(), Connection));
            match.Type = "TRIGGER";
			trls.Add(new TriggerListTrl(match.ToString(), Connection));
			
            if (!isCloudApp)
            {
                match.Type = "SEQUENCES";
                trls.Add(new SequenceListTrl(match.ToString(), Connection));
                match.Type = "INDEX";
                trls.Add(new IndexListTrl(match.ToString(), Connection));
            }

			
            match.Type = "PROCEDURE";
            trls.Add(new ProcedureListTrl(match.ToString(), Connection));
            match.Type = "FUNCTION";
			trls.Add(new FunctionListTrl(match.ToString(), Connection));
            match.Type = "PACKAGE";
            trls.Add(new PackageListTrl(match.ToString(), Connection));
            match.Type = "SYNONYM";
            trls.Add(new SynonymListTrl(match.ToString(), Connection));
            if (!isCloudApp)
            {
                match.Type = "RECYCLEBIN";
                trls.Add(new RecyclebinUserListTrl(match.ToString(), Connection));
            }
            match.Type = "MATERIALIZEDVIEW";
            trls.Add(new MaterializedViewListTrl(match.ToString(), Connection));
            if (!isCloudApp)
                {
                match.Type = "MATERIALIZEDVIEWLOG";
                trls.Add(new MaterializedViewLogListTrl(match.ToString(), Connection));
            }
            // Unlike the typed lists, the script node is addressed by appending /SCRIPT to the
            // location. In total there are 18 children normally and 10 in the analysts app.
            trls.Add(new DDLScriptTrl(this.Location + "/SCRIPT", Connection));
            return trls;
        }
        #region ITrlDrop Members

        public override int ImageIndex
        {
            get
            {
                // Locked is checked first, so a status of EXPIRED & LOCKED shows the locked
                // overlay and not the expired one.
                if (Locked)
                {
                    return CompositeImageManager.CompositeImageIndex((int)CommonImages.Locked, (int)CommonImages.Schema);
                }
                if (Expired)
                {
                    return CompositeImageManager.CompositeImageIndex((int)CommonImages.AccountStatus, (int)CommonImages.Schema);
                }
                else
                {
                    return (int)CommonImages.Schema;
                }
            }
        }
        public string GetDropSql(object optons)
        {
            var trlParser = new TrlParser(Location);
            var username = trlParser.Schema;
            // Trailing blanks are trimmed unless the name is entirely blank, in which case it is
            // kept as it is. For example, 'SCOTT  ' yields DROP USER followed by the quoted SCOTT.
            if (username.TrimEnd().Length != 0)
                username = username.TrimEnd();

            return string.Format("DROP USER {0}", DoeUtils.QuoteSql(username));
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        /// <summary>
        /// Each read creates a new options object with Cascade set to false.
        /// </summary>
        public object DropOptions
        {
            get { return new UserDropOptions(); }
        }

        #endregion

        #region ITrlDropOption Members

        public object GenerateSqlDropOptions
        {
            // Reads through the interface, so both drop paths get their options from the same
            // property.
            get { return ((ITrlDropOption)this).DropOptions; }
        }

        #endregion

        #region System Schemas
        /// <summary>
        /// This is a list of system schemas
        /// </summary>
        public static HashSet<string> systemSchemas = new HashSet<string>(new string[] {
            "CTXSYS"
            , "DMSYS"
            , "EXFSYS"
            , "IX"
            , "MDSYS"
            , "OLAPSYS"
            , "ORDSYS"
            , "SYS"
            , "SYSMAN"
            , "SYSTEM"
            , "WKSYS"
            , "WMSYS"
            , "XDB"
        });

        #endregion
    }

    /// <summary>
    /// The options available when dropping a user
    /// </summary>
    public sealed class UserDropOptions : GlobalizedProperties.GlobalizedObject
    {
        /// <summary>
        /// Backing field for Cascade; starts as false.
        /// </summary>
        bool cascadeConstraints = false;

        [GlobalizedProperties.GlobalizedCategory("Drop Options")]
        [GlobalizedProperties.GlobalizedName("Cascade")]
        [GlobalizedProperties.GlobalizedDescription("Cascade")]
        public bool Cascade
        {
            get { return cascadeConstraints; }
            set { cascadeConstraints = value; }
        }
    }
}
