/*
 * Sends server notifications to connected SignalR clients and keeps the shared state behind them.
 * Connections are recorded under lowercased user names when they connect and dropped when they
 * disconnect; DoNotify uses that map to reach a user's connections, or every client for AllUsers.
 * Persistent and hyperlink notifications are stored by ID so they can be replayed to a given
 * connection until cleared. Clearing also deletes cached download files and download dictionary
 * entries. It also creates background task records and keeps cancelable ones by ID so they can be
 * cancelled later.
 */
using Microsoft.AspNetCore.SignalR;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using RALLEREX.Web.Controllers;
using System.Dynamic;
using System.Reflection;
using log4net;

namespace RALLEREX.Web.Notification {
    /// <summary>
    /// Hub instances are created per call, so all shared state lives in static concurrent
    /// dictionaries. Each user's connection set is a plain HashSet, guarded by locking on the set
    /// itself.
    /// </summary>
    public class NotificationHub : Hub {


        /// <summary>
        /// A sentinel user name that DoNotify compares exactly, case-sensitively and before any
        /// lowercasing, to mean every connected client.
        /// </summary>
        public const string AllUsers = "ALL_USERS";

        /// <summary>
        /// Keyed by the lowercased part of Identity.Name before the first U+001F character. An
        /// entry is removed once its last connection disconnects.
        /// </summary>
        private static readonly ConcurrentDictionary<string, NotifcationUser> Users = new ConcurrentDictionary<string, NotifcationUser>();

        // <task id, cancelable background task>
        private static readonly ConcurrentDictionary<string, CancelableBackgroundTask> CancelableTasks = new ConcurrentDictionary<string, CancelableBackgroundTask>();
        //保存可以直接下载的对象字典
        private static ConcurrentDictionary<string, string> artifactDic_CanDownload = new ConcurrentDictionary<string, string>();
        //保存可以直接下载的审计字典
        private static ConcurrentDictionary<string, string> auditDic_CanDownload = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Exposes the mutable dictionary itself, not a copy; it is a concurrent dictionary, as
        /// request threads read it while background preparations add to it.
        /// </summary>
        public static ConcurrentDictionary<string, string> ArtifactDic_CanDownload {
            get { return artifactDic_CanDownload; }
        }

        public static ConcurrentDictionary<string, string> AuditDic_CanDownload {
            get { return auditDic_CanDownload; }
        }

        private static string GenBackgroundTaskID() {
            // Returns 32 lowercase hex digits: the default GUID format with its four hyphens
            // stripped.
            return Guid.NewGuid().ToString().Replace("-", "");
        }


        public static BackgroundTask CreateBackgroundTask(string owner) {
            return new BackgroundTask() {
                ID = GenBackgroundTaskID(),
                StartTime = DateTime.Now,
                Owner = owner
            };
        }

        public static BackgroundTask CreateBackgroundTask(NetworkCredential credential) {

            string owner;
            if(!string.IsNullOrEmpty(credential.Domain)) {
                owner = credential.Domain + "\\" + credential.UserName;
            }
            else {
                owner = credential.UserName;
            }

            return new BackgroundTask() {
                ID = GenBackgroundTaskID(),
                StartTime = DateTime.Now,
                Owner = owner
            };
        }

        public static BackgroundTask CreateCancelableBackgroundTask(string name, string owner, CancellationTokenSource tokenSource) {
            return CreateCancelableBackgroundTask(name, owner, tokenSource, null);
        }

        /// <summary>
        /// Registers the task so CancelBackgroundTask can find it by ID. The task is returned even
        /// if TryAdd fails, and then it cannot be cancelled through this class.
        /// </summary>
        public static BackgroundTask CreateCancelableBackgroundTask(string name, string owner, CancellationTokenSource tokenSource, CancelBackgroundTask cancelTaskCallback) {
            var task = new CancelableBackgroundTask {
                ID = GenBackgroundTaskID(),
                StartTime = DateTime.Now,
                Owner = owner,
                Name = name,
                TokenSource = tokenSource,
                CancelTaskCallback = cancelTaskCallback
            };

            try {
                CancelableTasks.TryAdd(task.ID, task);
            }
            catch(Exception ex) {
                log.Error("Fail to create cancelable background task", ex);
            }
            return task;
        }

        /// <summary>
        /// Uses the same owner format as the credential overload of CreateBackgroundTask.
        /// </summary>
        public static BackgroundTask CreateCancelableBackgroundTask(string name, NetworkCredential credential, CancellationTokenSource tokenSource, CancelBackgroundTask cancelTaskCallback) {
            string owner;
            if(!string.IsNullOrEmpty(credential.Domain)) {
                owner = credential.Domain + "\\" + credential.UserName;
            }
            else {
                owner = credential.UserName;
            }
            return CreateCancelableBackgroundTask(name, owner, tokenSource, cancelTaskCallback);
        }

