/*
 * Reads the automation account's encrypted password file from the configured data folder and
 * decrypts it with the RSA private key held in this class, returning UTF-8 text.
 */
using log4net;
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace RALLEREXService.DBConnector
{
    public static class Eecrypt //does not do any encryption apart the Automation Password Decryption
    {
        #region keys 

        private const string keyXml = "<RSAKeyValue>RSA_PRIVATE_KEY_XML_PLACEHOLDER</RSAKeyValue>"; 
        #endregion


        #region PRIVATE

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static string Decrypt(byte[] encryptedData)
        {
            using (RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider(2048))
            {
                rsaProvider.FromXmlString(keyXml);

                // The true argument selects OAEP padding, so the file must be OAEP-encrypted under
                // the matching public key, or Decrypt throws.
                byte[] decryptedData = rsaProvider.Decrypt(encryptedData, true);

                return Encoding.UTF8.GetString(decryptedData);
            }
        }
        #endregion


        #region PUBLIC
        internal static string DecryptAutomationPassword()
        {
            string dataFolder = ConfigurationManager.AppSettings["AppServer_Data_Folder"];
            byte[] encryptedData = null;

            try
            {
                // A missing app setting leaves dataFolder null, so Path.Combine throws; that is
                // logged and rethrown like an unreadable file.
                encryptedData = File.ReadAllBytes(Path.Combine(dataFolder, "toad_automation.pwd"));
            }
            catch (Exception)
            {
                log.Error("Could not read Toad Automation user password from '" + dataFolder + "\\" + @"toad_automation.pwd'");
                throw;
            }

            return Decrypt(encryptedData);
        }
        #endregion
    }
}
