/*
 * Updates a stored script connection in two stages that share one CheckScriptConnectionAction.
 * Validate runs that action and returns its Result. DoProcess then reuses the connection and
 * database provider the check action holds: it encrypts the password unless Windows authentication
 * is set, rebuilds the TDP config XML, and saves the XML with its key. Result stays false until
 * that save completes.
 */
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using RALLEREXService.BLL.User;
using ToadBIIdentityService;
using Unity.Attributes;
using RALLEREXService.BLL.Extensions;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Common.RALLEREXProvider;

namespace RALLEREXService.BLL.Artifact
{
    public class UpdateScriptConnectionAction : BaseAction<bool>
    {
        /// <summary>
        /// Holds the connection and provider used by both stages. It is constructed here from the
        /// same DALs, not resolved from the container.
        /// </summary>
        private CheckScriptConnectionAction checkAction;

        private IArtifactDAL ArtifactDal { get; set; }

        [InjectionConstructor]
        public UpdateScriptConnectionAction(IVersionDAL versionDal, ISetting settingDal, IArtifactDAL artifactDal)
        {
            checkAction = new CheckScriptConnectionAction(versionDal, settingDal, artifactDal);
            this.ArtifactDal = artifactDal;
            this.Result = false;
        }

        #region Validate
        /// <summary>
        /// Must be called before Process; the connection is stored only in the check action.
        /// </summary>
        public void InitActionParameters(ScriptConnectionInfo connection)
        {
            this.checkAction.InitActionParameters(connection);
        }

        protected override bool Validate()
        {
            checkAction.Process();
            return checkAction.Result;
        }
        #endregion

        #region DoProcess

        protected override void DoProcess()
        {
            // Encryption runs before the XML is built, so TransferToTDPConfigXML sees the
            // connection with EncryptionPassword and EncryptionKey already set.
            this.EncryptionPassword();
            this.checkAction.connection.TdpConfigXML = this.checkAction.dbProvider.TransferToTDPConfigXML(this.checkAction.connection);
            this.ArtifactDal.UpdateScriptMediator(this.checkAction.connection.ConnectionOwner, this.checkAction.connection.ConnectionID
                , this.checkAction.connection.TdpConfigXML, this.checkAction.connection.EncryptionKey);
            this.Result = true;
        }

        private void EncryptionPassword()
        {
            if (this.checkAction.connection.IsWinAuth.ToBoolean())
                return;

            // EncryptPassword encrypts the password with the RSA public key from the DAL and
            // returns the key string through its out parameter. That key is saved with the XML.
            var public_key = this.ArtifactDal.GetRSAPublicKeyForAutomationPublishing();

            var keyString = string.Empty;
            var encryptionPassword = TDPEncryption.EncryptPassword(public_key, this.checkAction.connection.Password, out keyString);
            this.checkAction.connection.EncryptionPassword = encryptionPassword;
            this.checkAction.connection.EncryptionKey = keyString;
        }
        #endregion
    }
}
