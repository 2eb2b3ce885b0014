/*
 * Keeps a per-user opt-out record that holds a comma-separated list of unsubscribed email types
 * and an overall unsubscribed flag. Type changes are written through
 * UpdateTypesOfEmailUnsubscriberEntity. When types are updated or removed, NeedSubscribeUser
 * decides whether an unsubscribed user should have the overall flag cleared because few types
 * remain unsubscribed. Both data-access objects are switched to special-user mode when the manager
 * is built, so every call here runs in that mode.
 */
using System;
using System.Collections.Generic;
using log4net;
using System.Reflection;
using RALLEREXService.IDAL;
using RALLEREXService.Entity.Job;
using RALLEREXService.Entity;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Email;
using Unity.Attributes;

namespace RALLEREXService.BLL.Email
{
    public class EmailSubscriptionManager
    {
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private IEmail SpecialEmailDal { get; set; }
        private IUserDAL SpecialUserDal { get; set; }

        /// <summary>
        /// Unity builds the manager through this constructor. The UseSpecialUser flags are set on
        /// the injected instances themselves, not on copies.
        /// </summary>
        [InjectionConstructor]
        public EmailSubscriptionManager(IEmail emailDal, IUserDAL userDal)
        {
            this.SpecialEmailDal = emailDal;
            this.SpecialEmailDal.UseSpecialUser = true;
            this.SpecialUserDal = userDal;
            this.SpecialUserDal.UseSpecialUser = true;
        }

        public void UpdateUnsubscribedEmailTypes(string username, string types)
        {
            // The new list is written first, so the record read back below reflects the stored
            // state after this write.
            this.UpdateTypesOfEmailUnsubscriberEntity(username, types);

            EmailUnsubscriberEntity emailUnsubscriber = this.SpecialEmailDal.GetEmailUnsubscriber(username);
            bool isAdmin = this.SpecialUserDal.GetSingle(username).IsAdministrator;
            // Example: "daily,weekly,alert" counts as 3; null, empty or blank text counts as 0.
            int unsubscribedCount = string.IsNullOrWhiteSpace(types) ? 0 : types.Split(',').Length;
            // .Value requires the stored record to carry a non-null UserUnsubscribed flag.
            bool isUnsubscribed = emailUnsubscriber.UserUnsubscribed.Value;
            if (NeedSubscribeUser(isAdmin, unsubscribedCount, isUnsubscribed, username))
            {
                this.SetUserUnsubscribed(username, false);
            }
        }

        public void UpdateTypesOfEmailUnsubscriberEntity(string username, string types)
        {
            // Only the type list is given a value in this entity; UserUnsubscribed is passed as
            // null.
            this.SpecialEmailDal.CreateOrUpdateEmailUnsubscription(new EmailUnsubscriberEntity() { Username = username, UserUnsubscribed = null, UnsubscribedEmailTypes = types });
        }

        public void SetUserUnsubscribed(string username, bool value)
        {
            this.SpecialEmailDal.CreateOrUpdateEmailUnsubscription(new EmailUnsubscriberEntity() { Username = username, UserUnsubscribed = value });
        }

        /// <summary>
        /// unsubscribe one type for current user
        /// </summary>
        /// <param name="username"></param>
        /// <param name="unsubscribeType"></param>
        public void UnsubscribeByType(string username, string unsubscribeType)
        {
            EmailUnsubscriberEntity emailUnsubscriber = this.SpecialEmailDal.GetEmailUnsubscriber(username);
            // A null list becomes empty so that IndexOf and Length below can run.
            string types = string.IsNullOrEmpty(emailUnsubscriber.UnsubscribedEmailTypes) ? string.Empty : emailUnsubscriber.UnsubscribedEmailTypes;
            // The match ignores case, so a type already listed is not appended a second time. The
            // list is written back either way. Example: "daily" plus "weekly" gives
            // "daily,weekly".
            if (types.IndexOf(unsubscribeType, StringComparison.OrdinalIgnoreCase) == -1)
            {
                if (types.Length == 0)
                {
                    types = unsubscribeType;
                }
                else
                {
                    types = types + "," + unsubscribeType;
                }
            }
            this.UpdateTypesOfEmailUnsubscriberEntity(username, types);
        }


        public void SubscribeByType(string username, string type)
        {
            EmailUnsubscriberEntity emailUnsubscriber = this.SpecialEmailDal.GetEmailUnsubscriber(username);
            string types = string.IsNullOrEmpty(emailUnsubscriber.UnsubscribedEmailTypes) ? string.Empty : emailUnsubscriber.UnsubscribedEmailTypes;
            if (!string.IsNullOrWhiteSpace(types) && types.IndexOf(type, StringComparison.OrdinalIgnoreCase) > -1)
            {
                // The trailing comma lets "type," also match the last entry. Example: removing
                // "weekly" from "daily,weekly" gives "daily,weekly,", then "daily,", then "daily".
                // Removing the only entry "daily" leaves "", with no trim.
                types += ",";
                types = types.Replace(type + ",", "");
                if (types.Length > 0)
                {
                    types = types.Remove(types.Length - 1, 1);
                }
                this.UpdateTypesOfEmailUnsubscriberEntity(username, types);

                // Splitting "" yields one empty element, so a list emptied above counts as 1 here.
                int unsubscribedCount = types.Split(',').Length;
                bool isAdmin = this.SpecialUserDal.GetSingle(username).IsAdministrator;
                // The flag comes from the record read before this update.
                if (NeedSubscribeUser(isAdmin, unsubscribedCount, emailUnsubscriber.UserUnsubscribed.Value, username))
                {
                    this.SetUserUnsubscribed(username, false);
                }
            }
        }

        /// <summary>
        /// if sysadmin unsubscribe "root" 3, other sysadmin 4 and non-sysadmin 2, 
        /// then user will be automatically unsubscribed by the system.
        /// </summary>
        /// <param name="isAdmin"></param>
        /// <param name="unsubscribedCount"></param>
        /// <param name="isUnsubscribed"></param>
        /// <returns></returns>
        private bool NeedSubscribeUser(bool isAdmin, int unsubscribedCount, bool isUnsubscribed, string username)
        {
            // Returns false whenever the user is not currently unsubscribed. Example: a non-admin
            // with 1 type left gives 1 < 2, so the result is true.
            bool ret = false;
            if (isUnsubscribed)
            {
                if (("root" == username && unsubscribedCount < 3) || (isAdmin && unsubscribedCount < 4) || (!isAdmin && unsubscribedCount < 2))
                {
                    ret = true;
                }
            }

            return ret;
        }

        private bool NeedUnsubscribeUser(bool isAdmin, int unsubscribedCount, string username)
        {
            bool ret = false;
            // True only at those exact counts: 3 for "root", 4 for administrators, 2 for everyone
            // else.
            if (("root" == username && unsubscribedCount == 3) || (isAdmin && unsubscribedCount == 4) || (!isAdmin && unsubscribedCount == 2))
            {
                ret = true;
            }

            return ret;
        }

        public void UnsubscribeByUsers(string[] users)
        {
            // Each name becomes its own DAL write, in array order. A null array throws
            // NullReferenceException at the foreach.
            foreach (var user in users)
            {
                this.SetUserUnsubscribed(user, true);
            }
        }


        public void SubscribeByUsers(string[] users)
        {
            foreach (var user in users)
            {
                this.SetUserUnsubscribed(user, false);
            }
        }
    }

}
