/*
 * Holds the nine login policy options of one policy as editable, grid-bound properties and turns
 * the changed ones into "name=value" lines. The constructors load option rows from the root policy
 * and, for an existing policy, from that policy, through PopulateProperties. Each setter records a
 * change in an overridden flag, which ToSQLString then reads to pick the lines to emit.
 * ResetToRootDefault reloads the root values and marks every option as changed. PropertyFilter and
 * ToSQLString share two visibility rules: DQP needs server version 15.3.0 or later, and the max
 * non-DBA connections option belongs only to the root policy.
 */
using System;
using System.Text;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAP.Doe.SA;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.SAP.Trl.SA.LoginPolicy;
using Quest.Toad.Db;
using Quest.FastData;

namespace Quest.Toad.SAP.Doe.SA.LoginPolicy
{
    public sealed class LoginPolicyProperties: GlobalizedObject, ICloneable
    {
        #region Private variables
        IConnection _connection;
        /// <summary>
        /// Computed once in the constructor from the server version; it gates both whether the grid
        /// shows DQP_enabled and whether ToSQLString emits it.
        /// </summary>
        bool dqp_enabled_visible;
        /// <summary>
        /// Options of the policy being edited; only the constructor that takes a LoginPolicyTrl
        /// assigns it.
        /// </summary>
        readonly ITrl currentOptions;
        /// <summary>
        /// Options of the root policy, kept so ResetToRootDefault can reload them later.
        /// </summary>
        readonly ITrl rootOptions;
        string currentLPName;

        /// <summary>
        /// Numeric options are kept as the strings read from the option table, so no range or
        /// format check happens here or in the setters.
        /// </summary>
        string password_life_time;
        string password_grace_time;
        OffOnEnum password_expiry_on_next_login;
        OffOnEnum locked;
        string max_connections;
        string max_failed_login_attempts;
        string max_days_since_login;
        string max_non_dba_connections;
        OffOnEnum dqp_enabled;
        #endregion

        #region Private properties

        /// <summary>
        /// Each flag turns true when its property's setter gets a different value, or for all of
        /// them in ResetToRootDefault; ToSQLString emits only the options whose flag is set.
        /// </summary>
        private bool password_life_time_overridden;
        private bool password_grace_time_overridden;
        private bool password_expiry_on_next_login_overridden;
        private bool locked_overridden;
        private bool max_connections_overridden;
        private bool max_failed_login_attempts_overridden;
        private bool max_days_since_login_overridden;
        private bool max_non_dba_connections_overridden;
        private bool dqp_enabled_overrriden;
        #endregion
        //Constructor to use for New Login Policy
        public LoginPolicyProperties(IConnection connection)
        {
            _connection = connection;
            // For example, a server at 15.2 gets false, which hides DQP_enabled and leaves it out
            // of ToSQLString.
            dqp_enabled_visible = connection.Version >= new DatabaseVersion(15, 3, 0);

            // A new policy starts from the root policy's values, and because its name is "root"
            // the grid shows Max_non_dba_connections.
            this.currentLPName = "root";
            this.rootOptions = LoginPolicyOptionsTab.CreateTrl(new LoginPolicyTrl(connection, "root"), connection);
            PopulateProperties(this.rootOptions as ShowTrl);
        }

