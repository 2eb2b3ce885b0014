/*
 * Lists the server's login policies and gives each one a node with an options tab, a comment and a
 * drop statement. LoginPolicyListTrl reads every column of sysloginpolicy, parses the policy id
 * from the first column and the name from the second, and builds a LoginPolicyTrl with a
 * LoginPolicyData payload. LoginPolicyTrl later reads that payload back from Parser.Extra[1] as
 * JSON to get the id for its comment query. Init must run first to register the query texts for IQ
 * and SQLAnywhere.
 */
using System;
using Quest.Toad.Cache;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.SAP.SQL;
using System.Data;
using Quest.Toad.SAP.Trl.Base;

namespace Quest.Toad.SAP.Trl.SA.LoginPolicy
{
    /// <summary>
    /// Carries only the numeric policy id. It is the key the comment query needs, while the node
    /// itself is identified by name.
    /// </summary>
    public sealed class LoginPolicyData
    {
        public int PolicyID
        {
            get;
            set;
        }
    }
    public sealed class LoginPolicyListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages,ISupportScheduleJob
    {
        private static readonly Sql _loginPolicy = new Sql(typeof(LoginPolicyListTrl), "Login Policies", "List of Login Policies");
        public static readonly Sql LoginPolicyInfo = new Sql(typeof(LoginPolicyListTrl), "Login Policies options", "Information about a given login policy");

