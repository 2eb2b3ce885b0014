/*
 * Static helpers shared by the DB2 model: the executing assembly's version, lazily built resource
 * lookup and switcher singletons, settings logging and a check for cancellation aborts. ResHelper
 * is created on first access from the executing assembly and s_sResourcesPath. Switcher's first
 * access initializes a CNSSwitcher with DB2LUW and that same ResHelper, so both use one resource
 * source. Both GetResString overloads go through ResHelper, so any lookup also triggers its
 * creation.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
    public class PLHelper
    {
        public static string Version
        {
            get
            {
                // Reads the assembly that contains this code, not the caller's, so the value is
                // this DB2 model's version.
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                return assembly.GetName().Version.ToString();
            }
        }

        private static ResourceHelper m_resHelper;
        private static ICNSSwitcher m_icnsSwitcher;
        /// <summary>
        /// Manifest resource name for ResHelper; it is read only when the helper is first built, so
        /// changing it later does not affect the cached helper.
        /// </summary>
        internal static string s_sResourcesPath = "DorleRia.Schema.DB2.DBModel.Properties.Resources.resources";

        public static void LogPLSettings(ICNSPLSettings plSettingsNew, ICNSPLSettings plSettingsOld, ICNSPLLogger oPLLogger)
        {
            // Nothing is logged when the logger wrapper or its inner Logger is null; plSettingsNew
            // is not checked and must be non-null.
            if (oPLLogger == null || oPLLogger.Logger == null)
                return;
            plSettingsNew.LogOptions(oPLLogger.Logger, DBInd.DB2LUW, plSettingsOld);
        }
        public static ResourceHelper ResHelper
        {
            get
            {
                // Built once and then cached in the static field for every later caller.
                if (m_resHelper == null)
                {
                    m_resHelper = new ResourceHelper(Assembly.GetExecutingAssembly(), s_sResourcesPath);
                }
                return m_resHelper;
            }
        }

        // Returns the ICNSSwitcher object for this product
        public static ICNSSwitcher Switcher
        {
            get
            {
                if (m_icnsSwitcher == null)
                {
                    // Init runs before the switcher is stored for reuse; it is given DB2LUW and
                    // the shared ResHelper, which is created here too if needed.
                    m_icnsSwitcher = new CNSSwitcher();
                    (m_icnsSwitcher as CNSSwitcher).Init(DBInd.DB2LUW, PLHelper.ResHelper);
                }
                return m_icnsSwitcher;
            }
        }

        // Returns True if the exception is a thread abort exception given to the CommandQueue thread or its children to cancel the compare operation
        public static bool IsExceptionIsThreadAbortException(Exception exc)
        {
            // Only an abort whose ExceptionState is the CommandQueue type counts; any other thread
            // abort falls through to the inner-exception check.
            if (exc is ThreadAbortException && ((ThreadAbortException)exc).ExceptionState == typeof(CommandQueue))
            {
                return true;
            }
            // Recurses down the InnerException chain, so a matching abort wrapped inside other
            // exceptions still returns true; the search ends at the first null inner exception.
            if (exc.InnerException != null)
            {
                return IsExceptionIsThreadAbortException(exc.InnerException);
            }
            return false;
        }

        public static string GetResString(string sKey)
        {
            // The null literal binds to the params array itself, not to a one-element array
            // holding null.
            return GetResString(sKey, null);
        }

        public static string GetResString(string sKey, params object[] args)
        {
            return ResHelper.GetResString(sKey, args);
        }
    }
}
