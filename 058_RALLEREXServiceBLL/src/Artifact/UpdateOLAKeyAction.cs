/*
 * Saves a user's authentication key for a view or snapshot artifact, then does follow-up work in
 * the background. Validate adds a check that a snapshot is not refreshing. DoProcess adapts the
 * credentials XML, encrypting the password for certain database types, stores the key through
 * ArifactKeyOperator, and starts a task. Depending on the key id in the credentials, that task
 * either copies a personal key onto other visible views of the same remote database that lack a
 * key, or drops all personal keys when a shared key replaces a non-personal one. Failures in the
 * task are only logged.
 */
using System;
using System.Text;
using System.Reflection;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ToadBIIdentityService;
using System.Net;
using System.Text.RegularExpressions;
using Unity.Attributes;

using log4net;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Common.Exception;
using RALLEREXService.IDAL;
using RALLEREXService.Common.Encryption;

namespace RALLEREXService.BLL.Artifact
{
    public class UpdateOLAKeyAction : BaseArtifactAction<object>
    {
        #region Members
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Request data set by InitActionParameters, and read by both the request thread and the
        /// background task.
        /// </summary>
        private OLAKeyInfo olaKeyInfo = null;

        private ArifactKeyOperator keyArtifact = null;

        /// <summary>
        /// The background task started by DoProcess, paired with the token source whose token it
        /// receives. Both are created together under otherTaskLock.
        /// </summary>
        private Task otherTask = null;
        private object otherTaskLock = new object();
        private CancellationTokenSource tokenSource = null;
        /// <summary>
        /// Shared by all instances and built on first use from the hub public key that the data
        /// layer loads.
        /// </summary>
        private static EncryptionUtils _instance = null;
        #endregion

        #region Constructor
        /// <summary>
        /// constructor
        /// </summary>
        [InjectionConstructor]
        public UpdateOLAKeyAction(IUserContext userContext,IArtifactDAL artifactDal)
            :base(userContext,null,artifactDal)
        {
            this.isNeedCheckManage = false;
        }
        #endregion

        #region Public Function
        public void InitActionParameters(OLAKeyInfo olaKeyInfo)
        {
            base.InitBaseActionParameters(olaKeyInfo.Artifactkey);
            this.olaKeyInfo = olaKeyInfo;
            this.isNeedCheckManage = false;
        }
        #endregion

        #region BaseAction Override Functions
        protected override void SetSupportedTypes()
        {
            // Only views and snapshots can receive a key through this action.
            SupportedTypes = new List<string> { "VIEW", "SNAPSHOT" };
        }

        protected override bool Validate()
        {
            // A false result from the base checks is passed on without the snapshot check.
            if (!base.Validate()) return false;

            // A snapshot that is being refreshed is refused with Forbidden; views skip this check.
            if (this.IsSnapshot && this.IsSnapshotRefreshing)
                throw new RALLEREXException(string.Format("Snapshot '{0}' is refreshing. You cannot manage it until the refresh completes.", this.objectName), HttpStatusCode.Forbidden);

            return true;
        }

        protected override void DoProcess()
        {
            // Kept in a field so that the background task can reuse it when dropping personal
            // keys.
            keyArtifact = new ArifactKeyOperator();
            // Set authentication key   
            keyArtifact.SetUserKey(ArtifactDal, olaKeyInfo.DatabaseName, this.AdaptCredentials(olaKeyInfo.DatabaseName, olaKeyInfo.Credentials));
            // The task starts only after the key is saved. DoProcess returns without waiting, so
            // errors raised in the task never reach the caller.
            this.StartToDoOtherTask();
        }

        private string AdaptCredentials(string databaseName, string credentialsXml)
        {
            string currentDbType = ArtifactUtils.GetDatabaseType(ArtifactDal, databaseName);

            XmlDocument credentialsDoc = new XmlDocument();
            credentialsDoc.LoadXml(credentialsXml);
            XmlNode connectionNode = null;

            // Only for mongodb and hive (hiveserver2), matched without regard to case, is the
            // password in /key/connection AES-encrypted and tagged with the encryption mode and
            // key. Such XML must contain that element with a password attribute, otherwise a
            // NullReferenceException is thrown. Other database types come back unchanged apart
            // from being re-serialised.
            if ((currentDbType.ToLower() == "mongodb") || (currentDbType.ToLower() == "hive (hiveserver2)"))
            {
                connectionNode = credentialsDoc.SelectSingleNode("/key/connection");
                connectionNode.Attributes["password"].Value = GetEncryptionUtils(ArtifactDal).AesEncrypt(connectionNode.Attributes["password"].Value, Encoding.UTF8);

                XmlAttribute passwordEncryptionModeAttri = credentialsDoc.CreateAttribute("passwordEncryption");
                passwordEncryptionModeAttri.Value = "rsaEx-aes_256";
                connectionNode.Attributes.Append(passwordEncryptionModeAttri);

                passwordEncryptionModeAttri = credentialsDoc.CreateAttribute("passwordEncryptionKey");
                passwordEncryptionModeAttri.Value = GetEncryptionUtils(ArtifactDal).PasswordEncryptionKey;
                connectionNode.Attributes.Append(passwordEncryptionModeAttri);
            }

            return credentialsDoc.InnerXml;
        }

