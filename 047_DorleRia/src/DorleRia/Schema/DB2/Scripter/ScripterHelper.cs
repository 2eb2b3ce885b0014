using System;
using System.Reflection;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.Scripter {
    //-----------------------------------------------------------------------------
    //
    // Helper class
    /// <summary>
    /// Helper class for Scripter project.
    /// </summary>
    public class ScripterHelper {
        /// <summary>
        /// Path for scripter resources.
        /// </summary>
        //-------------------------------------------------------------------------
        internal static string s_sResourcesPath =
            @"DorleRia.Schema.DB2.Scripter.Properties.Resources.resources";

        /// <summary>
        /// Version.
        /// </summary>
        //-------------------------------------------------------------------------
        public static string Version {
            // Reports the version of the assembly this code is compiled into, not that of the
            // calling application.
            get { 
                Assembly ExecAssembly = Assembly.GetExecutingAssembly();
                return ExecAssembly.GetName().Version.ToString();
            } // get
         } // Version

        //-------------------------------------------------------------------------
        //
        /// <summary>
        /// Resource helper.
        /// </summary>
        //-------------------------------------------------------------------------
        private static ResourceHelper m_resHelper = null;
        //-----------------------------------------
        /// <summary>
        /// Property for <see cref="m_resHelper"/>.
        /// </summary>
        public static ResourceHelper ResHelper {
            // Created lazily on first use and cached; the check is unsynchronized, so two threads
            // racing here may each build a helper and the last write wins.
            get {
                if (m_resHelper==null)
                    m_resHelper = new ResourceHelper(
                          Assembly.GetExecutingAssembly(), s_sResourcesPath);
                return m_resHelper;
            } // get
        } // ResHelper

        //-------------------------------------------------------------------------
        //
        /// <summary>
        /// Get display text from the key.
        /// </summary>
        /// <param name="sKey">Key name.</param>
        /// <returns>A string representing string for key.</returns>
        //-------------------------------------------------------------------------
        public static string GetResString(string sKey) {
          // Passes null as the whole args array, so the key's text is looked up with no format
          // arguments.
          return GetResString(sKey, null);
        } // GetResString(string)

        //-------------------------------------------------------------------------
        //
        /// <summary>
        /// Get display text using variables from the key.
        /// </summary>
        /// <param name="sKey">Key name.</param>
        /// <param name="args">Arguments for display text.</param>
        /// <returns>A string representing string for key.</returns>
        //-------------------------------------------------------------------------
        public static string GetResString(string sKey, params object[] args)
        {
            // The empty block has no effect; the lookup below runs whether the switch is on or
            // off.
            if (AssertConfig.SwitchOn) {}
            // Every lookup goes through ResHelper, so the resource path above must name the
            // embedded resources file of this assembly.
            return ResHelper.GetResString(sKey, args);
        } // GetResString(string, params object[])

    } //class ScripterHelper
} // namespace DorleRia.Schema.DB2.Scripter