        /// <summary>
        /// No database is passed because login policies are not scoped to a database or schema.
        /// </summary>
        public LoginPolicyListTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(LoginPolicyListTrl), null, null, null, null,
                conn), conn)
        {
            Sql = _loginPolicy;
        }

        /// <summary>
        /// The row is read by position, matching the first two columns of sysloginpolicy as
        /// returned by select *. Int32.TryParse leaves policyID at 0 when parsing fails, so "17"
        /// gives 17 while an unparsable or DBNull id gives 0. A DBNull name becomes an empty
        /// string.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string loginPolicyName = string.Empty;
            int policyID = 0;
            if (row[0] != null && row[0] != DBNull.Value)
            {
                Int32.TryParse(row[0].ToString(), out policyID);
            }
            if (row[1] != null)
            {
                loginPolicyName = row[1].ToString();
            }
            LoginPolicyData data = new LoginPolicyData()
            {
                PolicyID = policyID
            };
            return new LoginPolicyTrl(Connection, loginPolicyName, data);
        }

        public static void Init()
        {
            _loginPolicy.Add(@"select * from sysloginpolicy order by login_policy_name asc",
                @"IQ", "12.7.0");

            _loginPolicy.Add(@"select * from sysloginpolicy order by login_policy_name asc",
                @"SQLAnywhere", "9.0.0");

            // LoginPolicyInfo returns option name and value pairs for the policy whose name fills
            // the single StringQuote placeholder.
            LoginPolicyInfo.Add(@"SELECT o.login_option_name, o.login_option_value
                            FROM SYSLOGINPOLICYOPTION o , sysloginpolicy p  
                            WHERE o.login_policy_id = p.login_policy_id 
                            and p.login_policy_name = {{StringQuote(?)}}", @"IQ", "12.7.0");

            LoginPolicyInfo.Add(@"SELECT o.login_option_name, o.login_option_value
                            FROM SYSLOGINPOLICYOPTION o , sysloginpolicy p  
                            WHERE o.login_policy_id = p.login_policy_id 
                            and p.login_policy_name = {{StringQuote(?)}}", @"SQLAnywhere", "9.0.0");
        }

        /// <summary>
        /// InSchema.
        /// </summary>
        public bool InSchema
        {
            // false keeps these nodes out of schema grouping, matching LoginPolicyTrl.InSchema.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// ParentDescription.
        /// </summary>
        public string ParentDescription
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// SubFolder.
        /// </summary>
        public string SubFolder
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// ImageIndex.
        /// </summary>
        public int ImageIndex
        {
            get { return 95; }
        }

        /// <summary>
        /// SelectedImageIndex.
        /// </summary>
        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        /// <summary>
        /// StateImageIndex.
        /// </summary>
        public int StateImageIndex
        {
            get { return -1; }
        }

        /// <summary>
        /// Description.
        /// </summary>
        public override string Description
        {
            get { return Global.GetString("List of Login Policies"); }
        }

        /// <summary>
        /// Name.
        /// </summary>
        public override string Name
        {
            get { return Global.GetString("Login Policies"); }
        }

        protected override object EncapsulateData(object data)
        {
            // Use new Live Cache.
            return new DBObjectLiveCache(this, data);
        }

        public bool IsSupportScheduleJob()
        {
            return true;
        }
    }

    /// <summary>
    /// Represents one login policy. The policy name is the first string given to
    /// CreateNewStringTrl, which is why Name is read from Parser.Schema.
    /// </summary>
    public sealed class LoginPolicyTrl : ObjectTrl, ICloneable, ITrlDrop, ITrlComment,ISupportScheduleJob
    {
        /// <summary>
        /// Kept separately so Clone can rebuild the node with the same name it was constructed
        /// with.
        /// </summary>
        private readonly string _loginPolciy;

        public LoginPolicyTrl(IConnection conn, string loginPolciy)
            : this(conn, loginPolciy, null)
        {
        }

        public LoginPolicyTrl(IConnection conn, string loginPolciy, Object objectData)
            : base(
                TrlStrings.CreateNewStringTrl(typeof(LoginPolicyTrl), loginPolciy, null, null, objectData,
                conn), conn)
        {
            _loginPolciy = loginPolciy;
        }

        /// <summary>
        /// Comment.
        /// </summary>
        public string Comment
        {
            get
            {
                // A cached comment short-circuits the query. Otherwise the id is taken from the
                // JSON in Parser.Extra[1] and passed as the single parameter of the ObjectComment
                // query.
                if (HasCachedComment) return CachedComment;
                LoginPolicyData data = SybaseTrlParser.JSONDeSerializeObject<LoginPolicyData>(Parser.Extra[1]);
                using (IDataReader rd = Connection.Query(InitSql.ObjectComment.String(Connection, false), data.PolicyID))
                {
                    // When no row is returned, an empty string is cached so the getter does not
                    // return null on this path.
                    if (rd.Read())
                    {
                        CachedComment = rd.GetString(0);
                    }
                    else
                    {
                        CachedComment = string.Empty;
                    }
                }
                return CachedComment;
            }
        }

        public override string Description
        {
            get
            {
                return Name;
            }
        }

        public override string Name
        {
            get
            {
                return Parser.Schema;
            }
            // Assignments are discarded, so renaming requires building a new LoginPolicyTrl.
            set
            {
            }
        }

        public override TrlCollection GetTrls()
        {
            // Starts from an empty collection rather than base.GetTrls(), so the options tab is
            // the only child.
            TrlCollection col = new TrlCollection();
            col.Insert(0, Tabs.LoginPolicyOptionsTab.CreateTrl(this, Connection));

            return col;
        }

        /// <summary>
        /// InSchema.
        /// </summary>
        public override bool InSchema
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// ParentDescription.
        /// </summary>
        public override string ParentDescription
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// SubFolder.
        /// </summary>
        public override string SubFolder
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// ImageIndex.
        /// </summary>
        public override int ImageIndex
        {
            get { return 95; }
        }

        /// <summary>
        /// SelectedImageIndex.
        /// </summary>
        public override int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        /// <summary>
        /// StateImageIndex.
        /// </summary>
        public override int StateImageIndex
        {
            get { return -1; }
        }

        /// <summary>
        /// Clone.
        /// </summary>
        public object Clone()
        {
            // Deserializes a fresh LoginPolicyData from Parser.Extra[1] so the clone carries the
            // same policy id.
            LoginPolicyData data = SybaseTrlParser.JSONDeSerializeObject<LoginPolicyData>(Parser.Extra[1]);

            return new LoginPolicyTrl(Connection, _loginPolciy, data);
        }

        public string GetDropSql(object options)
        {
            // Batch is false here, unlike the join index drop, and only the policy name is passed
            // to the builder.
            SASqlBuilder builder = new SASqlBuilder(Connection) { Batch = false };
            builder.DropLoginPolicy(Name);
            return builder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        public bool IsSupportScheduleJob()
        {
            return true;
        }
    }
}
