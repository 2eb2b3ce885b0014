/*
 * Helpers shared by user actions: user lookup, admin detection by role name, random password
 * generation, the fixed list of internal accounts, and creation of a user's email unsubscription
 * record from server settings. Each helper sets UseSpecialUser on the DAL it calls. GetSingle
 * restores the earlier value afterwards, so the caller's DAL keeps its own setting.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Email;
using RALLEREXService.Entity.Setting;
using RALLEREXService.Entity.User;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.User
{
    public static class UserUtils
    {
        public static UserEntity GetSingle(IUserDAL userDal, string userName)
        {
            // Null and empty names are both rejected with ArgumentNullException before the DAL is
            // touched.
            if (string.IsNullOrEmpty(userName)) { throw new ArgumentNullException("userName"); }

            // The previous flag value is saved and restored after the lookup, so the change
            // applies to this one call only.
            var useSpecialUser = userDal.UseSpecialUser;
            userDal.UseSpecialUser = true;
            var user = userDal.GetSingle(userName);
            userDal.UseSpecialUser = useSpecialUser;

            return user;
        }

        public static bool CheckExists(IUserDAL userDal, string userName)
        {
            // Follows GetSingle's rules, so an empty name throws instead of returning false.
            return GetSingle(userDal, userName) != null;
        }

        /// <summary>
        /// Check if user is Administrator or not from user name.
        /// </summary>
        /// <param name="userName">User name.</param>
        /// <returns>Is User Administrator or not.</returns>
        public static bool IsAdministrator(string userName)
        {
            // The DAL comes from the container rather than from a caller, and the role text is
            // compared with the ADMIN enum name ignoring case, so admin and Admin both match.
            IUserDAL userImportFanlDAL = UnityIocHelper.DALInstance.GetService<IUserDAL>();
            userImportFanlDAL.UseSpecialUser = true;
            string userRole = userImportFanlDAL.GetUserRole(userName);
            return UserRole.ADMIN.ToString().EqualsIgnoreCase(userRole);
        }

        // Generates a random password of min length 8
        // Flow: Defines a set of allowed characters
        // It then randomly selects a char from the allowd char set and
        // appends to the password. Once the length is reached,
        // the password is returned.
        private const int passwordMinLength = 8;
        public static string GenerateRandomPassword()
        {
            // The array holds 36 characters: digits 0–9 in slots 0–9, then lowercase a–z in slots
            // 10–35.
            char[] allowedChars = new char[36];
            for (int i = 0; i < 10; i++)
                allowedChars[i] = (char)('0' + i);
            for (int i = 10; i < 36; i++)
                allowedChars[i] = (char)('a' + i - 10);

            // Length of the password need not be same as min length.
            // However, for the current implementation, it's kept same.
            using (var random = RandomNumberGenerator.Create())
            {
                char[] passwordChars = new char[passwordMinLength];
                for (int i = 0; i < passwordChars.Length; i++)
                {
                    // NextIndex() at max generates a number less than length
                    // of allowed characters. Hence it is safe.
                    passwordChars[i] = allowedChars[NextIndex(random, allowedChars.Length)];
                }
                return new string(passwordChars);
            }
        }

        /// <summary>
        /// Rejection sampling keeps the choice uniform. With maxValue 36, limit is 256 - 4 = 252,
        /// so bytes 252–255 are redrawn and each of the 36 results maps to exactly 7 byte values.
        /// maxValue must lie between 1 and 256: 0 divides by zero, and anything above 256 makes
        /// limit 0, so the loop never ends.
        /// </summary>
        private static int NextIndex(RandomNumberGenerator random, int maxValue)
        {
            var buffer = new byte[1];
            int limit = 256 - (256 % maxValue);
            do
            {
                random.GetBytes(buffer);
            }
            while (buffer[0] >= limit);
            return buffer[0] % maxValue;
        }

        /// <summary>
        /// Get internal users(Administrator, nobody and any others).
        /// </summary>
        /// <returns>Internal users.</returns>
        public static List<UserEntity> GetInternalUsers()
        {
            // A new list is built on every call, so callers may modify the returned entities
            // without affecting later calls.
            var internalUsers = new List<UserEntity>();
            internalUsers.Add(new UserEntity()
            {
                UserName = SpecialHubUser.Administrator.GetUsername(),
                FullName = SpecialHubUser.Administrator.GetUserFullname(),
                Email = string.Empty,
                Status = "enabled"
            });

            internalUsers.Add(new UserEntity()
            {
                UserName = SpecialHubUser.Nobody.GetUsername(),
                FullName = SpecialHubUser.Nobody.GetUserFullname(),
                Email = string.Empty,
                Status = "enabled"
            });

            internalUsers.Add(new UserEntity()
            {
                UserName = SpecialHubUser.ClientSecret.GetUsername(),
                FullName = SpecialHubUser.ClientSecret.GetUserFullname(),
                Email = string.Empty,
                Status = "enabled"
            });
            return internalUsers;
        }

        /// <summary>
        /// Get internal user from username.
        /// </summary>
        /// <param name="userName">User name.</param>
        /// <returns>User.</returns>
        public static UserEntity GetInternalUser(string userName)
        {
            // Matching ignores case. For the client-secret account, the returned entity's UserName
            // is replaced by its display name, so it no longer equals the name that was looked up.
            var internalUser = GetInternalUsers().Find(x => x.UserName.EqualsIgnoreCase(userName));
            if (internalUser != null && userName.EqualsIgnoreCase(SpecialHubUser.ClientSecret.GetUsername()))
            {
                // SpecialHubUser.ClientSecret user's real displayname is "Web Client Access Token", and do not append any prefix or suffix.
                internalUser.UserName = SpecialHubUser.ClientSecret.GetUserDisplayName();
            }
            return internalUser;
        }

        public static void SetUserEmailUnsubscription(string userName, PropertyList serverProperties, IEmail emailDal)
        {
            // A null property list returns early, and no unsubscription record is written.
            if (serverProperties == null) { return; }

            var personalDigestProperty = serverProperties.Properties.Find(x => x.PropertyName.EqualsIgnoreCase("email.PersonalDigest"));
            var errorAlertProperty = serverProperties.Properties.Find(x => x.PropertyName.EqualsIgnoreCase("email.ErrorAlert"));
            // A setting that is absent counts as enabled, so a type is unsubscribed only when its
            // property is present and ToBoolean reads it as false.
            var personalDigestEnabled = personalDigestProperty == null || personalDigestProperty.PropertyValue.ToBoolean();
            var errorAlertEnabled = errorAlertProperty == null || errorAlertProperty.PropertyValue.ToBoolean();

            var unsubscribedEmailTypes = string.Empty;
            if (!personalDigestEnabled) { unsubscribedEmailTypes += ",PERSONAL_DIGEST"; }
            if (!errorAlertEnabled) { unsubscribedEmailTypes += ",ERROR_ALERT"; }
            // Each type is appended with a leading comma, then the first character is dropped.
            // Both disabled gives PERSONAL_DIGEST,ERROR_ALERT; only ErrorAlert disabled gives
            // ERROR_ALERT; with neither disabled no types are listed.
            if (!string.IsNullOrEmpty(unsubscribedEmailTypes)) { unsubscribedEmailTypes = unsubscribedEmailTypes.Remove(0, 1); }

            var userUnsubscription = new EmailUnsubscriberEntity
            {
                Username = userName,
                UserUnsubscribed = false,
                UnsubscribedEmailTypes = unsubscribedEmailTypes,
                PersonalDigestUnsubscribedSections = "",
            };

            emailDal.UseSpecialUser = true;
            emailDal.CreateOrUpdateEmailUnsubscription(userUnsubscription);
        }
    }
}
