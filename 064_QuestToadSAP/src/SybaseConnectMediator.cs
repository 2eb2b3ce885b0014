/*
 * Holds the settings for one ASE connection and turns them into what the connection manager needs:
 * a readiness check, display strings, equality, copying and XML persistence. Values come in
 * through the properties or InitFromXmlDocument. They leave through GenerateXmlDocument,
 * CopyInternal and the provider's ConnectString, so a new setting has to be added to each of these
 * to survive a save, reload or copy. Server also drives the inherited HostName, and the inherited
 * WindowsAuthentication flag doubles as the Kerberos switch exposed by IsUsingKerberos. Both XML
 * methods call the base implementation first, so shared elements are handled before the
 * ASE-specific ones.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Text;
using System.Xml;
using Quest.Common.Util.Extensions;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Map;
using Quest.Toad.Util;

namespace Quest.Toad.SAP
{
	/// <summary>
	/// Container for the connection
	/// </summary>
	public class SybaseConnectMediator : ConnectMediator
	{
		public enum BroadcastOptions { All, None, Direct }
		/// <summary>
		/// These numeric values are not what the driver receives; ConnectString maps ArrayInserts
		/// to 1 and BulkCopy to 2 for ENABLEBULKLOAD.
		/// </summary>
		public enum BulkCopyMethods { ArrayInserts=0, BulkCopy=1 }
		public enum ConnectionEncryptionOptions { None, Simple, TLS }

		int _port = 5000;
		string _charset = "iso_1";
		List<string> _filter = new List<string>();
		string _server;
		/// <summary>
		/// Kept in units that ConnectString multiplies by 1000, so the default 32 is sent as
		/// TextSize=32000; zero or less leaves the key out.
		/// </summary>
		decimal _textSize = 32M;
		ConnectionEncryptionOptions _connectionEncryption;
		bool _fips = false;
        string _gssapiPath = string.Empty;
        /// <summary>
        /// Any value other than "No", compared ignoring case, lets CanConnectInternal accept IQ or
        /// SQLAnywhere settings without a user name.
        /// </summary>
        string _Kerberos = "No";
        string _serverPrincipal = string.Empty;
        string _userPrincipal = string.Empty;
        string _kerberosClient = string.Empty;
	    string _language = string.Empty;

		#region constructors
		/// <summary>
		/// Assigning Server through its property also sets the inherited HostName to an empty
		/// string.
		/// </summary>
		public SybaseConnectMediator()
		{
			Server = string.Empty;
			InterfaceServer = string.Empty;
			Engine = string.Empty;
			_port = 5000;
			_charset = "iso_1";
		    _language = string.Empty;
            WindowsAuthentication = false;
			SSLCertificatePath = string.Empty;
		}
		#endregion constructors

		#region public properties

		/// <summary>
		/// The list is held by reference: the setter stores the caller's list, and
		/// InitFromXmlDocument clears and refills whatever list is current.
		/// </summary>
		public List<string> Filter { get { return _filter; } set { _filter = value; } }
		/// <summary>
		/// Keeps the inherited HostName in step with Server; the constructor, CopyInternal and
		/// InitFromXmlDocument all assign through this property so the two stay aligned.
		/// </summary>
		public string Server { get { return _server; } set { _server = value; this.HostName = value; } }
		public decimal TextSize { get { return _textSize; } set { _textSize = value; } }
		public string KerberosClient { get { return _kerberosClient; } set { _kerberosClient = value; } }
        public string ServerPrincipal { get { return _serverPrincipal; } set { _serverPrincipal = value; } }
        public string UserPrincipal { get { return _userPrincipal; } set { _userPrincipal = value; } }

        public bool ReplayDetection { get; set; }
        /// <summary>
        /// Alias of the inherited WindowsAuthentication flag, which TrueUserName,
        /// CanConnectInternal and ConnectString treat as the Kerberos switch.
        /// </summary>
        public bool IsUsingKerberos
		{
			get { return WindowsAuthentication; }
			set { WindowsAuthentication = value; }
		}

        public string Kerberos { get { return _Kerberos; } set { _Kerberos = value; } }

        public string GssApiPath { get { return _gssapiPath; } set { _gssapiPath = value; } }
        public string InterfaceServer { get; set; }
		public string Engine { get; set; }
		public BroadcastOptions BroadcastOption { get; set; }
		public bool BulkCopyEnabled { get; set; }
		public BulkCopyMethods BulkCopyMethod { get; set; }

		public int Port { get { return _port; } set { _port = value; } }
		public bool EnableSSL { get; set; }
		public string IgnoreErrors { get; set; }
		public bool EnableEncryptionPassword { get; set; }
		public string SSLCertificatePath { get; set; }

		public string CharSet
		{
			get { return _charset; }
			set
			{
				// Quotes are stripped only when the value is wrapped on both sides, so 'utf8'
				// becomes utf8 while 'utf8 is kept as given; Trim removes every leading and
				// trailing quote. InitFromXmlDocument and CopyInternal write _charset directly and
				// skip this step.
				if (value.StartsWith("'") && value.EndsWith("'"))
					_charset = value.Trim('\'');
				else
					_charset = value;
			}
		}

	    public string Language { get { return _language; } set {  _language = value;  } }
		#endregion public properties

		#region abstract property implementations
		/// <summary>
		/// Decides whether enough is filled in to attempt a connection. For IQ and SQLAnywhere
		/// types, compared ignoring case, the Kerberos mode and broadcast option select the rule.
		/// If none of those branches returns, control falls through to the general Kerberos and
		/// user-name checks below.
		/// </summary>
		protected override bool CanConnectInternal
		{
			get
			{
                if(ProviderType.In(new[] { "IQ", "SQLAnywhere" }, StringComparison.InvariantCultureIgnoreCase))
                {
                    // With Kerberos set to anything but "No", no user name is required; only
                    // server, port and engine are needed.
                    if (!Kerberos.Equals("No", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return (!string.IsNullOrEmpty(Server)
                                && !string.IsNullOrEmpty(_port.ToString())
                                && !string.IsNullOrEmpty(Engine));
                    }
                    if (BroadcastOption.Equals(BroadcastOptions.None))
                        return (!string.IsNullOrEmpty(Server)
                        && !string.IsNullOrEmpty(_port.ToString())
                        && !string.IsNullOrEmpty(UserName)
                        && !string.IsNullOrEmpty(Engine));

                    // The All option needs no server, only a user name and an engine.
                    if (BroadcastOption.Equals(BroadcastOptions.All))
                        return (!string.IsNullOrEmpty(UserName)
                        && !string.IsNullOrEmpty(Engine));

                    if (BroadcastOption.Equals(BroadcastOptions.Direct))
                        return (!string.IsNullOrEmpty(Server)
                        && !string.IsNullOrEmpty(UserName)
                        && !string.IsNullOrEmpty(Engine));
                }
                // Kerberos login swaps the user name requirement for the client and the server
                // principal.
                if (IsUsingKerberos)
                {
                    return (!string.IsNullOrEmpty(Server)
                       && !string.IsNullOrEmpty(_port.ToString())
                       && !string.IsNullOrEmpty(KerberosClient)
                       && !string.IsNullOrEmpty(ServerPrincipal));
                }

                return (!string.IsNullOrEmpty(Server)
                   && !string.IsNullOrEmpty(_port.ToString())
                   && !string.IsNullOrEmpty(UserName));
			}
		}

		public override string HostNameDefault
		{
			get { return Server; }
		}

		/// <summary>
		/// Builds text such as "db1 (sa), pubs SSL Enabled" from Server, TrueUserName, Database and
		/// the SSL flag, leaving out any empty part.
		/// </summary>
		public override string DescriptionLong
		{
			get
			{
				StringBuilder descriptionString = new StringBuilder();

				if (Server != null)
					descriptionString.Append(Server);
				
				var userName = TrueUserName;
				if (!string.IsNullOrEmpty(userName))
					descriptionString.Append(" (" + userName + ")");
				if (!string.IsNullOrEmpty(Database))
					descriptionString.Append(", " + Database);
                if (this.EnableSSL)
                    descriptionString.Append(" SSL Enabled");
				return descriptionString.ToString();
			}
		}

		/// <summary>
		/// Read on first use in Active Directory mode and then kept for the lifetime of this
		/// instance.
		/// </summary>
		string cachedUserName;
		/// <summary>
		/// Name shown to the user, which differs from UserName under Kerberos. The ActiveDirectory
		/// client gives the current Windows account. MIT or CyberSafe gives the user principal, or
		/// a localized "Kerberos User" label when that is empty. Any other case, including a
		/// different client value, gives UserName.
		/// </summary>
		public override string TrueUserName
		{
			get
			{
				if (WindowsAuthentication)
				{
					if (KerberosClient.Equals(AuthenticationClient.ActiveDirectory.ToString()))
					{
						if (cachedUserName == null)
                            cachedUserName = WindowsIdentity.GetCurrent().Name;
						return cachedUserName;
					}
				}
                if (WindowsAuthentication)
                {
                    if (KerberosClient.Equals(AuthenticationClient.MitKerberos.ToString())
                        || KerberosClient.Equals(AuthenticationClient.CyberSafeKerberos.ToString()))
                    {
                        if (!string.IsNullOrEmpty(UserPrincipal))
                            return UserPrincipal;

                        return Toad.Util.Global.GetString("Kerberos User");
                    }
                }
				return UserName;
			}
		}

		/// <summary>
		/// Same as DescriptionLong without the database and SSL parts, e.g. "db1 (sa)".
		/// </summary>
		public override string DescriptionShort
		{
			get
			{
				StringBuilder descriptionString = new StringBuilder();
				if (Server != null)
					descriptionString.Append(Server);

				var userName = TrueUserName;
				if (!string.IsNullOrEmpty(userName))
					descriptionString.Append(" (" + userName + ")");
				return descriptionString.ToString();
			}
		}

		public override string ProviderType
		{
			get { return SybaseProvider.SYBASE_TYPE; }
		}

		public override bool UsesPassword
		{
			get { return true; }
		}
		#endregion abstract property implementations

		public ConnectionEncryptionOptions ConnectionEncryption
		{
			get { return _connectionEncryption; }
			set { _connectionEncryption = value; }
		}

		public bool Fips
		{
			get { return _fips; }
			set { _fips = value; }
		}

		#region abstract method implementations
		/// <summary>
		/// Compares field by field, using Global.CompareStrings for text. The direct cast throws
		/// InvalidCastException if a mediator of another type is passed. TextSize, the bulk-copy
		/// settings, KerberosClient, ReplayDetection, EnableEncryptionPassword and Filter are not
		/// compared, so mediators differing only in those count as equal.
		/// </summary>
		protected override bool IsEqualInternal(ConnectMediator mediator)
		{
			if (mediator == null)
				return false;

			var sm = (SybaseConnectMediator)mediator;
			
			if (Toad.Util.Global.CompareStrings(Server, sm.Server)
				&& Toad.Util.Global.CompareStrings(IgnoreErrors, sm.IgnoreErrors)
					&& Toad.Util.Global.CompareStrings(InterfaceServer, sm.InterfaceServer)
						&& _port.Equals(sm.Port)
							&& Toad.Util.Global.CompareStrings(_charset, sm.CharSet)
								&& Toad.Util.Global.CompareStrings(Database, sm.Database)
									&& Toad.Util.Global.CompareStrings(Engine, sm.Engine)
										&& Toad.Util.Global.CompareStrings(UserName, sm.UserName)
                                            && Toad.Util.Global.CompareStrings(_language, sm.Language)
                                            && this.EnableSSL.Equals(sm.EnableSSL)
											&& Toad.Util.Global.CompareStrings(SSLCertificatePath, sm.SSLCertificatePath)
												&& BroadcastOption.Equals(sm.BroadcastOption)
													&& Toad.Util.Global.CompareStrings(Kerberos, sm.Kerberos)
														&& Toad.Util.Global.CompareStrings(GssApiPath, sm.GssApiPath)
                                                            && IsUsingKerberos.Equals(sm.IsUsingKerberos)
																&& Toad.Util.Global.CompareStrings(ServerPrincipal, sm.ServerPrincipal)
																	&& Toad.Util.Global.CompareStrings(UserPrincipal, sm.UserPrincipal)
                                                                        && ConnectionEncryption.Equals(sm.ConnectionEncryption)
                                                                            && Fips.Equals(sm.Fips))
				return true;

			return false;
		}

		/// <summary>
		/// Copies the ASE settings from source, assigning Server through its property so HostName
		/// follows. The cast throws InvalidCastException for other mediator types, and Filter is
		/// left untouched.
		/// </summary>
		protected override void CopyInternal(ConnectMediator source)
		{
			SybaseConnectMediator sm = (SybaseConnectMediator)source;
			Server = sm.Server;
			InterfaceServer = sm.InterfaceServer;
			_port = sm.Port;
			_charset = sm.CharSet;
			UserName = sm.UserName;
			Database = sm.Database;
			Engine = sm.Engine;
			EnableSSL = sm.EnableSSL;
			IgnoreErrors = sm.IgnoreErrors;
			EnableEncryptionPassword = sm.EnableEncryptionPassword;
			SSLCertificatePath = sm.SSLCertificatePath;
			BroadcastOption = sm.BroadcastOption;
            BulkCopyMethod = sm.BulkCopyMethod;
            BulkCopyEnabled = sm.BulkCopyEnabled;
			_textSize = sm.TextSize;
            _language =sm.Language;
            _Kerberos = sm.Kerberos;
            _gssapiPath = sm.GssApiPath;
            ReplayDetection = sm.ReplayDetection;

            _kerberosClient = sm.KerberosClient;
            _serverPrincipal = sm.ServerPrincipal;
            _userPrincipal = sm.UserPrincipal;

		    ConnectionEncryption = sm.ConnectionEncryption;
		    Fips = sm.Fips;

		}
		#endregion

		#region xml methods
		/// <summary>
		/// Adds the ASE elements to the base document. Enums are stored by name and the filter list
		/// as one comma-joined string, which are the forms InitFromXmlDocument parses back.
		/// </summary>
		protected override XmlDocument GenerateXmlDocument()
		{
			XmlDocument doc = base.GenerateXmlDocument();
			XmlUtil.SetElement(doc.DocumentElement, "Server", Server);
			XmlUtil.SetElement(doc.DocumentElement, "InterfaceServer", InterfaceServer);
			XmlUtil.SetElement(doc.DocumentElement, "Engine", Engine);
			XmlUtil.SetElement(doc.DocumentElement, "Port", _port.ToString());
			XmlUtil.SetElement(doc.DocumentElement, "CharSet", _charset);
			XmlUtil.SetElement(doc.DocumentElement, "EnableSSL", EnableSSL.ToString());
			XmlUtil.SetElement(doc.DocumentElement, "EnableEncryptionPassword", EnableEncryptionPassword.ToString());
			XmlUtil.SetElement(doc.DocumentElement, "IgnoreErrorsIfRSPending", IgnoreErrors);
			XmlUtil.SetElement(doc.DocumentElement, "TextSize", TextSize.ToString());
		    XmlUtil.SetElement(doc.DocumentElement, "Language", _language);
		    XmlUtil.SetElement(doc.DocumentElement, "SSLCertificatePath", SSLCertificatePath);
            XmlUtil.SetElement(doc.DocumentElement, "BroadcastOption", Enum.GetName(typeof(BroadcastOptions), BroadcastOption));
			XmlUtil.SetElement(doc.DocumentElement, "BulkCopyMethod", Enum.GetName(typeof (BulkCopyMethods), BulkCopyMethod));
			XmlUtil.SetElement(doc.DocumentElement, "BulkCopyEnabled", BulkCopyEnabled.ToString());
			// An empty list writes an empty element, which InitFromXmlDocument reads back as an
			// empty list.
			XmlUtil.SetElement(doc.DocumentElement, "SystemObjectFilter", string.Join(",", _filter.ToArray()));
            XmlUtil.SetElement(doc.DocumentElement, "Kerberos", Kerberos);
            XmlUtil.SetElement(doc.DocumentElement, "GssApiPath", GssApiPath);
            XmlUtil.SetElement(doc.DocumentElement, "IsUsingKerberos", IsUsingKerberos.ToString());
            XmlUtil.SetElement(doc.DocumentElement, "KerberosClient", KerberosClient);
            XmlUtil.SetElement(doc.DocumentElement, "ServerPrincipal", ServerPrincipal);
			XmlUtil.SetElement(doc.DocumentElement, "UserPrincipal", UserPrincipal);
			XmlUtil.SetElement(doc.DocumentElement, "ConnectionEncryption", Enum.GetName(typeof(ConnectionEncryptionOptions), ConnectionEncryption));
			XmlUtil.SetElement(doc.DocumentElement, "FIPS", Fips.ToString());
            return doc;
		}


		/// <summary>
		/// Loads base state first, so GroupPath is already set when it is checked below. Most
		/// missing elements keep the current value. Missing booleans and TextSize are reset to
		/// their defaults, and a missing IgnoreErrorsIfRSPending becomes "0".
		/// </summary>
		protected override void InitFromXmlDocument(XmlDocument doc)
		{
			base.InitFromXmlDocument(doc);

			string elementValue = null;
            bool elementIsFound;

			elementIsFound = XmlUtil.TryGetElement(doc, "//Path", ref elementValue);
			if (elementIsFound)
            {
                // Forces the group path to start with the provider's display name. If that name is
                // "SAP ASE", "Sybase\Prod" becomes "SAP ASE\Prod", and a path without a backslash
                // is replaced outright.
                if (!GroupPath.StartsWith(Provider.Instance(ProviderType).DisplayName))
                {
                    if (GroupPath.Contains("\\"))
                        GroupPath = GroupPath.Replace(GroupPath.Split('\\')[0], Provider.Instance(ProviderType).DisplayName);
                    else
                        GroupPath = Provider.Instance(ProviderType).DisplayName;
                }
            }

			elementIsFound = XmlUtil.TryGetElement(doc, "//Server", ref elementValue);
			if (elementIsFound)
				Server = elementValue;

			elementIsFound = XmlUtil.TryGetElement(doc, "//InterfaceServer", ref elementValue);
			if (elementIsFound)
				InterfaceServer = elementValue;

			elementIsFound = XmlUtil.TryGetElement(doc, "//Engine", ref elementValue);
			if (elementIsFound)
				Engine = elementValue;

			elementIsFound = XmlUtil.TryGetElement(doc, "//Port", ref elementValue);
			// int.Parse throws FormatException on non-numeric text, which stops the rest of the
			// load.
			if (elementIsFound)
				_port = int.Parse(elementValue);

			elementIsFound = XmlUtil.TryGetElement(doc, "//CharSet", ref elementValue);
			if (elementIsFound)
				_charset = elementValue;

            elementIsFound = XmlUtil.TryGetElement(doc, "//Language", ref elementValue);
            if (elementIsFound)
                _language = elementValue;

		    // bool.TryParse writes false on failure, so a missing or unreadable value leaves SSL
		    // off.
		    bool enableSSL = false;
			elementIsFound = XmlUtil.TryGetElement(doc, "//EnableSSL", ref elementValue);
			if (elementIsFound)
				bool.TryParse(elementValue, out enableSSL);
			EnableSSL = enableSSL;

			bool enableEncryptionPassword = false;
			elementIsFound = XmlUtil.TryGetElement(doc, "//EnableEncryptionPassword", ref elementValue);
			if (elementIsFound)
				bool.TryParse(elementValue, out enableEncryptionPassword);
			EnableEncryptionPassword = enableEncryptionPassword;

			// A missing TextSize keeps 32, but a value that fails to parse becomes 0 because
			// TryParse writes 0 on failure; ConnectString then omits TextSize.
			decimal txtSize = 32M;
			elementIsFound = XmlUtil.TryGetElement(doc, "//TextSize", ref elementValue);
			if (elementIsFound)
				decimal.TryParse(elementValue, out txtSize);
			TextSize = txtSize;

			elementIsFound = XmlUtil.TryGetElement(doc, "//SSLCertificatePath", ref elementValue);
			if (elementIsFound)
				SSLCertificatePath = elementValue;

			elementIsFound = XmlUtil.TryGetElement(doc, "//BroadcastOption", ref elementValue);

			if (elementIsFound)
				BroadcastOption = (BroadcastOptions)Enum.Parse(typeof(BroadcastOptions), elementValue);

			elementIsFound = XmlUtil.TryGetElement(doc, "//BulkCopyMethod", ref elementValue);
			if (elementIsFound)
                BulkCopyMethod = (BulkCopyMethods)Enum.Parse(typeof(BulkCopyMethods), elementValue);

			bool bulkCopyEnabled = false;
            elementIsFound = XmlUtil.TryGetElement(doc, "//BulkCopyEnabled", ref elementValue);
			if (elementIsFound)
				bool.TryParse(elementValue, out bulkCopyEnabled);
			BulkCopyEnabled = bulkCopyEnabled;

			elementIsFound = XmlUtil.TryGetElement(doc, "//SystemObjectFilter", ref elementValue);
			if (elementIsFound)
			{
				// A found element replaces the whole list, and an empty element leaves it empty
				// rather than holding one blank entry.
				Filter.Clear();
				if (!string.IsNullOrEmpty(elementValue))
					Filter.AddRange(elementValue.Split(','));
			}

			elementIsFound = XmlUtil.TryGetElement(doc, "//IgnoreErrorsIfRSPending", ref elementValue);
			if (elementIsFound)
				IgnoreErrors = elementValue;
			else
				IgnoreErrors = "0";

			elementIsFound = XmlUtil.TryGetElement(doc, "//Kerberos", ref elementValue);
			if (elementIsFound)
			    Kerberos = elementValue;

			string gssApiPath = string.Empty;
            elementIsFound = XmlUtil.TryGetElement(doc, "//GssApiPath", ref gssApiPath);
            if (elementIsFound)
                GssApiPath = gssApiPath;

			elementIsFound = XmlUtil.TryGetElement(doc, "//KerberosClient", ref elementValue);
			if (elementIsFound)
				KerberosClient = elementValue;

			elementIsFound = XmlUtil.TryGetElement(doc, "//ServerPrincipal", ref elementValue);
			if (elementIsFound)
				ServerPrincipal = elementValue;

			elementIsFound = XmlUtil.TryGetElement(doc, "//UserPrincipal", ref elementValue);
			if (elementIsFound)
				UserPrincipal = elementValue;

			// Runs after EnableEncryptionPassword was set above, so an EncryptPassword element
			// overrides the EnableEncryptionPassword element.
			if (XmlUtil.TryGetElement(doc, ".//EncryptPassword", ref elementValue))
			{
				bool.TryParse(elementValue, out enableEncryptionPassword);
				EnableEncryptionPassword = enableEncryptionPassword;
			}

			elementIsFound = XmlUtil.TryGetElement(doc, "//ConnectionEncryption", ref elementValue);
			if (elementIsFound)
				ConnectionEncryption = (ConnectionEncryptionOptions)Enum.Parse(typeof(ConnectionEncryptionOptions), elementValue);

			// Like the other flags, FIPS is off when missing or unparsable.
			bool fips = false;
			elementIsFound = XmlUtil.TryGetElement(doc, "//FIPS", ref elementValue);
			if (elementIsFound)
				bool.TryParse(elementValue, out fips);
			Fips = fips;
		}
		#endregion
	}	
}
