/*
 * Static helpers shared by the artifact actions. They build and parse artifact keys of the form
 * `database`.`object`, answer lock and manage-right questions, and read the data source type and
 * authentication type out of a database's XML configuration. They also rewrite date escapes in a
 * where clause for push-down and validate request pieces such as tags, sharing settings and
 * schedules. Several validators either return true or throw RALLEREXException carrying an HTTP
 * status, so callers use them as guards. Data access goes through the IArtifactDAL, IUserDAL or
 * IGroupDAL passed in, or one resolved from UnityIocHelper when none is passed.
 */
using log4net;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using RALLEREXService.BLL.Group;
using RALLEREXService.BLL.User;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Setting;
using RALLEREXService.IDAL;
using ToadBIIdentityService;
using RALLEREXService.Entity.Schedule;
using RALLEREXService.Entity.Group;
using RALLEREXService.Entity.User;
using RALLEREXService.Common;
using RALLEREXService.Common.Extensions;

namespace RALLEREXService.BLL.Artifact
{
    internal class ArtifactUtils
    {
        /// <summary>
        /// Wraps both parts in backticks. For example, ("sales", "orders") gives `sales`.`orders`,
        /// the quoted form that ResolveArtifactKey tries first.
        /// </summary>
        internal static string FormatArtifactKey(string databaseName, string objectName)
        {
            return string.Format(CultureInfo.CurrentCulture, "`{0}`.`{1}`", databaseName, objectName);
        }

        /// <summary>
        /// Splits a key in one of three ways. A backtick-quoted key is taken as is, so
        /// `my.db`.`t-1` yields database my.db and object t-1. An unquoted key with one dot is
        /// split at it, so sales.orders yields sales and orders. A key with no dot, or with the dot
        /// in first position, becomes an object name with a null database, and this is allowed only
        /// when needDatabase is false.
        /// </summary>
        internal static void ResolveArtifactKey(string artifactKey, out string objectName, out string databaseName, bool needDatabase = true)
        {
            Match match = Regex.Match(artifactKey, @"`(.*)`\.`(.*)`");
            if (match.Success)
            {
                databaseName = match.Groups[1].Value;
                objectName = match.Groups[2].Value;
                return;
            }

            // Without backticks a second dot leaves the split point ambiguous, so a.b.c is
            // rejected with 400 instead of being split.
            if (CountChar(artifactKey, '.') > 1)
            {
                throw new RALLEREXException(string.Format("Artifact key '{0}' contains more than one dot(.) characters.Please quote it using backticks (`) like: `database_name`.`table_name`.", artifactKey),
                    HttpStatusCode.BadRequest);
            }

            int pointIndex = artifactKey.IndexOf('.');
            // A leading dot gives index 0, so a key like .orders falls into the no-database branch
            // below.
            if (pointIndex > 0)
            {
                databaseName = artifactKey.Substring(0, pointIndex);
                objectName = artifactKey.Substring(pointIndex + 1);
                // Unquoted parts may hold only ASCII letters, digits, $ and _. Anything else, such
                // as a hyphen or a space, needs the backtick form. The * also lets an empty part
                // pass, as in sales. with an empty object name.
                Regex regex = new Regex("^[a-zA-Z0-9$_]*$");
                if (!regex.IsMatch(databaseName) || !regex.IsMatch(objectName))
                {
                    throw new RALLEREXException(string.Format("Artifact key '{0}' contains special characters. Please quote it using backticks (`) like: `database_name`.`table_name`.", artifactKey),
                        HttpStatusCode.BadRequest);
                }
            }
            else
            {
                if (needDatabase)
                {
                    throw new RALLEREXException("The artifact_key must contain database_name.", HttpStatusCode.BadRequest);
                }

                objectName = artifactKey;
                databaseName = null;
            }
        }

