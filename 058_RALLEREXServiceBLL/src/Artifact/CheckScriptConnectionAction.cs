/*
 * Validates a script connection request, then tests it by mapping the connection into the hub
 * under a throwaway database name and unmapping it again. Validate resolves a database provider
 * from DbType into the dbProvider field, checks the host and credential fields, and loads the
 * stored mediator XML into the connection; DoProcess relies on both. DoProcess encrypts the
 * password, attaches matching ODBC drivers, has the provider build the config XML, and maps it.
 * Result starts false and becomes true only if the map call returns without throwing, while the
 * unmap runs on every path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using RALLEREXService.BLL.DBConfigProvider;
using RALLEREXService.Common.Encryption;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{

    public class CheckScriptConnectionAction : BaseAction<bool>
    {
        /// <summary>
        /// Request data set by InitActionParameters; Validate and DoProcess both read it and write
        /// derived values (mediator XML, encrypted password, drivers, config XML) back into it.
        /// </summary>
        internal ScriptConnectionInfo connection;
        private ISetting SettingDal { get; set; }
        private IVersionDAL VersionDal { get; set; }
        private IArtifactDAL ArtifactDal { get; set; }

        /// <summary>
        /// Chosen in Validate from connection.DbType; a null provider aborts with Forbidden there,
        /// so DoProcess and the driver filter use it without a null check.
        /// </summary>
        internal DBProviderBLL dbProvider;

        [InjectionConstructor]
        public CheckScriptConnectionAction(IVersionDAL versionDal,
            ISetting settingDal,
            IArtifactDAL artifactDal)
        {
            VersionDal = versionDal;
            SettingDal = settingDal;
            ArtifactDal = artifactDal;
            this.Result = false;
        }

        public void InitActionParameters(ScriptConnectionInfo connection)
        {
            this.connection = connection;
        }

        protected override bool Validate()
        {
            if (connection == null)
                throw new RALLEREXException("Request body is invalid or empty", HttpStatusCode.BadRequest);
            if (string.IsNullOrEmpty(connection.DbType))
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "db_type"), HttpStatusCode.BadRequest);

            dbProvider = FactoryDBProvider.CreateDBProvider(connection.DbType);
            if (dbProvider == null)
                throw new RALLEREXException(string.Format("Can not support this database type '{0}'.", connection.DbType), HttpStatusCode.Forbidden);


            if (string.IsNullOrEmpty(connection.Host))
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "host"), HttpStatusCode.BadRequest);

            // is_winauth is a string, so it must be present and a valid boolean before ToBoolean
            // is called on it below.
            if (string.IsNullOrEmpty(connection.IsWinAuth))
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "is_winauth"), HttpStatusCode.BadRequest);
            if (!connection.IsWinAuth.IsValidBoolean())
                throw new RALLEREXException(string.Format("The value of '{0}' field can only be 'true' or 'false'", "is_winauth"), HttpStatusCode.BadRequest);

            // With SQL authentication both user name and password are required; with Windows
            // authentication they are blanked for every provider except SqlServer, which keeps
            // whatever was sent.
            if (!connection.IsWinAuth.ToBoolean())
            {
                if (string.IsNullOrEmpty(connection.UserName))
                    throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "user_name"), HttpStatusCode.BadRequest);
                if (string.IsNullOrEmpty(connection.Password))
                    throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "pwd"), HttpStatusCode.BadRequest);
            }
            else if (dbProvider.DBType != DBProviderType.SqlServer)
            {
                connection.UserName = string.Empty;
                connection.Password = string.Empty;
            }

            // The stored mediator config for this owner and connection is required; without it the
            // RALLEREX config cannot be built, so the request fails with NotFound.
            connection.TdpConfigXML = ArtifactDal.GetScriptMediator(connection.ConnectionOwner, connection.ConnectionID);

            if (string.IsNullOrEmpty(connection.TdpConfigXML))
                throw new RALLEREXException("Can not find out script connection meditor.", HttpStatusCode.NotFound);

            return true;
        }

        protected override void DoProcess()
        {
            // A fresh GUID per call gives each test its own mapped name, HUB_TEMP_ followed by the
            // GUID text, so two checks never map the same name.
            string TEMP_DatabaseName = "HUB_TEMP_" + System.Guid.NewGuid().ToString();
            try
            {
                EncryptionPassword();
                connection.Drivers = GetODBCDrivers();
                connection.RallerexConfigXML = dbProvider.TransferToRALLEREXConfigXML(connection);

                ArtifactDal.HubMapDatabase(TEMP_DatabaseName, connection.RallerexConfigXML);
                Result = true;
            }
            finally
            {
                // Runs even when encryption, driver lookup, config building or mapping throws, so
                // the temporary name is unmapped on every path; the exception still propagates to
                // the caller.
                ArtifactDal.HubUnmapDatabase(TEMP_DatabaseName);
            }
        }

        private void EncryptionPassword()
        {
            // Encryption is skipped only for SQL authentication with an empty password; Windows
            // authentication always goes on to encrypt.
            if (!connection.IsWinAuth.ToBoolean() && string.IsNullOrEmpty(connection.Password))
            {
                return;
            }

            // The hub's RSA public key parameters seed the utility; the password is AES-encrypted
            // and the key it used is stored beside it in the connection.
            PublicKeysEx publicKeys = ArtifactDal.LoadHubPublicKey();
            EncryptionUtils encryptionUtils = new EncryptionUtils(publicKeys.RsaModulus, publicKeys.RsaExponent);

            connection.EncryptionPassword = encryptionUtils.AesEncrypt(connection.Password, Encoding.UTF8);
            connection.EncryptionKey = encryptionUtils.PasswordEncryptionKey;
        }

        private List<RALLEREXService.Entity.Setting.DBDriverEntity> GetODBCDrivers()
        {
            List<RALLEREXService.Entity.Setting.DBDriverEntity> drivers = new List<Entity.Setting.DBDriverEntity>();
            // A provider whose ProviderType does not contain odbc, in any case, gets an empty
            // driver list.
            if (!dbProvider.ProviderType.ToLower().Contains("odbc"))
                return drivers;

            RALLEREXService.Entity.Version.ServerProperties serverProperties = VersionDal.LoadServerProperties();
            List<RALLEREXService.Entity.Setting.DBDriverEntity> odbc64Drivers = SettingDal.GetOdbc64Drivers();
            List<RALLEREXService.Entity.Setting.DBDriverEntity> odbc32Drivers = SettingDal.GetOdbc32Drivers();

            // BuildArch x64, in any case, marks the hub 64-bit and anything else 32-bit; the hub's
            // own bitness is listed first, e.g. on x64 the 64-bit drivers are added before the
            // 32-bit ones.
            connection.HubBitVersion = serverProperties.BuildArch.ToLower() == "x64" ? "64" : "32";
            if (connection.HubBitVersion == "64")
            {
                AddODBCDrivers(drivers, odbc64Drivers, serverProperties.BuildPlatform);
                AddODBCDrivers(drivers, odbc32Drivers, serverProperties.BuildPlatform);
            }
            else
            {
                AddODBCDrivers(drivers, odbc32Drivers, serverProperties.BuildPlatform);
                AddODBCDrivers(drivers, odbc64Drivers, serverProperties.BuildPlatform);
            }

            return drivers;
        }

        private void AddODBCDrivers(List<RALLEREXService.Entity.Setting.DBDriverEntity> listDrivers, List<RALLEREXService.Entity.Setting.DBDriverEntity> drivers, string hubPlatform)
        {
            // On a win32 platform drivers match by name prefix; elsewhere they match by substring,
            // and SQL Server matches freetds instead of sql server.
            bool isWin32Hub = hubPlatform.ToLower() == "win32";
            foreach (RALLEREXService.Entity.Setting.DBDriverEntity driver in drivers)
            {
                bool addDriver = false;
                string dName = driver.DriverName.ToLower();
                if (isWin32Hub)
                {
                    if (dName.StartsWith("sql server") && dbProvider.DBType == DBProviderType.SqlServer)
                        addDriver = true;
                    else if (dName.StartsWith("oracle in") && dbProvider.DBType == DBProviderType.Oracle)
                        addDriver = true;
                    else if (dName.StartsWith("mysql odbc") && dbProvider.DBType == DBProviderType.MySql)
                        addDriver = true;
                }
                else
                {
                    if (dName.Contains("mysql") && dbProvider.DBType == DBProviderType.MySql)
                        addDriver = true;
                    else if (dName.Contains("oracle") && dbProvider.DBType == DBProviderType.Oracle)
                        addDriver = true;
                    else if (dName.Contains("freetds") && dbProvider.DBType == DBProviderType.SqlServer)
                        addDriver = true;
                }

                // A DriverName already in the list (exact match) is not added again, so a driver
                // found in both lists appears once, at its position from the first list.
                if (addDriver && listDrivers.Find(x => x.DriverName == driver.DriverName) == null)
                    listDrivers.Add(driver);
            }
        }
    }
}
