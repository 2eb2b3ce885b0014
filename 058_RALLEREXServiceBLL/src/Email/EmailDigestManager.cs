/*
 * Builds and emails notification digests. It runs a daily per-user digest and a daily admin
 * digest, a weekly admin digest on Mondays, health-check anomaly mails and instant error alerts.
 * Each path fills an EmailDigest from data-access calls, then passes it through SendEmailToUser
 * and Send. Send runs BeforeSend, renders the template, attaches icons and any error log, and
 * hands the message to SimpleEmailManager. Role, health and instant digests build one EmailDigest
 * and send it to several users by changing its Recipient, so its icon streams stay open until
 * every recipient has been mailed. Timers set up in Initialize drive the daily and weekly runs
 * from thread-pool threads.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Email;
using RALLEREXService.Entity.Setting;
using RALLEREXService.Entity.Notification;
using RALLEREXService.Entity.User;
using RALLEREXService.Entity.HealthCheck;
using RALLEREXService.IBLL;
using Newtonsoft.Json;
using RALLEREXService.BLL.User;

namespace RALLEREXService.BLL.Email
{
    /// <summary>
    /// Singleton-style manager; shared state is the timers and the pending instant notification,
    /// and the base class supplies the DAL objects, logging and send-time constants.
    /// </summary>
    public class EmailDigestManager : EmailDigestBaseManager
    {
        private object dailySubscribersLock = new object();
        private object weeklySubscribersLock = new object();

        /// <summary>
        /// Created by the static initializer, so Instance normally returns this object without
        /// reaching its lazy branch.
        /// </summary>
        private static EmailDigestManager instance = new EmailDigestManager();
        private Timer timerDaily;
        /// <summary>
        /// Holds the instant notification being processed. ProcessInstantEmailNotification sets it,
        /// and GetInstantEmailDigest and SendInstantNotification read it afterwards.
        /// </summary>
        private InstantNotificationEntity _instantNotification = null;
        private Timer timerWeekly;

        /// <summary>
        /// Starts an empty daily digest for one user and loads that user's unsubscribed sections,
        /// so sections the user opted out of are known before notifications are added.
        /// </summary>
        private EmailDigest NewAndInitDailyEmailDigest(UserEntity recipient)
        {
            EmailDigest ed = new EmailDigest(IntervalDays.Daily);
            ed.Recipient = recipient;

            AddUnsubscribeSections(ed);

            return ed;
        }

        /// <summary>
        /// Gate used before mailing a named user: returns false and logs when the lookup found
        /// nothing, the status is exactly "disabled", or the email address is null or empty.
        /// </summary>
        private bool IsUserEnabledToSend(UserEntity user, string recipient)
        {
            if (user == null)
            {
                log.Info("User not found '" + recipient + "'.");
                return false;
            }

            // The status comparison is case-sensitive, so "Disabled" would pass this check.
            if (user.Status == "disabled" || string.IsNullOrEmpty(user.Email))
            {
                log.Info("Skipping user '" + recipient + "'. Status = " + user.Status + ", Email = " + user.Email);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Walks all user notifications in the order the DAL returns them, grouping consecutive
        /// rows with the same recipient into one digest. A recipient whose rows are not adjacent
        /// gets one digest per run of rows.
        /// </summary>
        private void SendUsersNotification(IntervalDays interval)
        {
            string lastRecipient = null;
            EmailDigest lastEmailDigest = null;

            // Each notification is first checked against the personal-digest unsubscribe flag,
            // because the Daily interval with isAdminDigest false is passed regardless of the
            // interval argument.
            List<NotificationEntity> lnNotifications = SpecialNotificationDal.GetUsersNotification();
            if (lnNotifications != null && lnNotifications.Count > 0)
            {
                foreach (NotificationEntity notification in lnNotifications)
                {
                    string recipient = notification.Recipient;
                    // Unsubscribed recipients are skipped per notification, before any grouping,
                    // so they never start a digest.
                    if (!IsUserSubscribed(recipient, IntervalDays.Daily, false))
                    {
                        continue;
                    }

                    // A change of recipient closes the previous group. If the new user is missing
                    // or disabled, lastRecipient is not updated, so the check repeats for that
                    // user's next row. The previous digest stays pending until an enabled
                    // recipient appears or the loop ends.
                    if (recipient != lastRecipient)
                    {
                        UserEntity user = SpecialUserDal.GetSingle(recipient);

                        if (!IsUserEnabledToSend(user, recipient))
                        {
                            continue;
                        }

                        // Sends the finished digest of the previous recipient. On the first group
                        // lastEmailDigest is still null and SendEmailToUser ignores it.
                        SendEmailToUser(lastEmailDigest, interval);

                        lastRecipient = recipient;
                        // Replaces the pending digest only after the old one was sent, so
                        // notifications added below go to the new recipient.
                        lastEmailDigest = NewAndInitDailyEmailDigest(user);
                        if (interval == IntervalDays.Daily)
                        {
                            lastEmailDigest.EmailType = "PERSONAL_DIGEST";
                        }

                        log.Info("Gathering notifications for user '" + recipient + "'");
                    }

                    // Exceptions here, such as an unparsable timestamp, are not caught in this
                    // method. They propagate to ProcessEmailDigests and end the whole daily run.
                    AddNotificationToEmail(notification, lastEmailDigest);
                }
            }

            // Send email for the last one
            SendEmailToUser(lastEmailDigest, interval);
        }

        /// <summary>
        /// Daily timer entry point: personal digests first, then the admin digest. Any exception is
        /// logged, and nothing is rethrown to the timer thread.
        /// </summary>
        internal void ProcessEmailDigests()
        {
            try
            {
                log.Info("Starting send daily email digest routine.");

                // If validation fails, neither the user nor the role digests are sent that day.
                if (PreSendEmailValidation())
                {
                    // Send emails to every user
                    SendUsersNotification(IntervalDays.Daily);

                    // Send email to admins
                    SendRolesNotification(IntervalDays.Daily);
                }
            }
            catch (Exception ex)
            {
                log.Error("Failed to send daily email digests", ex);
            }
        }

        /// <summary>
        /// Returns the shared manager, creating it only when the static field is null.
        /// </summary>
        public static EmailDigestManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new EmailDigestManager();
                }

                return instance;
            }
        }

        /// <summary>
        /// Arms both timers. It must run before UpdateTimer, which calls Change on them.
        /// </summary>
        public void Initialize()
        {
            // First run after MilliSecsTo7am milliseconds, then repeated every ONE_DAY.
            timerDaily = new Timer(t => ProcessEmailDigests(), null, EmailDigestBaseManager.MilliSecsTo7am, ONE_DAY);
            // The weekly timer also fires daily, and its callback only does work on Mondays, so
            // the weekly digest follows the same daily send time.
            timerWeekly = new Timer(t => ProcessWeeklyEmailDigestsOnMonday(), null, EmailDigestBaseManager.MilliSecsTo7am, ONE_DAY);
        }

        /// <summary>
        /// Moves both timers' next firing to the base class's send time. Each call recomputes the
        /// delay from the current moment.
        /// </summary>
        public void UpdateTimer()
        {
            // email digest service set to 7 o'clock first
            timerDaily.Change(EmailDigestBaseManager.MilliSecsTo7am, ONE_DAY);
            timerWeekly.Change(EmailDigestBaseManager.MilliSecsTo7am, ONE_DAY);
        }

        /// <summary>
        /// Sets title, intro text, look-back days and section visibility for admin, health, instant
        /// and error digests. Only the error section is shown, and downloads are shown for every
        /// interval except Instant.
        /// </summary>
        private void SetExpandPropertiesForRole(IntervalDays interval, EmailDigest emailDigest)
        {
            string emailTitle;
            string userAlertMessage;
            string productName = "Toad Intelligence Central";
            // The interval's numeric value is used as the day count. The Healthy case below
            // overrides it to 7.
            int daysPrevious = (int)interval;
            switch (interval)
            {
                case IntervalDays.Daily:
                    emailTitle = "Intelligence Central Admin Daily Digest";
                    userAlertMessage = string.Format("{0} has had the following updates in the last 24 hours", productName);
                    break;
                case IntervalDays.Weekly:
                    emailTitle = "Intelligence Central Admin Weekly Digest";
                    userAlertMessage = string.Format("{0} has had the following updates in the past 7 days", productName);
                    break;
                case IntervalDays.Healthy:
                    // Health-check mail always reports a fixed seven-day window, whatever the
                    // enum's value is.
                    daysPrevious = 7;
                    emailTitle = "Intelligence Central Health Check Anomalies";
                    userAlertMessage = string.Format("{0} has had the following anomalies in the past 7 days", productName);
                    break;
                default:
                    emailTitle = "Intelligence Central Error Alert";
                    userAlertMessage = string.Empty;
                    break;
            }
            emailDigest.ExpandProperties.EmailTitle = emailTitle;
            emailDigest.ExpandProperties.UpdateTitle = "Updates";
            emailDigest.ExpandProperties.DaysPreviousNow = daysPrevious;
            emailDigest.ExpandProperties.UserAlertMessage = userAlertMessage;
            emailDigest.ExpandProperties.CloseEmailIconsStream = false;
            emailDigest.ExpandProperties.CloseEmailAttachsStream = false;
            emailDigest.ExpandProperties.ErrorVisibility = true;
            emailDigest.ExpandProperties.SharedVisibility = false;
            emailDigest.ExpandProperties.UpdatedVisibility = false;
            emailDigest.ExpandProperties.DeletedVisibility = false;
            // Instant error alerts hide the downloads section; all other intervals show it.
            emailDigest.ExpandProperties.DownloadsVisibility = (interval != IntervalDays.Instant) ? true : false;
            emailDigest.ExpandProperties.PublishedVisibility = false;
        }

        /// <summary>
        /// Resolves the sender to a user for display, falling back to an internal user when the DAL
        /// has no match. It then adds the entry under the notification's own recipient.
        /// </summary>
        private void AddNotificationToEmail(NotificationEntity notification, EmailDigest emailDigest)
        {
            string recipient = notification.Recipient;

            // The sender lookup runs once per notification, with no caching across rows.
            UserEntity user = SpecialUserDal.GetSingle(notification.Sender);
            if (user == null)
            {
                user = UserUtils.GetInternalUser(notification.Sender);
            }

            // DateTime.Parse uses the current culture and throws on a malformed timestamp, which
            // aborts the caller's loop.
            emailDigest.AddNotification(DateTime.Parse(notification.Timestamp), notification.EventType, user, notification.Data, recipient);

            log.Info("Found new notification for role user '" + recipient + "' of type '" + notification.EventType + "'");
        }

        /// <summary>
        /// Builds one admin digest for the given interval from role notifications within the last
        /// (int)interval days. It returns null when there are none, which SendRolesNotification
        /// treats as nothing to send.
        /// </summary>
        private EmailDigest GetRolesEmailDigest(IntervalDays interval)
        {
            EmailDigest emailDigest = null;

            int daysPrevious = (int)interval;
            // Null and empty results are handled the same: no digest is created.
            List<NotificationEntity> lnNotifications = SpecialNotificationDal.GetRolesNotification(daysPrevious);
            if (lnNotifications != null && lnNotifications.Count > 0)
            {
                emailDigest = new EmailDigest(interval);
                SetExpandPropertiesForRole(interval, emailDigest);

                foreach (NotificationEntity notification in lnNotifications)
                {
                    AddNotificationToEmail(notification, emailDigest);
                }

                // Only Daily and Weekly get an EmailType here. Other intervals leave it at
                // whatever EmailDigest sets by default.
                if (interval == IntervalDays.Daily)
                {
                    emailDigest.EmailType = "DAILY_ADMIN";
                }
                else if (interval == IntervalDays.Weekly)
                {
                    emailDigest.EmailType = "WEEKLY_ADMIN";
                }
            }

            return emailDigest;
        }

        /// <summary>
        /// Check whether current user don't unsubscribe email
        /// </summary>
        /// <param name="interval">Daily or Weekly</param>
        /// <param name="isAdminDigest">Admin digest or personal digest</param>
        protected bool IsUserSubscribed(string username, IntervalDays interval, bool isAdminDigest)
        {
            // The unsubscriber record is dereferenced without a null check, so this expects
            // GetEmailUnsubscriber to return an object for every username.
            EmailUnsubscriberEntity emailUnsubscriber = SpecialEmailDal.GetEmailUnsubscriber(username);
            switch (interval)
            {
                case IntervalDays.Daily:
                    if(isAdminDigest)
                    {
                        return !emailUnsubscriber.IsDailyAdminDigestUnsubscribed();
                    }
                    else
                    {
                        return !emailUnsubscriber.IsPersonalDigestUnsubscribed();
                    }
                case IntervalDays.Weekly:
                    // Weekly only exists as an admin digest, so isAdminDigest is not consulted.
                    return !emailUnsubscriber.IsWeeklyAdminDigestUnsubscribed();
                case IntervalDays.Instant:
                    return !emailUnsubscriber.IsErrorAlertUnsubscribed();
                // Intervals without a case, such as Healthy, count as subscribed, so health-check
                // mail reaches every admin the callers select.
                default:
                    return true;
            }
        }

        /// <summary>
        /// Reloads the recipient's comma-separated list of opted-out personal-digest sections into
        /// the digest, keyed in upper case.
        /// </summary>
        private void AddUnsubscribeSections(EmailDigest emailDigest)
        {
            string username = emailDigest.Recipient.UserName;
            EmailUnsubscriberEntity emailUnsubscriber = SpecialEmailDal.GetEmailUnsubscriber(username);

            // Clearing first matters when one digest is reused for several recipients, so one
            // user's opt-outs do not carry over to the next.
            emailDigest.UnsubscribeSections.Clear();
            string unsubscribeSections = emailUnsubscriber.PersonalDigestUnsubscribedSections;
            if (unsubscribeSections != null && unsubscribeSections.Length > 0)
            {
                // Entries are split on commas but not trimmed. For example, "a, b" yields the keys
                // "A" and " B".
                string[] sections = unsubscribeSections.Split(new char[] { ',' });
                foreach (string section in sections)
                {
                    emailDigest.UnsubscribeSections.Add(section.ToUpper(), true);
                }
            }
        }

        /// <summary>
        /// Finishes a digest before rendering. Health digests only resolve object types and build
        /// the subject. Other digests also add server activity, mark deleted items and filter
        /// hidden objects.
        /// </summary>
        private void BeforeSend(EmailDigest emailDigest, IntervalDays interval)
        {
            // For shared role digests this runs again on every Send, once per admin recipient.
            if (IntervalDays.Healthy == interval)
            {
                emailDigest.ObjectTypeList = SpecialArtifactDal.PopulateObjectTypes(emailDigest.objectTypeString);
                emailDigest.PopulateEmailSubject();
                return;
            }

            string daysPreviousNow = emailDigest.ExpandProperties.DaysPreviousNow.ToString();
            string mostPopularCount = emailDigest.ExpandProperties.MostPopularCount.ToString();
            // Day count and most-popular count are passed to AddServerActivites as strings taken
            // from ExpandProperties.
            emailDigest.AddServerActivites(daysPreviousNow, mostPopularCount);
            emailDigest.ObjectTypeList = SpecialArtifactDal.PopulateObjectTypes(emailDigest.objectTypeString);
            emailDigest.PopulateIsDeletedProperty();
            emailDigest.PopulateEmailSubject();
            emailDigest.FilterHiddenObject();
        }

        /// <summary>
        /// Builds the map of inline images for the email: one icon stream per distinct object type,
        /// keyed by type, plus the logo under RALLEREX_LOGO. The icon streams belong to the digest's
        /// ObjectTypeList and are not copied here.
        /// </summary>
        private static Dictionary<string, Stream> LoadObjectTypeIcon(EmailDigest digest)
        {
            // Icons are keyed by object type; the first stream seen for a type wins and later
            // duplicates are ignored.
            Dictionary<string, Stream> emailIcons = new Dictionary<string, Stream>();

            foreach (ObjectType objectType in digest.ObjectTypeList)
            {
                if (!emailIcons.ContainsKey(objectType.Type))
                {
                    emailIcons.Add(objectType.Type, objectType.IconData);
                }
            }
            // Embedded logo image as Base64 text, decoded into a new MemoryStream on each call so
            // every email gets its own stream positioned at the start.
            string LOGO_BASE64_DATA = "iVBORw0KGgoAAAANSUhEUgAAAEAAAABACAYAAACqaXHeAAATkklEQVR42t1bB3hUZdbOrmVVBCWmZ2YyM5kkk0klbdJ7AukhPSG9EECU0ER3FaXqClbaUvwV0bWgCFIExV2UFhACAiIQQHooUhMS0ubb91zujZfJBAgOmp/veb7nlrkzue/5znnPe869MTH5c8ZfwsPD1ZGRkc9jro6KijqO2YTZGB0dXYvtfHwebHKvjpCQEC+A3AnwjREREZuxfwHAmTBxrMP8FZ8NI2PdU+CxsvcD3PcA2syDPQGgT2EugEF24PiiyBBXwsLCYu41B7gPQFdgTgLIdn61W3C8JDQ0tB+GOYw0n87zRtiP7zxwz6APDAy0AKgaAF4DoOlY+ULiApxbjNmG/a3BwcEe5A2CJ+CaN729ve8NIwDYMpGLN+F4GwB+gOmEOYXO88T4rZgTsA2+VwzwrpjwhInzvyAE0vj9JjEXYLaRV9wTBgCpRRAgQ0YQ4t7A+ZMIl8cN/Nxfk5OTLTMzMzXZ2dlemL6pqamOONe7xxoAq+wAQOcMAe1qwiO2u7m59RX/DkDLcnJyPsrLyzucm5t7GfMaZjPmecwd+DyjRxqAWL074EVGmCSIKADMJ9AAz7qa+LwdBpqWmJj4SE/Cf79ebN/2RAj8m34gIyMjHOCu3gy8yAhtWVlZz/c0Etx3JwZAhpiIGLcHsMu3A15khGYYLaonKcEMeEFrd8Dj+kvQD3Zw6edFwOpwvBv77bcyAq77qifpiL8A0D+7YwDUDgl87G8UQMG1nwPReWM7EucP3cILfsW15j0pE0R2Y/Ub3N3dewUEBDwMIPU8oDMAHoqVPY+wGApwttim4fwHmMdwTZu+EejzHmMAuVz+ELig9jYNsIC+AwCuPHgd9qcD/GIeXBvOHcfxGhhlCIyhwvEwzEY9L3i7p+mBZJLCtzDAebi/hs/7kTyQVgClNNjWhbv/SJkCBpmoxwMrepQBNBrNg/CCpbfI/S+S2hPSn8DqAPP0LWL+AoyUpWeAZT0CONKZN1b+VYBbB1kcgu1KKov1wLfimreI/LBdhe9MwLkKnvGbga3iFga4hjDJxLZFxAGT/zTQKjtVgJ3ELk2tVsupHwBQE0n3A9gsiUTyMIwwWwS+AZ8N47PFAb5fQDXCVaziFYBpwTb7VrmfJ8UmkQeE/OHApRYW9v08PDYkxse3D0xJYTFR0Y0uzs6r7O3tvaEHikjciPSBCiseFRQUZCMSTdtF4aBDGNTzHJDeFQfwswmAkwUPwPYoOOSxPxr/31zU6p3FxcVs8OAKVlFRzs0hQyoZjLKfihuAHiRcrNVqLSnmIVgeEdUNNeLQgK4nD2gDuIGYh2/iAfUwVopo9d8XuORuj0eVEombwtbWQyGVTkxOTGSVlYNZXP/+rJ+7BwsLDmH9Y6JZQlw8Uzs4DEaNr6QvYdsX4Kt5d/9A5AE/iw0QExPTyMf3KIB65yYGOC8iwQYcu9wNsA/amJpKbW1tJbRvZ2MT6OHmdjYsJISFYnq6ubPCwgIWD/B2thJmbydnIQFBbMOGTSw6MgoGcHwXmcCUX30qkevIANQhEvUO6/T7BUlJSWdI8ACYEtuTXRhgL/A/Q3wBY40wvpCxspI72NuviwgJPRkSGHjcQalc79PP60xZaamOVpxcPX7AAPav2bPZjz/+yBRSGTdTEpPZJ59+xkKCgpiL2vlXe4Vihtzc3IrngEQAvAYOcKJjao4KNQO2NJvj4uLOJyQk/B2r/zlC6yFsB/DEeIMBSCaTUAL4lYj9AOxXkJcZC/9f3TQuywoLCrh4ThuYyvx9fVly0nV3F2ZmRgZ78YXxbEv1Fvblsi9Z1dMj2MiqkSwWgMhLSktLcE06C9Bqz6iUqmEKhcJSyBK8QXyI+GJjY6+mpKRcAghyZYr/E7zQKeAFUgKpQHx2BLMG+8+lpqY+DvBzYcze2M7nvaIRn30K40TjOw/eMXqzRx6xToiPayaQiQkJiOtgNiA2lhUVFd5gAM4TystZTnY26x8dw11TVlbKEWKx6NrcnBymVjm2uTipf3V3cf1VZaf4DH/mMax8f4x63HQTyV8RoS2l+0hLS7Om+gDHszFfwQwnhUjcgM+8qGNE1+FYqyeIqHM0/o4NILOSaVKTkyFIcllYaAgHKCwkmHN7fQMIkzylq8+SEhPYiKeeYu+/t5C9M38Btw/C/MXS0tIVgP4uBk8xjdX1Boh5OH+AB/0UXSNMUonJyclUDxzC/k7qF5Jn6KdJnAu7Uxs84Ofjc9Bd48K5MRkAPMCGDh3SJUhDk7wjATyx9utvmE6nYzRoS/P8+fMsNjJ6GQDIMU/x/T6qAKcA0H3YX0gtMQKYnp4eCECNQqGEc2W47mnRMfHBOAM9gu30lKrb6CUWEnc3Z+dtebm5TCA8imlhlUtKim8KnAyWk5XFZs+cxepOnWLCOHfuHBs3dizbvHkza21tZUMGV57GDT4EEFlU4Xm7utqrFIpklVw5VC6Rh4EQzannB4/wpGpQRIDpOL+aB7mP94A9hnoE4AfHmzYuzMzMbCTm5iqSq7Tynq6uswK1/rpB+AHOfUF88XFxLDoikotvCBwWHh7WAba8vIyVlpWwUhilvKyM5Q/KY8OGDGG/HP6lA3hTUxPbtWsXmzJpMjt18iQ7evQoq6+vZ+mpA9tdndQfKGXKKAiq/3h79muNjYlhA1NTON7RODquJOL08/NTkEfwoBoo9oWeIbZzALJQrBpFIUUpMrZLppdJJCNCg4KOJ8THX3bFDUitbSd+tnhxe15OLsfwGWBwkrcJMMCA2BiWkpTEUpKTWFZGJqMMQbE8ccIENn/ePLZy+Qq27Ycf2PHjxzvcnYCvWrGSvT59OjJFNXdM4/Chw6y4oBDFSxayi19b/9jYZiJY8hyxF+XmZOuwIDuVSqUjNUQA7BLxAVY9UFwVUtcI5z7kw6FWMAbfVxhrUMIq5fKRYO1rwh8sgZxVyRXsFFz2woULbOOGjezr1WuuzzVr2Lr//JdVw3W3bd3Kdu7YyXYh99MkDbB9+3a2ZXM1W//991y8f7FkCZszaxZ7bdp09sPWH9i1a9e4392wfj2bPGkSiwwLYwUF+VCPAxhqCPztIs6gJKr0w4nOe7i574IR6BlBHsU0tiPFq01Zgq8Mm2CgKj0e+LATeoWt9B/I6W36FveClD1dd5pVYWVfnjKFLVr4Pvt27besBgD37v2J1R44wA4fPsyOHTvGTp44ybkzARNmXV0dO3f2HLty+Qq32i0tLezVV19lqYlJbMyo0SwtNZVlZmZwf0uYycgQr0+fxnbv3g0tsQw3nG3ACPk6hMMeuVzOPTkC0E/EjVOkxCCqG4gH4A1lejyw6YaYl9naFkGoNBoiLzdnDTty5AjH0MYY7e3tXEhQvM+fO5cNgGQWjE7EWlZSAuPWdIQMjbGjRxsk1oz0NNISM/nG6TYe3GWsfAm2X/PH3+hnA5w72IHe1soqIlCrbemKvbOwOnExsWztN9/ccFO/d3y7di0nm8V/i4qoA/v3d7r2448+6jK7xEJGq2QqTXZe9lBeMZZhviuQHhkAITBVv2jiwKMi6ePr7b1L7Pa/Ac9kz44bx55+cjhLBelFR0ayVStXGQU8EWOQvz+nJ4S/R8px6dKlBo18sLaWCRWm/iSi1Dg5Hfbx8VEC+BjM9/TifSk1U/UM0HQ9t1tZxZEiM0Qyn3z8SccN1NTUsCQQU3BAANu/fx/nxnc6zp49y0qKilgpJrm8YPzxzz9/07BJAWd05QUZ6ekMUvpJ6iBTV0ivQHoBRnitKwOEE+Pq/xi5HIkS8WhqbIRIGcylvbfefJOL4e4OIsRSxPjg8gqO8SkEaBuDqu/nn3++6Xfnz51HxNelEVCY7YJI+hvArROBvUiP1TAr6aEpD/4cZhVnADtra2dqVAg/QsJlHojJ0GhubsaNl3NFzJiRo3AzheyLz5dwAoaYvatBLk0pdOeOHaTyKHvonhw2TFdcWAhPKGakL5Z/ufyWxiMiprDsygDUfHHTaOIAdgIf/xfpkZrwthmkswvOB5DKFGeAPuGhoY2CG6YPHMitkqGxG6qNeMDfx5ddvnSJXblyhW3ftp29+sorLC87h0148SX21apVXOr6ac8e9l9ohDdee42VFBaxJ4cOYx99+G925swZWITpjh09qjsCVUhpEfu3Ra60AKRLujJAXm4OU9gpZlGxQ5oAW3ehxL75y0ta/72CAYohPnYg3g2NZSAokryrV3UmQhI19L0PFy1irwP0tGnTuBS3/rvv2enTp7sVJrTSDQ0Nnc63tbWx0aNGdW0AVKlyqWxOt4scLw+PRUJJSxp+7pw5Bm/s6tWrbOrkKey5Z8ZxgO/WILU5YvjwTkRLXjLxpZe6NEAavNdRYT+82wawl8krCwvzdR2Niqzs666qN+hcdEQEJ32NqQcMDQqnulN1nQww4+23u+wxQMi1SKVS+24bwMrKygU5ubmjXoc3jIGriVeA/vjUyZPh/l+xP2IsfPc95P6DnQywYN78Lg0QpPXfc8e9PoXMblEuSESsA77/7ruOP75p40ZOFFFqJMbfh5RlKE6NNf5v/gJUh4c6GeCVqVMNgqeS3Mne/nc9AnvQz8entgIcUDn4+o9Sjiag5AkvvTC+QxdQ8RMZFs5mzphhNMBEcGLdMeOtt1BYneiUBainYKjRovXxbXWQyz1/3+Msa2sfbw/Pc5SfhR8mxbYGpe/bb73N3UQjxFARvGMPUt3vUYOdBBLifcnnn3ccPzv2mU7F1weoQgvyB3UCTz0KkN90E2O8XU4PO5wdHb+G2mvhFBv+gKtGw3VuBBJasXy50V2+enM1S45P6DjuKym9IcRIRCUlJHQCT7rAy92TStv7jfbww9rE5BG5RD5A46TeHREWhkJDzbkjGWDyxEnsJOp9Yw/iFVp1YRTkDeJcnsZFqMhSAwKINIu7q+tpLJrjXXu3T2puHWL+eN8fBTFDXaA5M2fdFeJ7ecrUDrLLychke3/6iX22eDFXjpM+uaG5isrRy9PzB4lE4nBX3uu3s7WNVMrkbyik0s025pbNJ3hCIrdMjIvvVCgZY5DIEgwQ7B/AdYqEDtENPQMUY4729p9TC8+oqAE6wUWtWUxu5aJ21vl4eXFtbx/PfuzQwd9y8j+h/WllyCuMSYSkM4QRF9ufldGq8zmfjJA2MFXn76fdayeVlkpMuG618UavXr2s1A4O9R4uriw8LJQrLEKDg1lwYCCLCg/n+n/CoOrPxcm5xsrMYm1oYNBZyNPLK5evuHawtrYNVZ/uEgqlBpTKVD5THJO3UJoTJsU7FUH1V+rZhfPnddWbNreMGP5Ua8KAuI7aPy6mP9M4OrEAfy0LDwnFvrpVLpFNkJiYPGx0f0f6C/X19j5MWjo9bSD3LD8KkpeeAdBDTHcX1yurv1r9G2EBVEVp2VmpmZlN3759H3uid2+1lZlZhJNCkRnk5zc2MT7+tZzMzI8LcvPWlxQW7yovKT00pLzi5NDKylP43rGy4pKfQXKbMtPS3g/0D/yHXCargss3CMpvBxgfHni9K1xYwPIHDUINn6Nz07jslFnIlMbG/4C7s+YX6Ggdtb/JA6jeLxiU1x7gpz2BsJhuY2MTOHvmTCr4dYJoqa6uZhoHx7n08IRE1O28JcqXpjfkaqtHHzWHwTZevHiRA0/eUllewRLj47jGSURYaBMIUEeVXk5Ots5FrX7XxMj/TXaf3M7uHbibjgQFpZZArbbJ2cFpEr0LIBgJufaNV6a+rKMqcNHChWz//v2sMD+/fdKECWe9PPqttbezj+vuqyi2vXs/4e3Zb9O+ffs6iit6nuDh6srFPO6jVWYjGZuRnt6ckZbGhWN83IBmO4lkoHHyvbW1GeLq2ejIyBYqgJKTEpudVapVdmbWXoZW0OKJJ/LHjBp9ZOuWreyZMWO5ru6oqpFs+bIvOemaFBe/Smpl5XsrQ1haWvayfMxSEeDjN2f37t0dLEr6Isg/4ExURGTr9Z6/ei7SnCooIOAy1SlyiZRr2CAzGec1eAicOUkJ8U2kptxcXHRKqV2uyS3+Tc3CwkIZ4Ot7lB57kXChm35p/Hi26L2FnHR9bty4KwqJpNzQd20sbAIlVtbva318jo0cMeLid9+taxNnkWGVQ06p5PLqQYPydIkJ8Q0QOJ4qlaqPi6P6ND0uk1nbcO8agLNijWIAuNhZkpdwuTWoo11v23Mef9wORUnt0MGDGxzkyjcL8vKqS4uKdaFBwQeLC4tqRleNbHZUKp8lIUUPV60tLPLz8/I2LJg3r33Lli2dNASFFer/awi7A/TWCS+/a8zMzHrj+6Yg4TMpKcltCqlsq6eb+3FTU9M+xsn7EslwzLw7+a65qXkGAF92cHAgVn7Q6gmz2RBORFAPo5ZYC11/ytrMzMtdrfl26ZIvdOQdKKx0c/81V0cF1aiqKlZbW6sjY8ydM0fnaK9qp+4wwLeHBAWdtehr4c6HqQzHF2OiouopDPv06WPaY975te7bV2ao6WhpYtlLamNTmpSQeHTUiKoWVJd7woKCdUh97QV5+esiQ0PXIBXqwPYNOVlZ7SRw6AFJcmJiXYBWO55/++x62x4egPR31E3j+rHJ/6ehlEpzYYRPLExNA7hnj1ZWWXBdqRBCkLLzQb6nkXVakAaPqRT2M6x79zbr6h1Eo8veP3OAxUN9+3md0Hr7fOqm0aTQyxh/xn38D0HlaQ++TsA0AAAAAElFTkSuQmCC";
            Stream imgStream = new MemoryStream(Convert.FromBase64String(LOGO_BASE64_DATA));
            emailIcons.Add("RALLEREX_LOGO", imgStream);
            return emailIcons;
        }

        /// <summary>
        /// Builds the attachment map. It only has an "ErrorLog" entry when this is an instant alert
        /// whose first error is of type SCRIPT; otherwise the map is empty.
        /// </summary>
        private static Dictionary<string, MemoryStream> PopulateErrorLog(EmailDigest digest, IntervalDays interval)
        {
            Dictionary<string, MemoryStream> emailAttachs = new Dictionary<string, MemoryStream>();

            MemoryStream msAttachFile = new MemoryStream();
            StreamWriter sw = new StreamWriter(msAttachFile);
            // The && short-circuits, so ErrorList[0] is only read for Instant digests, and those
            // must have at least one error.
            if (interval == IntervalDays.Instant && "SCRIPT".Equals(digest.ErrorList[0].ObjectType))
            {
                sw.Write(digest.ErrorList[0].ErrorDetail);
                // Flush pushes the writer's buffered text into the MemoryStream; without it the
                // attachment could be empty.
                sw.Flush();
                // Rewinds so the mail sender reads the attachment from the beginning rather than
                // from the end of what was written.
                msAttachFile.Seek(0, System.IO.SeekOrigin.Begin);
                emailAttachs.Add("ErrorLog", msAttachFile);
            }

            return emailAttachs;
        }

        /// <summary>
        /// Sends one digest to its current Recipient. Digests with no notifications for this
        /// interval are dropped silently after BeforeSend has run.
        /// </summary>
        private void Send(EmailDigest emailDigest, IntervalDays interval)
        {
            BeforeSend(emailDigest, interval);

            // This check comes after BeforeSend, so filtering there, such as hidden objects, can
            // reduce the count to zero.
            if (emailDigest.NotificationsCount(interval) == 0)
            {
                return;
            }

            log.Info("Sending " + interval.ToString() + " email digest to user '" + emailDigest.Recipient.UserName + "' at email address '" + emailDigest.Recipient.Email + "'");

            SimpleEmail email = new SimpleEmail();
            email.EmailTo.Add(emailDigest.Recipient.Email);

            email.EmailSubject = emailDigest.EmailSubject;
            email.IsBodyHtml = true;
            // Role digests set both close flags to false so the shared icon streams survive for
            // the next admin; the callers close icons after their loops.
            email.CloseEmailIconsStream = emailDigest.ExpandProperties.CloseEmailIconsStream;
            email.CloseEmailAttachsStream = emailDigest.ExpandProperties.CloseEmailAttachsStream;

            string body = TemplateManager.GetEmailDigest(emailDigest, interval);
            email.EmailBody = body;

            Dictionary<string, Stream> emailIcons = LoadObjectTypeIcon(emailDigest);
            email.EmailIcons = emailIcons;

            Dictionary<string, MemoryStream> emailAttachs = PopulateErrorLog(emailDigest, interval);
            email.EmailAttachs = emailAttachs;

            // Uses the SMTP configuration current at send time. A failure here skips the
            // attachment cleanup below and is caught by SendEmailToUser.
            SimpleEmailManager.Send(email, SmtpConfigurationManager.Get());

            // Attachments are per email, so they are closed right after each successful send.
            CloseEmailAttachsStream(email.EmailAttachs);

            log.Info("Successfully sent " + interval.ToString() + " email digest to user '" + emailDigest.Recipient.UserName + "' at email address '" + emailDigest.Recipient.Email + "'");
        }

        /// <summary>
        /// Wraps Send so one recipient's failure is logged and the caller's loop continues with the
        /// next recipient. A null digest is a no-op.
        /// </summary>
        private void SendEmailToUser(EmailDigest emailDigest, IntervalDays interval)
        {
            try
            {
                if (emailDigest != null)
                {
                    Send(emailDigest, interval);
                }
            }
            catch (Exception ex)
            {
                log.Error("Failed to send " + interval.ToString() + "email digest to user '" + emailDigest.Recipient.UserName + "' at email address '" + emailDigest.Recipient.Email + "'", ex);
            }
        }

        /// <summary>
        /// Closes the icon stream of each object type still readable. Callers run this once, after
        /// every recipient of a shared digest has been mailed.
        /// </summary>
        private void CloseEmailIconsStream(EmailDigest emailDigest)
        {
            foreach (ObjectType objectType in emailDigest.ObjectTypeList)
            {
                // CanRead is false once a stream is closed, so streams already closed elsewhere
                // are skipped.
                if (objectType.IconData.CanRead)
                {
                    objectType.IconData.Close();
                }
            }
        }

        /// <summary>
        /// Closes every attachment stream that is still readable.
        /// </summary>
        private void CloseEmailAttachsStream(Dictionary<string, MemoryStream> emailAttachs)
        {
            foreach (KeyValuePair<string, MemoryStream> attachs in emailAttachs)
            {
                if (attachs.Value.CanRead)
                {
                    attachs.Value.Close();
                }
            }
        }

        /// <summary>
        /// Builds one admin digest and mails it to each subscribed user whose role is exactly
        /// "ADMIN", reusing the same digest object for each recipient.
        /// </summary>
        private void SendRolesNotification(IntervalDays interval)
        {
            EmailDigest emailDigest = GetRolesEmailDigest(interval);
            if (emailDigest == null)
            {
                log.Warn("Get empty roles email digest!");
                return;
            }

            // Passes false to ListUsers; the role filter is applied in memory afterwards.
            List<UserEntity> userList = SpecialUserDal.ListUsers(false);
            foreach (UserEntity user in userList.Where(u => u.Role == "ADMIN"))
            {
                if (!IsUserSubscribed(user.UserName, interval, true))
                {
                    continue;
                }
                // Only the recipient changes between sends; content, subject and icons are shared
                // by all admins.
                emailDigest.Recipient = user;

                SendEmailToUser(emailDigest, interval);
                log.Info("Gathering notifications for role user '" + user.UserName + "'");
            }

            // Icon streams were left open during the loop and are released here once for the
            // shared digest.
            CloseEmailIconsStream(emailDigest);
        }

        /// <summary>
        /// Health-check entry point: sends only when send validation passes and the
        /// "HealthCheck.SendEmail" setting is true. Exceptions are logged, not rethrown.
        /// </summary>
        internal void ProcessHealthCheckEmail()
        {
            IDbConnection con = null;
            try
            {
                log.Info("Starting send healthy check email digest routine.");

                if (PreSendEmailValidation() && IsSendToAdmin())
                {
                    SendHealthCheckEmail();
                }
            }
            catch (Exception ex)
            {
                log.Error("Failed to send healthy check email digests", ex);
            }
            finally
            {
                if (con != null)
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// Reads the health-check send switch. A missing setting means false.
        /// </summary>
        private bool IsSendToAdmin()
        {
            PropertyEntity forSendEmail = SpecialSettingDal.GetSingle("HealthCheck.SendEmail");
            // bool.Parse accepts only "True" or "False" in any case; any other value throws, and
            // ProcessHealthCheckEmail logs it.
            if (forSendEmail == null || bool.Parse(forSendEmail.PropertyValue) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Turns the current health-check error list into a digest, or returns null when there are
        /// no errors.
        /// </summary>
        private EmailDigest GetHealthCheckEmailDigest(IntervalDays interval)
        {
            // ErrorList is used without a null check, so this expects the health-check BLL to
            // return a list, possibly empty.
            List<HealthCheckError> errs = BLLAccess.HealthCheckBLL.HealthCheckGetErrorList().ErrorList;
            if (errs.Count == 0)
            {
                return null;
            }
            // Expand properties set from the Healthy case: a seven-day window and the anomalies
            // title.
            EmailDigest emailDigest = new EmailDigest(interval);
            emailDigest.EmailType = "HEALTHY_ADMIN";
            SetExpandPropertiesForRole(interval, emailDigest);

            foreach (HealthCheckError err in errs)
            {
                emailDigest.AddNotification(err);
            }

            return emailDigest;
        }

        /// <summary>
        /// Same per-admin send loop as the role digest, using the Healthy interval.
        /// IsUserSubscribed returns true for Healthy, so every admin is mailed.
        /// </summary>
        private void SendHealthCheckEmail()
        {
            IntervalDays interval = IntervalDays.Healthy;
            EmailDigest emailDigest = GetHealthCheckEmailDigest(interval);
            if (emailDigest == null)
            {
                return;
            }

            // Each user is filtered by a role equal to "ADMIN", as in the role digest.
            List<UserEntity> userList = SpecialUserDal.ListUsers(false);
            foreach (UserEntity user in userList.Where(u => u.Role == "ADMIN"))
            {
                // For Healthy this check always passes, as IsUserSubscribed has no Healthy case.
                if (!IsUserSubscribed(user.UserName, interval, true))
                {
                    continue;
                }
                emailDigest.Recipient = user;

                SendEmailToUser(emailDigest, interval);
                log.Info("Gathering notifications for role user '" + user.UserName + "'");
            }

            // Releases the shared icon streams after the last admin has been mailed.
            CloseEmailIconsStream(emailDigest);
        }

        /// <summary>
        /// Lazily created so readers get an empty entity, not null, when nothing has been set.
        /// </summary>
        protected InstantNotificationEntity InstantNotification
        {
            get
            {
                if (_instantNotification == null)
                {
                    _instantNotification = new InstantNotificationEntity();
                }
                return _instantNotification;
            }
            set
            {
                _instantNotification = value;
            }
        }

        /// <summary>
        /// Builds a single-entry error-alert digest from the current InstantNotification,
        /// timestamped with the local time at build time.
        /// </summary>
        private EmailDigest GetInstantEmailDigest(IntervalDays interval)
        {
            EmailDigest emailDigest = new EmailDigest(interval);
            SetExpandPropertiesForRole(interval, emailDigest);

            // Uses local time, not a timestamp from the incoming notification.
            DateTime timeStamp = DateTime.Now;
            UserEntity user = SpecialUserDal.GetSingle(InstantNotification.Sender);
            if (user == null)
            {
                user = UserUtils.GetInternalUser(InstantNotification.Sender);
            }
            emailDigest.AddNotification(timeStamp, InstantNotification.EventType, user, InstantNotification.Data, InstantNotification.Recipient);
            log.Info("Found new notification for '" + InstantNotification.Recipient + "' of type '" + InstantNotification.EventType + "'");
            emailDigest.EmailType = "ERROR_ALERT";

            return emailDigest;
        }

        /// <summary>
        /// Sends the instant alert either to every admin, when RecipientType is "ROLE", or to the
        /// single named recipient.
        /// </summary>
        private void SendInstantNotification(IntervalDays interval)
        {
            EmailDigest emailDigest = GetInstantEmailDigest(interval);

            if (emailDigest == null)
            {
                log.Warn("Get empty instant email digest!");
                return;
            }

            // The comparison ignores case, so "role" and "Role" also fan out to all admins.
            if(string.Equals(InstantNotification.RecipientType, "ROLE", StringComparison.OrdinalIgnoreCase))
            {
                List<UserEntity> userList = SpecialUserDal.ListUsers(false);
                foreach (UserEntity user in userList.Where(u => u.Role == "ADMIN"))
                {
                    SendInstantEmail(user, emailDigest, interval);
                }
            }
            else
            {
                // Only the single-recipient branch checks that the user exists, is not disabled
                // and has an email address.
                UserEntity grpUsr = SpecialUserDal.GetSingle(InstantNotification.Recipient);
                if(IsUserEnabledToSend(grpUsr, InstantNotification.Recipient))
                {
                    SendInstantEmail(grpUsr, emailDigest, interval);
                }
            }

            CloseEmailIconsStream(emailDigest);
        }

        /// <summary>
        /// Sends the shared instant digest to one user if that user has not unsubscribed from error
        /// alerts. Their section opt-outs are reloaded first.
        /// </summary>
        private void SendInstantEmail(UserEntity user, EmailDigest emailDigest, IntervalDays interval)
        {
            if (!IsUserSubscribed(user.UserName, interval, false))
            {
                return;
            }
            emailDigest.Recipient = user;

            // The digest object is reused across users, so each user's opt-out sections are
            // reloaded here after the recipient is set.
            AddUnsubscribeSections(emailDigest);

            SendEmailToUser(emailDigest, interval);
            log.Info("Gathering notifications for role user '" + user.UserName + "'");
        }

        /// <summary>
        /// Instant entry point. It copies the JSON fields into InstantNotification and sends the
        /// alert. Any missing or malformed field that throws is logged, and nothing is rethrown.
        /// </summary>
        internal void ProcessInstantEmailNotification(JObject jNotification)
        {
            try
            {
                log.Info("Starting send instant email notification routine.");

                if (PreSendEmailValidation())
                {
                    // The notification must be stored before SendInstantNotification, because
                    // digest building and recipient selection read it from this field.
                    InstantNotification = new InstantNotificationEntity
                    {
                        EventType = (string)jNotification["event_type"],
                        Data = JsonConvert.SerializeObject(jNotification["notice_data"].ToObject<Dictionary<string, object>>()),
                        Sender = (string)jNotification["notice_sender"],
                        Recipient = (string)jNotification["recipient"],
                        RecipientType = (string)jNotification["recipient_type"]
                    };

                    // Instant is the only interval that can add the SCRIPT error-log attachment in
                    // PopulateErrorLog.
                    SendInstantNotification(IntervalDays.Instant);

                    log.Info("Success to send instant email notification.");
                }
            }
            catch (Exception ex)
            {
                log.Error("Failed to send instant email notification", ex);
            }
        }

        /// <summary>
        /// Called by the daily weekly-timer; uses the local clock, so the weekly digest goes out
        /// once per Monday.
        /// </summary>
        private void ProcessWeeklyEmailDigestsOnMonday()
        {
            if (DateTime.Now.DayOfWeek == DayOfWeek.Monday)
            {
                ProcessWeeklyEmailDigests();
            }
        }

        /// <summary>
        /// Sends the weekly admin digest when validation passes. There is no weekly personal
        /// digest. Exceptions are logged and not rethrown.
        /// </summary>
        internal void ProcessWeeklyEmailDigests()
        {
            IDbConnection con = null;
            try
            {
                log.Info("Starting send weekly email digest routine.");

                if (PreSendEmailValidation())
                {
                    // Send email to admins
                    SendRolesNotification(IntervalDays.Weekly);
                }
            }
            catch (Exception ex)
            {
                log.Error("Failed to send weekly email digests", ex);
            }
            finally
            {
                if (con != null)
                {
                    con.Close();
                }
            }
        }
    }
}
