using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.IO;


namespace Quest.Toad.DB2.ProviderCommon
{
    /// <summary>
    /// Provides information about a particular db2 client.
    /// </summary>
    public class ClientInfo
    {
        private readonly Version version;
        private readonly string path;
        private readonly string name;
        private readonly string instance;
		private readonly string db2CopyName;
        private readonly DB2InstallationType installationType;
        private const String DSD_CONFIG_FILE_NAME = "db2dsdriver.cfg";
        private String commonDataPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientInfo"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="path">The path.</param>
        /// <param name="version">The version.</param>
        /// <param name="instance">The instance.</param>
		/// <param name="db2copyname">The name of the DB2 Copy.</param>
        /// <param name="installationType">Identifies the client as a DB2 Full Client or a Data Server Driver Package install</param>
        public ClientInfo(string name, string path, Version version, string instance,string db2copyname,DB2InstallationType installationType)
        {
            this.name = name;
            this.path = path;
            this.version = version;
            this.instance = instance;
			this.db2CopyName = db2copyname;
            this.installationType = installationType;
        }

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <value>The path.</value>
        public string Path
        {
            get { return path; }
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public string Instance
        {
            get { return instance; }
        }

        public override string ToString()
        {
       		return string.Format("{0}/{1} : {2}", name, instance, version);
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>The version.</value>
        public Version Version
        {
            get { return version; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return name; }
        }

		/// <summary>
		/// Gets the db2 copy name.
		/// </summary>
		/// <value>The name of DB2 copy.</value>
		public String Db2CopyName
		{
			get { return db2CopyName; }
		}

        /// <summary>
        /// Identifies the client as a DB2 Full Client or a Data Server Driver Package install
        /// </summary>
        public DB2InstallationType InstallationType
        {
            get { return installationType; }
        }

        /// <summary>
        /// Set by the caller after construction. ConfigFilePath only reads it for the fallback
        /// location.
        /// </summary>
        public String CommonDataPath
        {
            get { return commonDataPath; }
            set { this.commonDataPath = value; }
        }
   
        /// <summary>
        /// Identifies the path for the DB2 Data Server Driver Package config file db2dsdriver.cfg. 
        /// Only applicable/set if the client is of type  Data Server Driver Package install
        /// </summary>
        public string ConfigFilePath
        {
            get 
            {
                String sConfigFilePath = String.Empty;
                String sTempPath = String.Empty;
                // Full client installs always get an empty string; only driver-package installs
                // look for the file.
                if (this.installationType != DB2InstallationType.DataServerDriverPackage) { return String.Empty; };
                //Check env variable files and return first available.
                sTempPath = System.Environment.GetEnvironmentVariable("DB2DSDRIVER_CFG_PATH", System.EnvironmentVariableTarget.Machine);
                if (!String.IsNullOrEmpty(sTempPath))
                {
                    //Server supports multiple paths so we need to split the path returned
                    //based on the ';' delimiter
                    String[] parts = sTempPath.Split(';');
                    if (parts != null && parts.Length > 0)
                    {
                        foreach (String path in parts)
                        {
                            // The first folder that holds the file wins, and later folders and the
                            // common location are not checked.
                            sConfigFilePath = String.Format("{0}\\{1}", path, ClientInfo.DSD_CONFIG_FILE_NAME);
                            if (File.Exists(sConfigFilePath))
                            {
                                return sConfigFilePath;
                            }
                        }
                    }
                }
                //Check common disk location
                sConfigFilePath = String.Format("{0}\\IBM\\DB2\\{1}\\cfg\\{2}", this.commonDataPath, this.db2CopyName, ClientInfo.DSD_CONFIG_FILE_NAME);
                // An empty string, never null, signals that no config file was found.
                if (!File.Exists(sConfigFilePath)) { return String.Empty; };
                return sConfigFilePath; 
            }
        }

        public override int GetHashCode()
        {
            // Null copy name or instance joins as an empty string, so a missing value never throws
            // here.
            string s = db2CopyName + instance;
            return s.GetHashCode();
        }
        public override bool Equals(Object obj)
        {
            var other = obj as ClientInfo;
            if (other == null) { return false; }
            // Equality compares only the hash codes built from copy name and instance. Name, path,
            // version and install kind play no part, so GetHashCode and Equals must change
            // together.
            return other.GetHashCode() == GetHashCode();
        }
    }
}
