/*
 * Stores the SMTP configuration as JSON in smtp.json under the data folder. The username and
 * password are encrypted through DPAPI for the local machine. One decrypted copy is cached in
 * memory. SaveToFile and DeleteFile write or remove the file and clear the cache under
 * smtpFileLock. Get loads and decrypts on first use and hands out clones, so callers can change
 * their copy without touching the cache.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using RALLEREXService.Common.Encryption;
using RALLEREXService.Common.Config;
using System.Security;
using System.IO;
using System.Runtime.Serialization;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Email;
using RALLEREXService.Common.Extensions;

namespace RALLEREXService.BLL.Email
{
    [DataContract]
    public class SmtpConfigurationManager
    {
        /// <summary>
        /// The same value is passed to every DPAPI Encrypt and Decrypt call in this class.
        /// </summary>
        internal static readonly string RALLEREXServiceSecret = "TICSERVICE_SECRET";

        internal static string SmtpFile
        {
            get
            {
                // Built on each access from DBConfig.DataFolder.
                return Path.Combine(DBConfig.DataFolder, "appserver", "smtp.json");
            }
        }

        public static void SaveToFile(SmtpConfiguration config)
        {
            SmtpConfiguration previousConfig = null;
            try
            {
                // A failed load is ignored here; the previous configuration is used only when the
                // new key is blank.
                previousConfig = Get();
            }
            catch (Exception)
            {
            }

            // Cloning keeps the encryption below from altering the caller's object.
            config = config.Clone();

            if (config.SmtpAuthRequired)
            {
                config.SmtpUsername = DPAPI.Encrypt(DPAPI.KeyType.LocalMachine, config.SmtpUsername, RALLEREXServiceSecret);

                if (!string.IsNullOrWhiteSpace(config.SmtpUserKey))
                {
                    config.SmtpUserKey = DPAPI.Encrypt(DPAPI.KeyType.LocalMachine, config.SmtpUserKey, RALLEREXServiceSecret);
                }
                else
                {
                    // A blank new key keeps the stored password: Get returned it decrypted, and it
                    // is encrypted again here.
                    config.SmtpUserKey = DPAPI.Encrypt(DPAPI.KeyType.LocalMachine, previousConfig.SmtpUserKey, RALLEREXServiceSecret);
                }
            }
            else
            {
                // Without authentication both fields are nulled, and Get relies on the empty
                // username to skip decryption.
                config.SmtpUsername = null;
                config.SmtpUserKey = null;
            }

            var serialized = JObject.FromObject(config);

            lock (smtpFileLock)
            {
                FileStream fs = null;
                StreamWriter sw = null;
                try
                {
                    // File.Create overwrites an existing file, and it throws if the target
                    // directory does not exist.
                    fs = File.Create(SmtpFile);
                    sw = new StreamWriter(fs);
                    sw.Write(serialized.ToString());

                    // clear cached smtp configuration
                    loadedConfig = null;
                }
                finally
                {
                    if (sw != null)
                    {
                        sw.Close();
                    }
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
            }
        }

        /// <summary>
        /// volatile, so the lock-free read in Get sees the latest assignment made by another
        /// thread.
        /// </summary>
        private static volatile SmtpConfiguration loadedConfig = null;
        private static object smtpFileLock = new object();
        public static SmtpConfiguration Get()
        {
            // Fast path without the lock. The cache is checked again under the lock, so only one
            // thread reads and decrypts the file.
            var tmpConfig = loadedConfig;
            if (tmpConfig != null)
            {
                return tmpConfig.Clone();
            }

            string configStr = string.Empty;
            lock (smtpFileLock)
            {
                tmpConfig = loadedConfig;
                if (tmpConfig != null)
                {
                    return tmpConfig.Clone();
                }

                FileStream fs = null;
                StreamReader rs = null;
                try
                {
                    // A missing file throws FileNotFoundException out of Get. CheckSMTPConfig and
                    // PreviousPasswordNull depend on that.
                    fs = File.Open(SmtpFile, FileMode.Open);
                    rs = new StreamReader(fs);
                    configStr = rs.ReadToEnd();
                }
                finally
                {
                    if (rs != null)
                    {
                        rs.Close();
                    }
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }

                var config = (SmtpConfiguration)JObject.Parse(configStr).ToObject(typeof(SmtpConfiguration));

                // Decryption depends on whether a username is stored, matching how SaveToFile
                // nulls both fields when authentication is off.
                if (!string.IsNullOrWhiteSpace(config.SmtpUsername))
                {
                    string unused = null;
                    config.SmtpUsername = DPAPI.Decrypt(config.SmtpUsername, RALLEREXServiceSecret, out unused);
                    config.SmtpUserKey = DPAPI.Decrypt(config.SmtpUserKey, RALLEREXServiceSecret, out unused);
                }

                // The cache holds decrypted values; only clones of it are returned.
                loadedConfig = config;
                return config.Clone();
            }
        }

        public static void DeleteFile()
        {
            lock (smtpFileLock)
            {
                if (!File.Exists(SmtpFile))
                {
                    throw new FileNotFoundException();
                }

                File.Delete(SmtpFile);
                loadedConfig = null;
            }
        }

        public static bool PreviousPasswordNull()
        {
            try
            {
                // True when no key is stored, and also when loading fails for any reason, such as
                // a missing file.
                if (Get().SmtpUserKey == null)
                {
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return true;
            }

        }
    }
}
