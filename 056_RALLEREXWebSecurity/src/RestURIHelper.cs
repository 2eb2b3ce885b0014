/*
 * Builds the app server's REST service addresses from the base address that the web stores in
 * BaseAddress. Each service URI property reads BaseURI under a lock. That read reloads baseURI
 * from BaseAddress and stamps baseURILoaded with the current UTC time before returning.
 * BaseURIFile finds a config file through the 64-bit LocalMachine registry view, and StaleBaseURI
 * compares that file's last write time with the load stamp.
 */
using Microsoft.Win32;
using System;
using System.IO;

namespace RALLEREX.Web.Security
{
    public static class RestURIHelper
    {
        static string baseURI = null;
        static DateTime baseURILoaded = DateTime.MinValue;
        static Object thisLock = new Object();

        private static string BaseURI
        {
            get
            {
                lock (thisLock)
                {
                    // The reload runs on every read, so a changed BaseAddress takes effect on the
                    // next URI request, and the lock stops two readers from interleaving the
                    // reload and the return.
                    LoadBaseURI();
                    return baseURI;
                }
            }
        }

        private static bool StaleBaseURI()
        {
            return File.GetLastWriteTimeUtc(BaseURIFile) > baseURILoaded;
        }

        private static string BaseURIFile
        {
            get
            {
                string InstallPath = string.Empty;
                try
                {
                    // Registry64 is opened explicitly, so the 64-bit view is read even when the
                    // process runs as 32-bit.
                    RegistryKey rkLocalMachine64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                    if (rkLocalMachine64 != null)
                    {
                        RegistryKey rkToadIntelligenceCentral = rkLocalMachine64.OpenSubKey(@"SOFTWARE\Quest Software\Toad Intelligence Central");
                        if (rkToadIntelligenceCentral != null)
                        {
                            object o = rkToadIntelligenceCentral.GetValue("InstallPath");
                            if (o != null)
                                InstallPath = Path.Combine((string)o, "appserver", "ToadBIAppServer.exe.config");
                        }
                    }
                }
                catch { }

                // The empty catch leaves InstallPath empty after any registry failure or missing
                // value, and File.Exists is false for an empty path, so every such case ends in
                // this exception.
                if (!File.Exists(InstallPath))
                    throw new ApplicationException("No compatible version of Toad Intelligence Central was found.");

                return InstallPath;
            }
        }

        /// <summary>
        /// The app server's base address (ending in '/'), set from the web's settings.
        /// </summary>
        public static string BaseAddress { get; set; }

        private static void LoadBaseURI()
        {
            // The address from the settings, so the service URIs never change at run time.
            baseURI = BaseAddress;
            baseURILoaded = DateTime.UtcNow;
        }

        public static string RallerexServiceURI
        {
            get
            {
                // The parts are joined by plain concatenation, so a BaseAddress of "base/" gives
                // "base/rallerex/v1/", while a null BaseAddress gives just "rallerex/v1/".
                return BaseURI + "rallerex/v1/";
            }
        }

        public static string RallerexUtilServiceURI
        {
            get
            {
                return BaseURI + "rallerex-util/v1/";
            }
        }

        public static string RallerexADServiceURI
        {
            get
            {
                return BaseURI + "rallerex-ad/v1/";
            }
        }
    }
}