        private void StartToDoOtherTask()
        {
            lock (otherTaskLock)
            {
                // Each call creates a new token source and task, replacing any earlier ones, while
                // holding the lock.
                tokenSource = new CancellationTokenSource();
                otherTask = new Task(this.DoOtherTask, tokenSource.Token);
                otherTask.Start();
            }
        }

        private void DoOtherTask()
        {
            try
            {
                // At most one branch runs. A personal key id needs a word before the @, while a
                // shared key id starts with @ right after id=", so the two tests cannot both match
                // the same id.
                if (this.NeedToApplyOtherViews())
                {
                    this.ApplyToAllViews();
                }

                if (this.NeedToRemoveAllPersonalKey())
                {
                    this.RemoveAllPersonalKey(keyArtifact);
                }
            }
            catch (Exception e)
            {
                // The error is logged with the artifact key and swallowed, since no caller is
                // waiting on the task.
                log.Error("Background save authentication key task failed for '" + this.olaKeyInfo.Artifactkey + "'", e);
            }
        }

        private bool NeedToApplyOtherViews()
        {
            // Both conditions are required: the ApplyToOther flag and a personal key id in the
            // credentials.
            if (olaKeyInfo.ApplyToOther && this.IsPersonalKey(olaKeyInfo.Credentials))
                return true;
            else
                return false;
        }



        /// <summary>
        /// "Apply-To-Other-Views: Update all existing shared authentication views on this dashboard which use the same remote table or view."
        /// like:
        //1) Look through all the existing views on this dashboard, get the set{v} of all of the views
        //   that have shared authentication(excluding the authentication executing now).
        //2) Go through each view in {v}, and find all of its underlying views and tables. Remove from {v}
        //   all of the views that do not contain in its underlying set of the same view/table that you
        //   are executing P UT on(this is the remote view/table).
        //3) For each of the remaining(shared authentication) views in {v}, invoke P UT authentication/key/me with the
        //   following information: 1) database name of the remote database of the remote view/table from step #1, 2) view from {v}, 3) object name of the remote view/table, 4) authentication XML fragment from the put authkey/me call in #0, except appending the ID of the new key to the remote view/table of same remote database, remote schema, and then object name, which is the same as for the view in {v}.
        /// </summary>
        private void ApplyToAllViews()
        {
            // The views are collected first, then narrowed to those whose query reaches the key's
            // database and still has objects without a key. A personal key is then stored for each
            // such object.
            List<ApplyToAllViewInfos> allVisibleViews = this.GetAllVisibleViews();
            log.InfoFormat("Apply to other views get all visible views {0}.", allVisibleViews.Count);
            List<ApplyToAllViewInfos> noneSharedKeyViews = this.GetNoneSharedKeyViews(allVisibleViews);
            log.InfoFormat("Apply to other views get none shared key views {0}.", noneSharedKeyViews.Count);
            //设置Key
            ArifactKeyOperator keyArtifact = new ArifactKeyOperator();
            foreach (var view in noneSharedKeyViews)
            {
                // One key is built per unkeyed remote object of the view.
                var olaKeyInfoToSet = this.GetOLAKeyInfos(UserContext.Instance.UserName, view);
                foreach (var item in olaKeyInfoToSet)
                {
                    keyArtifact.SetUserKey(ArtifactDal, item.DatabaseName, item.Credentials);
                }
            }
        }

        private List<ApplyToAllViewInfos> GetAllVisibleViews()
        {
            List<ApplyToAllViewInfos> views = new List<ApplyToAllViewInfos>();
            List<ApplyToAllViewInfos> viewsTmp = new List<ApplyToAllViewInfos>();

            // A null from the data layer becomes an empty list, so callers can iterate without
            // checks.
            viewsTmp = ArtifactDal.GetAllVisibleViews(UserContext.Instance.UserName, this.databaseName, this.objectName);
            if (viewsTmp != null)
                views = viewsTmp;

            return views;
        }

