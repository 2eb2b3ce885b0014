/*
 * Describes one bootstrapper package and derives an action label for it. Setting PackageId parses
 * a version out of the file name. Setting State or InstalledVersion recomputes OptionText from the
 * WiX PackageState and from whether an installed version is known. OptionTextType supplies the
 * label strings.
 */
namespace ToadBIInstaller
{
    using System;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <summary>
    /// Action-label strings kept in static fields that are never reassigned; set_state picks
    /// Install, Remove, Upgrade or None from these.
    /// </summary>
    internal static class OptionTextType
    {
        private static string _Install = "Install";
        public static string Install
        {
            get { return _Install; }
        }

        private static string _Remove = "Remove";
        public static string Remove
        {
            get { return _Remove; }
        }

        private static string _Upgrade = "Upgrade";
        public static string Upgrade
        {
            get { return _Upgrade; }
        }

        private static string _None = "None";
        public static string None
        {
            get { return _None; }
        }

        private static string _Installing = "Installing";
        public static string Installing
        {
            get { return _Installing; }
        }

        private static string _Removing = "Removing";
        public static string Removing
        {
            get { return _Removing; }
        }

        private static string _Upgrading = "Upgrading";
        public static string Upgrading
        {
            get { return _Upgrading; }
        }
    }

    internal class PackageInfo
    {
        private string _PackageId;
        private Version _PackageVersion;
        private PackageState _State;
        private Version _InstalledVersion;
        private string _InstalledProductCode;
        private string _OptionText;

        /// <summary>
        /// Assigns through the properties. The empty PackageId parses to a null version, and State
        /// Unknown runs set_state, which matches no branch and leaves OptionText for the last line
        /// to set empty.
        /// </summary>
        public PackageInfo()
        {
            this.PackageId = string.Empty;
            this.PackageVersion = null;
            this.State = PackageState.Unknown;
            this.InstalledVersion = null;
            this.InstalledProductCode = string.Empty;
            this.OptionText = string.Empty;
        }

        private Version get_package_version(string PackageId)
        {
            if ((null == PackageId) || (PackageId.Length <= 0))
            {
                return null;
            }
            PackageId.ToLower();
            
            // The longer suffixes are tried before bare .msi so the version stops before the
            // platform tag; matching only .msi in the example would make Minor 718_x64_En.
            int endPos = PackageId.LastIndexOf("_x86_En.msi", System.StringComparison.OrdinalIgnoreCase);
            if (endPos == -1)
            {
                endPos = PackageId.LastIndexOf("_x64_En.msi", System.StringComparison.OrdinalIgnoreCase);
                if (endPos == -1)
                {
                    endPos = PackageId.LastIndexOf(".x86.msi", System.StringComparison.OrdinalIgnoreCase);
                    if (endPos == -1)
                    {
                        endPos = PackageId.LastIndexOf(".x64.msi", System.StringComparison.OrdinalIgnoreCase);
                        if (endPos == -1)
                        {
                            endPos = PackageId.LastIndexOf(".msi", System.StringComparison.OrdinalIgnoreCase);
                            if (endPos == -1)
                            {
                                return null;
                            }
                        }
                    }
                }
            }

            // The search starts at endPos - 1, so the dot that begins the matched suffix is
            // skipped and the last version dot is found.
            int startPos = PackageId.LastIndexOf(".", endPos - 1);
            if (startPos == -1)
            {
                return null;
            }

            string Minor = PackageId.Substring(startPos + 1, endPos - startPos - 1);
            endPos   = PackageId.LastIndexOf(".", startPos - 1);
            if (endPos == -1)
            {
                return null;
            }

            string Major = PackageId.Substring(endPos + 1, startPos - endPos - 1);
            // When the second-to-last segment is not an integer, it is dropped. Example:
            // App_5.1.beta.2.msi gives Minor 2, beta fails conversion, Major becomes 5.1, and the
            // result is 5.1.2.
            bool bMajor = false;
            try
            {
                System.Convert.ToInt32(Major);
            }
            catch (System.Exception)
            {
                bMajor = true;
            }

            int underscorePos = PackageId.LastIndexOf("_", endPos - 1);
            if (underscorePos == -1)
            {
                return null;
            }

            if (bMajor)
            {
                Major = PackageId.Substring(underscorePos + 1, endPos - underscorePos - 1);
            }
            else
            {
                Major = PackageId.Substring(underscorePos + 1, startPos - underscorePos - 1);
            }

            // The Version constructor throws unless the joined text has two to four numeric parts,
            // for example when non-numeric text follows the underscore.
            return new Version(Major + "." + Minor);
        }

        /// <summary>
        /// With no installed version, Absent gives Install and Present gives Remove. With one,
        /// Absent or Present gives Upgrade, and Obsolete or Superseded gives None. Any other state,
        /// such as Unknown, leaves OptionText as it was.
        /// </summary>
        private void set_state()
        {
            if (this.InstalledVersion == null)
            {
                if (this.State == PackageState.Absent)
                {
                    this.OptionText = OptionTextType.Install;  
                }
                else if (this.State == PackageState.Present)
                {
                    this.OptionText = OptionTextType.Remove;
                }
            }
            else 
            {
                if (this.State == PackageState.Absent || this.State == PackageState.Present)
                {
                    this.OptionText = OptionTextType.Upgrade;
                }
                else if (this.State == PackageState.Obsolete || this.State == PackageState.Superseded)
                {
                    this.OptionText = OptionTextType.None;
                }
            }
        }

        /// <summary>
        /// Runs whenever InstalledVersion is assigned, even to null, and sets OptionText from State
        /// in the same way as set_state.
        /// </summary>
        private void set_installed_version()
        {
            if (this.InstalledVersion == null)
            {
                set_state();
                return;
            }
            if (this.State == PackageState.Absent || this.State == PackageState.Present)
            {
                this.OptionText = OptionTextType.Upgrade;
            }
            else if (this.State == PackageState.Obsolete || this.State == PackageState.Superseded)
            {
                this.OptionText = OptionTextType.None;
            }
        }

        /// <summary>
        /// Setting PackageId always overwrites PackageVersion, with null when parsing fails, so an
        /// explicit PackageVersion must be assigned after it.
        /// </summary>
        public string PackageId
        {
            get { return _PackageId; }
            set 
            { 
                _PackageId = value;
                this.PackageVersion = get_package_version(_PackageId);
            }
        }

        public Version PackageVersion
        {
            get { return _PackageVersion; }
            set { _PackageVersion = value; }
        }

        /// <summary>
        /// The State and InstalledVersion setters both recompute OptionText at once. A direct
        /// OptionText assignment lasts only until either of them is set again.
        /// </summary>
        public PackageState State
        {
            get { return _State; }
            set 
            { 
                _State =  value; 
                set_state(); 
            }
        }

        public Version InstalledVersion
        {
            get { return _InstalledVersion; }
            set 
            { 
                _InstalledVersion = value; 
                set_installed_version(); 
            }
        }

        public string InstalledProductCode
        {
            get { return _InstalledProductCode; }
            set { _InstalledProductCode = value; }
        }

        public string OptionText
        {
            get { return _OptionText; }
            set { _OptionText = value; }
        }
    }
}
