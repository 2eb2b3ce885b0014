/*
 * Hands out one implementation per business contract by looking up a class by name at run time
 * instead of constructing it directly. Every property runs the same steps: return its own static
 * field if set, otherwise call Assembly.Load with AssemblyPath, build the full class name from
 * AssemblyPath, a namespace segment and a class name, create it with CreateInstance, cast it to
 * the contract and store it. The fields are independent of one another, so properties can be read
 * in any order and the first read of each does its own loading. An implementation assembly that
 * cannot be found surfaces as an exception from Assembly.Load on that read.
 */
using System;

namespace RALLEREXService.IBLL
{
    /// <summary>
    /// Static locator for the business-layer implementations. Each property loads the
    /// "RALLEREXService.BLL" assembly by name and creates one instance per contract, caching it in a
    /// static field for later calls.
    /// </summary>
    public class BLLAccess
    {
        /// <summary>
        /// Used twice in every lookup: as the assembly name passed to Assembly.Load and as the
        /// first segment of each class name. Changing it changes both, so the implementation
        /// assembly's name and its root namespace must stay equal for any property to resolve.
        /// </summary>
        private static readonly String AssemblyPath = "RALLEREXService.BLL";

        /// <summary>
        /// Cache for ServerPropertyBLL. It stays null until a lookup returns an instance and is
        /// never reassigned after that, because the getter returns early once it is set.
        /// </summary>
        private static IServerPropertyBLL _serverPropertyBLL = null;
        public static IServerPropertyBLL ServerPropertyBLL
        {
            get
            {
                if (_serverPropertyBLL != null)
                {
                    return _serverPropertyBLL;
                }

                // Builds the full type name, for example
                // "RALLEREXService.BLL.ServerProperty.ServerPropertyBLL". If this name does not match a
                // type, CreateInstance returns null, so the property returns null and retries on
                // the next call.
                String nameSpace = AssemblyPath + ".ServerProperty" + '.' + "ServerPropertyBLL";
                // CreateInstance with only a name uses the class's public parameterless
                // constructor and matches the name case-sensitively. The explicit cast throws
                // InvalidCastException when the class found does not implement IServerPropertyBLL,
                // while a null result passes the cast unchanged.
                _serverPropertyBLL = (IServerPropertyBLL)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _serverPropertyBLL;
            }
        }

        private static IReportBLL _reportBLL = null;
        /// <summary>
        /// Resolves RALLEREXService.BLL.Report.ReportBLL on the first successful read and returns
        /// that same object on every later read.
        /// </summary>
        public static IReportBLL ReportBLL
        {
            get
            {
                if (_reportBLL != null)
                {
                    return _reportBLL;
                }

                String nameSpace = AssemblyPath + ".Report" + '.' + "ReportBLL";
                _reportBLL = (IReportBLL)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _reportBLL;
            }
        }

        private static IHealthCheckBLL _healthCheckBLL = null;
        /// <summary>
        /// Resolves RALLEREXService.BLL.HealthCheck.HealthCheckBLL. All callers share the one
        /// cached object, so any state it holds is seen by every one of them.
        /// </summary>
        public static IHealthCheckBLL HealthCheckBLL
        {
            get
            {
                if (_healthCheckBLL != null)
                {
                    return _healthCheckBLL;
                }

                String nameSpace = AssemblyPath + ".HealthCheck" + '.' + "HealthCheckBLL";
                _healthCheckBLL = (IHealthCheckBLL)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _healthCheckBLL;
            }
        }

        private static IUserBLL _userBLL = null;
        /// <summary>
        /// Resolves RALLEREXService.BLL.User.UserBLL. The segment "User" and the class name must
        /// match the implementation exactly, including case.
        /// </summary>
        public static IUserBLL UserBLL
        {
            get
            {
                if (_userBLL != null)
                {
                    return _userBLL;
                }

                String nameSpace = AssemblyPath + ".User" + '.' + "UserBLL";
                _userBLL = (IUserBLL)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _userBLL;
            }
        }

        private static IGroupBLL _groupBLL = null;
        /// <summary>
        /// Resolves RALLEREXService.BLL.Group.GroupBLL and keeps it in _groupBLL, separate from
        /// every other contract's cache.
        /// </summary>
        public static IGroupBLL GroupBLL
        {
            get
            {
                if (_groupBLL != null)
                {
                    return _groupBLL;
                }

                String nameSpace = AssemblyPath + ".Group" + '.' + "GroupBLL";
                _groupBLL = (IGroupBLL)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _groupBLL;
            }
        }

        private static INotificationBLL _notificationBLL = null;
        /// <summary>
        /// Resolves RALLEREXService.BLL.Notification.NotificationBLL, following the same load,
        /// create, cast and store sequence as the other properties.
        /// </summary>
        public static INotificationBLL NotificationBLL
        {
            get
            {
                if (_notificationBLL != null)
                {
                    return _notificationBLL;
                }

                String nameSpace = AssemblyPath + ".Notification" + '.' + "NotificationBLL";
                _notificationBLL = (INotificationBLL)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _notificationBLL;
            }
        }

        private static IEmailBLL _emailBLL = null;
        /// <summary>
        /// Resolves RALLEREXService.BLL.Email.EmailBLL. If that class lacks a public parameterless
        /// constructor, CreateInstance throws on this read.
        /// </summary>
        public static IEmailBLL EmailBLL
        {
            get
            {
                if (_emailBLL != null)
                {
                    return _emailBLL;
                }

                String nameSpace = AssemblyPath + ".Email" + '.' + "EmailBLL";
                _emailBLL = (IEmailBLL)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _emailBLL;
            }
        }


