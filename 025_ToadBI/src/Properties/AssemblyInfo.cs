using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("ToadBIAppServer")]
[assembly: AssemblyProduct("ToadBIAppServer")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("2.4.0.0")]
[assembly: AssemblyFileVersion("2.4.0.0")]

// log4net reads its configuration (the <log4net> section of ToadBIAppServer.exe.config) when the
// first logger is made, after WindowsService has set the log file paths.
[assembly: log4net.Config.XmlConfigurator(Watch = true)]
