/*
 * Holds the command-line options, filled by the CommandLine library from the Option attributes.
 * Hub reads them through ctx.Opts. Relative defaults such as ../data resolve against the current
 * working directory when they are used as paths. ToString renders the whole object as indented
 * JSON.
 */
using CommandLine;
using Newtonsoft.Json;

namespace HubGuardian.Model
{
    public class Options
    {
        /// <summary>
        /// Hub.Init treats an existing folder here as a ready data directory and skips both
        /// migration and initialisation.
        /// </summary>
        [Option("data-dir", Required = true, HelpText = "MySQL data directory eg.%%APPDATA%%/<application_name>/data")]
        public string DataDir { get; set; }

        [Option("conf-dir", Required = true, HelpText = "Hub configuration directory eg. %%APPDATA%%/<application_name>/conf")]
        public string ConfDir { get; set; }

        /// <summary>
        /// Hub runs the configuration scripts only when this folder exists. HubConf copies its .xml
        /// files and runs its .sql files.
        /// </summary>
        [Option("source-conf-dir", Required = false, Default = "../conf/hub_information_schema", HelpText = "Location of source hub_information_schema setup files eg. %%APPLICATION_DIR%%/conf/hub_information_schema")]
        public string SourceConfDir { get; set; }

        /// <summary>
        /// During migration, this folder is copied into DataDir after the old data folder.
        /// </summary>
        [Option("source-data-dir", Required = false, Default = "../data", HelpText = "Location of source data files eg. %%APPLICATION_DIR%%/data")]
        public string SourceDataDir { get; set; }

        [Option("proxy-path", Required = true, HelpText = "Proxy bin path")]
        public string ProxyPath { get; set; }

        [Option("mysql-path", Required = true, HelpText = "MySQL bin path")]
        public string MysqlPath { get; set; }

        /// <summary>
        /// Passed as --user to mysqld and used for HubConf's connections; mysqladmin, mysqlcheck,
        /// mysql and mysql_upgrade connect as root regardless.
        /// </summary>
        [Option('u', "mysql-user", Required = false, Default = "root", HelpText = "MySQL username")]
        public string MysqlUser { get; set; }

        [Option('p', "mysql-password", Required = false, Default = "", HelpText = "MySQL password")]
        public string MysqlPassword { get; set; }

        /// <summary>
        /// Takes effect only when SourceConfDir also exists; otherwise Hub skips configuration
        /// without an error.
        /// </summary>
        [Option("configure-hub", Required = false, Default = false, HelpText = "Will execute the hub configuration scripts after starting mysqld")]
        public bool ConfigureHub { get; set; }

        /// <summary>
        /// When true, Hub calls HubConf.CreateConf; when false, it calls UpdateConf.
        /// </summary>
        [Option("no-update", Required = false, Default = false, HelpText = "Will skip the execution of updateHubSchema.sql when performing a hub configuration")]
        public bool NoUpdate { get; set; }

        /// <summary>
        /// Turns on mysqld's general query log, written to mysqld.log inside ConfDir.
        /// </summary>
        [Option("enable-logging", Required = false, Default = false, HelpText = "Enable logging")]
        public bool EnableLogging { get; set; }

        [Option("proxy-verbosity", Required = false, Default = -1, HelpText = "Proxy verbosity")]
        public int ProxyVerbosity { get; set; }

        /// <summary>
        /// Also triples the wait for a starting mysqld in Hub, from 60 to 180 seconds.
        /// </summary>
        [Option("debug", Required = false, Default = false)]
        public bool Debug { get; set; }

        [Option("log-file", Required = false)]
        public string LogFile { get; set; }

        [Option("include-host", Required = false, Default = false)]
        public bool IncludeHost { get; set; }

        /// <summary>
        /// Appended unchanged to --innodb_buffer_pool_size, so it must be in a form mysqld accepts,
        /// such as 128M.
        /// </summary>
        [Option("innodb-buffer-pool-size", Required = false, Default = "128M")]
        public string InnodbBufferPoolSize { get; set; }

        /// <summary>
        /// Created if missing. When left empty, Hub asks FileUtil for a new temporary directory on
        /// every start.
        /// </summary>
        [Option("tmpdir", Required = false, HelpText = "MySQL temporary directory")]
        public string Tmpdir { get; set; }

        /// <summary>
        /// Used only when the folder holds both conf and data subfolders.
        /// </summary>
        [Option("old-datahub-path", Required = false, HelpText = "old datahub folder path that data could be migrated from")]
        public string OldDataHubPath { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
