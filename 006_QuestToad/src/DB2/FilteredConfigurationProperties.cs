/*
 * Presents DB2 connection settings for descriptor-based property display (System.ComponentModel).
 * It wraps the string values OperatingSystem and DatabaseAuthentication, inherited from
 * ConfigurationProperties, in enum-typed OsType and AuthenticationType properties. Each getter
 * translates the stored text into an enum value, and each setter writes text back. The overridden
 * PropertyFilter and ForceReadOnly hooks decide which properties appear and which are locked. They
 * read the current OperatingSystem, IsLocalDatabase, IsOrphanAlias and AuthenticationType, so
 * changing those values changes what else is visible.
 */
using System;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
namespace Quest.Toad.DB2 {
    public sealed class FilteredConfigurationProperties : ConfigurationProperties {
        [GlobalizedName("Host Operating System")]
        [GlobalizedCategory("Host Properties")]
        [PropertyOrder(2)]
        public UdbOsType OsType {
            get {
                // Windows is the fallback. Any text without a case below, such as "z/OS", null or
                // a lower-case "aix", reads back as Windows.
                UdbOsType nRet = UdbOsType.Windows;
                switch(OperatingSystem) {
                    case "AIX":
                        nRet = UdbOsType.Aix;
                        break;
                    case "HP/UX":
                        nRet = UdbOsType.HpUx;
                        break;
                    case "Linux":
                        nRet = UdbOsType.Linux;
                        break;
                    case "OS/2":
                        nRet = UdbOsType.Os2;
                        break;
                    case "SCO":
                        nRet = UdbOsType.Sco;
                        break;
                    case "SGI":
                        nRet = UdbOsType.Sgi;
                        break;
                    case "SNI":
                        nRet = UdbOsType.Sni;
                        break;
                    case "Sun Solaris":
                        nRet = UdbOsType.Solaris;
                        break;
                    case "Windows":
                        nRet = UdbOsType.Windows;
                        break;
                }
                return nRet;
            }
            set {
                // Writes the exact spelling the getter matches, so each listed value round-trips.
                // An enum value with no case leaves OperatingSystem unchanged.
                switch(value) {
                    case UdbOsType.Aix:
                        OperatingSystem = "AIX";
                        break;
                    case UdbOsType.HpUx:
                        OperatingSystem = "HP/UX";
                        break;
                    case UdbOsType.Linux:
                        OperatingSystem = "Linux";
                        break;
                    case UdbOsType.Os2:
                        OperatingSystem = "OS/2";
                        break;
                    case UdbOsType.Sco:
                        OperatingSystem = "SCO";
                        break;
                    case UdbOsType.Sgi:
                        OperatingSystem = "SGI";
                        break;
                    case UdbOsType.Sni:
                        OperatingSystem = "SNI";
                        break;
                    case UdbOsType.Solaris:
                        OperatingSystem = "Sun Solaris";
                        break;
                    case UdbOsType.Windows:
                        OperatingSystem = "Windows";
                        break;
                }
            }
        }
        [GlobalizedName("Authentication")]
        [GlobalizedCategory("Database Properties")]
        [PropertyOrder(3)]
        [PropertyChange(true)]
        public UdbAuthenticationType AuthenticationType {
            get {
                // NotSpecified covers the empty string and any unmatched text. A null value also
                // matches no case and ends up here.
                UdbAuthenticationType nRet = UdbAuthenticationType.NotSpecified;
                switch(DatabaseAuthentication) {
                    case "":
                        nRet = UdbAuthenticationType.NotSpecified;
                        break;
                    // Client, Kerberos and Server are accepted in all upper case and in mixed
                    // case, so either stored spelling maps to the same enum value.
                    case "CLIENT":
                        nRet = UdbAuthenticationType.Client;
                        break;
                    case "Client":
                        nRet = UdbAuthenticationType.Client;
                        break;
                    case "DCE":
                        nRet = UdbAuthenticationType.Dce;
                        break;
                    case "DCS":
                        nRet = UdbAuthenticationType.Dcs;
                        break;
                    case "DCS encrypt":
                        nRet = UdbAuthenticationType.DcsEncrypt;
                        break;
                    case "KERBEROS":
                        nRet = UdbAuthenticationType.Kerberos;
                        break;
                    case "Kerberos":
                        nRet = UdbAuthenticationType.Kerberos;
                        break;
                    case "SERVER":
                        nRet = UdbAuthenticationType.Server;
                        break;
                    case "Server":
                        nRet = UdbAuthenticationType.Server;
                        break;
                    case "Server encrypt":
                        nRet = UdbAuthenticationType.ServerEncrypt;
                        break;
                    case "GSS plugin":
                        nRet = UdbAuthenticationType.GssPlugin;
                        break;
                    case "Data encrypt":
                        nRet = UdbAuthenticationType.DataEncrypt;
                        break;
                }
                return nRet;
            }
            set {
                // Writes the mixed-case spellings, so a stored "CLIENT" that is read and assigned
                // back becomes "Client". NotSpecified writes the empty string, and enum values
                // without a case change nothing.
                switch(value) {
                    case UdbAuthenticationType.NotSpecified:
                        DatabaseAuthentication = "";
                        break;
                    case UdbAuthenticationType.Client:
                        DatabaseAuthentication = "Client";
                        break;
                    case UdbAuthenticationType.DataEncrypt:
                        DatabaseAuthentication = "Data encrypt";
                        break;
                    case UdbAuthenticationType.Dce:
                        DatabaseAuthentication = "DCE";
                        break;
                    case UdbAuthenticationType.Dcs:
                        DatabaseAuthentication = "DCS";
                        break;
                    case UdbAuthenticationType.DcsEncrypt:
                        DatabaseAuthentication = "DCS encrypt";
                        break;
                    case UdbAuthenticationType.GssPlugin:
                        DatabaseAuthentication = "GSS plugin";
                        break;
                    case UdbAuthenticationType.Kerberos:
                        DatabaseAuthentication = "Kerberos";
                        break;
                    case UdbAuthenticationType.Server:
                        DatabaseAuthentication = "Server";
                        break;
                    case UdbAuthenticationType.ServerEncrypt:
                        DatabaseAuthentication = "Server encrypt";
                        break;
                }
            }
        }
        /// <summary>
        /// Returning false hides a property. Each region below can only hide properties, and any
        /// property that survives still goes through the base filter. The regions apply
        /// independently, so a local database on z/OS is left with only DatabaseAlias and
        /// DatabaseComment from this method.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp) {
            #region Local Database Alias or an Orphan Alias
            // Local and orphan aliases show only these four names. Later regions can still remove
            // some of them.
            if(this.IsLocalDatabase|| this.IsOrphanAlias) {
                if(oProp.Name != "DatabaseName" &&
                    oProp.Name != "DatabaseAlias" &&
                    oProp.Name != "AuthenticationType" &&
                    oProp.Name != "DatabaseComment") {
                    return false;
                }
            }
            #endregion
            #region DB2 for z/OS
            // On z/OS the enum wrappers OsType and AuthenticationType are hidden, along with
            // instance and subsystem alias fields. This leaves the raw OperatingSystem and
            // DatabaseAuthentication text as the visible editors.
            if(this.OperatingSystem == "z/OS") {
                if(oProp.Name == "InstanceName" ||
                    oProp.Name == "InstanceComment" ||
                    oProp.Name == "DatabaseName" ||
                    oProp.Name == "OsType" ||
                    oProp.Name == "AuthenticationType" ||
                    oProp.Name == "SubsystemDatabaseAlias" ||
                    oProp.Name == "SubsystemComment") {
                    return false;
                }
            }
            #endregion
            #region Non-z/OS
            // Other systems do the reverse: the raw strings are hidden in favour of the enum
            // wrappers. SubsystemDatabaseAlias and SubsystemComment appear in both this list and
            // the z/OS list, so this filter hides them in every case.
            if(this.OperatingSystem != "z/OS") {
                if(oProp.Name == "SubsystemLocationName" ||
                    oProp.Name == "SubsystemDatabaseAlias" ||
                    oProp.Name == "SubsystemComment" ||
                    oProp.Name == "DatabaseAuthentication" ||
                    oProp.Name == "OperatingSystem") {
                    return false;
                }
            }
            #endregion
            #region Kerberos
            // The check goes through the AuthenticationType getter, so a stored value of either
            // "KERBEROS" or "Kerberos" reveals TargetPrincipalName.
            if(oProp.Name == "TargetPrincipalName" && this.AuthenticationType != UdbAuthenticationType.Kerberos) {
                return false;
            }
            #endregion
            return base.PropertyFilter(oProp);
        }
        protected override bool ForceReadOnly(PropertyDescriptor oProp) {
            // Under the filter above, OperatingSystem is visible only on z/OS, so wherever it is
            // shown it is read-only. Every other property defers to the base rule.
            if(this.OperatingSystem == "z/OS" && oProp.Name == "OperatingSystem") {
                return true;
            }
            return base.ForceReadOnly(oProp);
        }
    }
}
