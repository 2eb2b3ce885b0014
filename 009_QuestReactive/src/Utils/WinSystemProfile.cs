/*
 * Collects Windows hardware, OS and runtime details by querying CIM/WMI classes and the registry
 * through PowerShellHelper, then flattens each result into a string dictionary with keys such as
 * "Processor_1.Name". Per-instance results are numbered from 1 in the order PowerShell returns
 * them. PowerShellHelper turns failures into empty lists, so a failed query yields an empty or
 * default dictionary rather than an error. A result that lacks a property read here, however,
 * throws KeyNotFoundException out of the method.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Quest.Reactive.Utils
{
    public class WinSystemProfile : SystemProfile
    {
        public override Dictionary<string, string> GetProcessorProfile()
        {
            // Every property in this list is read back by name below, so a name added here must
            // also be mapped, and a name removed here would make its lookup throw.
            List<Dictionary<string, string>> processors = PowerShellHelper.RunGetCimInstance("Win32_Processor", "Name, NumberOfCores, NumberOfLogicalProcessors, MaxClockSpeed, Manufacturer, ProcessorId");
            Dictionary<string, string> settings = new Dictionary<string, string>();
            int count = 1;
            foreach (Dictionary<string, string> processorProps in processors)
            {
                settings["Processor_" + count + ".Name"] = processorProps["Name"];
                settings["Processor_" + count + ".NumberOfCores"] = processorProps["NumberOfCores"];
                settings["Processor_" + count + ".NumberOfLogicalProcessors"] = processorProps["NumberOfLogicalProcessors"];
                settings["Processor_" + count + ".MaxClockSpeed"] = processorProps["MaxClockSpeed"];
                settings["Processor_" + count + ".Manufacturer"] = processorProps["Manufacturer"];
                settings["Processor_" + count + ".ProcessorId"] = processorProps["ProcessorId"];
                count++;
            }
            return settings;
        }

        public override Dictionary<string, string> GetOSProfile()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            List<Dictionary<string, string>> osDicts = PowerShellHelper.RunGetCimInstance("Win32_OperatingSystem", "Version, Caption, OSArchitecture, BuildNumber, ServicePackMajorVersion");
            foreach (Dictionary<string, string> os in osDicts)
            {
                // Example: Version "10.0.19041" gives major "10" and minor "0". A version with no
                // dot leaves both empty.
                var parts = os["Version"].Split('.');
                string major = string.Empty;
                string minor = string.Empty;
                if (parts.Length >= 2)
                {
                    major = parts[0];
                    minor = parts[1];
                }
                // These keys are unnumbered, so if several OS instances come back, the last one's
                // values remain.
                settings["OS.VersionServicePack"] = os["ServicePackMajorVersion"];
                settings["OS.VersionMajor"] = major;
                settings["OS.VersionMinor"] = minor;
                settings["OS.VersionBuild"] = os["BuildNumber"];
                settings["OS.Version"] = os["Version"];
                settings["OS.VersionCaption"] = os["Caption"];
                settings["OS.Architecture"] = os["OSArchitecture"];
            }
            return settings;
        }

        public override Dictionary<string, string> GetMemoryProfile()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            // Produces one entry per memory instance returned. Capacity and Speed are passed
            // through as the text PowerShell printed, without parsing.
            List<Dictionary<string, string>> memDicts = PowerShellHelper.RunGetCimInstance("Win32_PhysicalMemory", "Speed, Capacity");
            int count = 1;
            foreach (var memProps in memDicts)
            {
                settings["PhysicalMemory_" + count + ".Speed"] = memProps["Speed"];
                settings["PhysicalMemory_" + count + ".Capacity"] = memProps["Capacity"];
                count++;
            }
            return settings;
        }

        public override Dictionary<string, string> GetDisplayProfile()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            // Queries the same class as GetVideoProfile with a different property list, so each
            // method starts its own PowerShell process.
            List<Dictionary<string, string>> displays = PowerShellHelper.RunGetCimInstance("Win32_VideoController", "Name, CurrentRefreshRate, CurrentVerticalResolution, CurrentHorizontalResolution");
            int count = 1;
            foreach (var displayProps in displays)
            {
                settings["Displays_" + count + ".Name"] = displayProps["Name"];
                settings["Displays_" + count + ".CurrentRefreshRate"] = displayProps["CurrentRefreshRate"];
                settings["Displays_" + count + ".CurrentVerticalResolution"] = displayProps["CurrentVerticalResolution"];
                settings["Displays_" + count + ".CurrentHorizontalResolution"] = displayProps["CurrentHorizontalResolution"];
                count++;
            }
            return settings;
        }

        public override Dictionary<string, string> GetVideoProfile()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            List<Dictionary<string, string>> videos = PowerShellHelper.RunGetCimInstance("Win32_VideoController", "Name, AdapterRAM, CurrentBitsPerPixel");
            {
                int count = 1;
                foreach (var videoProps in videos)
                {
                    settings["Video_" + count + ".Name"] = videoProps["Name"];
                    // AdapterRAM is stored under MemorySize and CurrentBitsPerPixel under
                    // ColorDepth.
                    settings["Video_" + count + ".MemorySize"] = videoProps["AdapterRAM"];
                    settings["Video_" + count + ".ColorDepth"] = videoProps["CurrentBitsPerPixel"];
                    count++;
                }
            }
            return settings;
        }

        public override Dictionary<string, string> GetTerminalServiceProfile()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();

            //-----  Use the value from WMI Win32_ServerFeature  -----------//
            settings["TerminalServices.ConnectionsAllowed"] = bool.FalseString;
            // The value starts as False and becomes True only if some feature has ID 14. This uses
            // the overload that returns all properties, and a non-numeric ID makes uint.Parse
            // throw out of this method.
            List<Dictionary<string, string>> features = PowerShellHelper.RunGetCimInstance("Win32_ServerFeature");
            foreach (var feature in features)
            {
                var id = uint.Parse(feature["ID"]);
                if (id == 14)
                {
                    settings["TerminalServices.ConnectionsAllowed"] = bool.TrueString;
                    break;
                }
            }
            return settings;
        }

        public override Dictionary<string, string> GetSoundProfile()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            List<Dictionary<string, string>> soundDevices = PowerShellHelper.RunGetCimInstance("Win32_SoundDevice", "Name, Manufacturer");
            int count = 1;
            foreach (Dictionary<string, string> soundprops in soundDevices)
            {
                settings["Sound_" + count + ".Name"] = soundprops["Name"];
                settings["Sound_" + count + ".Manufacturer"] = soundprops["Manufacturer"];
                count++;
            }
            return settings;
        }

        public override Dictionary<string, string> GetDotNetProfile()
        {
            var settings = new Dictionary<string, string>();

            // Sub-keys of the NDP key (v4_0) are reported under DotNet.32bit keys, and sub-keys of
            // the Wow6432Node key (v2_0) under DotNet.64bit keys.
            var v4_0 = PowerShellHelper.GetRegistrySubKeys(@"HKLM:SOFTWARE\Microsoft\NET Framework Setup\NDP");
            var v2_0 = PowerShellHelper.GetRegistrySubKeys(@"HKLM:SOFTWARE\Wow6432Node\Microsoft\.NETFramework");
            List<string> oldVersion = new List<string>();
            List<string> newVersion = new List<string>();
            foreach (var subKey in v2_0)
            {
                // Only sub-keys starting with V or v count, and that letter is removed, so
                // "v4.0.30319" becomes "4.0.30319". An empty sub-key name would throw at
                // subKey[0].
                if (subKey[0] == 'V' || subKey[0] == 'v')
                {
                    string str = subKey.Remove(0, 1);
                    newVersion.Add(str);
                }
            }
            foreach (var subKey in v4_0)
            {
                if (subKey[0] == 'V' || subKey[0] == 'v')
                {
                    string str = subKey.Remove(0, 1);
                    oldVersion.Add(str);
                }
            }
            // The count key and the numbered versions appear only when at least one version was
            // found. An empty dictionary therefore means neither registry list had matching
            // sub-keys, or both queries failed.
            if (oldVersion.Count > 0)
            {
                int count = 1;
                settings["DotNet.32bit.Version.Count"] = oldVersion.Count.ToString();
                foreach (var temp in oldVersion)
                {
                    settings["DotNet.32bit.Version_" + count] = temp;
                    count++;
                }
            }
            if (newVersion.Count > 0)
            {
                int count = 1;
                settings["DotNet.64bit.Version.Count"] = newVersion.Count.ToString();
                foreach (var temp2 in newVersion)
                {
                    settings["DotNet.64bit.Version_" + count] = temp2;
                    count++;
                }
            }
            return settings;
        }

        public override string GetPerformanceCounterValue(string counterName)
        {
            // Passes the counter path through unchanged. GetPerformanceCount returns an empty
            // string for paths with fewer than two parts and on failure.
            return PowerShellHelper.GetPerformanceCount(counterName);
        }
    }
}
