/*
 * Provides helpers that run external programs and detect the current OS, plus an abstract
 * per-platform system profile whose methods return flat string dictionaries with keys like
 * "Group_N.Field". SystemProfile.Get checks for Windows first and then Linux, and returns null on
 * macOS or any other platform, so callers must check for null. Many subclass probes run tools
 * through RunExternFile. The disk, network and locale details are read through .NET APIs in the
 * base class, and both subclasses share them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Threading;

namespace Quest.Reactive.Utils
{
    public static class SystemUtils
    {
        /// <summary>
        /// Runs a program without a shell or window and returns its standard output. Standard error
        /// is not captured, and a program that cannot be started throws out of Start.
        /// </summary>
        public static string RunExternFile(string fileName, string arguments)
        {
            using (var process = new System.Diagnostics.Process())
            {
                var startInfo = new System.Diagnostics.ProcessStartInfo
                {
                    RedirectStandardOutput = true,
                    FileName = fileName,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    Arguments = arguments,
                };

                process.StartInfo = startInfo;
                var output = new System.Text.StringBuilder();

                process.OutputDataReceived += (sender, e) =>
                {
                    // Each line arrives without its line break and is appended as is, so "a\nb"
                    // comes back as "ab", and callers split on other characters. The final null
                    // Data value appends nothing.
                    output.Append(e.Data);
                };
                process.Start();
                process.BeginOutputReadLine();

                // The parameterless WaitForExit also waits for redirected output to finish, so the
                // builder is complete when it is read. There is no timeout, so a program that
                // never exits blocks the caller.
                process.WaitForExit();

                return output.ToString();
            }
        }

        /// <summary>
        /// Returns null when the platform is none of the three checked, or when the
        /// platform-specific parse finds too few fields.
        /// </summary>
        public static string GetUserID()
        {
            string user = null;

            if (IsWindows())
            {
                user = GetWinUserID();
            }
            else if (IsLinux())
            {
                user = GetLinuxUID();
            }
            else if( IsMacOSX())
            {
                user = GetOSXUID();
            }

            return user;
        }

        private static string GetWinUserID()
        {
            // Splits the CSV output on line breaks and commas and takes the third field. With
            // fewer than three fields the result is null.
            var whoami = RunExternFile("whoami.exe", "/user /fo csv").Split('\n', ',');
            string user = null;
            if (whoami.Length >= 3)
            {
                // Now, sanitize it
                user = whoami[2].Trim(); // Strip out that pesky \n at the end.
                user = user.Trim('\"'); // Strip quotes, as well.
            }

            return user;
        }

        private static string GetLinuxUID()
        {
            // Returns the raw output of "id -u", which has no trailing line break because
            // RunExternFile strips it.
            return RunExternFile("/usr/bin/id", "-u");
        }

        private static string GetOSXUID()
        {
            // Double quotes are removed from the user name so it cannot close the quoted path.
            // Output with exactly one colon, such as "GeneratedUID: X", yields the trimmed text
            // after the colon; any other output returns null.
            string args = ". -read \"/users/" + Environment.UserName.Replace("\"", string.Empty) + "\" GeneratedUID";
            var process = RunExternFile("dscl", args);
            string uid = null;
            string[] values = process.Split(':');
            if (values.Length == 2)
            {
                uid = values[1].Trim();
            }
            return uid;
        }

        public static bool IsWindows()
        {
            // If the RuntimeInformation call throws, falls back to comparing
            // Environment.OSVersion.Platform. IsLinux and IsMacOSX below follow the same pattern.
            try
            {
                return System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows);
            }
            catch
            {
                return (Environment.OSVersion.Platform == PlatformID.Win32NT);
            }
        }

        public static bool IsLinux()
        {
            try
            {
                return System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux);
            }
            catch
            {
                return (Environment.OSVersion.Platform == PlatformID.Unix);
            }
        }

        public static bool IsMacOSX()
        {
            try
            {
                return System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX);
            }
            catch
            {
                return (Environment.OSVersion.Platform == PlatformID.MacOSX);
            }
        }

    }

    public abstract class SystemProfile
    {
        public abstract Dictionary<string, string> GetProcessorProfile();
        public abstract Dictionary<string, string> GetOSProfile();
        public abstract Dictionary<string, string> GetMemoryProfile();
        public abstract Dictionary<string, string> GetDisplayProfile();
        public abstract Dictionary<string, string> GetVideoProfile();
        public abstract Dictionary<string, string> GetTerminalServiceProfile();
        public abstract Dictionary<string, string> GetSoundProfile();
        public abstract Dictionary<string, string> GetDotNetProfile();
        public abstract string GetPerformanceCounterValue(string counterName);
        public static SystemProfile Get()
        {
            // Checks Windows before Linux, and the macOS branch leaves the result null.
            SystemProfile systemProfile = null;
            if(SystemUtils.IsWindows())
            {
                systemProfile = new WinSystemProfile();
            }
            else if( SystemUtils.IsLinux())
            {
                systemProfile = new LinuxSystemProfile();
            }
            else if( SystemUtils.IsMacOSX())
            {
                //currently not implemented
            }
            return systemProfile;
        }

        public Dictionary<string, string> GetDiskProfile()
        {
            Dictionary<string, string> diskSettings = new Dictionary<string, string>();
            var drives = System.IO.DriveInfo.GetDrives();
            // drivecount and total both advance only for ready drives, so indexes run from 1 to
            // total with no gaps, even when unready drives sit between ready ones.
            int drivecount = 1;
            int total = 0;
            foreach (var drive in drives)
            {
                if (drive.IsReady)
                {
                    diskSettings["LogicalDisks_" + drivecount + ".Name"] = drive.Name;
                    // Sizes are byte counts written as decimal strings. TotalFreeSpace counts all
                    // free space on the drive, while AvailableFreeSpace is the part the current
                    // user may use.
                    diskSettings["LogicalDisks_" + drivecount + ".TotalSize"] = drive.TotalSize.ToString();
                    diskSettings["LogicalDisks_" + drivecount + ".TotalFreeSapce"] = drive.TotalFreeSpace.ToString();
                    diskSettings["LogicalDisks_" + drivecount + ".AvailableFreeSpace"] = drive.AvailableFreeSpace.ToString();
                    diskSettings["LogicalDisks_" + drivecount + ".FileSystem"] = drive.DriveFormat;
                    ++drivecount;
                    ++total;
                }
            }
            diskSettings["LogicalDisks.LogicalDiskCount"] = total.ToString();
            return diskSettings;
        }

        public Dictionary<string, string> GetNetworkAdapterProfile()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            NetworkInterface[] netInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            // The count covers every interface returned, and every interface is listed, numbered
            // from 1.
            settings["NetworkAdapters.NetworkAdapterCount"] = netInterfaces.Length.ToString();
            int count = 1;
            foreach (NetworkInterface nic in netInterfaces)
            {
                settings["NetworkAdapters_" + count + ".Description"] = nic.Description.ToString();
                settings["NetworkAdapters_" + count + ".NetworkInterfaceType"] = nic.NetworkInterfaceType.ToString();
                // Speed is reported in bits per second.
                settings["NetworkAdapters_" + count + ".Speed"] = nic.Speed.ToString();
                count++;
            }
            return settings;
        }


        public Dictionary<string, string> GetLocaleProfile()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();

            // Get the "current culture," which represents the native system Localization settings
            CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;

            // The values come from the calling thread's CurrentCulture, so a thread whose culture
            // has been changed reports that culture.
            settings["Locale.CurrentLocale"] = ci.Name;
            settings["Locale.AMDesignator"] = ci.DateTimeFormat.AMDesignator;
            settings["Locale.PMDesignator"] = ci.DateTimeFormat.PMDesignator;
            settings["Locale.DateSeperator"] = ci.DateTimeFormat.DateSeparator;
            settings["Locale.TimeSeperator"] = ci.DateTimeFormat.TimeSeparator;
            settings["Locale.LongDateFormat"] = ci.DateTimeFormat.LongDatePattern;
            settings["Locale.LongTimeFormat"] = ci.DateTimeFormat.LongTimePattern;
            settings["Locale.ShortDateFormat"] = ci.DateTimeFormat.ShortDatePattern;
            settings["Locale.ShortTimeFormat"] = ci.DateTimeFormat.ShortTimePattern;
            settings["Locale.YearMonthDatFormat"] = ci.DateTimeFormat.YearMonthPattern;
            // DecimalPlaces and DecimalSeperator come from the currency settings, while
            // ThousandsSeperator comes from the general number settings.
            settings["Locale.DecimalPlaces"] = ci.NumberFormat.CurrencyDecimalDigits.ToString();
            settings["Locale.DecimalSeperator"] = ci.NumberFormat.CurrencyDecimalSeparator;
            settings["Locale.ThousandsSeperator"] = ci.NumberFormat.NumberGroupSeparator;
            // Stores the CurrencyNegativePattern index as a number string, such as "1", rather
            // than a sign character.
            settings["Locale.NegativeSymbol"] = ci.NumberFormat.CurrencyNegativePattern.ToString();
            return settings;

        }
    }
}
