/*
 * Resolves the base address of the Toad Intelligence Central application server and builds the
 * service addresses that the report repositories append their paths to. Unless AppServerAddress is
 * set, the address comes from a prefix attribute in the app server's config file. That file is
 * located through the InstallPath registry value, and the address is cached in static fields
 * shared by every instance. Each read of BaseURI takes one static lock, compares the file's last
 * write time with the load time, and reloads when the file is newer.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using System.IO;

namespace RALLEREX.Web.Repository
{
    public partial class Repository
    {
        /// <summary>
        /// Static, so one cached address serves every Repository subclass and instance.
        /// </summary>
        private static String baseURI = null;               // cached value
        private static DateTime baseURILoaded = DateTime.MinValue;    // when was the cached value loaded
        static object thisLock = new Object();

        public String BaseURI
        {
            get
            {
                // Both the staleness check and LoadBaseURI run inside the lock, so one reader
                // cannot see the cache half-updated by another.
                lock (thisLock)
                {
                    if (AppServerAddress != null)
                        return AppServerAddress;
                    // Staleness is checked on every read, which queries the registry and the file
                    // system each time.
                    if (baseURI == null || this.StaleBaseURI())
                        LoadBaseURI();
                    return baseURI;
                }
            }
        }

        private Boolean StaleBaseURI()
        {
            // Both times are UTC, matching DateTime.UtcNow in LoadBaseURI, so any write to the
            // file after the last load causes a reload.
            return File.GetLastWriteTimeUtc(BaseURIFile) > baseURILoaded;
        }

        public static String DataHubFolder
        {
            get
            {
                using (var localKey = RegistryKey.OpenBaseKey(
                    RegistryHive.LocalMachine, RegistryView.Registry64))
                {
                    using (var key = localKey.OpenSubKey(@"SOFTWARE\Quest Software\Toad Intelligence Central"))
                    {
                        if (key != null)
                        {
                            var dataHubFolder = (string)key.GetValue("InstallPath");
                            if (Directory.Exists(dataHubFolder)) return dataHubFolder;
                        }
                    }
                }

                // Falls back to the 32-bit registry view when the 64-bit view has no key or its
                // InstallPath is not an existing directory.
                using (var localKey = RegistryKey.OpenBaseKey(
                    RegistryHive.LocalMachine, RegistryView.Registry32))
                {
                    using (var key = localKey.OpenSubKey(@"SOFTWARE\Quest Software\Toad Intelligence Central"))
                    {
                        if (key != null)
                        {
                            var dataHubFolder = (string)key.GetValue("InstallPath");
                            if (Directory.Exists(dataHubFolder)) return dataHubFolder;
                        }
                    }
                }

                throw new ApplicationException("Could not find a Toad Intelligence Central installation");
            }
        }

        private String BaseURIFile
        {
            get
            {
                var baseUrIfile = string.Empty;

                try
                {
                    // The bare catch also swallows the ApplicationException from DataHubFolder, so
                    // a missing installation surfaces as the compatibility message below.
                    baseUrIfile = Path.Combine(DataHubFolder, "appserver", "ToadBIAppServer.exe.config");
                }
                catch 
                {
                    // do not consume the path if the combine path is invalid.
                }

                if (!File.Exists(baseUrIfile))
                    throw new ApplicationException("This Toad Intelligence Central version is not compatible with the Web Server. Please upgrade one of the components.");
                return baseUrIfile;
            }
        }

        private void LoadBaseURI()
        {
            // Takes the first baseAddressPrefixFilters element. If that element is absent, First
            // throws, and a missing add element or prefix attribute throws a
            // NullReferenceException.
            baseURI = XDocument.Load(BaseURIFile).Descendants("baseAddressPrefixFilters").First().Element("add").Attribute("prefix").Value;
            baseURILoaded = DateTime.UtcNow;
        }


        /// <summary>
        /// Suffixes are appended with no separator, so the loaded prefix is expected to end in a
        /// slash.
        /// </summary>
        public String RallerexServiceURI { get { return BaseURI + "rallerex/v1/"; } }
        public String RallerexUtilServiceURI { get { return BaseURI + "rallerex-util/v1/"; } }
        public String RallerexADServiceURI { get { return BaseURI + "rallerex-ad/v2/"; } }
        public String RallerexAD_1_ServiceURI { get { return BaseURI + "rallerex-ad/v1/"; } }
        public String RallerexAutomationURI { get { return BaseURI + "rallerex-automation/v1/"; } }
        /// <summary>
        /// The true argument turns any use of this property into a compile error.
        /// </summary>
        [Obsolete("RallerexTOCodeAnalysisURI is deprecated, please use the BaseURI property instead and append your relative path.", true)]
        public String RallerexTOCodeAnalysisURI { get { return BaseURI + "CodeAnalysis/"; } }
    }
}
