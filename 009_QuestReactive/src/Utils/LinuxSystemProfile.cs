/*
 * Gathers hardware and runtime details on Linux by reading /proc files and running command-line
 * tools. Each method returns a flat string dictionary whose keys follow the same "Group_N.Field"
 * or "Group.Field" scheme as the Windows profile. Multi-line tool output comes back from
 * SystemUtils.RunExternFile with its line breaks removed, so the parsers here split on other
 * characters. Display, sound, video, terminal-service and performance-counter queries are not
 * supported on this platform and throw PlatformNotSupportedException, so callers must catch that
 * exception or avoid those calls.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Quest.Reactive.Utils
{
    public class LinuxSystemProfile : SystemProfile
    {
        /// <summary>
        /// Runtimes are numbered from 1 in output order. Only pieces with at least a name, a
        /// version and a path token count, so stray fragments are skipped without using up an
        /// index.
        /// </summary>
        public override Dictionary<string, string> GetDotNetProfile()
        {
            string rtString = SystemUtils.RunExternFile("dotnet", "--list-runtimes");
            // Splits on the closing bracket because the joined output has no line breaks: "A 1.0
            // [/p]B 2.0 [/q]" becomes "A 1.0 [/p" and "B 2.0 [/q", one piece per runtime.
            string[] rtLines = rtString.Split(new[] { ']' }, StringSplitOptions.RemoveEmptyEntries);
            Dictionary<string, string> settings = new Dictionary<string, string>();
            int rtCount = 1;
            foreach (string rtLine in rtLines)
            {
                // Example: "A 1.0 [/p" gives the tokens A, 1.0 and [/p, so Name is A and Version
                // is 1.0, and the path token is dropped.
                string[] temp = rtLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (temp.Length >= 3)
                {
                    settings["DotNet.Runtime_" + rtCount + ".Name"] = temp[0];
                    settings["DotNet.Runtime_" + rtCount + ".Version"] = temp[1];
                    ++rtCount;
                }
            }
            return settings;
        }

        /// <summary>
        /// Only the MemTotal line is used. It gives a single unnumbered PhysicalMemory.Capacity key
        /// in bytes, unlike the numbered keys on Windows.
        /// </summary>
        public override Dictionary<string, string> GetMemoryProfile()
        {
            string memInfo = null;
            // Opening /proc/meminfo throws if the file cannot be read, and nothing in this method
            // catches it.
            using (StreamReader sr = new StreamReader("/proc/meminfo"))
            {
                memInfo = sr.ReadToEnd();
            }
            Dictionary<string, string> settings = new Dictionary<string, string>();
            string[] lines = memInfo.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in lines)
            {
                // A line with more than one colon splits into more than two parts and is skipped.
                String[] nameValues = line.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                if (nameValues.Length == 2)
                {
                    string name = nameValues[0].Trim();
                    string value = nameValues[1].Trim();
                    if( name == "MemTotal")
                    {
                        // Example: "8000000 kB" loses its trailing k and B to leave "8000000 ".
                        // UInt64.Parse accepts the trailing space, and the result is 8000000 ×
                        // 1024 = 8192000000 bytes.
                        value = value.TrimEnd('k', 'B');
                        UInt64 memSize = UInt64.Parse(value) * 1024;
                        settings["PhysicalMemory.Capacity"] = memSize.ToString();
                    }
                }
            }
            return settings;
        }

        public override Dictionary<string, string> GetOSProfile()
        {
            // Each value is the raw tool output with line breaks removed. A tool that fails to
            // start throws out of this method.
            string kernelVersion = SystemUtils.RunExternFile("/usr/bin/uname", "-r");
            string processorArch = SystemUtils.RunExternFile("/usr/bin/uname", "-p");
            string osVersionCaption = SystemUtils.RunExternFile("/usr/bin/cat", "/etc/system-release");
            Dictionary<string, string> settings = new Dictionary<string, string>
            {
                ["OS.KernelVersion"] = kernelVersion,
                ["OS.VersionCaption"] = osVersionCaption,
                ["OS.Architecture"] = processorArch,
            };
            return settings;
        }

        /// <summary>
        /// Fields are filed under the index set by the most recent "processor" line, so any field
        /// that comes before such a line lands under index 0. A repeated field overwrites the
        /// earlier value.
        /// </summary>
        public override Dictionary<string, string> GetProcessorProfile()
        {
            string cpuInfo = null; 
            using( StreamReader sr = new StreamReader("/proc/cpuinfo"))
            {
                cpuInfo = sr.ReadToEnd();
            }
            Dictionary<string, string> settings = new Dictionary<string, string>();
            int cpuCount = 0;
            string[] lines = cpuInfo.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach( string line in lines)
            {
                // A value that contains a colon gives more than two parts and is dropped, so such
                // a model name is not recorded.
                String[] nameValues = line.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                if(nameValues.Length == 2)
                {
                    string name = nameValues[0].Trim();
                    string value = nameValues[1].Trim();
                    if (name == "processor")
                    {
                        // Converts the 0-based processor number to a 1-based index: "processor :
                        // 3" sends the fields that follow to Processor_4.*.
                        cpuCount = int.Parse(value) + 1;
                    }
                    else if (name == "model name")
                    {
                        settings["Processor_" + cpuCount + ".Name"] = value; 
                    }
                    else if( name == "cpu cores")
                    {
                        settings["Processor_" + cpuCount + ".NumberOfCores"] = value;
                    }
                    else if (name == "cpu MHz")
                    {
                        // The "cpu MHz" reading is stored under the same MaxClockSpeed key name
                        // that the Windows profile uses.
                        settings["Processor_" + cpuCount + ".MaxClockSpeed"] = value;
                    }
                    else if( name == "vendor_id")
                    {
                        settings["Processor_" + cpuCount + ".Manufacturer"] = value;
                    }
                }
            }
            return settings;
        }

        public override Dictionary<string, string> GetDisplayProfile()
        {
            throw new PlatformNotSupportedException();
        }

        public override string GetPerformanceCounterValue(string counterName)
        {
            throw new PlatformNotSupportedException();
        }

        public override Dictionary<string, string> GetSoundProfile()
        {
            throw new PlatformNotSupportedException();
        }

        public override Dictionary<string, string> GetTerminalServiceProfile()
        {
            throw new PlatformNotSupportedException();
        }

        public override Dictionary<string, string> GetVideoProfile()
        {
            throw new PlatformNotSupportedException();
        }
    }
}