        /// <summary>
        /// ResolveArtifactKey uses this count to reject unquoted keys with more than one dot.
        /// </summary>
        internal static int CountChar(string input, char charToCount)
        {
            int count = 0;
            foreach (char c in input)
            {
                if (c == charToCount)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// True only when LockedBy is non-empty and names someone other than the current user.
        /// Names compare case-insensitively, so a lock by USER1 is not a lock against user1.
        /// </summary>
        internal static bool IsLocked(IUserContext userContext, ArtifactEntity artifact)
        {
            if (string.IsNullOrEmpty(artifact.LockedBy))
            {
                return false;
            }

            if (artifact.LockedBy.Equals(userContext.UserName, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True only when LockedBy is set and equals the current user's name ignoring case. For any
        /// one artifact, this and IsLocked are never both true.
        /// </summary>
        internal static bool IsLockedByCurrUser(IUserContext userContext, ArtifactEntity artifact)
        {
            if (artifact.LockedBy != null && artifact.LockedBy.Equals(userContext.UserName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns an empty string when the artifact is unlocked or locked by the caller, so a name
        /// appears only for a lock held by someone else. In that case it looks up the lock holder
        /// and returns that user's FullName.
        /// </summary>
        internal static string GetLockedByUserDisplayName(IUserContext userContext, IUserDAL userDal, ArtifactEntity artifact)
        {
            if (!IsLocked(userContext, artifact))
            {
                return string.Empty;
            }

            UserEntity lockedUser = userDal.GetSingle(artifact.LockedBy);
            return lockedUser.FullName;
        }

        /// <summary>
        /// Loads the artifact through the DAL and applies the string overload to its LockedBy, for
        /// callers that hold only the database and object names.
        /// </summary>
        internal static bool IsLockedByOther(IUserContext userContext, IArtifactDAL artifactDal, string databaseName, string objectName)
        {
            ArtifactEntity artifactEntity = artifactDal.GetSingle(databaseName, objectName);
            return IsLockedByOther(userContext, artifactEntity.LockedBy);
        }

        /// <summary>
        /// The snapshot counts as refreshing only when its stored status is running in any letter
        /// case. Any other status, including none, means not refreshing.
        /// </summary>
        internal static bool IsSnapshotRefreshing(IArtifactDAL artifactDal, string databaseName, string snapshotName)
        {
            string snapshotStatus = artifactDal.GetSnapshotStatus(databaseName, snapshotName);

            return "running".EqualsIgnoreCase(snapshotStatus);
        }

        /// <summary>
        /// Same rule as IsLocked, applied to a bare LockedBy value: empty, or the caller's own name
        /// ignoring case, means not locked by another user.
        /// </summary>
        internal static bool IsLockedByOther(IUserContext userContext, string lockedUser)
        {
            if (string.IsNullOrEmpty(lockedUser))
            {
                return false;
            }

            if (lockedUser.EqualsIgnoreCase(userContext.UserName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A user named root in any casing skips the DAL permission query and may manage every
        /// artifact. Everyone else gets the DAL's answer for that database and object.
        /// </summary>
        internal static bool IsUserCanManage(IUserContext userContext, IArtifactDAL artifactDal, string databaseName, string objectName)
        {
            if (CheckLoginUserIsRootUser(userContext))
            {
                return true;
            }

            return artifactDal.IsUserCanManage(databaseName, objectName);
        }

        internal static bool CheckLoginUserIsRootUser(IUserContext userContext)
        {
            return userContext.UserName.EqualsIgnoreCase("root");
        }

        /// <summary>
        /// Builds a name-to-value map of the artifact's extra properties. A null list from the DAL
        /// gives an empty map rather than null.
        /// </summary>
        internal static AjaxDictionary<string, string> GetExtraProperties(IArtifactDAL artifactDal, string databaseName, string objectName)
        {
            AjaxDictionary<string, string> artifactExtraProperties = new AjaxDictionary<string, string>();
            List<PropertyEntity> propertyEntities = artifactDal.ListExtraProperties(databaseName, objectName);
            if (propertyEntities == null)
            {
                return artifactExtraProperties;
            }

            foreach (PropertyEntity propertyEntity in propertyEntities)
            {
                // The first row read for a name wins, since Add would throw on a repeated key.
                if (!(artifactExtraProperties.ContainsKey(propertyEntity.PropertyName))) // somehow the table contains duplicate property names
                {
                    artifactExtraProperties.Add(propertyEntity.PropertyName, propertyEntity.PropertyValue);
                }
            }

            return artifactExtraProperties;
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Captures everything between the d and the closing brace of an escape like {d '...'}, the
        /// leading space included. The captured text may not contain an opening brace.
        /// </summary>
        private static string REGEX_DATE_LITERAL = @"\{d([^\{]*)\}";
        
        //these providers do not support push down
        //they will lead data incorrect
        private static List<string> UNSUPPORT_PROVIDERS = 
            new List<string>{ "HIVE","OBIEE","FORCE","DYNAMO_DB","SSAS"};

        
        /// <summary>
        /// check supports push down or not
        /// if it's unsupport push down, remove the {d 'xxx'} to 'xxx' only
        /// </summary>
        /// <param name="whereClause"></param>
        /// <param name="providers">all databases driver provider list</param>
        /// <returns></returns>
        public static bool SupportPushDown(ref string whereClause, ICollection<string> providers)
        {
            // A null or empty clause has nothing to rewrite and is reported as push-down capable.
            if (string.IsNullOrEmpty(whereClause))
            {
                return true;
            }
            log.Debug("[SupportPushDown] whereClause: " + whereClause);
            bool isMatch = Regex.IsMatch(whereClause, REGEX_DATE_LITERAL);
            log.Debug("[SupportPushDown] match: " + isMatch);
            // The rewrite runs before the provider check, and the ref parameter keeps it even when
            // false is returned. So "salesdate" < {d '2007-01-29'} comes back as "salesdate" <
            // '2007-01-29' in both cases.
            if(isMatch)
            {
                //# remove the date literal format, eg: "salesdate" < {d '2007-01-29 00:00:00'}
                whereClause = Regex.Replace(whereClause, REGEX_DATE_LITERAL, "$1", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                //# check the database providers
                foreach(var item in providers){
                    log.Debug("[SupportPushDown] check database: "+ item);
                    // Each provider is compared exactly, case included, with UNSUPPORT_PROVIDERS,
                    // and the first hit returns false.
                    if(UNSUPPORT_PROVIDERS.Contains(item))
                    {
                        log.Debug("[SupportPushDown] unsupported database: "+ item);
                        return false;
                    }
                }
            }
            // A clause without any date escape reaches here directly, so the providers are not
            // consulted for it at all.
            return true;
        }

        /// <summary>
        /// gets databases driver provider list 
        /// eg: jdbc.hive
        /// </summary>
        /// <param name="artifactDal"></param>
        /// <param name="databases"></param>
        /// <returns></returns>
        public static ICollection<string> GetDatabaseProviders(IArtifactDAL artifactDal, ICollection<string> databases)
        {
            return artifactDal.GetArtifactDatabaseProviders(databases);
        }

        /// <summary>
        /// Returns false, not an error, for a non-view artifact or empty parameters. For a view
        /// with parameters it returns true only if the text parses as a JSON object, and otherwise
        /// throws 400 naming view_parameters.
        /// </summary>
        public static bool IsValidParametersForView(string objectType, string viewParameters)
        {
            if (!"view".EqualsIgnoreCase(objectType))
            {
                return false;
            }

            if (string.IsNullOrEmpty(viewParameters))
            {
                return false;
            }

            try
            {
                // The parsed object is discarded, because parsing is the whole check.
                JObject.Parse(viewParameters);
            }
            catch (Exception ex) when (ex is Newtonsoft.Json.JsonReaderException || ex is FormatException)
            {
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "The value of request parameter '{0}' is invalid.", "view_parameters"),
                    HttpStatusCode.BadRequest);
            }

            return true;
        }

        /// <summary>
        /// Reads the type attribute of provider/connection under the document root, all in the
        /// datasource namespace. Any failure, such as malformed XML or a missing element or
        /// attribute, is swallowed and yields an empty string.
        /// </summary>
        public static string GetTypeFromConfiguration(string config)
        {
            string type = "";
            try
            {
                XNamespace xmlns = "http://wiki.toadforcloud.com/index.php/Xmlns/datasource";
                type = XDocument.Load(new StringReader(config)).Root.Element(xmlns + "provider").Element(xmlns + "connection").Attribute("type").Value;
            }
            catch (Exception)
            {

            }
            return type;
        }

        /// <summary>
        /// Follows the same path as GetTypeFromConfiguration but reads authentication_type. A
        /// missing attribute also yields an empty string, and parse errors or missing elements are
        /// swallowed the same way.
        /// </summary>
        public static string GetAuthenticationTypeFromConfiguration(string config)
        {
            string authenticationType = "";
            try
            {
                XNamespace xmlns = "http://wiki.toadforcloud.com/index.php/Xmlns/datasource";

                XAttribute at = XDocument.Load(new StringReader(config)).Root.Element(xmlns + "provider").Element(xmlns + "connection").Attribute("authentication_type");
                if (at != null)
                {
                    authenticationType = at.Value;
                }
            }
            catch (Exception)
            {

            }
            return authenticationType;
        }

        /// <summary>
        /// Both this and GetAuthenticationType fetch the configuration through GetDatabaseConfig,
        /// so each leaves UseSpecialUser set on the DAL it was given.
        /// </summary>
        public static string GetDatabaseType(IArtifactDAL artifactDal, string databaseName)
        {
            string config = GetDatabaseConfig(artifactDal, databaseName);
            return GetTypeFromConfiguration(config);
        }

        public static string GetAuthenticationType(IArtifactDAL artifactDal, string databaseName)
        {
            string config = GetDatabaseConfig(artifactDal, databaseName);
            return GetAuthenticationTypeFromConfiguration(config);
        }

        /// <summary>
        /// The flag is set on the DAL object passed in and is not reset here, so the caller's later
        /// queries on that instance run under it too. The returned text is what the two XML readers
        /// above parse.
        /// </summary>
        public static string GetDatabaseConfig(IArtifactDAL artifactDal, string databaseName)
        {
            //use internal user to get the database type
            artifactDal.UseSpecialUser = true;
            return artifactDal.GetDatabaseConfig(databaseName);
        }

        /// <summary>
        /// Throws 403 unless the current user's record has IsAdministrator set. It returns nothing,
        /// so callers use it only as a guard.
        /// </summary>
        public static void OnlyAdministratorCanTransferOwner(IUserContext userContext, IUserDAL userDal)
        {
            bool isAdmin = UserUtils.GetSingle(userDal, userContext.UserName).IsAdministrator;
            if (!isAdmin)
            {
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Only administrator can transfer artifact owner.", userContext.UserName),
                HttpStatusCode.Forbidden);
            }
        }

        /// <summary>
        /// Guard for an owner transfer: an unknown user gives 404 and a disabled one gives 403.
        /// Existence is checked before the enabled flag.
        /// </summary>
        public static void IsNewOwnerExistsAndEnabled(string newOwner, IUserDAL userDal)
        {
            UserEntity user = UserUtils.GetSingle(userDal, newOwner);
            if (user == null)
            {
                throw new RALLEREXException(String.Format(CultureInfo.CurrentCulture, "User '{0}' does not exist.", newOwner),
                    HttpStatusCode.NotFound);
            }
            if (!user.Enabled)
            {
                throw new RALLEREXException(String.Format(CultureInfo.CurrentCulture, "Cannot transfer owner to a disabled user '{0}'. Please enable the user first.", newOwner),
                    HttpStatusCode.Forbidden);
            }
        }

        /// <summary>
        /// Gets whether artifact script is running.
        /// </summary>
        /// <param name="userContext"></param>
        /// <param name="userDal"></param>
        /// <param name="artifactDal"></param>
        /// <param name="artifactKey"></param>
        /// <returns></returns>
        public static bool IsScriptRunning(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal, string artifactKey)
        {
            // Checks the in-process execution registry first, then the state reported by
            // ArtifactScriptExecution. Either one finding a run throws 403, so the method only
            // ever returns false and acts as a guard.
            if (ArtifactExecutionManager.Instance.ArtifactExecutionExists(artifactKey))
            {
                ArtifactExecution existingRuningInfo = ArtifactExecutionManager.Instance[artifactKey];
                if (existingRuningInfo.IsRunning)
                {
                    throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Automation script '{0}' is already running.", existingRuningInfo.DisplayName),
                        HttpStatusCode.Forbidden);
                }
            }

            // Built for this key with the caller's context only to ask IsRunningByOther.
            ArtifactScriptExecution scriptExecution = new ArtifactScriptExecution(userContext, artifactDal, artifactKey, false);
            if (scriptExecution.IsRunningByOther())
            {
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Automation script '{0}' is already running.", scriptExecution.DisplayName),
                    HttpStatusCode.Forbidden);
            }

            return false;
        }

        /// <summary>
        /// Check the artifact tags whether it's ok
        /// </summary>
        /// <param name="tags">the tag list</param>
        /// <returns></returns>
        public static bool CheckArtifactTags(List<string> tags)
        {
            // A null or empty tag list passes without changes.
            if (tags == null || tags.Count == 0)
                return true;

            Dictionary<string, string> unique = new Dictionary<string, string>();
            for (int i = 0; i < tags.Count; i++)
            {
                // Trims each tag in place, so the caller's list holds the trimmed values after the
                // call.
                tags[i] = tags[i].Trim();
                // Duplicates are found on the trimmed, lower-cased form, so "Sales " and "sales"
                // clash.
                string _tag = tags[i].ToLower(CultureInfo.CurrentCulture);
                // The pattern needs 1 to 128 characters other than a line break. So a tag that is
                // empty after trimming, or that holds a newline, fails here as well.
                Match match = Regex.Match(tags[i], "^.{1,128}$", RegexOptions.IgnoreCase);
                if (!match.Success)
                {
                    throw new RALLEREXException("Tag(s) cannot be longer than128 characters.",
                        HttpStatusCode.BadRequest);
                }
                else
                {
                    if (unique.ContainsKey(_tag))
                    {
                        throw new RALLEREXException("The tags for the artifact contain duplicate entries",
                            HttpStatusCode.BadRequest);
                    }
                    else
                    {
                        unique.Add(_tag, _tag);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Replaces the artifact's tags: it clears every stored tag, then adds the given ones in
        /// list order. A null or empty list returns before the clear, so existing tags stay
        /// untouched.
        /// </summary>
        public static void AddArtifactTags(string databaseName, string objectName, List<string> artifactTags)
        {
            if (artifactTags == null || artifactTags.Count == 0)
                return;

            IArtifactDAL artifactDal = UnityIocHelper.DALInstance.GetService<IArtifactDAL>();
            ArtifactTagEntity artifactTagEntity = new ArtifactTagEntity()
            {
                DatabaseName = databaseName,
                ObjectName = objectName,
            };
            artifactDal.ClearArtifactTag(artifactTagEntity);
            foreach (string tag in artifactTags)
            {
                // One entity is reused, with only Tag changing between AddArtifactTag calls.
                artifactTagEntity.Tag = tag;
                artifactDal.AddArtifactTag(artifactTagEntity);
            }
        }

        /// <summary>
        /// Check the sharing attribute value
        /// <br /> if visibility equals to SHARED
        /// <br />  the sharewith cannot be empty
        /// <br /> sharewith user need check the user exists or not
        /// </summary>
        /// <param name="sharing"></param>
        /// <returns></returns>
        public static bool CheckSharedPremission(Sharing sharing)
        {
            // Null sharing passes. Visibility must be exactly PRIVATE, PUBLIC or SHARED in upper
            // case, because the comparisons are ordinal.
            if (sharing == null)
                return true;
            if (sharing.Visibility != "PRIVATE"
                && sharing.Visibility != "PUBLIC"
                && sharing.Visibility != "SHARED")
            {
                throw new RALLEREXException("The value of 'visibility' field of the artifact is invalid",
                    HttpStatusCode.BadRequest);
            }

            // For SHARED, a missing member list is replaced by an empty list on the caller's
            // object, which then passes. Each member's can_manage must be a valid boolean string
            // before the existence and duplicate checks run.
            if (sharing.Visibility == "SHARED")
            {
                if (sharing.SharedWith == null)
                {
                    sharing.SharedWith = new List<SharedMember>();
                }
                foreach (var item in sharing.SharedWith)
                {
                    if (!item.CanManage.IsValidBoolean())
                    {
                        throw new RALLEREXException("The value of 'can_manage' field can only be 'true' or 'false'",
                        HttpStatusCode.BadRequest);
                    }
                }
                CheckSharedWith(sharing);
            }

            // PUBLIC needs its own can_manage value, checked first for presence and then for
            // format. PRIVATE has no further checks.
            if (sharing.Visibility == "PUBLIC")
            {
                if (string.IsNullOrEmpty(sharing.PublicCanManage))
                {
                    throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Required field '{0}' is missing from the artifact object", "can_manage"),
                            HttpStatusCode.BadRequest);

                }
                if (!(sharing.PublicCanManage.IsValidBoolean()))
                {
                    throw new RALLEREXException("The value of 'can_manage' field can only be 'true' or 'false'",
                    HttpStatusCode.BadRequest);
                }
            }

            return true;
        }

        /// <summary>
        /// Re-checks for SHARED and passes any other value. The DALs come from UnityIocHelper only
        /// on first need, so a list of groups alone never fetches the user DAL.
        /// </summary>
        private static bool CheckSharedWith(Sharing sharing)
        {
            if (sharing == null || (!String.Equals(sharing.Visibility, "SHARED", StringComparison.Ordinal)))
                return true;

            Dictionary<string, string> Unique = new Dictionary<string, string>();
            IUserDAL userDAL = null;
            IGroupDAL groupDAL = null;
            foreach (var sharedMember in sharing.SharedWith)
            {
                if (sharedMember.isUser)
                {
                    if (userDAL == null)
                    {
                        userDAL = UnityIocHelper.DALInstance.GetService<IUserDAL>();
                    }

                    if (!UserUtils.CheckExists(userDAL, sharedMember.UserName))
                    {
                        throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "User '{0}' does not exist.", sharedMember.UserName),
                        HttpStatusCode.BadRequest);
                    }

                    // Duplicate users are found by exact, case-sensitive UserName. Existence is
                    // checked first, so an unknown name reports as missing even when it is
                    // repeated.
                    if (Unique.ContainsKey(sharedMember.UserName))
                    {
                        throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Duplicate user('{0}') in 'SharedWith' list", sharedMember.UserName),
                            HttpStatusCode.BadRequest);
                    }
                    else
                    {
                        Unique.Add(sharedMember.UserName, sharedMember.UserName);
                    }
                }
                else
                {
                    // Group members are checked for existence only; repeated group names are not
                    // detected.
                    if (groupDAL == null)
                    {
                        groupDAL = UnityIocHelper.DALInstance.GetService<IGroupDAL>();
                    }

                    if (!GroupUtils.CheckExists(groupDAL, sharedMember.GroupName))
                    {
                        throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Group '{0}' does not exist.", sharedMember.GroupName),
                        HttpStatusCode.BadRequest);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Validates each schedule in list order, and the first problem throws. A null list passes.
        /// </summary>
        public static bool CheckSchedules(List<ArtifactScheduleInfo> scheduleInfos)
        {
            if (scheduleInfos == null)
                return true;

            int number;
            List<int> sequenceList = new List<int>();
            foreach (var scheduleInfo in scheduleInfos)
            {
                if (!Int32.TryParse(scheduleInfo.Sequence, out number))
                {
                    throw new RALLEREXException("The value of request parameter 'sequence' must be positive integer.",
                        HttpStatusCode.BadRequest);
                }
                // Sequences must be unique across the list. A number is recorded only after its
                // schedule passes every check, so the sequences 1, 2, 1 fail on the third entry.
                if (sequenceList.Contains(number))
                {
                    throw new RALLEREXException("The value of request parameter 'sequence' cannot be repeated.",
                        HttpStatusCode.BadRequest);
                }

                if (!IsCorrectTime(scheduleInfo.StartAt, "start_at"))
                {
                    return false;
                }

                // end_at is optional, and the text null counts as absent. When it is present it
                // must be strictly later than start_at, so equal times are rejected.
                if (!IsNullOrEmpty(scheduleInfo.EndAt))
                {
                    if (!IsCorrectTime(scheduleInfo.EndAt, "end_at"))
                    {
                        return false;
                    }
                    else
                    {
                        if (scheduleInfo.EndAt.ToDate(true) <= scheduleInfo.StartAt.ToDate(true))
                        {
                            throw new RALLEREXException("The recurrence pattern is not valid. The end date is smaller than the start date.",
                            HttpStatusCode.BadRequest);
                        }
                    }
                }

                // repeat_time_unit is optional in the same way and, when given, must be one of
                // SupportedRepeatTypes.
                if (!IsNullOrEmpty(scheduleInfo.RepeatTimeUnit))
                {
                    if (!IsCorrectType(scheduleInfo.RepeatTimeUnit))
                    {
                        return false;
                    }
                }
                sequenceList.Add(number);
            }

            return true;
        }

        /// <summary>
        /// Treats the literal text null in any casing as empty, alongside null and empty strings.
        /// </summary>
        private static bool IsNullOrEmpty(string value)
        {
            //json send null string
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }

            if (string.Equals(value, "null", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Throws, naming timeField, when the value does not parse as a DateTime under the current
        /// culture, so it returns only true.
        /// </summary>
        private static bool IsCorrectTime(string value, string timeField = "start_at")
        {
            DateTime datetime;
            if (!DateTime.TryParse(value, out datetime))
            {
                throw new RALLEREXException(String.Format("The value of request parameter '{0}' must be positive datetime.", timeField),
                    HttpStatusCode.Forbidden);
            }

            return true;
        }

        /// <summary>
        /// Units are compared after ToUpperWithCultureInfo, so week and Week both match WEEK.
        /// </summary>
        private static List<string> SupportedRepeatTypes = new List<string> { "DAY", "WEEK", "MONTH", "HOUR", "MINUTE" };
        private static bool IsCorrectType(string value)
        {
            if (!SupportedRepeatTypes.Contains(value.ToUpperWithCultureInfo()))
            {
                throw new RALLEREXException("The value of request parameter 'repeat_time_unit'  must be positive repeat type.",
                    HttpStatusCode.Forbidden);
            }

            return true;
        }

    }
}