        /// <summary>
        /// The chained constructor first loads the root options and sets the name to "root"; the
        /// body then replaces the name and reloads both option sets.
        /// </summary>
        public LoginPolicyProperties(LoginPolicyTrl loginPolicyTrl, IConnection connection) : this(connection)
        {
            this.currentLPName = loginPolicyTrl.Name;
            this.currentOptions = LoginPolicyOptionsTab.CreateTrl(loginPolicyTrl, connection);
            LoginPolicyTrl rootTrl = new LoginPolicyTrl(connection, "root");
            this.rootOptions = LoginPolicyOptionsTab.CreateTrl(rootTrl, connection);
            // Root goes first so that the policy's own non-empty values overwrite it: if root has
            // max_connections "10" and this policy has "5", the result is "5", while a policy row
            // with an empty value keeps root's value.
            PopulateProperties(this.rootOptions as ShowTrl);
            PopulateProperties(this.currentOptions as ShowTrl);
        }
        /// <summary>
        /// Used by Clone; it copies only the nine option values, so the object gets no connection,
        /// root options or policy name, and all of its overridden flags start false.
        /// </summary>
        public LoginPolicyProperties(String password_life_time, String password_grace_time, OffOnEnum password_expiry_on_next_login, OffOnEnum locked, String max_connections, String max_failed_login_attempts, String max_days_since_login, String max_non_dba_connections, OffOnEnum dqp_enabled)
        {

            this.password_life_time = password_life_time;
            this.password_grace_time = password_grace_time;
            this.password_expiry_on_next_login = password_expiry_on_next_login;
            this.locked = locked;
            this.max_connections = max_connections;
            this.max_failed_login_attempts = max_failed_login_attempts;
            this.max_days_since_login = max_days_since_login;
            this.max_non_dba_connections = max_non_dba_connections;
            this.dqp_enabled = dqp_enabled;
           
        }
        /// <summary>
        /// Copies every recognised row of the table into the matching field; rows with unknown
        /// option names are ignored, and the overridden flags are left alone.
        /// </summary>
        private void PopulateProperties(ShowTrl loginPolicyOptionsTrl)
        {
            foreach (FastRow FastRow in loginPolicyOptionsTrl.FastTable)
            {
                string option_value = FastRow["login_option_value"].ToString();
                OffOnEnum onOffValue = OffOnEnum.Off;
                // The match ignores case, so "on" and "On" both give On, and any other text such
                // as "off" or "1" gives Off.
                if (option_value.ToUpper().Equals("ON"))
                {
                    onOffValue = OffOnEnum.On;
                }

                // An empty value skips the row, so the field keeps whatever an earlier load put
                // there.
                if (!string.IsNullOrEmpty(option_value))
                {
                    switch (FastRow["login_option_name"].ToString())
                    {
                        case "password_life_time": this.password_life_time = option_value;
                            break;
                        case "password_grace_time": this.password_grace_time = option_value;
                            break;
                        case "password_expiry_on_next_login": this.password_expiry_on_next_login = onOffValue;
                            break;
                        case "locked": this.locked = onOffValue;
                            break;
                        case "max_connections": this.max_connections = option_value;
                            break;
                        case "max_failed_login_attempts": this.max_failed_login_attempts = option_value;
                            break;
                        case "max_days_since_login": this.max_days_since_login = option_value;
                            break;
                        case "max_non_dba_connections": this.max_non_dba_connections = option_value;
                            break;
                        case "dqp_enabled": this.dqp_enabled = onOffValue;
                            break;
                       
                    }
                }
            }
        }
        [Browsable(false)]
        public string LoginPolicyName
        {
            get { return this.currentLPName; }
            set { this.currentLPName = value; }
        }
        [GlobalizedName("Password grace time")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Password grace time")]
        public String Password_grace_time
        {
            get
            {
                return this.password_grace_time;
            }
            set
            {
                // Assigning the value the property already has changes nothing and raises no
                // update, so the option stays out of ToSQLString unless another change flagged it.
                if (this.password_grace_time != value)
                {
                    this.password_grace_time = value;
                    this.password_grace_time_overridden = true;
                    this.OnPropertiesUpdated(this, null);
                }
            }
        }

        [GlobalizedName("Password life time")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(2)]
        [GlobalizedDescription("Password life time")]
        public String Password_life_time
        {
            get
            {
                return this.password_life_time;
            }
            set
            {
                if (this.password_life_time != value)
                {
                    this.password_life_time = value;
                    this.password_life_time_overridden = true;
                    this.OnPropertiesUpdated(this, null);
                }
            }
        }

        [GlobalizedName("Locked")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Password expiry on next login")]
        public OffOnEnum Locked
        {
            get
            {
                return this.locked;
            }
            set
            {
                if (this.locked != value)
                {
                    this.locked = value;
                    this.locked_overridden = true;
                    this.OnPropertiesUpdated(this, null);
                }
            }
        }

        [GlobalizedName("Password expiry on next login")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(4)]
        [GlobalizedDescription("Password expiry on next login")]
        public OffOnEnum Password_expiry_on_next_login
        {
            get
            {
                return this.password_expiry_on_next_login;
            }
            set
            {
                if (this.password_expiry_on_next_login != value)
                {
                    this.password_expiry_on_next_login = value;
                    this.password_expiry_on_next_login_overridden = true;
                    this.OnPropertiesUpdated(this, null);
                }
            }
        }

        [GlobalizedName("Max connections")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(5)]
        [GlobalizedDescription("Max connections allowed")]
        public String Max_connections
        {
            get
            {
                return this.max_connections;
            }
            set
            {
                if (this.max_connections != value)
                {
                    this.max_connections = value;
                    this.max_connections_overridden = true;
                    this.OnPropertiesUpdated(this, null);
                }
            }
        }
        [GlobalizedName("Max failed login attempts")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(6)]
        [GlobalizedDescription("Max failed login attempts allowed")]
        public String Max_failed_login_attempts
        {
            get
            {
                return this.max_failed_login_attempts;
            }
            set
            {
                if (this.max_failed_login_attempts != value)
                {
                    this.max_failed_login_attempts = value;
                    this.max_failed_login_attempts_overridden = true;
                    this.OnPropertiesUpdated(this, null);
                }
            }
        }

        [GlobalizedName("Max days since login")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(7)]
        [GlobalizedDescription("Max days allowed since login")]
        public String Max_days_since_login
        {
            get
            {
                return this.max_days_since_login;
            }
            set
            {
                if (this.max_days_since_login != value)
                {
                    this.max_days_since_login = value;
                    this.max_days_since_login_overridden = true;
                    this.OnPropertiesUpdated(this, null);
                }
            }
        }

        [GlobalizedName("Max non-DBA connections")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(8)]
        [GlobalizedDescription("Max non-DBA connections allowed")]
        public String Max_non_dba_connections
        {
            get
            {
                return this.max_non_dba_connections;
            }
            set
            {
                if (this.max_non_dba_connections != value)
                {
                    this.max_non_dba_connections = value;
                    this.max_non_dba_connections_overridden = true;
                    this.OnPropertiesUpdated(this, null);
                }
            }
        }

        [GlobalizedName("DQP Enabled")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [GlobalizedDescription("DQP Enabled")]
        public OffOnEnum DQP_enabled
        {
            get
            {
                return this.dqp_enabled;
            }
            set
            {
                if (this.dqp_enabled != value)
                {
                    this.dqp_enabled = value;
                    this.dqp_enabled_overrriden = true;
                    this.OnPropertiesUpdated(this, null);
                }
            }
        }
        #region ICloneable Members

        /// <summary>
        /// Shallow value copy through the nine-argument constructor; see that constructor for what
        /// the copy lacks.
        /// </summary>
        public object Clone()
        {
            return new LoginPolicyProperties(password_life_time, password_grace_time, password_expiry_on_next_login, locked, max_connections, max_failed_login_attempts, max_days_since_login, max_non_dba_connections, dqp_enabled);

        }
        #endregion
        #region Property Filtering

        /// <summary>
        /// Returning false leaves a property out; every property not named below is kept.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "DQP_enabled": return dqp_enabled_visible;
                // This check ignores case, so "ROOT" also shows the option here, while ToSQLString
                // compares the name exactly.
                case "Max_non_dba_connections": return currentLPName.Equals("root", StringComparison.InvariantCultureIgnoreCase);
                
            }
            return true;
        }

        #endregion
        //Method for resetting to default root values
        public void ResetToRootDefault()
        {
            // Root rows with empty values are skipped, so those fields keep their current values;
            // no update event is raised.
            PopulateProperties(this.rootOptions as ShowTrl);
            // Setting every flag makes ToSQLString write out all options, so the reset values
            // replace whatever the policy held before.
            password_life_time_overridden = password_grace_time_overridden = password_expiry_on_next_login_overridden = locked_overridden = max_connections_overridden = max_days_since_login_overridden = max_failed_login_attempts_overridden = max_non_dba_connections_overridden = dqp_enabled_overrriden = true;
        }

        /// <summary>
        /// Builds one "name=value" line per flagged option, each ended by a newline; On/Off options
        /// are written by their enum name. For example, after only Max_connections is set to "20",
        /// the result is "max_connections=20" followed by a newline, and with no changes it is an
        /// empty string.
        /// </summary>
        public String ToSQLString()
        {
            StringBuilder sb = new StringBuilder();
            if (password_life_time_overridden) sb.AppendLine(String.Format("password_life_time={0}", Password_life_time));
            if (password_grace_time_overridden) sb.AppendLine(String.Format("password_grace_time={0}", Password_grace_time));
            if (password_expiry_on_next_login_overridden) sb.AppendLine(String.Format("password_expiry_on_next_login={0}", Password_expiry_on_next_login));
            if (locked_overridden) sb.AppendLine(String.Format("locked={0}", Locked));
            if (max_connections_overridden) sb.AppendLine(String.Format("max_connections={0}", Max_connections));
            if (max_failed_login_attempts_overridden) sb.AppendLine(String.Format("max_failed_login_attempts={0}", Max_failed_login_attempts));
            if (max_days_since_login_overridden) sb.AppendLine(String.Format("max_days_since_login={0}", Max_days_since_login));
            // The name test is exact and case-sensitive, so only a policy named exactly "root"
            // emits this option.
            if ((currentLPName == "root") && (max_non_dba_connections_overridden)) sb.AppendLine(String.Format("max_non_dba_connections={0}", Max_non_dba_connections));
            // A flagged DQP change is still left out when the server version is below 15.3.0.
            if(dqp_enabled_overrriden && dqp_enabled_visible) sb.AppendLine(String.Format("DQP_enabled={0}", DQP_enabled));
            return sb.ToString();
        }
    }
}
