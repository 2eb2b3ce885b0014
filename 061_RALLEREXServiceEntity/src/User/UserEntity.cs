/*
 * Maps built-in service accounts to their login, full and display names, and defines the user data
 * contracts and request parameter holders. SpecialHubUserExtension is a set of switch lookups on
 * SpecialHubUser. UserEntity derives role and authentication checks from its serialized fields.
 * The classes built on UserNameParam carry a user name plus one value for an operation and have no
 * data-contract attributes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace RALLEREXService.Entity.User
{
    public static class SpecialHubUserExtension
    {
        /// <summary>
        /// Returns the login name for a special account, and a value with no case returns the empty
        /// string.
        /// </summary>
        public static string GetUsername(this SpecialHubUser user){
            string userName = string.Empty;

            switch (user) {
                case SpecialHubUser.RallerexAppServerUser:
                    userName = "_rallerex_app_server";
                    break;
                case SpecialHubUser.ToadAutomationUser:
                    userName = "_toad_automation";
                    break;
                case SpecialHubUser.EventScheduler:
                    userName = "event_scheduler";
                    break;
                case SpecialHubUser.Administrator:
                    userName = "root";
                    break;
                case SpecialHubUser.Nobody:
                    userName = "nobody";
                    break;
                case SpecialHubUser.ClientSecret:
                    userName = "_client_secret";
                    break;
                case SpecialHubUser.Policy:
                    userName = "_toad_automation";
                    break;
            }

            return userName;
        }
        /// <summary>
        /// Same lookup for the full name; only six values have a case, and any other, Policy
        /// included, gives the empty string.
        /// </summary>
        public static string GetUserFullname(this SpecialHubUser user) {
            string fullName = string.Empty;

            switch (user) {
                case SpecialHubUser.RallerexAppServerUser:
                    fullName = "Toad Intelligence Central";
                    break;
                case SpecialHubUser.ToadAutomationUser:
                    fullName = "Toad Data Point Automation";
                    break;
                case SpecialHubUser.EventScheduler:
                    fullName = "Toad Intelligence Central Event Scheduler";
                    break;
                case SpecialHubUser.Administrator:
                    fullName = "Administrator";
                    break;
                case SpecialHubUser.Nobody:
                    fullName = "Nobody";
                    break;
                case SpecialHubUser.ClientSecret:
                    fullName = "Web Client Access Token";
                    break;
            }

            return fullName;
        }
        /// <summary>
        /// Label for display, which matches the full name except for EventScheduler; unmatched
        /// values give the empty string.
        /// </summary>
        public static string GetUserDisplayName(this SpecialHubUser user) {
            string displayName = string.Empty;

            switch(user) {
                case SpecialHubUser.RallerexAppServerUser:
                    displayName = "Toad Intelligence Central";
                    break;
                case SpecialHubUser.ToadAutomationUser:
                    displayName = "Toad Data Point Automation";
                    break;
                case SpecialHubUser.EventScheduler:
                    displayName = "Event Scheduler";
                    break;
                case SpecialHubUser.Administrator:
                    displayName = "Administrator";
                    break;
                case SpecialHubUser.Nobody:
                    displayName = "Nobody";
                    break;
                case SpecialHubUser.ClientSecret:
                    displayName = "Web Client Access Token";
                    break;
            }
            return displayName;
        }
    }

    [DataContract]
    public class UserNameBase
    {
        [DataMember(Name = "user_name")]
        public string UserName { get; set; }
    }

    /// <summary>
    /// With EmitDefaultValue set to false, a null domain, status, password or role is left out of
    /// the JSON instead of being written as null.
    /// </summary>
    [DataContract]
    public class UserEntity : UserNameBase
    {
        [DataMember(Name = "full_name")]
        public string FullName { get; set; }

        [DataMember(Name = "email")]
        public string Email { get; set; }

        [DataMember(Name = "win_domain",EmitDefaultValue =false)]
        public string WinDomain { get; set; }

        [DataMember(Name = "status", EmitDefaultValue = false)]
        public string Status { get; set; }

        [DataMember(Name = "password", EmitDefaultValue = false)]
        public string Password { get; set; }

        [DataMember(Name = "role", EmitDefaultValue = false)]
        public string Role { get; set; }

        /// <summary>
        /// Not a DataMember, so it is never read from or written to the JSON.
        /// </summary>
        public Boolean Enabled { get; set; }

        /// <summary>
        /// Reads UserOfRole, so it throws whenever that does on unknown role text.
        /// </summary>
        public Boolean IsAdministrator {
            get {
                return this.UserOfRole == UserRole.ADMIN;
            }
        }
        /// <summary>
        /// Local means no domain; a domain of only spaces makes both IsLocalUser and IsWinAuth
        /// false, because one tests for empty and the other for whitespace.
        /// </summary>
        public Boolean IsLocalUser {
            get {
                return string.IsNullOrEmpty(WinDomain);
            }
        }

        public Boolean IsWinAuth {
            get {
                return !string.IsNullOrWhiteSpace(this.WinDomain);
            }
        }

        /// <summary>
        /// Parses Role by enum name ignoring case, so "admin" gives ADMIN; null or empty gives
        /// UNDEFINED, and unknown text makes Enum.Parse throw ArgumentException.
        /// </summary>
        public UserRole UserOfRole {
            get {
                if (string.IsNullOrEmpty(this.Role)) {
                    return UserRole.UNDEFINED;
                }
                return (UserRole)Enum.Parse(typeof(UserRole), this.Role, true);
            }
        }
    }

    [DataContract]
    public class ListUsers
    {
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "users")]
        public List<UserEntity> Users { get; set; }
    }

    [DataContract]
    public class UserNewPassword
    {
        [DataMember(Name = "new_password")]
        public string Password { get; set; }
    }

    [DataContract]
    public class UserNewRole
    {
        [DataMember(Name = "role")]
        public string Role { get; set; }
    }

    /// <summary>
    /// Name-only parameter, and each subclass adds one value for a single operation.
    /// </summary>
    public class UserNameParam
    {
        public string UserName { get; set; }
    }

    public class UserParam : UserNameParam
    {
        public bool IncludeDisableUser { get; set; }
    }

    public class UserPasswordParam : UserNameParam
    {
        public string Password { get; set; }
    }

    public class UserRoleParam : UserNameParam
    {
        public string Role { get; set; }
    }

    /// <summary>
    /// Only Domain is a DataMember; UserName is not serialized and must be set in code.
    /// </summary>
    [DataContract]
    public class ConvertUserWindowsParam
    {
        [DataMember(Name = "domain")]
        public string Domain { get; set; }
        public string UserName { get; set; }
    }
}
