/*
 * Builds a list of ArtifactKeyInfo records for the objects returned by an XQuery lookup, fills in
 * their key details, and passes key management calls on to the data layer. GetXQueryObjectList
 * turns IArtifactDAL rows into the list. GetPersonalKey, GetSharedKey and GetRedirectKey then
 * change that same list in place, and each pass reads the HubConfiguration left by the passes
 * before it. Running personal, then shared, then redirect keeps a personal configuration that
 * contains username=" and lets redirect detection see the final value. GetDatabaseType and
 * GetAuthenticationType fill per-database fields, and the Set and Drop methods pass their
 * arguments straight to the matching Hub call.
 */
using System;
using log4net;
using ToadBIIdentityService;
using RALLEREXService.Common;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.Artifact
{
    public class ArifactKeyOperator
    {
        /// <summary>
        /// One logger, named after the declaring type, shared by all instances; only the
        /// all-Unknown check writes to it.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()
            .DeclaringType);

        public ArifactKeyOperator()
        {
        }

        public System.Collections.Generic.List<ArtifactKeyInfo> GetXQueryObjectList(IArtifactDAL artifactDal,
            string xQueryText)
        {
            System.Collections.Generic.List<ArtifactKeyInfo> objectList = new System.Collections.Generic.List<ArtifactKeyInfo>();
            System.Collections.Generic.List<XQueryObjectListEntity> entities =
                artifactDal.GetArtifactXQueryObjectList(xQueryText, null);
            foreach (XQueryObjectListEntity entity in entities)
            {
                // The first all-Unknown row ends the loop and returns the keys gathered so far, so
                // later rows are dropped. For rows [table A, Unknown/Unknown/Unknown, table B],
                // only A is returned.
                if (!CheckValuesForXQueryObjectList(entity))
                {
                    return objectList;
                }

                string objectType = entity.ObjectType;
                // Only rows whose type is table or Unknown, in any letter case, become keys. They
                // start as AuthKeyType.None so that the later key passes can upgrade them.
                if (objectType.Equals("table", StringComparison.OrdinalIgnoreCase) ||
                    objectType.Equals("Unknown", StringComparison.OrdinalIgnoreCase))
                {
                    ArtifactKeyInfo key = new ArtifactKeyInfo
                    {
                        DatabaseName = entity.DatabaseName,
                        ObjectName = entity.ObjectName,
                        ObjectType = objectType,
                        KeyType = AuthKeyType.None
                    };
                    objectList.Add(key);
                }
            }

            return objectList;
        }

        private bool CheckValuesForXQueryObjectList(XQueryObjectListEntity entity)
        {
            string databaseName = entity.DatabaseName;
            string objectName = entity.ObjectName;
            string objectType = entity.ObjectType;
            // Returns false only when all three fields are Unknown. A row with one real value,
            // such as database sales with Unknown name and type, still passes.
            if (Utils.StringEqualsIgnoreCase(databaseName, "Unknown") &&
                Utils.StringEqualsIgnoreCase(objectName, "Unknown") &&
                Utils.StringEqualsIgnoreCase(objectType, "Unknown"))
            {
                log.Error("Find source object return 3 'Unknown' values.");
                return false;
            }

            return true;
        }

        public void
            GetPersonalKey(IArtifactDAL artifactDal, string databaseName, string objectName,
                System.Collections.Generic.List<ArtifactKeyInfo> objectList)
        {
            foreach (ArtifactKeyInfo key in objectList)
            {
                // Only keys with no configuration yet are looked up, so a value set earlier is
                // never overwritten here.
                if (string.IsNullOrEmpty(key.HubConfiguration))
                {
                    string tableKey = UserContext.Instance.UserName + "@" + databaseName + "." + objectName +
                                      "." + key.ObjectName;
                    string hubInfo = artifactDal.GetUserKeysConfig(tableKey, key.DatabaseName);
                    if (!string.IsNullOrEmpty(hubInfo))
                    {
                        key.HubConfiguration = hubInfo;
                        key.KeyType = AuthKeyType.PersonalKey;
                    }
                }
            }
        }

        public void
            GetSharedKey(IArtifactDAL artifactDal, string databaseName, string objectName,
                System.Collections.Generic.List<ArtifactKeyInfo> objectList)
        {
            foreach (ArtifactKeyInfo key in objectList)
            {
                // A shared lookup also runs when the existing configuration lacks username=", so a
                // personal configuration without that marker is replaced by a shared one if one is
                // found.
                if (string.IsNullOrEmpty(key.HubConfiguration) ||
                    key.HubConfiguration.IndexOf("username=\"") == -1)
                {
                    // Same form as the personal key without the user prefix: for the example above
                    // it is "@sales.report.orders".
                    string tableKey = "@" + databaseName + "." + objectName + "." + key.ObjectName;
                    string hubInfo = artifactDal.GetUserKeysConfig(tableKey, key.DatabaseName);
                    if (!string.IsNullOrEmpty(hubInfo))
                    {
                        key.HubConfiguration = hubInfo;
                        key.KeyType = AuthKeyType.SharedKey;
                    }
                }
            }
        }

        public void GetRedirectKey(string databaseName, string objectName,
            System.Collections.Generic.List<ArtifactKeyInfo> objectList)
        {
            foreach (ArtifactKeyInfo key in objectList)
            {
                // A key is marked as a redirect only when it has a configuration with no
                // username=" and with ` redirect_keyid="`, including the leading space.
                // HubConfiguration itself is left unchanged.
                if (!string.IsNullOrEmpty(key.HubConfiguration) &&
                    key.HubConfiguration.IndexOf("username=\"") == -1 &&
                    key.HubConfiguration.IndexOf(" redirect_keyid=\"") > -1)
                {
                    key.IsRedirectKey = true;
                    key.KeyType = AuthKeyType.RedirectKey;
                }
            }
        }

        public void SetUserKey(IArtifactDAL artifactDal, string databaseName, string credentials)
        {
            artifactDal.HubSetUserKey(databaseName, credentials);
        }

        public void DropUserKey(IArtifactDAL artifactDal, string databaseName, string userName)
        {
            artifactDal.HubDropUserKey(databaseName, userName);
        }

        public void DropSharedKey(IArtifactDAL artifactDal, DropSharedKeyInfo dropSharedKeyInfo)
        {
            artifactDal.HubDropSharedKey(dropSharedKeyInfo);
        }

        public void DropAllPrivateKeys(IArtifactDAL artifactDal, string objectDatabaseName,
            string objectName, string keyDatabaseName)
        {
            artifactDal.HubDropAllPrivateKeys(objectDatabaseName, objectName, keyDatabaseName);
        }

        public void GetDatabaseType(IArtifactDAL artifactDal, System.Collections.Generic.List<ArtifactKeyInfo> objectList)
        {
            foreach (ArtifactKeyInfo key in objectList)
            {
                // One lookup per key, so keys sharing a database each trigger their own call.
                key.DatabaseType = ArtifactUtils.GetDatabaseType(artifactDal, key.DatabaseName);
            }
        }

        public void GetAuthenticationType(IArtifactDAL artifactDal,
            System.Collections.Generic.List<ArtifactKeyInfo> objectList)
        {
            foreach (ArtifactKeyInfo key in objectList)
            {
                key.AuthenticationType = ArtifactUtils.GetAuthenticationType(artifactDal, key.DatabaseName);
            }
        }
    }
}