        private List<ApplyToAllViewInfos> GetNoneSharedKeyViews(List<ApplyToAllViewInfos> allVisibleViews)
        {
            List<ApplyToAllViewInfos> result = new List<ApplyToAllViewInfos>();

            ArifactKeyOperator keyArtifact = new ArifactKeyOperator();
            foreach (var view in allVisibleViews)
            {
                // Views without query text cannot be traced to remote objects and are skipped.
                if (!string.IsNullOrEmpty(view.QueryText))
                {
                    // Only objects in the database the key was saved for are kept. After
                    // GetSharedKey runs on them, the objects whose KeyType is still None are the
                    // ones recorded as needing a key.
                    var values = keyArtifact.GetXQueryObjectList(ArtifactDal, view.QueryText).Where(obj => obj.DatabaseName == this.olaKeyInfo.DatabaseName).ToList();
                    if (values.Count > 0)
                    {
                        keyArtifact.GetSharedKey(ArtifactDal, view.DatabaseName, view.ObjectName, values);
                        view.ObjectList = values.Where(obj => obj.KeyType == AuthKeyType.None).ToList();
                        if (view.ObjectList.Count > 0)
                            result.Add(view);
                    }
                }
            }

            return result;
        }

        private List<OLAKeyInfo> GetOLAKeyInfos(string userName, ApplyToAllViewInfos view)
        {
            List<OLAKeyInfo> list = new List<OLAKeyInfo>();
            foreach (var artifactKeyInfo in view.ObjectList)
            {
                OLAKeyInfo keyInfo = new OLAKeyInfo();
                keyInfo.DatabaseName = artifactKeyInfo.DatabaseName;
                // The key belongs to the target view's artifact, not the request's, while the
                // database is the remote object's.
                keyInfo.Artifactkey = view.ArtifactKey;
                keyInfo.Credentials = this.GetCredentials(userName, view.DatabaseName, view.ObjectName, artifactKeyInfo.ObjectName);
                list.Add(keyInfo);
            }
            return list;
        }

        private string GetCredentials(string userName, string dbName, string objName, string remoteObjName)
        {
            //Replace credentials name with user name private name "john@<database_name>.<artifact_name>.<L1.L2.name>"
            string privateName = $"{userName}@{dbName}.{objName}.{remoteObjName}";
            Regex r = new Regex(@"(\w)+@(\w)+.(\w)+.(\w)+(\.(\w)+)*");
            string result = r.Replace(olaKeyInfo.Credentials, privateName);

            log.InfoFormat("Apply to other views key '{0}':'{1}'.", olaKeyInfo.DatabaseName, privateName);

            return result;
        }

        /// <summary>
        /// If apply key type is shared key
        /// </summary>
        private bool IsSharedKey(string hub_config)
        {
            Regex r = new Regex(@"id=\""@(\w)+.(\w)+.(\w)+");
            return r.IsMatch(hub_config);
        }

        /// <summary>
        /// If apply key type is personal key
        /// </summary>
        private bool IsPersonalKey(string hub_config)
        {
            Regex r = new Regex(@"id=\""(\w)+@(\w)+.(\w)+.(\w)+");
            return r.IsMatch(hub_config);
        }

        private bool NeedToRemoveAllPersonalKey()
        {
            // A previous personal key never triggers removal. Otherwise removal happens only when
            // the new credentials carry a shared key id.
            if (olaKeyInfo.OldKeyType == AuthKeyType.PersonalKey)
                return false;

            return this.IsSharedKey(olaKeyInfo.Credentials);
        }

        private void RemoveAllPersonalKey(ArifactKeyOperator artifactKey)
        {
            //从获取的key_id里面截取出用户名
            var databaseName = olaKeyInfo.DatabaseName;
            // Example: for credentials containing id="@db1.sales.t1", the match "@db1.sales."
            // splits into "@db1", "sales" and an empty string. So userName becomes "db1" once the
            // @ is dropped, and remoteObjName becomes "sales".
            Regex r = new Regex(@"@(\w)+.(\w)+.");
            var privateKeys = r.Match(olaKeyInfo.Credentials).Value.Split('.');
            string remoteObjName = privateKeys[1];
            string userName = privateKeys[0].Remove(0, 1);
            artifactKey.DropAllPrivateKeys(this.ArtifactDal, userName, remoteObjName, databaseName);
        }

        private static EncryptionUtils GetEncryptionUtils(IArtifactDAL artifactDal)
        {
            // The encryption helper is loaded once on the first call. Later calls return the same
            // instance even when a different data-access object is passed.
            if (_instance == null)
            {
                var publicKeysEx = artifactDal.LoadHubPublicKey();
                string modulus = publicKeysEx.RsaModulus;
                string exponent = publicKeysEx.RsaExponent;
                _instance = new EncryptionUtils(modulus, exponent);
            }
            return _instance;
        }

        #endregion
    }
}