        private static IADServerV1 _adServerV1BLL = null;
        /// <summary>
        /// V1 and V2 both resolve a class whose short name is ActiveDirectoryBLL, told apart only
        /// by the ".ActiveDirectory.V1" or ".ActiveDirectory.V2" segment. Each has its own field,
        /// so they are two separate instances.
        /// </summary>
        public static IADServerV1 ADServerV1BLL
        {
            get
            {
                if (_adServerV1BLL != null)
                {
                    return _adServerV1BLL;
                }

                String nameSpace = AssemblyPath + ".ActiveDirectory.V1" + '.' + "ActiveDirectoryBLL";
                _adServerV1BLL = (IADServerV1)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _adServerV1BLL;
            }
        }

        private static IADServerV2 _adServerV2BLL = null;
        /// <summary>
        /// Casts to IADServerV2, which is a different contract from V1, so the V2 class must
        /// implement IADServerV2 even though its short name matches the V1 class.
        /// </summary>
        public static IADServerV2 ADServerV2BLL
        {
            get
            {
                if (_adServerV2BLL != null)
                {
                    return _adServerV2BLL;
                }

                String nameSpace = AssemblyPath + ".ActiveDirectory.V2" + '.' + "ActiveDirectoryBLL";
                _adServerV2BLL = (IADServerV2)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _adServerV2BLL;
            }
        }

        private static IFolderBLL _folderBLL = null;
        /// <summary>
        /// Resolves RALLEREXService.BLL.Folder.FolderBLL into _folderBLL.
        /// </summary>
        public static IFolderBLL FolderBLL
        {
            get
            {
                if (_folderBLL != null)
                {
                    return _folderBLL;
                }

                String nameSpace = AssemblyPath + ".Folder" + '.' + "FolderBLL";
                _folderBLL = (IFolderBLL)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _folderBLL;
            }
        }

        private static IArtifactBLL _artifactBLL = null;
        /// <summary>
        /// Resolves RALLEREXService.BLL.Artifact.ArtifactBLL. The same Artifact segment is reused
        /// by DropdownListBLL below.
        /// </summary>
        public static IArtifactBLL ArtifactBLL
        {
            get
            {
                if (_artifactBLL != null)
                {
                    return _artifactBLL;
                }

                String nameSpace = AssemblyPath + ".Artifact" + '.' + "ArtifactBLL";
                _artifactBLL = (IArtifactBLL)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _artifactBLL;
            }
        }

        private static IDropdownListBLL _dropdownListBLL = null;
        public static IDropdownListBLL DropdownListBLL
        {
            get
            {
                if (_dropdownListBLL != null)
                {
                    return _dropdownListBLL;
                }

                // The class is looked up under the Artifact segment rather than a DropdownList
                // one, giving RALLEREXService.BLL.Artifact.DropdownListBLL. Moving that class to
                // another namespace requires editing this string.
                String nameSpace = AssemblyPath + ".Artifact" + '.' + "DropdownListBLL";
                _dropdownListBLL = (IDropdownListBLL)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _dropdownListBLL;
            }
        }

        private static IVersionBLL _versionBLL = null;
        /// <summary>
        /// Resolves RALLEREXService.BLL.Version.VersionBLL on first read.
        /// </summary>
        public static IVersionBLL VersionBLL
        {
            get
            {
                if (_versionBLL != null)
                {
                    return _versionBLL;
                }

                String nameSpace = AssemblyPath + ".Version" + '.' + "VersionBLL";
                _versionBLL = (IVersionBLL)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _versionBLL;
            }
        }

        private static IAuditLogBLL _auditLogBLL = null;
        /// <summary>
        /// Resolves RALLEREXService.BLL.AuditLog.AuditLogBLL on first read.
        /// </summary>
        public static IAuditLogBLL AuditLogBLL
        {
            get
            {
                if (_auditLogBLL != null)
                {
                    return _auditLogBLL;
                }

                String nameSpace = AssemblyPath + ".AuditLog" + '.' + "AuditLogBLL";
                _auditLogBLL = (IAuditLogBLL)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _auditLogBLL;
            }
        }

        private static IArchiveBLL _archiveBLL = null;
        /// <summary>
        /// Resolves RALLEREXService.BLL.Archive.ArchiveBLL on first read.
        /// </summary>
        public static IArchiveBLL ArchiveBLL
        {
            get
            {
                if (_archiveBLL != null)
                {
                    return _archiveBLL;
                }

                String nameSpace = AssemblyPath + ".Archive" + '.' + "ArchiveBLL";
                _archiveBLL = (IArchiveBLL)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _archiveBLL;
            }
        }


        private static IContributorsBLL _contributorsBLL = null;
        /// <summary>
        /// The segment and class name are plural here, giving
        /// RALLEREXService.BLL.Contributors.ContributorsBLL.
        /// </summary>
        public static IContributorsBLL ContributorsBLL
        {
            get
            {
                if (_contributorsBLL != null)
                {
                    return _contributorsBLL;
                }

                String nameSpace = AssemblyPath + ".Contributors" + '.' + "ContributorsBLL";
                _contributorsBLL = (IContributorsBLL)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _contributorsBLL;
            }
        }

        private static ILicenseBLL _licenseBLL = null;
        /// <summary>
        /// Resolves RALLEREXService.BLL.License.LicenseBLL, the last of the seventeen cached
        /// contracts.
        /// </summary>
        public static ILicenseBLL LicenseBLL
        {
            get
            {
                if (_licenseBLL != null)
                {
                    return _licenseBLL;
                }

                String nameSpace = AssemblyPath + ".License" + '.' + "LicenseBLL";
                _licenseBLL = (ILicenseBLL)System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(nameSpace);
                return _licenseBLL;
            }
        }
    }
}
