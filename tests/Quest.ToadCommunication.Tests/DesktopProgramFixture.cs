/*
 * Sets up a fake installed desktop program for the communication tests. The static constructor
 * creates a per-process temp folder holding a shell script that writes a marker file when run. It
 * also registers deletion of that folder for domain unload and process exit. Register writes the
 * install folder under the application's HKLM key, and Unregister removes the key and the marker.
 * Test parallelization is turned off for the assembly, so tests run one at a time over this shared
 * key and folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Quest.Common;
using Quest.Common.Enums;
using Quest.Common.Map;
using Quest.Toad;
using ApplicationIdentity = Quest.Toad.ApplicationIdentity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quest.ToadCommunication.Tests
{
    /// <summary>
    /// An "installed" desktop program: a temp folder holding an executable named like the application's
    /// (a shell script that leaves a marker file when started), registered as INSTALLDIR under HKLM.
    /// Under Mono the machine registry is file-backed; MONO_REGISTRY_PATH points it at a temp folder.
    /// </summary>
    internal static class DesktopProgramFixture
    {
        /// <summary>
        /// Register and Unregister derive the registry key name from this id, so both address the
        /// same key.
        /// </summary>
        internal static readonly ToadAppId AppId = new ToadAppId
        {
            App = EnumToadShortAppName.ToadDataPoint,
            Identity = (int)ApplicationIdentity.Trial,
            Version = new Version(4, 3, 1)
        };

        /// <summary>
        /// The process id in the folder name keeps concurrent test processes apart.
        /// </summary>
        internal static readonly string Root = Path.Combine(Path.GetTempPath(), "toadcomm-tests-" + Process.GetCurrentProcess().Id);
        internal static readonly string InstallDir = Path.Combine(Root, "install");
        internal static string Marker => Path.Combine(InstallDir, "started");

        static DesktopProgramFixture()
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                // Set before any registry call here, pointing Mono's file-backed machine registry
                // at a folder under Root that cleanup also deletes.
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            }
            Directory.CreateDirectory(InstallDir);
            string exe = Path.Combine(InstallDir, CommonConstants.AppFileNameWExtention);
            File.WriteAllText(exe, "#!/bin/sh\necho started > \"$(dirname \"$0\")/started\"\n");
            // WaitForExit ensures the script is executable before any test tries to start it.
            Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            // One handler serves both events, and the Exists check lets it run twice without
            // throwing.
            EventHandler cleanUp = (s, e) => { if (Directory.Exists(Root)) Directory.Delete(Root, true); };
            AppDomain.CurrentDomain.DomainUnload += cleanUp;
            AppDomain.CurrentDomain.ProcessExit += cleanUp;
        }

        internal static void Register(string installDir)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(ToadRegistry.RegistryKeyNameApp(AppId)))
            {
                key.SetValue(ToadRegistry.ValueName_INSTALLDIR, installDir);
            }
        }

        internal static void Unregister()
        {
            // false means a missing key raises no error, so Unregister works even if Register
            // never ran.
            Registry.LocalMachine.DeleteSubKeyTree(ToadRegistry.RegistryKeyNameApp(AppId), false);
            File.Delete(Marker);
        }
    }
}
