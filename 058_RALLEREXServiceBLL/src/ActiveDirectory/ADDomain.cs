/*
 * Keeps one Active Directory domain's credentials, sync state and cached users and groups, and
 * persists them as JSON files named info, users, groups and schedule in a per-domain folder. The
 * constructors either load an existing folder, create and validate a new domain, or build a
 * lightweight instance from an auth ticket with no folder behind it. StartSync runs DoSync on a
 * background task under a cancellation token. DoSync loads AD users and groups through ADUtils
 * loader tasks, reconciles hub groups, memberships and users through SpecialGroupDal and
 * SpecialUserDal, then rewrites the files. Paging and search methods serve the loaded lists to
 * callers in windows, with static per-ticket counters shared by every instance.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RALLEREXService.Common;
using RALLEREXService.Common.Encryption;
using RALLEREXService.Entity.ActiveDirectory;
using RALLEREXService.Entity.Group;
using RALLEREXService.Entity.User;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Linq;
using RALLEREXService.Entity.Schedule;
using RALLEREXService.BLL.Schedule;
using Unity.Attributes;
using RALLEREXService.IDAL;
using RALLEREXService.Common.Extensions;

namespace RALLEREXService.BLL.ActiveDirectory
{
    public class ADDomain : IDisposable
    {
        /// <summary>
        /// Accepts one or more runs of letters, digits and hyphens joined by single dots, e.g.
        /// "corp.local" or "a" match but "corp..local", "corp." and "corp_local" do not. The
        /// create-new constructor checks the name against it before using it as a folder name.
        /// </summary>
        public const string PATTERN_DOMAIN_NAME = @"^(([a-zA-Z0-9\-]+[\.]?[a-zA-Z0-9\-]+)+|[a-zA-Z0-9\-]+)$";

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Written into the info file by SaveInfoFile; the loading constructor treats an info file
        /// with no version or a lower one (e.g. 1) as stale, skips the users and groups files and
        /// starts a fresh sync.
        /// </summary>
        private static readonly int VERSION = 2; // increase this number every time the json file format changes

        /// <summary>
        /// Static, so shared by every ADDomain instance; keyed by auth ticket and holding a
        /// loaded-row count per ticket. Each accessor locks the dictionary object itself.
        /// </summary>
        private static Dictionary<String, int> dictionaryUser = new Dictionary<String, int>();
        private static Dictionary<String, int> dictionaryGroup = new Dictionary<String, int>();

        /// <summary>
        /// Root of the info, users, groups and schedule files; its last path segment also serves as
        /// Name when domain_name is empty. It stays null in the auth-ticket constructor, so the
        /// file-path properties cannot be used there.
        /// </summary>
        private string domainFolder;
        /// <summary>
        /// StartSync replaces syncTask and tokenSource together under SyncStateLock; DoSync,
        /// SyncUsers and SyncGroups poll this token at their checkpoints.
        /// </summary>
        private Task syncTask;
        private CancellationTokenSource tokenSource;
        /// <summary>
        /// Loader tasks returned by ADUtils that fill AdUserList and AdGroupList in the background;
        /// the Wait methods block on them and the paging methods read their status.
        /// </summary>
        private Task addUserTask;
        private Task addGroupTask;
        /// <summary>
        /// Cursors for the flag-based paging overloads: the next start index, advanced by up to 100
        /// per call and reset to 0 by the Populate methods and by the InitCache methods on page 1.
        /// </summary>
        private int cacheADUserDataCount;
        private int cacheADGroupDataCount;
        private List<ADUser> adUserList;
        private List<ADGroup> adGroupList;
        /// <summary>
        /// Holds the password only in its SimpleAES-encrypted form; all reads and writes go through
        /// UserKey.
        /// </summary>
        private string _userKey;

        /// <summary>
        /// Threshold used by the Clean methods: any ticket whose count reaches 10000 or more is
        /// dropped.
        /// </summary>
        private const int G_MAX_LOADED_COUNT = 10000; // load all AD user or group row count once lazy load, the flag G_MAX_LOADED_COUNT for clean user or group cache when the record count more than 1w

        /// <summary>
        /// Each access reads DataAccess.SpecialUserDAL rather than a field, so whatever DataAccess
        /// holds at the time is used.
        /// </summary>
        public IUserDAL SpecialUserDal { get { return DataAccess.SpecialUserDAL; } }

        public IGroupDAL SpecialGroupDal { get { return DataAccess.SpecialGroupDAL; } }

        /// <summary>
        /// Decrypts on every read and encrypts on every write, so callers get the plaintext
        /// password while the field keeps ciphertext.
        /// </summary>
        private string UserKey
        {
            get { return SimpleAES.SimpleAesDecrypt(_userKey); }
            set { _userKey = SimpleAES.SimpleAesEncrypt(value); }
        }

        /// <summary>
        /// Each of the four file locks serializes writes of one file; only Dispose takes more than
        /// one, in Info, Users, Groups, Schedule order, before deleting the folder.
        /// </summary>
        private object InfoFileLock = new object();
        private object UsersFileLock = new object();
        private object GroupsFileLock = new object();
        private object ScheduleFileLock = new object();
        /// <summary>
        /// SyncLock keeps DoSync bodies from overlapping; SyncStateLock guards the
        /// check-and-replace of syncTask and tokenSource.
        /// </summary>
        private object SyncLock = new object();
        private object SyncStateLock = new object();
        /// <summary>
        /// UsersMap is keyed by HubUserName and GroupsMap by GroupId; both are filled from the
        /// files, seeded from the AD lists, or replaced wholesale by a completed sync.
        /// </summary>
        private Dictionary<string, ADUser> UsersMap = new Dictionary<string, ADUser>();
        private Dictionary<string, ADGroup> GroupsMap = new Dictionary<string, ADGroup>();
        /// <summary>
        /// Held by the Populate methods so that two callers cannot both start a loader task.
        /// </summary>
        private object ADUsersLock = new object();
        private object ADGroupsLock = new object();
        /// <summary>
        /// Set only through the Name setter by the auth-ticket constructor; while empty, Name falls
        /// back to the folder name.
        /// </summary>
        private string domain_name = string.Empty;

        #region Constructor

        /// <summary>
        /// Initializes the locks and maps the same way as the other constructors but sets no
        /// folder, credentials or schedule.
        /// </summary>
        public ADDomain()
        {
            InfoFileLock = new object();
            UsersFileLock = new object();
            GroupsFileLock = new object();
            ScheduleFileLock = new object();
            SyncLock = new object();
            SyncStateLock = new object();
            UsersMap = new Dictionary<string, ADUser>();
            GroupsMap = new Dictionary<string, ADGroup>();
            ADUsersLock = new object();
            ADGroupsLock = new object();
            domain_name = string.Empty;
        }

        /// <summary>
        /// constructor for unit test.
        /// </summary>
        /// <param name="specialUserDAL"></param>
        /// <param name="specialGroupDAL"></param>
        [InjectionConstructor]
        public ADDomain(IUserDAL specialUserDAL, IGroupDAL specialGroupDAL)
        {
        }
        /// <summary>
        /// constructor used to load from existing data
        /// </summary>
        /// <param name="domainFolder"></param>
        public ADDomain(string domainFolder)
        {
            // Loads a previously created domain from its folder. The info file must exist, because
            // File.Open with FileMode.Open throws when it is missing and that exception escapes
            // the constructor.
            InfoFileLock = new object();
            UsersFileLock = new object();
            GroupsFileLock = new object();
            ScheduleFileLock = new object();
            SyncLock = new object();
            SyncStateLock = new object();
            UsersMap = new Dictionary<string, ADUser>();
            GroupsMap = new Dictionary<string, ADGroup>();
            ADUsersLock = new object();
            ADGroupsLock = new object();
            domain_name = string.Empty;

            // Must be set before any file is opened, because InfoFile, UsersFile, GroupsFile and
            // ScheduleFile all combine this folder.
            this.domainFolder = domainFolder;

            string hostAddress = null;

            bool FileIsBad = false;

            using (FileStream fs = File.Open(InfoFile, FileMode.Open))
            using (StreamReader sr = new StreamReader(fs))
            using (JsonReader reader = new JsonTextReader(sr))
            {
                JObject jsonObj = (JObject)JObject.ReadFrom(reader);

                this.Username = (string)jsonObj["domain_username"];
                Username = (string)jsonObj["domain_username"];
                string encryptedKey = (string)jsonObj["domain_password"];
                // Decrypts with the same secondary string that SaveInfoFile passes to
                // DPAPI.Encrypt; the plaintext is then stored back in encrypted form through
                // UserKey.
                this.UserKey = DPAPI.Decrypt(encryptedKey, "TICADSERVICE_SECRET", out hostAddress);
                // Enum.Parse throws on a status name that is not a SyncStatus member, and unlike
                // the users and groups loading this read has no catch.
                this.Status = (SyncStatus)Enum.Parse(typeof(SyncStatus), (string)jsonObj["status"]);
                this.StatusMessage = (string)jsonObj["status_message"];
                this.LastSuccessfulSync = (DateTime)jsonObj["last_successful_sync"];
                this.LastFailedSync = (DateTime)jsonObj["last_failed_sync"];
                this.LastErrorMessage = (string)jsonObj["last_error_message"];
                // Example: a file written with version 1 sets FileIsBad, so the users and groups
                // files below are not read and StartSync runs at the end of the constructor.
                if (jsonObj["version"] == null || (int)jsonObj["version"] < VERSION)
                {
                    FileIsBad = true;
                }
            }

            // The schedule file is optional; SaveScheduleFile deletes it when there are no
            // schedules, and then an empty ArtifactSchedule is built here.
            if (File.Exists(ScheduleFile))
            {
                using (FileStream fs = File.Open(ScheduleFile, FileMode.Open))
                using (StreamReader sr = new StreamReader(fs))
                {
                    var artifactScheduleInfo = JsonConvert.DeserializeObject<ArtifactScheduleInfo>(sr.ReadToEnd());
                    // The file holds a single schedule entry (SaveScheduleFile writes only the
                    // first), so it is wrapped in a one-element list for the factory.
                    Schedule = RALLEREXScheduleFactory.CreateScheduleModel(new List<ArtifactScheduleInfo> { artifactScheduleInfo }, ScheduleType.DOMAIN_SYNC, false);
                }
            }
            else
            {
                Schedule = new ArtifactSchedule();
            }

            // Reads the users file written by SaveUsersFile and reverses its Base64 encoding of
            // the text fields.
            if (!FileIsBad && File.Exists(UsersFile))
            {
                try
                {
                    using (FileStream fs = File.Open(UsersFile, FileMode.Open))
                    using (StreamReader sr = new StreamReader(fs))
                    using (var reader = new JsonTextReader(sr))
                    {
                        var serializer = new JsonSerializer();
                        Dictionary<string, ADUser> users = (Dictionary<string, ADUser>)serializer.Deserialize(reader, typeof(Dictionary<string, ADUser>));
                        if (users == null)
                        {
                            throw new ApplicationException("Could not deserialize json data");
                        }

                        UsersMap = users;
                    }

                    // ADUserName, FullName and HubUserName are decoded unconditionally;
                    // EmailAddress only when non-empty, matching SaveUsersFile, which leaves an
                    // empty email unencoded. Invalid Base64 throws into the catch below.
                    foreach (string key in UsersMap.Keys)
                    {
                        ADUser user = UsersMap[key];
                        user.ADUserName = Encoding.UTF8.GetString(Convert.FromBase64String(user.ADUserName));
                        user.FullName = Encoding.UTF8.GetString(Convert.FromBase64String(user.FullName));
                        if(!string.IsNullOrEmpty(user.EmailAddress))
                        {
                            user.EmailAddress = Encoding.UTF8.GetString(Convert.FromBase64String(user.EmailAddress));
                        }
                        user.HubUserName = Encoding.UTF8.GetString(Convert.FromBase64String(user.HubUserName));
                    }
                }
                catch (Exception ex)
                {
                    // Any failure (bad JSON, a null result, bad Base64) is logged, marks the data
                    // bad and deletes the file so that the next load does not fail on it again;
                    // the sync started below rebuilds it. A failed delete is only logged.
                    log.Error("Failed to load domain users file '" + UsersFile + "'", ex);
                    FileIsBad = true;
                    try
                    {
                        File.Delete(UsersFile);
                    }
                    catch (Exception ex2)
                    {
                        log.Error("Failed to delete domain users file '" + UsersFile + "'", ex2);
                    }
                }
            }

            // Skipped when the info version was stale or the users file failed, so that a bad
            // users file also leaves the groups unread. Description and Notes are decoded
            // unconditionally here, and EmailAddress only when non-empty.
            if (!FileIsBad && File.Exists(GroupsFile))
            {
                try
                {
                    using (FileStream fs = File.Open(GroupsFile, FileMode.Open))
                    using (StreamReader sr = new StreamReader(fs))
                    using (var reader = new JsonTextReader(sr))
                    {
                        var serializer = new JsonSerializer();
                        Dictionary<string, ADGroup> groups = (Dictionary<string, ADGroup>)serializer.Deserialize(reader, typeof(Dictionary<string, ADGroup>));
                        if (groups == null)
                        {
                            throw new ApplicationException("Could not deserialize json data");
                        }

                        GroupsMap = groups;
                    }

                    foreach (string key in GroupsMap.Keys)
                    {
                        ADGroup group = GroupsMap[key];
                        group.GroupId = Encoding.UTF8.GetString(Convert.FromBase64String(group.GroupId));
                        group.GroupName = Encoding.UTF8.GetString(Convert.FromBase64String(group.GroupName));
                        if(!string.IsNullOrEmpty(group.EmailAddress))
                        {
                            group.EmailAddress = Encoding.UTF8.GetString(Convert.FromBase64String(group.EmailAddress));
                        }
                        group.Description = Encoding.UTF8.GetString(Convert.FromBase64String(group.Description));
                        group.Notes = Encoding.UTF8.GetString(Convert.FromBase64String(group.Notes));
                    }
                }
                catch (Exception ex)
                {
                    log.Error("Failed to load domain groups file '" + GroupsFile + "'", ex);
                    FileIsBad = true;
                    try
                    {
                        File.Delete(GroupsFile);
                    }
                    catch (Exception ex2)
                    {
                        log.Error("Failed to delete domain groups file '" + GroupsFile + "'", ex2);
                    }
                }
            }

            // A sync starts here only when the cached data was stale or unreadable; otherwise the
            // loaded maps are served until the schedule triggers a sync.
            if (FileIsBad)
            {
                StartSync();
            }

            // Registers the loaded schedule after all state is in place.
            ADDomainManager.StartSchedule(this);
        }

        /// <summary>
        /// create a new LDAPDomain
        /// </summary>
        /// <param name="domainName"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        public ADDomain(string domainName, string username, string password, ArtifactSchedule schedule)
        {
            // Creates a new domain. Example: "corp.local" passes the pattern and becomes the
            // folder BaseFolder\corp.local, whose last segment Name then returns.
            if (Regex.IsMatch(domainName, PATTERN_DOMAIN_NAME))
            {
                this.domainFolder = Path.Combine(ADDomainManager.BaseFolder, domainName);
                this.Username = username;
                UserKey = password;
                this.Schedule = schedule;
                // The description is derived from the schedule itself, so it is recomputed
                // whenever a schedule is assigned (see UpdateCredential).
                Schedule.Description = RALLEREXScheduleFactory.GetDescription(schedule, ScheduleType.DOMAIN_SYNC);

                // create an empty directory for the domain data
                Directory.CreateDirectory(this.domainFolder);
                // The folder must exist before these writes, and the info file is written first so
                // that the loading constructor can read this domain even if the first sync never
                // completes.
                SaveInfoFile();
                SaveScheduleFile();

                // The schedule is registered before the first sync starts, so a scheduled run
                // during that sync meets StartSync's running-task check.
                ADDomainManager.StartSchedule(this);

                // initiate the sync
                StartSync();
            }
            else
            {
                // Thrown before any folder or file is created.
                throw new Exception("Domain name can contain only alphabetical characters (A-Z), numeric characters (0-9), the minus sign (-), and the period (.)");
            }
        }

        /// <summary>
        /// Builds an in-memory instance from an auth ticket: no folder, no files, no schedule and
        /// no sync task. Name comes from domain_name, and Status starts as INPROGRESS even though
        /// nothing is running.
        /// </summary>
        public ADDomain(string domainName, string username, string password, string authTicket)
        {
            Name = domainName;
            Username = username;
            UserKey = password;
            AuthTicket = authTicket;
            Status = SyncStatus.INPROGRESS;
        }
        #endregion

        #region File I/O methods

        /// <summary>
        /// Overwrites the info file with File.Create, which truncates it. The password is encrypted
        /// with DPAPI user protection and the same secondary string the loading constructor
        /// decrypts with. Dates are written in UTC, and VERSION is stamped so that the next load
        /// keeps the cached users and groups.
        /// </summary>
        private void SaveInfoFile()
        {
            lock (InfoFileLock)
            {
                FileStream fs = null;
                StreamWriter sw = null;
                try
                {
                    fs = File.Create(InfoFile);
                    sw = new StreamWriter(fs);

                    string encryptedKey = DPAPI.Encrypt(DPAPI.KeyType.UserProtected, UserKey, "TICADSERVICE_SECRET");
                    JObject jsonObj = JObject.FromObject(new
                    {
                        domain_username = Username,
                        domain_password = encryptedKey,
                        status = Status.ToString(),
                        status_message = StatusMessage,
                        last_successful_sync = LastSuccessfulSync.ToUniversalTime().ToUTCString(),
                        last_failed_sync = LastFailedSync.ToUniversalTime().ToUTCString(),
                        last_error_message = LastErrorMessage,
                        version = VERSION
                    });
                    sw.Write(jsonObj.ToString());

                    sw.Close();
                }
                finally
                {
                    if (fs != null) fs.Close();
                    if (sw != null) sw.Close();
                }
            }
        }

        /// <summary>
        /// With no schedules the file is removed and nothing is written; the loading constructor
        /// then falls back to an empty ArtifactSchedule.
        /// </summary>
        private void SaveScheduleFile()
        {
            if (Schedule.Schedules.Count == 0)
            {
                if (File.Exists(ScheduleFile))
                {
                    File.Delete(ScheduleFile);
                }
                return;
            }

            lock (ScheduleFileLock)
            {
                FileStream fs = null;
                StreamWriter sw = null;
                try
                {
                    fs = File.Create(ScheduleFile);
                    sw = new StreamWriter(fs);

                    // Only the first schedule entry is persisted; further entries in
                    // Schedule.Schedules are not written.
                    var schedInfo = Schedule.Schedules.ElementAt(0);
                    JObject jsonObj = JObject.FromObject(new
                    {
                        sequence = schedInfo.Sequence,
                        start_at = schedInfo.StartAt,
                        repeat_quantity = schedInfo.RepeatQuantity,
                        repeat_time_unit = schedInfo.RepeatTimeUnit
                    });

                    sw.Write(jsonObj.ToString());

                    sw.Close();
                }
                finally
                {
                    if (fs != null) fs.Close();
                    if (sw != null) sw.Close();
                }
            }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// The name of the domain
        /// </summary>
        public string Name
        {
            // Example: a folder ending in "corp.local" gives "corp.local"; an explicitly set
            // domain_name takes priority.
            get
            {
                if (string.IsNullOrEmpty(domain_name))
                {
                    return Path.GetFileName(domainFolder);
                }
                else
                {
                    return domain_name;
                }
            }
            protected set => domain_name = value;
        }

        /// <summary>
        /// Strips the "DSGV1-" prefix, e.g. "DSGV1-corp.local" becomes "corp.local".
        /// GetGroupMembers uses this, and the Populate methods repeat the same stripping on Name.
        /// </summary>
        public string DomainName
        {
            get
            {
                string name = this.Name;

                if (name.StartsWith("DSGV1-"))
                {
                    return name.Substring("DSGV1-".Length);
                }
                else
                {
                    return name;
                }
            }
        }
        protected string InfoFile => Path.Combine(domainFolder, "info");
        protected string UsersFile => Path.Combine(domainFolder, "users");
        protected string GroupsFile => Path.Combine(domainFolder, "groups");
        protected string ScheduleFile => Path.Combine(domainFolder, "schedule");

        /// <summary>
        /// This is a dictionary of username (as the key) and ADUser (as the value)
        /// </summary>
        public ICollection<ADUser> UserList
        {
            // While the map is still empty and a sync is in progress, this blocks until syncTask
            // finishes, so that the first sync's data is returned instead of an empty set. An
            // exception from Wait is logged, not rethrown, and the map's live Values collection is
            // returned.
            get
            {
                if (UsersMap.Count == 0 && Status == SyncStatus.INPROGRESS)
                {
                    try
                    {
                        this.syncTask.Wait();
                    }
                    catch (Exception ex)
                    {
                        log.Error("Wait() threw an exception", ex);
                    }
                }
                return UsersMap.Values;
            }
        }

        /// <summary>
        /// This is a dictionary of username (as the key) and ADGroup (as the value)
        /// </summary>
        public ICollection<ADGroup> GroupList
        {
            get
            {
                // Same wait-then-return rule as UserList, applied to GroupsMap.
                if (GroupsMap.Count == 0 && Status == SyncStatus.INPROGRESS)
                {
                    try
                    {
                        this.syncTask.Wait();
                    }
                    catch (Exception ex)
                    {
                        log.Error("Wait() threw an exception", ex);
                    }
                }
                return GroupsMap.Values;
            }
        }

        /// <summary>
        /// The username the domain was added with
        /// </summary>
        public string Username { get; protected set; }

        /// <summary>
        /// The windows authentication ticket generated after login with a Windows username and password
        /// </summary>
        public string AuthTicket { get; set; }

        /// <summary>
        /// The current sync status of the domain
        /// </summary>
        public SyncStatus Status { get; protected set; }

        /// <summary>
        /// cached ad directory users list
        /// </summary>
        public List<ADUser> AdUserList
        {
            // Created on first access; the loader task fills it in the background, and Dispose
            // nulls the field, so the next access creates a fresh empty list.
            get
            {
                if (null == adUserList)
                    adUserList = new List<ADUser>();
                return adUserList;
            }
            set { adUserList = value; }
        }

        /// <summary>
        /// cached ad directory group list
        /// </summary>
        public List<ADGroup> AdGroupList
        {
            get
            {
                if (null == adGroupList)
                    adGroupList = new List<ADGroup>();
                return adGroupList;
            }
            set { adGroupList = value; }
        }

        /// <summary>
        /// Description of the current status
        /// </summary>
        public string StatusMessage { get; protected set; }

        /// <summary>
        /// Fixed text that DoSync shows while it waits for the AD loader tasks.
        /// </summary>
        public string SynchingStatusMessage
        {
            get
            {
                return "Synching users and groups...";
            }
        }

        /// <summary>
        /// The date and time of the last successful synchronization
        /// </summary>
        public DateTime LastSuccessfulSync { get; protected set; }

        /// <summary>
        /// The date and time of the last failed synchronization
        /// </summary>
        public DateTime LastFailedSync { get; protected set; }

        /// <summary>
        /// Description of the last error
        /// </summary>
        public string LastErrorMessage { get; protected set; }

        /// <summary>
        /// Sync schedule of the domain
        /// </summary>
        public ArtifactSchedule Schedule { get; protected set; }
        #endregion

        #region Public methods

        /// <summary>
        /// Initiate domain user/group information sync
        /// </summary>
        public void StartSync()
        {
            // The check and the start happen under one lock, so concurrent callers cannot start
            // two tasks. Only a WaitingToRun or Running task blocks a restart; a finished, faulted
            // or cancelled one is replaced.
            lock (SyncStateLock)
            {
                // if sync task is already running, do nothing
                if ((this.syncTask != null) && ((this.syncTask.Status == TaskStatus.WaitingToRun) || (this.syncTask.Status == TaskStatus.Running)))
                    return;

                // Status is set before the task starts, so UserList and GroupList see INPROGRESS
                // at once and wait instead of returning an empty map.
                Status = SyncStatus.INPROGRESS;
                StatusMessage = string.Empty;
                // A fresh token source per run means that an earlier CancelSync does not cancel
                // the new task.
                this.tokenSource = new CancellationTokenSource();
                this.syncTask = new Task(new Action(DoSync), this.tokenSource.Token);
                this.syncTask.Start();
            }
        }

        /// <summary>
        /// Cancels the sync task
        /// </summary>
        public void CancelSync()
        {
            // Only requests cancellation; DoSync stops at its next ThrowIfCancellationRequested
            // checkpoint. Before the first StartSync the token source is null and nothing happens.
            lock (SyncStateLock)
            {
                if (this.tokenSource != null)
                {
                    this.tokenSource.Cancel();
                }
            }
        }

        /// <summary>
        /// Reconciles hub users against the AD list and returns a map keyed by HubUserName (first
        /// entry wins on duplicates) that DoSync stores as UsersMap. A hub user belongs to this
        /// domain when its WinDomain equals Name ignoring case, or, for Windows-auth users, when
        /// that WinDomain resolves to Name. Example: WinDomain "CORP" resolving to
        /// "corp.example.com" with Name "corp.example.com" counts as a match.
        /// </summary>
        private Dictionary<string, ADUser> SyncUsers(List<ADUser> allUsers, List<UserEntity> hubUsers)
        {
            log.Info("Syncing users for domain '" + Name + "'");
            Dictionary<string, ADUser> allADUsersMap = new Dictionary<string, ADUser>();
            foreach (ADUser user in allUsers)
            {
                if (!allADUsersMap.ContainsKey(user.HubUserName))
                    allADUsersMap.Add(user.HubUserName, user);
            }

            Dictionary<string, string> domainMap = new Dictionary<string, string>();
            foreach (UserEntity hubUser in hubUsers)
            {
                bool bIsADUser = string.Equals(hubUser.WinDomain, Name, StringComparison.OrdinalIgnoreCase);
                if (!bIsADUser && hubUser.IsWinAuth)
                {
                    // Each distinct WinDomain is resolved once per call and cached in domainMap;
                    // if resolution throws, the raw WinDomain is cached instead and is then
                    // compared as is.
                    if (!domainMap.ContainsKey(hubUser.WinDomain))
                    {
                        try
                        {
                            domainMap.Add(hubUser.WinDomain, ADUtils.GetFullDomainName(hubUser.WinDomain, Username, UserKey));
                        }
                        catch
                        {
                            domainMap.Add(hubUser.WinDomain, hubUser.WinDomain);
                        }
                    }

                    bIsADUser = string.Equals(domainMap[hubUser.WinDomain], Name, StringComparison.OrdinalIgnoreCase);
                }

                if (bIsADUser)
                {
                    // When the AD user exists, the hub name and email are overwritten from AD when
                    // they differ, and an enabled hub user is disabled when AD has it disabled;
                    // this step never re-enables a user. When the AD user is missing, the hub user
                    // is deleted if IsUserActive reports it inactive and disabled otherwise.
                    if (allADUsersMap.ContainsKey(hubUser.UserName))
                    {
                        ADUser adUser = allADUsersMap[hubUser.UserName];
                        if (adUser.FullName != hubUser.FullName || adUser.EmailAddress != hubUser.Email)
                        {
                            log.Info("Updating details for hub user '" + hubUser.UserName + "' from domain '" + Name + "'");
                            // Only UserName, FullName and Email are set on the entity passed to
                            // Update.
                            SpecialUserDal.Update(new UserEntity { UserName = hubUser.UserName, FullName = adUser.FullName, Email = adUser.EmailAddress });
                        }

                        if (hubUser.Enabled && !adUser.Enabled)
                        {
                            // disable user
                            try
                            {
                                log.Info("Disabling hub user '" + hubUser.UserName + "' from domain '" + Name + "'");
                                SpecialUserDal.DisableUser(hubUser.UserName);
                            }
                            catch (Exception ex)
                            {
                                log.Error("Error disabling hub user '" + hubUser.UserName + "' from domain '" + Name + "'", ex);
                            }
                        }
                    }
                    else
                    {
                        // delete if user doesn't exist in AD
                        if (!SpecialUserDal.IsUserActive(hubUser.UserName))
                        {
                            //Delete inactive user
                            try
                            {
                                log.Info("AD user '" + hubUser.UserName + "' not found. Deleting inactive hub user '" + hubUser.UserName + "' from domain '" + Name + "'");
                                SpecialUserDal.DeleteUser(hubUser.UserName);
                            }
                            catch (Exception ex)
                            {
                                log.Error("Error deleting inactive hub user '" + hubUser.UserName + "' from domain '" + Name + "'", ex);
                            }
                        }
                        else
                        {
                            // disable user
                            try
                            {
                                log.Info("AD user '" + hubUser.UserName + "' not found. Disabling active hub user '" + hubUser.UserName + "' from domain '" + Name + "'");
                                SpecialUserDal.DisableUser(hubUser.UserName);
                            }
                            catch (Exception ex)
                            {
                                log.Error("Error disabling hub user '" + hubUser.UserName + "' from domain '" + Name + "'", ex);
                            }
                        }
                    }
                }

                // Checked after each hub user, so a cancellation leaves the changes already made
                // in place; DoSync catches the exception and records CANCELLED.
                this.tokenSource.Token.ThrowIfCancellationRequested();
            }

            return allADUsersMap;
        }

        /// <summary>
        /// Reconciles hub groups against the AD groups, keyed by GroupId (first wins), and returns
        /// the map DoSync stores as GroupsMap. Hub users are indexed by UserName with Add, so a
        /// duplicate UserName in hubUsers throws and DoSync records the sync as failed.
        /// </summary>
        private Dictionary<string, ADGroup> SyncGroups(List<ADGroup> groups, List<UserEntity> hubUsers)
        {
            log.Info("Syncing groups for domain '" + Name + "'");
            Dictionary<string, ADGroup> allADGroupsMap = new Dictionary<string, ADGroup>();
            foreach (ADGroup group in groups)
            {
                if (!allADGroupsMap.ContainsKey(group.GroupId))
                    allADGroupsMap.Add(group.GroupId, group);
            }

            Dictionary<string, UserEntity> allHubUsersMap = new Dictionary<string, UserEntity>();
            foreach (UserEntity hubUser in hubUsers)
            {
                allHubUsersMap.Add(hubUser.UserName, hubUser);
            }

            Dictionary<string, string> domainMap = new Dictionary<string, string>();
            foreach (GroupBase hubGroup in SpecialGroupDal.ListGroups())
            {
                bool bIsADGroup = string.Equals(hubGroup.WinDomain, Name, StringComparison.OrdinalIgnoreCase);
                // Hub groups with a blank WinDomain are not resolved and belong to this domain
                // only when that value equals Name; resolved names are cached per call, with the
                // raw value cached on failure.
                if (!bIsADGroup && !string.IsNullOrWhiteSpace(hubGroup.WinDomain))
                {
                    if (!domainMap.ContainsKey(hubGroup.WinDomain))
                    {
                        try
                        {
                            domainMap.Add(hubGroup.WinDomain, ADUtils.GetFullDomainName(hubGroup.WinDomain, Username, UserKey));
                        }
                        catch
                        {
                            domainMap.Add(hubGroup.WinDomain, hubGroup.WinDomain);
                        }
                    }

                    bIsADGroup = string.Equals(domainMap[hubGroup.WinDomain], Name, StringComparison.OrdinalIgnoreCase);
                }

                if (bIsADGroup)
                {
                    // The hub group's GroupName is looked up among the AD GroupId keys. When any
                    // of the four compared fields differ, the group is rewritten with the email,
                    // description and notes from AD.
                    if (allADGroupsMap.ContainsKey(hubGroup.GroupName))
                    {
                        ADGroup adGroup = allADGroupsMap[hubGroup.GroupName];
                        if (adGroup.GroupName != hubGroup.FullName
                            || adGroup.EmailAddress != hubGroup.Email
                            || adGroup.Description != hubGroup.Description
                            || adGroup.Notes != hubGroup.Notes)
                        {
                            log.Info("Updating details for hub group '" + hubGroup.GroupName + "' from domain '" + Name + "'");
                            SpecialGroupDal.CreateOrUpdate(new GroupEntity { GroupName = hubGroup.GroupName, FullName = hubGroup.GroupName, Email = adGroup.EmailAddress, Description = adGroup.Description, Notes = adGroup.Notes });
                        }

                        // process members
                        SyncGroupMembers(adGroup, hubGroup, allHubUsersMap);
                    }
                    else
                    {
                        log.Info("Deleting hub group '" + hubGroup.GroupName + "' from domain '" + Name + "'");// groupname == cn == commonname
                        // A hub group of this domain with no AD counterpart is deleted.
                        SpecialGroupDal.Delete(hubGroup.GroupName);
                    }
                }

                // Checked after each hub group; SyncGroupMembers for groups already processed
                // stays applied.
                this.tokenSource.Token.ThrowIfCancellationRequested();
            }

            return allADGroupsMap;
        }

        /// <summary>
        /// Adds one AD member to a hub group. An existing hub user is added only when it is a
        /// Windows-auth user, so a local account with the same name is left out. A missing user is
        /// created as an enabled user of this domain and then added. The outer catch logs any
        /// failure, so one bad member does not stop the rest of the group.
        /// </summary>
        private void AddToHubGroup(ADUser adu, GroupBase hubGroup, Dictionary<string, UserEntity> allHubUsersMap)
        {
            try
            {
                if (allHubUsersMap.ContainsKey(adu.HubUserName))
                {
                    UserEntity hubUser = allHubUsersMap[adu.HubUserName];
                    // check if the user is a Windows Domain User before adding to the group
                    if (hubUser.IsWinAuth)
                    {
                        log.Info("Adding hub user '" + hubUser.UserName + "' to hub group '" + hubGroup.GroupName + "' from domain '" + Name + "'");
                        SpecialGroupDal.CreateGroupMembers(new GroupMembers() { GroupName = hubGroup.GroupName, Members = new List<string>() { hubUser.UserName } });
                    }
                }
                else
                {
                    log.Info("Creating hub user '" + adu.HubUserName + "' from domain '" + Name + "'");
                    UserEntity newUser = new UserEntity
                    {
                        UserName = adu.HubUserName,
                        FullName = adu.FullName,
                        Email = adu.EmailAddress,
                        Enabled = true,
                        WinDomain = this.Name
                    };
                    try
                    {
                        SpecialUserDal.CreateADUser(newUser);
                        // The new user is recorded in allHubUsersMap whether or not CreateADUser
                        // throws, so a later group holding the same AD user takes the
                        // existing-user branch instead of creating it again.
                        allHubUsersMap.Add(newUser.UserName, newUser);
                    }
                    catch (Exception ex)
                    {
                        log.ErrorFormat("can not add user '{0}', reason:{1}", adu.HubUserName, ex.Message);
                        allHubUsersMap.Add(newUser.UserName, newUser);
                    }


                    log.Info("Adding hub user '" + newUser.UserName + "' to hub group '" + hubGroup.GroupName + "' from domain '" + Name + "'");
                    SpecialGroupDal.CreateGroupMembers(new GroupMembers() { GroupName = hubGroup.GroupName, Members = new List<string>() { newUser.UserName } });
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("can not add user '{0}', reason:{1}", adu.HubUserName, ex.Message);
            }

        }
        /// <summary>
        /// Removes one member, then deletes the user when it is Windows-auth and IsUserActive
        /// reports it inactive. A failed delete is only logged, but a failure of DeleteGroupMembers
        /// is not caught here and propagates up to DoSync, which marks the sync ERROR.
        /// </summary>
        private void RemoveFromHubGroup(GroupBase hubGroup, UserEntity user)
        {
            log.Info("Removing hub user '" + user.UserName + "' from hub group '" + hubGroup.GroupName + "' from domain '" + Name + "'");
            SpecialGroupDal.DeleteGroupMembers(new GroupMembers() { GroupName = hubGroup.GroupName, Members = new List<string>() { user.UserName } });

            // delete user if not a member of any group or approval list anymore
            if (user.IsWinAuth && !SpecialUserDal.IsUserActive(user.UserName))
            {
                try
                {
                    log.Info("Deleting inactive hub user '" + user.UserName + "' from domain '" + Name + "'");
                    SpecialUserDal.DeleteUser(user.UserName);
                }
                catch (Exception ex)
                {
                    log.Error("Error deleting inactive hub user '" + user.UserName + "' from domain '" + Name + "'", ex);
                }
            }
        }

        /// <summary>
        /// Makes the hub group's members match the AD group's members, found by one live AD query
        /// per group. Empty on both sides returns at once; an empty AD group removes every hub
        /// member; an empty hub group adds every AD member; otherwise the two sides are diffed. The
        /// after-sync count is logged only on the diff path.
        /// </summary>
        private void SyncGroupMembers(ADGroup adGroup, GroupBase hubGroup, Dictionary<string, UserEntity> allHubUsersMap)
        {
            log.Info("Syncing hub group members for hub group '" + hubGroup.GroupName + "' from domain '" + Name + "'");
            List<ADUser> adGroupUsers = ADUtils.GetAllADGroupUsers(this.Name, adGroup.GroupId, this.Username, this.UserKey);
            log.Info("The AD group '" + adGroup.GroupId + "' in domain '" + Name + "' has " + adGroupUsers.Count + " members");
            var hubGroupUsers = SpecialUserDal.ListUsersOfGroup(hubGroup.GroupName);
            log.Info("The hub group '" + hubGroup.GroupName + "' has " + hubGroupUsers.Count + " members before sync");

            if (adGroupUsers.Count == 0 && hubGroupUsers.Count == 0)
            {
                return;
            }
            else if (adGroupUsers.Count == 0)
            {
                // delete all users in hub group
                foreach (UserEntity user in hubGroupUsers)
                {
                    RemoveFromHubGroup(hubGroup, user);
                }
                return;
            }
            else if (hubGroupUsers.Count == 0)
            {
                // add all users in AD group
                foreach (ADUser adu in adGroupUsers)
                {
                    AddToHubGroup(adu, hubGroup, allHubUsersMap);
                }
                return;
            }
            else
            {
                // add users in AD group but not in hub group
                // delete users in hub group but not in AD group
                Dictionary<string, UserEntity> hubUsersMap = new Dictionary<string, UserEntity>();
                foreach (UserEntity user in hubGroupUsers)
                {
                    if (!hubUsersMap.ContainsKey(user.UserName))
                        hubUsersMap.Add(user.UserName, user);
                }
                // Used only to number the added users in the log, starting from 1.
                int nAddedCount = 1;
                foreach (ADUser adu in adGroupUsers)
                {
                    // AD names are passed through Utils.TruncateWindowsUsername before they are
                    // compared with hub user names.
                    string userName = Utils.TruncateWindowsUsername(adu.ADUserName);
                    if (!hubUsersMap.ContainsKey(userName))
                    {
                        log.InfoFormat("add group user {0}: '{1}'.", nAddedCount++, userName);
                        AddToHubGroup(adu, hubGroup, allHubUsersMap);
                    }
                    else
                    {
                        hubUsersMap.Remove(userName);
                    }
                }

                var removeUser = hubUsersMap.Values;
                foreach (UserEntity user in removeUser)
                {
                    RemoveFromHubGroup(hubGroup, user);
                }
            }

            var hubAfterSyncGroupUsers = SpecialUserDal.ListUsersNameOfGroup(hubGroup.GroupName);
            log.Info("The hub group '" + hubGroup.GroupName + "' has " + hubAfterSyncGroupUsers.Count + " members after sync");
        }

        /// <summary>
        /// Writes UsersMap as indented JSON with ADUserName, FullName and HubUserName
        /// Base64-encoded, and EmailAddress encoded only when non-empty. The encoding is applied to
        /// the objects returned by Clone rather than to the map's entries, and the loading
        /// constructor reverses it.
        /// </summary>
        private void SaveUsersFile()
        {
            lock (UsersFileLock)
            {
                using (FileStream fs = File.Create(UsersFile))
                using (StreamWriter sw = new StreamWriter(fs))
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    Dictionary<string, ADUser> dataMap = new Dictionary<string, ADUser>(UsersMap.ToDictionary(entry => entry.Key, entry => (ADUser)entry.Value.Clone()));
                    foreach (string key in dataMap.Keys)
                    {
                        ADUser user = dataMap[key];
                        user.ADUserName = Convert.ToBase64String(Encoding.UTF8.GetBytes(user.ADUserName));
                        user.FullName = Convert.ToBase64String(Encoding.UTF8.GetBytes(user.FullName));
                        if (!string.IsNullOrEmpty(user.EmailAddress))
                        {
                            user.EmailAddress = Convert.ToBase64String(Encoding.UTF8.GetBytes(user.EmailAddress));
                        }
                        user.HubUserName = Convert.ToBase64String(Encoding.UTF8.GetBytes(user.HubUserName));
                    }
                    writer.Formatting = Formatting.Indented;
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(writer, dataMap);
                }
            }
        }

        /// <summary>
        /// Same scheme as SaveUsersFile for groups: GroupId, GroupName, Description and Notes are
        /// always encoded, and EmailAddress only when non-empty.
        /// </summary>
        private void SaveGroupsFile()
        {
            lock (GroupsFileLock)
            {
                using (FileStream fs = File.Create(GroupsFile))
                using (StreamWriter sw = new StreamWriter(fs))
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    Dictionary<string, ADGroup> dataMap = new Dictionary<string, ADGroup>(GroupsMap.ToDictionary(entry => entry.Key, entry => (ADGroup)entry.Value.Clone()));
                    foreach (string key in dataMap.Keys)
                    {
                        ADGroup group = dataMap[key];
                        group.GroupId = Convert.ToBase64String(Encoding.UTF8.GetBytes(group.GroupId));
                        group.GroupName = Convert.ToBase64String(Encoding.UTF8.GetBytes(group.GroupName));
                        if (!string.IsNullOrEmpty(group.EmailAddress))
                        {
                            group.EmailAddress = Convert.ToBase64String(Encoding.UTF8.GetBytes(group.EmailAddress));
                        }
                        group.Description = Convert.ToBase64String(Encoding.UTF8.GetBytes(group.Description));
                        group.Notes = Convert.ToBase64String(Encoding.UTF8.GetBytes(group.Notes));
                    }
                    writer.Formatting = Formatting.Indented;
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(writer, dataMap);
                }
            }
        }

        /// <summary>
        /// Retrieves the list of users and groups from the domain, syncs with the RALLEREX users and groups.
        /// </summary>
        private void DoSync()
        {
            // SyncLock keeps a second DoSync body from overlapping a running one. The order is:
            // validate credentials, load AD users and groups, sync hub groups (with members) and
            // then users, save the users and groups files, and finally mark COMPLETE and save the
            // info file.
            lock (SyncLock)
            {
                try
                {
                    // The lists are emptied so that the counts logged below reflect only this
                    // run's load.
                    AdUserList.Clear();
                    AdGroupList.Clear();
                    log.Info("Sync started for domain '" + Name + "'");

                    Stopwatch watch = new Stopwatch();
                    watch.Start();

                    this.tokenSource.Token.ThrowIfCancellationRequested();

                    StatusMessage = "Validating saved credentials...";
                    // Credentials are checked before any loading; a failure throws into the
                    // general catch and its message becomes StatusMessage and LastErrorMessage.
                    ADUtils.ValidateUserCredentials(this.Username, this.UserKey, Name);

                    this.tokenSource.Token.ThrowIfCancellationRequested();

                    // LDAP functionality
                    StatusMessage = "Loading users...";
                    // Both loaders are started before either is awaited, so users and groups load
                    // concurrently. If a loader is already running, Populate returns and the wait
                    // below blocks on the existing task.
                    PopulateADUserList();
                    StatusMessage = "Loading groups...";
                    PopulateADGroupList();
                    StatusMessage = SynchingStatusMessage;
                    // Wait rethrows a loader failure as an AggregateException, which the catch
                    // below treats as cancelled if the token was cancelled and as an error
                    // otherwise.
                    WaitUserTaskFinished();
                    log.Info("Domain '" + Name + "' has " + AdUserList.Count + " users");
                    WaitGroupTaskFinished();
                    log.Info("Domain '" + Name + "' has " + AdGroupList.Count + " groups");

                    // Seeding an empty map lets UserList stop blocking (it waits only on an empty
                    // map) and lets SearchUsers read the map while the slower hub sync runs;
                    // SyncUsers then replaces the map.
                    if (this.UsersMap.Count == 0)
                    {
                        foreach (ADUser user in AdUserList)
                        {
                            if (!this.UsersMap.ContainsKey(user.HubUserName))
                                this.UsersMap.Add(user.HubUserName, user);
                        }
                    }
                    // Groups are seeded into an empty GroupsMap for the same reason as the users
                    // above.
                    if (this.GroupsMap.Count == 0)
                    {
                        foreach (ADGroup group in AdGroupList)
                        {
                            // As with the user seeding above, the first group for each GroupId
                            // wins and duplicates are dropped.
                            if (!this.GroupsMap.ContainsKey(group.GroupId))
                                this.GroupsMap.Add(group.GroupId, group);
                        }
                    }

                    StatusMessage = "Synching with RALLEREX users and groups...";

                    // One hub user list feeds both steps, groups first. Users that AddToHubGroup
                    // creates go into SyncGroups' own dictionary, not into this list, so SyncUsers
                    // does not see them.
                    var hubUsers = SpecialUserDal.ListUsers(true);
                    this.GroupsMap = SyncGroups(AdGroupList, hubUsers);
                    this.UsersMap = SyncUsers(AdUserList, hubUsers);

                    StatusMessage = "Saving updated users and groups...";

                    log.Info("Saving updated users and groups data for domain '" + Name + "'");
                    // The data files are written before the info file, so COMPLETE is persisted
                    // only after the users and groups are on disk.
                    SaveUsersFile();
                    SaveGroupsFile();

                    this.LastSuccessfulSync = System.DateTime.UtcNow;
                    Status = SyncStatus.COMPLETE;
                    StatusMessage = string.Empty;

                    SaveInfoFile();

                    watch.Stop();
                    log.Info("Sync completed for domain '" + Name + "', Time taken: " + watch.Elapsed);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation via ThrowIfCancellationRequested lands here.
                    DealWithCanceled();
                }
                catch (Exception ex)
                {
                    // An AggregateException from waiting on a loader counts as cancellation when
                    // cancellation was requested; otherwise it falls through to the error
                    // handling.
                    if (ex is System.AggregateException)
                    {
                        if (this.tokenSource.Token.IsCancellationRequested)
                        {
                            DealWithCanceled();
                            return;
                        }
                    }

                    // The error time, the ERROR status and the trimmed message are recorded and
                    // persisted, and LastSuccessfulSync keeps its earlier value.
                    string errMsg = GetMoreAccurateErrorMessage(ex);
                    log.Error("Background sync task failed for domain '" + Name + "'", ex);
                    this.LastFailedSync = System.DateTime.UtcNow;
                    Status = SyncStatus.ERROR;
                    StatusMessage = LastErrorMessage = errMsg.Trim();

                    SaveInfoFile();
                }
            }
        }

        /// <summary>
        /// Returns the exception's own message, except when the inner exception's message contains
        /// the database-host connection failure text, in which case a hint to check the database
        /// services is returned instead.
        /// </summary>
        private string GetMoreAccurateErrorMessage(Exception ex)
        {
            string errMsg = ex.Message;
            if (ex.InnerException != null && ex.InnerException.Message != null && ex.InnerException.Message.Contains("Unable to connect to any of the specified MySQL hosts"))
            {
                errMsg = "Check to make sure the Toad Database Services are running.";
            }
            return errMsg;
        }

        /// <summary>
        /// CANCELLED is persisted to the info file; the loading constructor starts a sync only for
        /// stale or unreadable data, so a cancelled domain does not resync on load.
        /// </summary>
        private void DealWithCanceled()
        {
            log.Error("Background sync task cancelled for domain '" + Name + "'");
            Status = SyncStatus.CANCELLED;
            StatusMessage = string.Empty;

            // DON'T UPDATE LastSuccessfulSync AND LastFailedSync
            SaveInfoFile();
        }

        /// <summary>
        /// Retrieves the exploded list of users from a group including users in nested groups
        /// </summary>
        /// <param name="groupId">The CN of the group</param>
        public ADGroupMembers GetGroupMembers(string groupId)
        {
            // A live AD query on every call using the prefix-stripped DomainName; nothing is
            // cached.
            return ADUtils.GetADGroupMembers(DomainName, groupId, Username, UserKey);
        }

        /// <summary>
        /// Replaces credentials and schedule, and clears an ERROR state to COMPLETE without running
        /// a sync. Both files are rewritten and the schedule is registered again, so this requires
        /// a domain backed by a folder.
        /// </summary>
        public void UpdateCredential(string username, string password, ArtifactSchedule schedule)
        {
            Username = username;
            UserKey = password;
            Schedule = schedule;
            Schedule.Description = RALLEREXScheduleFactory.GetDescription(schedule, ScheduleType.DOMAIN_SYNC);
            if (Status == SyncStatus.ERROR)
            {
                this.Status = SyncStatus.COMPLETE;
                this.StatusMessage = this.LastErrorMessage = string.Empty;
            }

            SaveInfoFile();
            SaveScheduleFile();

            ADDomainManager.StartSchedule(this);
        }

        /// <summary>
        /// Starts the background user load unless one is already WaitingToRun or Running. It resets
        /// the paging cursor, clears the list, and hands it to ADUtils to fill.
        /// CancellationToken.None means CancelSync does not stop this load.
        /// </summary>
        internal void PopulateADUserList()
        {
            lock (ADUsersLock)
            {
                if (IsUserTaskRunning)
                    return;

                this.cacheADUserDataCount = 0;
                string tempName = Name;

                if (tempName.StartsWith("DSGV1-"))
                {
                    tempName = tempName.Substring("DSGV1-".Length);
                }

                AdUserList.Clear();
                this.addUserTask = ADUtils.GetADUsersList(tempName, this.Username, this.UserKey, AdUserList, CancellationToken.None);
            }
        }

        /// <summary>
        /// Group counterpart of PopulateADUserList, with the same no-restart rule, cursor reset and
        /// uncancellable load.
        /// </summary>
        internal void PopulateADGroupList()
        {
            lock (ADGroupsLock)
            {
                if (IsGroupTaskRunning)
                    return;

                this.cacheADGroupDataCount = 0;
                string tempName = Name;
                if (tempName.StartsWith("DSGV1-"))
                {
                    tempName = tempName.Substring("DSGV1-".Length);
                }

                AdGroupList.Clear();
                this.addGroupTask = ADUtils.GetADGroupList(tempName, this.Username, this.UserKey, AdGroupList, CancellationToken.None);
            }
        }

        /// <summary>
        /// get user paging from ad user list
        /// only return user in Data if Enabled true
        /// </summary>
        /// <param name="aduList"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        public ADUserList GetPagedADUsers(List<ADUser> aduList, int flag)
        {
            // Serves the next window of up to 100 list positions from the stored cursor. Example:
            // with 250 entries and the cursor at 200, the window is 200 to 250 and the cursor
            // becomes 250; the next call gets an empty window. Disabled users are dropped, so a
            // page can hold fewer than 100 users even mid-list.
            int startIdx = this.cacheADUserDataCount;
            int endIdx = this.cacheADUserDataCount + 100;
            endIdx = endIdx > aduList.Count ? aduList.Count : endIdx;
            this.cacheADUserDataCount = endIdx;

            return GetPagedADUsers(aduList, startIdx, endIdx);
        }

        /// <summary>
        /// get user paging from ad user list
        /// only return user in Data if Enabled true
        /// </summary>
        /// <param name="aduList"></param>
        /// <param name="startIdx"></param>
        /// <param name="endIdx"></param>
        /// <returns></returns>
        public ADUserList GetPagedADUsers(List<ADUser> aduList, int startIdx, int endIdx)
        {
            // COMPLETE is reported only when the window reaches the end of the list and the loader
            // is absent or ran to completion; a faulted or cancelled loader keeps INPROGRESS.
            SyncStatus syncStatus = SyncStatus.INPROGRESS;

            if (endIdx >= aduList.Count)
            {
                if ((this.addUserTask == null) || ((this.addUserTask != null) && (this.addUserTask.Status == TaskStatus.RanToCompletion)))
                {
                    syncStatus = SyncStatus.COMPLETE;
                }
            }

            if (endIdx >= aduList.Count)
            {
                endIdx = aduList.Count;
            }

            List<ADUser> jsonADUsers = new List<ADUser>();
            // A start at or past the end yields no users; a negative start throws from the list
            // indexer.
            for (int index = startIdx; index < endIdx; index++)
            {
                if (aduList[index].Enabled)
                    jsonADUsers.Add(aduList[index]);
            }

            ADUserList json = new ADUserList();
            json.Users = jsonADUsers;
            json.Count = jsonADUsers.Count;
            json.Status = syncStatus.ToString();
            // StartIndex carries the end of this window, i.e. where the next request should begin;
            // e.g. window 0 to 100 gives StartIndex 100.
            json.StartIndex = endIdx;

            return json;
        }

        /// <summary>
        /// get group paging from ad group list
        /// </summary>
        /// <param name="adgList"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        public ADGroupList GetPagedADGroups(List<ADGroup> adgList, int flag)
        {
            // Same 100-position cursor windowing as GetPagedADUsers, but groups are not filtered,
            // so a page mid-list holds exactly 100.
            int startIdx = this.cacheADGroupDataCount;
            int endIdx = this.cacheADGroupDataCount + 100;
            endIdx = endIdx > adgList.Count ? adgList.Count : endIdx;
            this.cacheADGroupDataCount = endIdx;

            return GetPagedADGroups(adgList, startIdx, endIdx);
        }

        /// <summary>
        /// get group paging from ad group list
        /// </summary>
        /// <param name="adgList"></param>
        /// <param name="startIdx"></param>
        /// <param name="endIdx"></param>
        /// <returns></returns>
        public ADGroupList GetPagedADGroups(List<ADGroup> adgList, int startIdx, int endIdx)
        {
            // Same completion rule as the user version: end of list reached and the loader absent
            // or ran to completion.
            SyncStatus syncStatus = SyncStatus.INPROGRESS;

            if (endIdx >= adgList.Count)
            {
                if ((this.addGroupTask == null) || ((this.addGroupTask != null) && (this.addGroupTask.Status == TaskStatus.RanToCompletion)))
                {
                    endIdx = adgList.Count;
                    syncStatus = SyncStatus.COMPLETE;
                }
            }

            if (endIdx >= adgList.Count)
            {
                endIdx = adgList.Count;
            }

            ICollection<ADGroup> jsonADGroups = new List<ADGroup>();
            for (int index = startIdx; index < endIdx; index++)
            {
                jsonADGroups.Add(adgList[index]);
            }

            ADGroupList json = new ADGroupList();
            json.Groups = jsonADGroups;
            json.Count = jsonADGroups.Count;
            json.Status = syncStatus.ToString();
            json.StartIndex = endIdx;

            return json;
        }

        /// <summary>
        /// Only page 1 rewinds the cursor; any other page number leaves it, so later pages must be
        /// requested in order.
        /// </summary>
        public void InitCacheADUserDataCount(int pageNum)
        {
            if (pageNum == 1)
                this.cacheADUserDataCount = 0;
        }

        public void InitCacheADGroupDataCount(int pageNum)
        {
            if (pageNum == 1)
                this.cacheADGroupDataCount = 0;
        }

        /// <summary>
        /// Blocks until the user loader ends and rethrows its failure as an AggregateException;
        /// does nothing if no load was ever started.
        /// </summary>
        public void WaitUserTaskFinished()
        {
            if (this.addUserTask != null)
                this.addUserTask.Wait();
        }

        public void WaitGroupTaskFinished()
        {
            if (this.addGroupTask != null)
                this.addGroupTask.Wait();
        }

        /// <summary>
        /// Cancels and, if in progress, waits for the sync, then deletes the whole domain folder,
        /// so disposing removes this domain's persisted data. All four file locks are held during
        /// the delete so that no save runs at the same time. The maps are then nulled, and
        /// UserList, GroupList and SearchUsers fail on this instance afterwards.
        /// </summary>
        public void Dispose()
        {
            CancelSync();
            if (Status == SyncStatus.INPROGRESS)
            {
                try
                {
                    this.syncTask.Wait();
                }
                catch (Exception ex)
                {
                    log.Error("Wait() threw an exception", ex);
                }
            }
            if (this.syncTask != null)
                this.syncTask.Dispose();

            lock (InfoFileLock)
            {
                lock (UsersFileLock)
                {
                    lock (GroupsFileLock)
                    {
                        lock (ScheduleFileLock)
                        {
                            ADUtils.DeleteDirectory(domainFolder);
                        }
                    }
                }
            }

            UsersMap = null;
            GroupsMap = null;
            adUserList = null;
            adGroupList = null;
        }
        #endregion

        /// <summary>
        /// These report on the loader tasks; the Running checks count only WaitingToRun and
        /// Running, which is what Populate uses to avoid starting a second load.
        /// </summary>
        public bool IsUserTaskNull => (null == this.addUserTask);

        public bool IsGroupTaskNull => (null == this.addGroupTask);

        public bool IsUserTaskRunning => (this.addUserTask != null) && ((this.addUserTask.Status == TaskStatus.WaitingToRun) || (this.addUserTask.Status == TaskStatus.Running));

        public bool IsGroupTaskRunning => (this.addGroupTask != null) && ((this.addGroupTask.Status == TaskStatus.WaitingToRun) || (this.addGroupTask.Status == TaskStatus.Running));

        /// <summary>
        /// Find ADUser from cached ad directory users list and directory searcher
        /// </summary>
        /// <param name="tofindUserName"></param>
        /// <returns></returns>
        public ADUser FindSingleADUser(string tofindUserName)
        {
            // Case-insensitive match on ADUserName in the loaded list first; on a miss, a live AD
            // lookup is made with Name and the stored credentials.
            ADUser user = this.AdUserList.Find(x => x.ADUserName.Equals(tofindUserName, StringComparison.OrdinalIgnoreCase));
            if (null != user)
                return user;

            string domain = this.Name;
            string username = this.Username;
            string password = this.UserKey;
            user = ADUtils.GetUserDetails(domain, username, password, tofindUserName);
            return user;
        }

        /// <summary>
        /// Case-insensitive substring search over enabled users' ADUserName and FullName, reading
        /// UsersMap when it has entries and adUserList otherwise. An empty term matches every
        /// enabled user, and a null term throws at ToLower.
        /// </summary>
        public ADUserList SearchUsers(string searchTerm)
        {
            List<ADUser> results = new List<ADUser>();

            searchTerm = searchTerm.ToLower();

            if (UsersMap.Count != 0)
            {
                foreach (var item in UsersMap.Values)
                {
                    if (IsMatchCondition(item, searchTerm))
                    {
                        results.Add(item);
                    }
                }
                return new ADUserList() { Users = results, Count = results.Count, Status = this.Status.ToString() };
            }
            else
            {
                lock (adUserList)
                {
                    foreach (var item in adUserList)
                    {
                        if (IsMatchCondition(item, searchTerm))
                        {
                            results.Add(item);
                        }
                    }
                    return new ADUserList() { Users = results, Count = results.Count, Status = this.Status.ToString() };
                }
            }
        }

        /// <summary>
        /// Collects matches only until the count exceeds endIndex, then slices the window. Example:
        /// start 0, end 1000 and 5000 matches collects 1001, returns 1000 with INPROGRESS because
        /// the list extends past the window, and sets StartIndex 1000. With 40 matches the window
        /// clamps to 40 and the status is COMPLETE once the loader has finished.
        /// </summary>
        public ADUserList SearchUsers(string searchTerm, int startIndex, int endIndex)
        {
            List<ADUser> results = new List<ADUser>();

            searchTerm = searchTerm.ToLower();

            int searchCount = 0;
            if (UsersMap.Count != 0)
            {
                foreach (var item in UsersMap.Values)
                {
                    if (IsMatchCondition(item, searchTerm))
                    {
                        searchCount++;
                        results.Add(item);
                        if (searchCount > endIndex)
                        {
                            break;
                        }
                    }
                }
                return GetPagedADUsers(results, startIndex, endIndex);
            }
            else
            {
                lock (adUserList)
                {
                    foreach (var item in adUserList)
                    {
                        if (IsMatchCondition(item, searchTerm))
                        {
                            searchCount++;
                            results.Add(item);
                            if (searchCount > endIndex)
                            {
                                break;
                            }
                        }
                    }
                    return GetPagedADUsers(results, startIndex, endIndex);
                }
            }
        }

        /// <summary>
        /// Matches GroupName only, lowercasing both sides, and returns every match without paging.
        /// </summary>
        public ADGroupList SearchGroups(string searchTerm)
        {
            List<ADGroup> results = new List<ADGroup>();

            searchTerm = searchTerm.ToLower();

            if (UsersMap.Count != 0)
            {
                foreach (var item in GroupsMap.Values)
                {
                    if (item.GroupName.ToLower().Contains(searchTerm))
                    {
                        results.Add(item);
                    }
                }

                return new ADGroupList() { Groups = results, Count = results.Count, Status = this.Status.ToString() };
            }
            else
            {
                lock (adGroupList)
                {
                    foreach (var item in adGroupList)
                    {
                        if (item.GroupName.ToLower().Contains(searchTerm))
                        {
                            results.Add(item);
                        }
                    }
                    return new ADGroupList() { Groups = results, Count = results.Count, Status = this.Status.ToString() };
                }
            }

        }
        /// <summary>
        /// Same collect-until-past-endIndex and slice scheme as the paged SearchUsers, with the
        /// group completion rule.
        /// </summary>
        public ADGroupList SearchGroups(string searchTerm, int startIndex, int endIndex)
        {
            List<ADGroup> results = new List<ADGroup>();

            searchTerm = searchTerm.ToLower();

            int searchCount = 0;

            if (UsersMap.Count != 0)
            {
                foreach (var item in GroupsMap.Values)
                {
                    if (item.GroupName.ToLower().Contains(searchTerm))
                    {
                        searchCount++;
                        results.Add(item);
                        if (searchCount > endIndex)
                        {
                            break;
                        }
                    }
                }
                return GetPagedADGroups(results, startIndex, endIndex);
            }
            else
            {
                lock (adGroupList)
                {
                    foreach (var item in adGroupList)
                    {
                        if (item.GroupName.ToLower().Contains(searchTerm))
                        {
                            searchCount++;
                            results.Add(item);
                            if (searchCount > endIndex)
                            {
                                break;
                            }
                        }
                    }
                    return GetPagedADGroups(results, startIndex, endIndex);
                }
            }

        }

        /// <summary>
        /// A negative start returns false and leaves endIndex as passed; otherwise the window is
        /// 1000 wide, e.g. start 2000 gives end 3000.
        /// </summary>
        public bool CheckAndSetEndIndex(int startIndex, ref int endIndex)
        {
            if (startIndex < 0)
            {
                return false;
            }
            else
            {
                endIndex = startIndex + 1000;
                return true;
            }
        }

        /// <summary>
        /// Expects an already-lowercased term, which every caller supplies; a disabled user never
        /// matches.
        /// </summary>
        private bool IsMatchCondition(ADUser u, string searchTerm)
        {
            if (!u.Enabled)
            {
                return false;
            }

            if (u.ADUserName.ToLower().Contains(searchTerm) || u.FullName.ToLower().Contains(searchTerm))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads this ticket's count from the dictionary shared by all domains; an unknown ticket
        /// gives 0 because TryGetValue leaves the default.
        /// </summary>
        public int GetCacheADUserDataCount(string authTicket)
        {
            int count = 0;
            lock (dictionaryUser)
            {
                dictionaryUser.TryGetValue(authTicket, out count);
            }

            return count;
        }

        /// <summary>
        /// Inserts or overwrites the count for the ticket.
        /// </summary>
        public void SetCacheADUserDataCount(string authTicket, int count)
        {
            lock (dictionaryUser)
            {
                if (!dictionaryUser.ContainsKey(authTicket))
                    dictionaryUser.Add(authTicket, count);
                else
                    dictionaryUser[authTicket] = count;
            }
        }

        /// <summary>
        /// Removing a ticket that is not present does nothing.
        /// </summary>
        public void RemoveCacheADUserDataCount(string authTicket)
        {
            lock (dictionaryUser)
            {
                dictionaryUser.Remove(authTicket);
            }
        }

        public void CleanCacheADUserDataCount()
        {
            // one group in domain group manage module contains AD users more than 'G_MAX_LOADED_COUNT',
            // the flag G_MAX_LOADED_COUNT means once double-click open the the group, it will be load all users and cache it in program memory.
            // user is hardly to open one group in the same time in domain group manage module.
            lock (dictionaryUser)
            {
                // Keys are collected first because removing from a Dictionary while enumerating it
                // throws. Example: {t1: 12000, t2: 300} leaves only t2.
                List<string> cleanList = new List<string>();
                foreach (KeyValuePair<string, int> entry in dictionaryUser)
                {
                    if (entry.Value >= G_MAX_LOADED_COUNT)
                    {
                        cleanList.Add(entry.Key);
                    }
                }
                foreach (string key in cleanList)
                {
                    dictionaryUser.Remove(key);
                }
            }
        }

        /// <summary>
        /// Group counterpart of GetCacheADUserDataCount; an unknown ticket gives 0.
        /// </summary>
        public int GetCacheADGroupDataCount(string authTicket)
        {
            int count = 0;
            lock (dictionaryGroup)
            {
                dictionaryGroup.TryGetValue(authTicket, out count);
            }

            return count;
        }

        /// <summary>
        /// Inserts or overwrites the group count for the ticket.
        /// </summary>
        public void SetCacheADGroupDataCount(string authTicket, int count)
        {
            lock (dictionaryGroup)
            {
                if (!dictionaryGroup.ContainsKey(authTicket))
                    dictionaryGroup.Add(authTicket, count);
                else
                    dictionaryGroup[authTicket] = count;
            }
        }

        /// <summary>
        /// Removing a ticket that is not present does nothing.
        /// </summary>
        public void RemoveCacheADGroupDataCount(string authTicket)
        {
            lock (dictionaryGroup)
            {
                dictionaryGroup.Remove(authTicket);
            }
        }

        public void CleanCacheADGroupDataCount()
        {
            // one group in domain group manage module contains AD groups more than 'G_MAX_LOADED_COUNT',
            // the flag G_MAX_LOADED_COUNT means once double-click open the the group, it will be load all groups and cache it in program memory.
            // user is hardly to open one group in the same time in domain group manage module.
            lock (dictionaryGroup)
            {
                // As with the user counts, keys at or over G_MAX_LOADED_COUNT are gathered first
                // and removed after the enumeration ends.
                List<string> cleanList = new List<string>();
                foreach (KeyValuePair<string, int> entry in dictionaryGroup)
                {
                    if (entry.Value >= G_MAX_LOADED_COUNT)
                    {
                        cleanList.Add(entry.Key);
                    }
                }
                foreach (string key in cleanList)
                {
                    dictionaryGroup.Remove(key);
                }
            }
        }

    }
}