        // stop canceable background task
        public static void CancelBackgroundTask(string taskID) {
            // An unknown ID does nothing. Cancel runs before removal, so if it throws, the catch
            // logs the error and the task stays registered.
            try {
                if(CancelableTasks.ContainsKey(taskID)) {
                    CancelableBackgroundTask value = null;
                    CancelableTasks.TryGetValue(taskID, out value);
                    if(value != null)
                    {
                        // call token to request background task to cancel
                        value.Cancel();
                    }
                    // Removal also happens when the stored value was null, so the ID is forgotten
                    // either way.
                    CancelableTasks.TryRemove(taskID, out value);
                }
            }
            catch(Exception ex) {
                log.Error("Fail to cancel background task.", ex);
            }
        }

                
        /// <summary>
        /// Pairs a stored notification with the user name it was sent to, so a replay can route it
        /// through DoNotify again.
        /// </summary>
        private class StoreNotification {
            public string Username { get; set; }
            public Notification Notification { get; set; }
        }


        /// <summary>
        /// Keyed by notification ID. Only PersistentNotification and HyperlinkNotification
        /// instances are stored, and they stay until a clear method removes them.
        /// </summary>
        private static readonly ConcurrentDictionary<string, StoreNotification> PersistentNotifications = new ConcurrentDictionary<string, StoreNotification>();
        public static void Notify(string username, Notification notification) {
            // Storing happens before sending. TryAdd keeps the first notification under an ID, so
            // a repeated ID is still sent but does not replace what is replayed later.
            if (notification is PersistentNotification) {
                PersistentNotifications.TryAdd((notification as PersistentNotification).ID, new StoreNotification() { Username = username, Notification = notification });
            }
            else if (notification is HyperlinkNotification) {
                PersistentNotifications.TryAdd((notification as HyperlinkNotification).ID, new StoreNotification() { Username = username, Notification = notification });
            }
            DoNotify(username, notification);
        }

        public static void Notify(NetworkCredential credential, Notification notification)
        {
            string username;
            if (!string.IsNullOrEmpty(credential.Domain))
            {
                username = credential.Domain + "\\" + credential.UserName;
            }
            else
            {
                username = credential.UserName;
            }

            Notify(username, notification);
        }


        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private static void DoNotify(string username, Notification notification) {
            DoNotify(username, notification, null);
        }

        public static IHubContext<NotificationHub> GetHubContext()
        {
            // Static callers run outside any hub invocation, so they reach clients through the hub
            // context stored in Startup.NotificationHub rather than through Hub.Clients.
            IHubContext<NotificationHub> hubContext = Startup.NotificationHub;
            return hubContext;
        }

        /// <summary>
        /// A null or empty connectionId targets every matching connection; otherwise delivery is
        /// limited to that one connection.
        /// </summary>
        private static void DoNotify(string username, Notification notification, string connectionId) {
           
            IHubContext<NotificationHub> hubContext = NotificationHub.GetHubContext();

            if (username == AllUsers) {
                if (string.IsNullOrEmpty(connectionId)) {
                    // Wait blocks the caller until the send completes, so a send failure surfaces
                    // here as an AggregateException.
                    hubContext.Clients.All.SendAsync("notify", notification).Wait();
                }
                else {
                    hubContext.Clients.Client(connectionId).SendAsync("notify", notification).Wait();
                }
            }
            else {
                username = username.ToLower();
                if (Users.ContainsKey(username)) {
                    // Locking the set stops connect and disconnect from changing it during the
                    // loop. Sends are started but not awaited, so the lock is released without
                    // waiting for delivery, and the catch sees only exceptions thrown
                    // synchronously.
                    lock(Users[username].Connections) {
                        foreach (var item in Users[username].Connections) {
                            if(string.IsNullOrEmpty(connectionId) || string.Equals(connectionId, item)) {
                                try {
                                    hubContext.Clients.Client(item).SendAsync("notify", notification);
                                }catch(Exception ex) {
                                    log.Error("Fail to notify client", ex);
                                }
                            }
                        }
                    }
                }
            }
        }

        public override Task OnConnectedAsync() {
            try {
                // If Identity.Name is null, this throws. The catch logs it and the connection is
                // not registered, so it receives no per-user notifications.
                string username = Context.User.Identity.Name.Split('\u001F')[0].ToLower();
                string id = Context.ConnectionId;

                // This GetOrAdd overload builds a new NotifcationUser on every call but stores it
                // only when the name is absent.
                var user = Users.GetOrAdd(username, new NotifcationUser() { UserName = username, Connections = new HashSet<string>() });
                lock (user.Connections) {
                    user.Connections.Add(id);
                }
            }
            catch(Exception ex) {
                log.Error("Error on connect", ex);
            }

            return base.OnConnectedAsync();
        }

