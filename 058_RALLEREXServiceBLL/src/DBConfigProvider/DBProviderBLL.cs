/*
 * Turns a ScriptConnectionInfo into two XML configuration strings. TransferToRALLEREXConfigXML
 * concatenates a datasource/provider/connection document, and TransferToTDPConfigXML edits and
 * reserializes the TDP XML carried in connInfo. Both first store connInfo, which every virtual
 * property reads. Subclasses supply provider-specific values by overriding ProviderType,
 * ConnectionType, URI, ConfigExtension, Driver and PortNumber. The parsed TDP element is cached in
 * _xmlTdp and shared by the TDP edit and PortNumber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Linq;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IBLL;

namespace RALLEREXService.BLL.DBConfigProvider
{
    public class DBProviderBLL : IDBConfigProviderBLL
    {
        /// <summary>
        /// Root opens here and is closed manually at the end of TransferToRALLEREXConfigXML.
        /// </summary>
        private const string RALLEREX_CONFIG_ROOT = "<datasource xmlns='http://wiki.datasource-schemas.example/index.php/Xmlns/datasource' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xsi:schemaLocation='http://wiki.datasource-schemas.example/index.php/Xmlns/datasource datasource.xsd'>";
        /// <summary>
        /// Filled lazily by XmlTdp and never cleared. A later call on the same instance with
        /// another connInfo keeps using the first parsed document, including edits already made to
        /// it.
        /// </summary>
        private XElement _xmlTdp;
        public virtual string TransferToRALLEREXConfigXML(ScriptConnectionInfo connInfo)
        {
            this.connInfo = connInfo;
            StringBuilder sb = new StringBuilder();
            sb.Append(RALLEREX_CONFIG_ROOT);
            // SecurityElement.Escape turns <, >, &, quotes and apostrophes into entities, so a
            // value containing an apostrophe cannot end a single-quoted attribute early.
            sb.AppendFormat("<provider type='{0}'>", SecurityElement.Escape(ProviderType));
            sb.Append("<connection");
            if (!string.IsNullOrEmpty(ConnectionType))
            {
                sb.AppendFormat(" type='{0}'", SecurityElement.Escape(ConnectionType));
            }
            if (!string.IsNullOrEmpty(URI))
            {
                sb.AppendFormat(" uri='{0}'", SecurityElement.Escape(URI));
            }
            if (!string.IsNullOrEmpty(Server))
            {
                sb.AppendFormat(" server='{0}'", SecurityElement.Escape(Server));
            }
            if (!string.IsNullOrEmpty(PortNumber))
            {
                sb.AppendFormat(" port='{0}'", SecurityElement.Escape(PortNumber));
            }
            if (!string.IsNullOrEmpty(Driver))
            {
                sb.AppendFormat(" driver='{0}'", SecurityElement.Escape(Driver));
            }
            if (!string.IsNullOrEmpty(DBName))
            {
                sb.AppendFormat(" dbname='{0}'", SecurityElement.Escape(DBName));
            }
            if (!string.IsNullOrEmpty(UserName))
            {
                 sb.AppendFormat(" username='{0}'", SecurityElement.Escape(UserName));
            }
            // The password, its encryption scheme and its key are written together, and only when
            // an encrypted password is present.
            if (!string.IsNullOrEmpty(EncryptionPassword))
            {
                sb.AppendFormat(" password='{0}'", SecurityElement.Escape(EncryptionPassword));
                sb.AppendFormat(" passwordEncryption='{0}'", SecurityElement.Escape(PasswordEncryption));
                sb.AppendFormat(" passwordEncryptionKey='{0}'", SecurityElement.Escape(PasswordEncryptionKey));
            }
            // Appended without escaping, so overrides must return ready-formed attribute text with
            // a leading space; a null value adds nothing.
            sb.Append(ConfigExtension);
            sb.Append(" />");
            sb.Append("</provider>");
            sb.Append("</datasource>");
            // Example: if only ProviderType ("ODBC") and Server ("db1") are non-empty, the text
            // after the root tag is <provider type='ODBC'><connection server='db1'
            // /></provider></datasource>.
            return sb.ToString();
        }

        public virtual string TransferToTDPConfigXML(ScriptConnectionInfo connInfo)
        {
            this.connInfo = connInfo;
            if (XmlTdp == null)
            {
                return string.Empty;
            }
            var windowsNode = GetElement(XmlTdp, "WinAuth");
            if (windowsNode != null)
            {
                windowsNode.Value = connInfo.IsWinAuth;
            }
            bool isWindowsAuth = false;
            // An unparsable or missing value leaves isWindowsAuth false, so User and Password are
            // written rather than removed.
            bool.TryParse(connInfo.IsWinAuth, out isWindowsAuth);
            SetTDPElementValue(isWindowsAuth, "User", connInfo.UserName);
            SetTDPElementValue(isWindowsAuth, "Password", connInfo.EncryptionPassword);
            return XmlTdp.ToString();
        }

        /// <summary>
        /// For Windows authentication, the named element is deleted if it is found. Otherwise its
        /// value is set, or, when no element of that name exists at any depth, a new one is
        /// appended directly under the root. A null value is stored as "".
        /// </summary>
        private void SetTDPElementValue(bool isWinAuth, string nodeName, string nodeValue)
        {
            nodeValue = string.IsNullOrEmpty(nodeValue) ? "": nodeValue;
            var node = GetElement(XmlTdp, nodeName);
            if (node != null)
            {
                if (isWinAuth)
                {
                    node.Remove();
                }
                else
                {
                    node.Value = nodeValue;
                }
            }
            else
            {
                if(!isWinAuth)
                {
                    XmlTdp.Add(new XElement(nodeName, nodeValue));
                }
            }
        }

        protected XElement XmlTdp
        {
            get
            {
                // With an empty TdpConfigXML nothing is cached and null is returned, so the check
                // repeats on each access.
                if (_xmlTdp == null && !string.IsNullOrEmpty(connInfo.TdpConfigXML))
                {
                    string xmlTdp =  connInfo.TdpConfigXML;
                    // Unescapes only &lt; and &gt;. For example, "&lt;Port&gt;1521&lt;/Port&gt;"
                    // becomes "<Port>1521</Port>" before XElement.Parse, which throws on malformed
                    // text.
                    xmlTdp=xmlTdp.Replace("&lt;", "<");
                    xmlTdp = xmlTdp.Replace("&gt;", ">");
                    _xmlTdp = XElement.Parse(xmlTdp);
                }
                return _xmlTdp;
                
            }
        }

        protected XElement GetElement(XElement xml, string nodeName)
        {
            if (xml == null)
            {
                return null;
            }
            // Comparing XName with a string matches only names with no namespace, so elements
            // under a default XML namespace are not found. The first match in document order, at
            // any depth, wins.
            var tmpList = xml.Descendants().Where(xn => xn.Name == nodeName);
            if (tmpList != null && tmpList.Count() > 0)
            {
                return tmpList.First();
            }

            return null;
        }
 
        protected ScriptConnectionInfo connInfo { get; set; }
        /// <summary>
        /// These base members have no value, so they return null (or the enum default) unless a
        /// subclass overrides them.
        /// </summary>
        public virtual DBProviderType DBType { get; }

        public virtual string ProviderType { get; }

        public virtual string ConnectionType { get; }

        protected virtual string URI { get; }

        protected virtual string Driver
        {
            get
            {
                // Only the first driver is used; a null or empty list gives an empty name, which
                // the connection builder omits.
                if (connInfo.Drivers != null && connInfo.Drivers.Count > 0)
                {
                    return connInfo.Drivers[0].DriverName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        protected virtual string ConfigExtension { get; }

        protected virtual string Server
        {
            get { return connInfo.Host; }
        }

        protected virtual string DBName
        {
            get { return connInfo.Database; }
        }

        protected virtual string WinAuth
        {
            get { return connInfo.IsWinAuth; }
        }

        protected virtual string UserName
        {
            get { return connInfo.UserName; }
        }

        protected virtual string EncryptionPassword
        {
            get { return connInfo.EncryptionPassword; }
        }
        protected virtual string PasswordEncryption
        {
            get { return "rsaEx-aes_256"; }
        }

        protected virtual string PasswordEncryptionKey
        {
            get { return connInfo.EncryptionKey; }
        }

        protected virtual string PortNumber
        {
            get
            {
                // The port comes only from a Port element in the TDP XML, so it is empty when
                // there is no TDP XML.
                var portNode = GetElement(XmlTdp, "Port");
                if (portNode != null)
                {
                    return portNode.Value;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        protected virtual string HubBitVersion
        {
            get
            {
                // Tolerates a null connInfo; subclasses append this value to "ODBC" in
                // ProviderType.
                if (connInfo == null)
                {
                    return string.Empty;
                }
                else
                {
                    return connInfo.HubBitVersion;
                }
            }
        }

      
    }
}
