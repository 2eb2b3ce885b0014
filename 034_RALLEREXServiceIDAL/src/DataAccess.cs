/*
 * Lazily builds and caches one data access object per property by loading the assembly named by
 * AssemblyPath through reflection, creating a type by its full name and casting it to the matching
 * interface. Each getter checks its static cache field, builds the type name, creates the object,
 * sets its UseSpecialUser flag and stores it. Every special property turns the flag on;
 * HealthCheckDAL is the only one that turns it off. The setters replace the cached object, so
 * callers can inject another implementation before the first get or force a rebuild by assigning
 * null.
 */
using RALLEREXService.IDAL;
using System.Reflection;

namespace RALLEREXService.IDAL
{
    /// <summary>
    /// Holds no instance state; every member is static, so one set of cached objects serves the
    /// whole process.
    /// </summary>
    public class DataAccess
    {
        /// <summary>
        /// Serves both as the assembly name passed to Assembly.Load and as the namespace prefix of
        /// each type name, so each implementation type must live in an assembly of this name under
        /// this namespace.
        /// </summary>
        private static readonly string AssemblyPath = "RALLEREXService.MySQLDAL";

        /// <summary>
        /// Cache for SpecialUserDAL; null means the object has not been built yet.
        /// </summary>
        static IUserDAL _specialUserDAL = null;
        public static IUserDAL SpecialUserDAL
        {
            get
            {
                // Every call after the first returns the same object, so all callers share one
                // instance and see any change another caller makes to its flags.
                if (_specialUserDAL != null) { return _specialUserDAL; }
                // Gives RALLEREXService.MySQLDAL.UserDAL.
                var typeName = AssemblyPath + ".UserDAL";
                // Assembly.CreateInstance returns null when the named type is not found, so the
                // next line then throws NullReferenceException; a type that does not implement
                // IUserDAL throws InvalidCastException here.
                _specialUserDAL = (IUserDAL)Assembly.Load(AssemblyPath).CreateInstance(typeName);
                // Set before the getter returns, so the shared object always starts with the
                // special-user flag on.
                _specialUserDAL.UseSpecialUser = true;
                return _specialUserDAL;
            }
            // Replaces the cached object; assigning null makes the next get load a fresh one.
            set { _specialUserDAL = value; }
        }
        static IGroupDAL _specialGroupDAL = null;
        public static IGroupDAL SpecialGroupDAL
        {
            get
            {
                if (_specialGroupDAL != null) { return _specialGroupDAL; }
                var typeName = AssemblyPath + ".GroupDAL";
                _specialGroupDAL = (IGroupDAL)Assembly.Load(AssemblyPath).CreateInstance(typeName);
                _specialGroupDAL.UseSpecialUser = true;
                return _specialGroupDAL;
            }
            set { _specialGroupDAL = value; }
        }

        static ISetting _specialSettingDAL = null;
        public static ISetting SpecialSettingDAL
        {
            get
            {
                if (_specialSettingDAL != null) { return _specialSettingDAL; }
                var typeName = AssemblyPath + ".SettingDAL";
                _specialSettingDAL = (ISetting)Assembly.Load(AssemblyPath).CreateInstance(typeName);
                _specialSettingDAL.UseSpecialUser = true;
                return _specialSettingDAL;
            }
            set { _specialSettingDAL = value; }
        }


        static IFolderDAL _specialFolderDAL = null;
        public static IFolderDAL SpecialFolderDAL
        {
            get
            {
                if (_specialFolderDAL != null) { return _specialFolderDAL; }
                var typeName = AssemblyPath + ".FolderDAL";
                _specialFolderDAL = (IFolderDAL)Assembly.Load(AssemblyPath).CreateInstance(typeName);
                _specialFolderDAL.UseSpecialUser = true;
                return _specialFolderDAL;
            }
            set { _specialFolderDAL = value; }
        }

        static IArtifactDAL _specialArtifactDAL = null;
        public static IArtifactDAL SpecialArtifactDAL
        {
            get
            {
                if (_specialArtifactDAL != null) { return _specialArtifactDAL; }
                // Unlike the other type names, this one has an Artifact sub-namespace:
                // RALLEREXService.MySQLDAL.Artifact.ArtifactDAL.
                var typeName = AssemblyPath + ".Artifact.ArtifactDAL";
                _specialArtifactDAL = (IArtifactDAL)Assembly.Load(AssemblyPath).CreateInstance(typeName);
                _specialArtifactDAL.UseSpecialUser = true;
                return _specialArtifactDAL;
            }
            set { _specialArtifactDAL = value; }
        }

        static IReportDAL _specialReportDAL = null;
        public static IReportDAL SpecialReportDAL
        {
            get
            {
                if (_specialReportDAL != null) { return _specialReportDAL; }
                var typeName = AssemblyPath + ".ReportDAL";
                _specialReportDAL = (IReportDAL)Assembly.Load(AssemblyPath).CreateInstance(typeName);
                _specialReportDAL.UseSpecialUser = true;
                return _specialReportDAL;
            }
            set { _specialReportDAL = value; }
        }

        static IEmail _specialEmailDAL = null;
        public static IEmail SpecialEmailDAL
        {
            get
            {
                if (_specialEmailDAL != null) { return _specialEmailDAL; }
                var typeName = AssemblyPath + ".EmailDAL";
                _specialEmailDAL = (IEmail)Assembly.Load(AssemblyPath).CreateInstance(typeName);
                _specialEmailDAL.UseSpecialUser = true;
                return _specialEmailDAL;
            }
            set { _specialEmailDAL = value; }
        }

        static INotificationDAL _specialNotificationDAL = null;
        public static INotificationDAL SpecialNotificationDAL
        {
            get
            {
                if (_specialNotificationDAL != null) { return _specialNotificationDAL; }
                var typeName = AssemblyPath + ".NotificationDAL";
                _specialNotificationDAL = (INotificationDAL)Assembly.Load(AssemblyPath).CreateInstance(typeName);
                _specialNotificationDAL.UseSpecialUser = true;
                return _specialNotificationDAL;
            }
            set { _specialNotificationDAL = value; }
        }

        static IHealthCheckDAL _specialHealthCheckDAL = null;
        public static IHealthCheckDAL SpecialHealthCheckDAL
        {
            get
            {
                if (_specialHealthCheckDAL != null) { return _specialHealthCheckDAL; }
                var typeName = AssemblyPath + ".HealthCheckDAL";
                _specialHealthCheckDAL = (IHealthCheckDAL)Assembly.Load(AssemblyPath).CreateInstance(typeName);
                _specialHealthCheckDAL.UseSpecialUser = true;
                return _specialHealthCheckDAL;
            }
            set { _specialHealthCheckDAL = value; }
        }

        /// <summary>
        /// Kept separate from _specialHealthCheckDAL, so the same HealthCheckDAL type is created
        /// twice, once for each flag value, and the two never share state through this class.
        /// </summary>
        static IHealthCheckDAL _healthCheckDAL = null;
        public static IHealthCheckDAL HealthCheckDAL
        {
            get
            {
                if (_healthCheckDAL != null) { return _healthCheckDAL; }
                var typeName = AssemblyPath + ".HealthCheckDAL";
                _healthCheckDAL = (IHealthCheckDAL)Assembly.Load(AssemblyPath).CreateInstance(typeName);
                // Off here, while SpecialHealthCheckDAL turns the same flag on for its own
                // instance.
                _healthCheckDAL.UseSpecialUser = false;
                return _healthCheckDAL;
            }
            set { _healthCheckDAL = value; }
        }
    }
}