        public override Task OnDisconnectedAsync(Exception exception) {
            try {
                IPrincipal prinicpal = Context.User;
                // Without a principal there is no user key to look up, so only the base handler
                // runs.
                if (prinicpal == null) return base.OnDisconnectedAsync(exception);

                string username = prinicpal.Identity.Name.Split('\u001F')[0].ToLower();
                string id = Context.ConnectionId;

                NotifcationUser user;
                Users.TryGetValue(username, out user);
                if (user != null) {
                    lock (user.Connections) {
                        // Removes only this connection ID; the user's other connections stay
                        // registered.
                        user.Connections.RemoveWhere(c => c.Equals(id));

                        // Drops the user entry once its last connection is gone, so DoNotify sends
                        // nothing to users without open connections.
                        if (!user.Connections.Any()) {
                            NotifcationUser removedUser;
                            Users.TryRemove(username, out removedUser);
                        }
                    }
                }
            }
            catch (Exception ex) {
                log.Error("Error on disconnect", ex);
            }

            return base.OnDisconnectedAsync(exception);
        }

        public static void GetPersistentNotifications(string connectionId) {
            if(!PersistentNotifications.IsEmpty) {
                foreach(var item in PersistentNotifications) {
                    // Replays every stored notification to one connection, but DoNotify only
                    // delivers it if that connection belongs to the stored user, or to that
                    // connection alone for AllUsers.
                    DoNotify(item.Value.Username, item.Value.Notification, connectionId);
                }
            }
        }

        /// <summary>
        /// Runs the file and dictionary cleanup before removing the entry. An ID that is not
        /// stored, including the empty string from ClearPersistentNotificationByKey, changes
        /// nothing.
        /// </summary>
        public static void ClearPersistentNotification(string notificationId) {
            if(PersistentNotifications.ContainsKey(notificationId)) {
                StoreNotification removedNotification;
                PersistentNotifications.TryGetValue(notificationId, out removedNotification);
                PreClearPersistentNotification(removedNotification);
                PersistentNotifications.TryRemove(notificationId, out removedNotification);
            }
        }

        /// <summary>
        /// track data than can be download , 从字典中清除
        /// Clear By FullPath
        /// </summary>
        /// <param name="keyFullPath"></param>
        public static void ClearPersistentNotificationByKey(string keyFullPath) {
            // Stays empty when no stored notification matches, and ClearPersistentNotification
            // then treats it as an unknown ID.
            string notificationId = string.Empty;
            foreach (var key in PersistentNotifications.Keys) {
                StoreNotification value;
                PersistentNotifications.TryGetValue(key, out value);
                string keyfp = string.Empty;
                // Data is dynamic. A missing key member, or a value that cannot convert to string,
                // raises RuntimeBinderException and counts as an empty key, so an empty
                // keyFullPath matches such a notification.
                try {
                    keyfp = (string)value.Notification.Data.key;
                } catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException) {
                    keyfp = "";
                }

                if (keyFullPath == keyfp) {
                    notificationId = key;
                    // Only the first match is cleared; other notifications with the same key stay
                    // stored.
                    break;
                }
            }

            ClearPersistentNotification(notificationId);
        }


        private static void PreClearPersistentNotification(StoreNotification storeNotification) {
            string keyfp;
            try {
                keyfp = (string)storeNotification.Notification.Data.key;
            }catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException) {
                keyfp = "";
            }
           
            // Notifications without a non-empty key need no file or dictionary cleanup.
            if(!string.IsNullOrEmpty(keyfp)) {
                // Only DOWNLOAD_DATA_OBJECTS notifications own a cache file. It is deleted by
                // Data.path when Data has that member, otherwise by the key itself.
                if ("DOWNLOAD_DATA_OBJECTS".Equals(storeNotification.Notification.Name)) {
                    dynamic t = storeNotification.Notification.Data;
                    if (IsPropertyExist(t, "path")) {
                        string path = t.path;
                        SettingServerController.DeleteCacheFile(path);
                    }
                    else {
                        ArtifactContentController.DeleteCacheFile(keyfp);
                    }
                }
                ArtifactDic_CanDownload.TryRemove(keyfp, out _);//从字典中清除  支持直接下载的对象
                // For a dotted key, the second segment is the audit key; for example "a.b.c"
                // removes "b". A key without a dot leaves the audit dictionary untouched.
                var arrkey = keyfp.Split('.');
                if (arrkey.Length > 1) {
                    var key = keyfp.Split('.')[1];
                    AuditDic_CanDownload.TryRemove(key, out _);//从字典中清除 支持直接下载的Audit
                }
            }
        }

        /// <summary>
        /// ExpandoObject members live in its IDictionary&lt;string, object&gt; view, not as CLR
        /// properties, so they need the key check. For other objects, such as anonymous types,
        /// reflection finds public properties but not fields.
        /// </summary>
        private static bool IsPropertyExist(dynamic obj, string name) {
            if (obj is ExpandoObject)
                return ((IDictionary<string, object>)obj).ContainsKey(name);

            return obj.GetType().GetProperty(name) != null;
        }

    }
}
