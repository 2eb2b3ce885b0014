/*
 * Queries WMI's Win32_Product class for the product named Toad Intelligence Central Admin Console,
 * logs each install location it reads, and returns the first one that is not empty.
 */
using System;
using System.Management; 

namespace ToadBIInstaller
{
    class ListInstalledProgram
    {
        private ToadBIBA m_ba;

        public ListInstalledProgram(ToadBIBA ba)
        {
            m_ba = ba;
        }

        public string GetAdminConsoleInstallLocation()
        {
            string check_installed_language = string.Empty;
            ManagementObjectSearcher Search = new ManagementObjectSearcher("Select * From Win32_Product where Name = 'Toad Intelligence Central Admin Console'");
            foreach (ManagementObject PI in Search.Get())
            {
                

                 check_installed_language = (string)PI["InstallLocation"];
                 

                Log.WriteLog("GetAdminConsoleInstallLocation() InstallLocation={0}", check_installed_language);

                // Stops at the first usable location; with no matching product the result stays an
                // empty string.
                if (!String.IsNullOrEmpty(check_installed_language))
                     break;

            }

            return check_installed_language;
        }

    
    }
}
