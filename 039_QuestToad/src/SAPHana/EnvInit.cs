using Microsoft.Win32;
using Quest.Toad.Loading;
using Quest.Toad.Map;
using Quest.Toad.SupportBundle;
using Quest.Toad.Util;

using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Policy;

namespace Quest.Toad.SAPHana
{
    public static class EnvInit
    {

        #region Registry API calls, from: http://stackoverflow.com/questions/931288/override-hkey-local-machine-visually-in-registry
        /// <summary>
        /// 0x80000002 does not fit in an int, so unchecked keeps the bit pattern as the predefined
        /// HKLM handle value.
        /// </summary>
        static readonly IntPtr HKEY_LOCAL_MACHINE = new IntPtr(unchecked((int)0x80000002));

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern long RegOverridePredefKey(IntPtr hkey, IntPtr hnewKey);
        #endregion

        /// <summary>
        /// Call back from BundleLoad with highest priority.
        /// </summary>
        public static void Init()
        {
            // Every failure is logged and swallowed, so Init never throws back to the loader.
            try
            {
                // Either condition allows the load. When neither holds, nothing is loaded and only
                // an error is logged.
                if(Global.IsVcredist2010Installed || MapValidation.IsSAPApp())
                {
                    LoadSapHanaDriver();
                }
                else
                {
                    DebugLogging.Error("SAP HANA", "Failed to load SAP Hana driver. Ensure Microsoft Visual C++ 2010 Redistributable Package is installed.");
                }
            }
            catch (Exception exc)
            {
                DebugLogging.Error("SAP HANA", "Failed to load SAP Hana driver.  Will force client to use specific version.");
                DebugLogging.Error("SAP HANA", "Exception: " + exc.Message);
            }
            finally
            {
                // Disable HKLM override so we don't possibly polute it.
                RegOverridePredefKey(HKEY_LOCAL_MACHINE, IntPtr.Zero);
            }
        }

        private static void LoadSapHanaDriver()
        {


            /*******************************************
              This is a fun one.  We want to make sure we load the EXACT same driver
              that the customer tested with, so we need to bypass the standard reference
              resolutions that .Net implements, which is Toad has tested and failed with
              the default .Net behaviors to load the right DLL.

              So, this is our custom code. :)

             */

            // Tie the provider to our app directory so we load the specific version
            Environment.SetEnvironmentVariable("HDBADONET", Global.ResolveAppPath(@"Plugins\SAP\."));


            var codebase = Assembly.GetExecutingAssembly().Location;

            // The full path skips normal probing. The DLL must sit beside this plugin assembly, or
            // LoadFrom throws and Init only logs it.
            var sapAssemblyAssembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(codebase), "Sap.Data.Hana.v4.5.dll"));
            var hanaConnection = sapAssemblyAssembly.GetType("Sap.Data.Hana.HanaConnection");

            // The instance is discarded. Constructing it makes the driver's type load now, while
            // HDBADONET still points at the bundled folder.
            Object instance = Activator.CreateInstance(hanaConnection);
        } // End LoadSapHanaDriver

        internal static SafeHandle GetRegistryHandle(RegistryKey key)
        {
            // This reads a non-public field by name through reflection. If the runtime's
            // RegistryKey has no such field, the method throws instead of returning null.
            FieldInfo myFieldInfo = key.GetType().GetField("hkey", BindingFlags.Instance | BindingFlags.NonPublic);
            if (null != myFieldInfo)
            {
                return (SafeHandle)myFieldInfo.GetValue(key);
            }
            throw new InvalidOperationException("Field 'hkey' was not found in the RegistryKey class.");
        }
    } // End EnvInit

    // Internal Class to signal initialization called on ProviderLoad
    sealed class ProviderLoad : IAssemblyInit
    {
        // Trigger env install, keep as small as possible.
        public InitSteps GetInitializationSteps => new InitSteps(
            new InitStep(InitPriority.Highest, EnvInit.Init));

    }
}
