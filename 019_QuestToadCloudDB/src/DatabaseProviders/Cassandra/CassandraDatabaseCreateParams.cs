/*
 * Builds the Cassandra part of a create-database form. The designer-laid-out controls hold host,
 * port, SSL flag, keyspace, credentials, legacy API flag and consistency level, and the public
 * properties read and write those controls directly. Configuration round-trips the fields as a
 * flat Config XML string, while GetTeamServerConfigXml turns them into a namespaced datasource
 * element carrying a connection URI. GetScript checks the fields and appends hub calls that embed
 * that datasource XML. Changing the legacy checkbox resets the port and shows or hides the SSL
 * box, so code that sets UseLegacyAPI must set Port afterwards.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using DevExpress.XtraEditors.Repository;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.DatabaseProviders.Cassandra
{
    public partial class CassandraDatabaseCreateParams : DatabaseCreateProviderSpecificParamsBase
    {
        public CassandraDatabaseCreateParams()
        {
            InitializeComponent();            
        }

        public override string Configuration
        {
            get
            {
                // Produces one unindented Config element with every field as a child. The port is
                // written with the invariant culture, and the booleans are written as "True" or
                // "False", which bool.Parse and Convert.ToBoolean in the setter accept back.
                return new XDocument(
                    new XElement("Config",
                        new XElement("Host", new XText(txtHost.Text)),
                        new XElement("Port", new XText(spnPort.Value.ToString(CultureInfo.InvariantCulture))),
                        new XElement("UseSSL", new XText(UseSSL.ToString())),
                        new XElement("Keyspace", new XText(txtKeyspace.Text)),
                        new XElement("Username", new XText(txtUser.Text)),
                        new XElement("Password", new XText(txtPassword.Text)),
                        new XElement("UseLegacyAPI", new XText(chkeUseLegacyThriftAPI.Checked.ToString())),
                        new XElement("ConsistencyLevel", new XText(cbeConsistencyLevel.Text))
                        )
                    ).ToString(SaveOptions.DisableFormatting);
            }
            set
            {
                // Malformed XML makes Parse throw before any control is touched. A Port, UseSSL or
                // UseLegacyAPI value that cannot be parsed throws partway through, leaving the
                // earlier fields already applied.
                var doc = XDocument.Parse(value);

                //These will not exist for old legacy configuration in the database
                if (doc.Root.Element("UseSSL") == null)
                    this.UseSSL = false;
                // Defaulting to the legacy API also fires the checkbox handler when the value
                // changes, so the port becomes 9160 unless a saved Port is reapplied after the
                // loop.
                if (doc.Root.Element("UseLegacyAPI") == null)
                    this.UseLegacyAPI = true;

                // Backwards compatible 
                foreach (var item in doc.Root.Descendants())
                {
                    // Descendants is walked in document order, so a later UseLegacyAPI element can
                    // still override the default branch. Toggling that checkbox resets the port, so
                    // the saved port is applied again after the loop.
                    switch (item.Name.LocalName)
                    {
                        case "Host":
                            txtHost.Text = item.Value;
                            break;
                        case "Port":
                            spnPort.Value = int.Parse(item.Value);
                            break;
                        case "UseSSL":
                            this.UseSSL = bool.Parse(item.Value);
                            break;
                        case "Keyspace":
                            txtKeyspace.Text = item.Value;
                            break;
                        case "Username":
                            txtUser.Text = item.Value;
                            break;
                        case "Password":
                            txtPassword.Text = item.Value;
                            break;
                        case "UseLegacyAPI":
                             chkeUseLegacyThriftAPI.Checked= Convert.ToBoolean(item.Value);
                            break;
                        case "ConsistencyLevel":
                            cbeConsistencyLevel.Text = item.Value;
                            break;
                        // Descendants visits nested elements as well as direct children. Any
                        // element name not listed above, at any depth, forces the legacy API on.
                        default:
                            chkeUseLegacyThriftAPI.Checked = true; //All other settings are for old library, use old library
                            break;
                    }
                }

                // Taking the last Port element matches the loop, where a later Port would have
                // overwritten an earlier one.
                var portElement = doc.Root.Descendants("Port").LastOrDefault();
                if (portElement != null)
                    spnPort.Value = int.Parse(portElement.Value);
            }
        }

        #region  Properties

        public string UserID
        {
            get { return txtUser.Text; }
            set { txtUser.Text = value; }
        }

        public string Password
        {
            get { return txtPassword.Text; }
            set { txtPassword.Text = value; }
        }

        //ECR-557 - do not use username as AuthenticationKey
        public override string AuthenticationKey
        {
            // Returns the password text rather than the user name.
            get { return this.Password; }
        }

        public string Host
        {
            get { return txtHost.Text; }
            set { txtHost.Text = value; }
        }

        public int Port
        {
            // The spinner holds a decimal, so the cast drops any fractional part.
            get { return (int)spnPort.Value; }
            set { spnPort.Value = value; }
        }

        public bool UseSSL
        {
            get { return chkeUseSSL.Checked; }
            set { chkeUseSSL.Checked = value; }
        }


        public string Keyspace
        {
            get { return txtKeyspace.Text; }
            set { txtKeyspace.Text = value; }
        }

        public bool UseLegacyAPI
        {
            get { return chkeUseLegacyThriftAPI.Checked; }
            set { chkeUseLegacyThriftAPI.Checked = value; }
        }

        public string ConsistencyLevel
        {
            get { return this.cbeConsistencyLevel.Text; }
            set { this.cbeConsistencyLevel.Text = value; }
        }
        #endregion 

        #region Server Registrations
        private XElement GetHubDatabaseConfigXml(IConnection connection)
        {
            // The first element of the returned array is passed on as the encrypted password and
            // the second as its key.
            var encrytedKeys = EncryptionUtility.GetEncryption(connection, Password);
            return GetTeamServerConfigXml(UserID, encrytedKeys[0], encrytedKeys[1], EncryptionUtility.IsSupportNewEcryptionModel(connection));
        }

        public override XElement GetTeamServerConfigXml(string username, string encryptedPassword, string passwordKey, bool isUseNewModel)
        {
            var connectionUri =string.Format("{0}{1}://{2}:{3}/{4}", UseLegacyAPI ? "thrift" : "cassandra", UseSSL ? "s" : String.Empty, Host, Port, Keyspace);            
            XNamespace ns = "http://wiki.hubschema.example/index.php/Xmlns/datasource";
            XNamespace tns = "http://www.w3.org/2001/XMLSchema-instance";
            // Null arguments are ignored by the XElement constructor, so the three password
            // attributes are left out entirely when encryptedPassword is null or empty. The same
            // holds for username when UserID is empty.
            var datasourceNode = new XElement(ns + "datasource",
                    new XAttribute("xmlns", "http://wiki.hubschema.example/index.php/Xmlns/datasource"),
                        new XAttribute(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance"),
                        new XAttribute(tns + "schemaLocation", "http://wiki.hubschema.example/index.php/Xmlns/datasource datasource.xsd"),
                new XElement(ns + "provider", new XAttribute("type", "CASSANDRA"),
                    new XElement(ns + "connection",
                        new XAttribute("type", "Cassandra"),
                        string.IsNullOrEmpty(encryptedPassword) ? null : new XAttribute("password", encryptedPassword),
                        string.IsNullOrEmpty(encryptedPassword) ? null : new XAttribute("passwordEncryption", EncryptionUtility.GetEcryptionModel(isUseNewModel)),
                        string.IsNullOrEmpty(encryptedPassword) ? null : new XAttribute("passwordEncryptionKey", passwordKey),
                        new XAttribute("uri", connectionUri),
                        string.IsNullOrEmpty(UserID) ? null : new XAttribute("username", username),
                        new XAttribute("consistencylevel", ConsistencyLevel)
                            )
                    )
            );
            return datasourceNode;
        }

        /// <summary>
        /// Builds the same datasource shape and URI as the overload above, but with auth set to
        /// "false" and no credential attributes.
        /// </summary>
        public override XElement GetTeamServerConfigXml()
        {
            var connectionUri = string.Format("{0}{1}://{2}:{3}/{4}", UseLegacyAPI ? "thrift" : "cassandra", UseSSL ? "s" : String.Empty, Host, Port, Keyspace);
            XNamespace ns = "http://wiki.hubschema.example/index.php/Xmlns/datasource";
            XNamespace tns = "http://www.w3.org/2001/XMLSchema-instance";
            var datasourceNode = new XElement(ns + "datasource",
                    new XAttribute("xmlns", "http://wiki.hubschema.example/index.php/Xmlns/datasource"),
                        new XAttribute(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance"),
                        new XAttribute(tns + "schemaLocation", "http://wiki.hubschema.example/index.php/Xmlns/datasource datasource.xsd"),
                new XElement(ns + "provider", new XAttribute("type", "CASSANDRA"),
                    new XElement(ns + "connection",
                        new XAttribute("type", "Cassandra"),
                        new XAttribute("auth", "false"),
                        new XAttribute("uri", connectionUri),
                        new XAttribute("consistencylevel", ConsistencyLevel)
                            )
                    )
            );
            return datasourceNode;
        }
        #endregion

        public override void GetScript(IConnection connection, string databaseName, ScriptInfo script, DoePageControl page)
        {
            // Validation only adds errors to the script. It does not stop the notification calls
            // below from being built and appended.
            if (String.IsNullOrEmpty(Host))
                script.Errors.Add(new ScriptError(Global.GetString("Missing Host"), Global.GetString("You need to specify your Cassandra services Hostname"), page, txtHost, null));
            if (Port < 0 || Port > 65535)
                script.Errors.Add(new ScriptError(Global.GetString("Missing Port"), Global.GetString("You need to specify your Cassandra services Port"), page, spnPort, null));
            if (String.IsNullOrEmpty(Keyspace))
                script.Errors.Add(new ScriptError(Global.GetString("Missing Keyspace"), Global.GetString("You need to specify your Keyspace"), page, txtKeyspace, null));
            // The first call maps the database name to the quoted datasource XML, and the second
            // shares the object with PUBLIC. Building this text encrypts the current password
            // through GetHubDatabaseConfigXml.
            var notificationScript = string.Format("CALL hub_information_schema.hub_map_database ({0},{1}); CALL hub_information_schema.hub_share_object ({0}, '', '', 'PUBLIC', false)", connection.Scheme.Quote(connection, databaseName, false), connection.Scheme.Quote(connection, GetHubDatabaseConfigXml(connection).ToString(), false));
            script.NotificationInfo[0].Append(notificationScript);
        }

        public override string DefaultName
        {
            get
            {
                // The port is left out of the name only when it is 9160. For example, host db1,
                // keyspace ks and user bob give "db1/ks (bob)" on port 9160 and "db1:9042/ks
                // (bob)" on port 9042.
                var ip = Port != 9160 ? String.Format("{0}:{1}/{2}", Host, Port, Keyspace) : String.Format("{0}/{1}", Host, Keyspace);
                return String.IsNullOrEmpty(UserID) ? ip : String.Format("{0} ({1})", ip, UserID);
            }
        }

        private void chkeUseLegacyThriftAPI_CheckedChanged(object sender, EventArgs e)
        {            
            // Overwrites whatever port was entered, which is why the Configuration setter
            // reapplies the saved port after loading the checkbox.
            spnPort.Value = this.chkeUseLegacyThriftAPI.Checked ? 9160 : 9042;
            this.chkeUseSSL.Visible = !this.chkeUseLegacyThriftAPI.Checked;
        }

        /// <summary>
        /// Asks the host to grow the control to at least 340 by 133 when SSL appears. Nothing is
        /// requested when it hides, so the size is not reduced.
        /// </summary>
        private void chkeUseSSL_VisibleChanged(object sender, EventArgs e)
        {
            //Force resize up bigger as we need the space
            if (this.chkeUseSSL.Visible)
                RaiseRequestMinimumSize(new Size(minWidth, minHeight));
        }
    }
}
