using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using ToadBIInstaller;

[assembly: AssemblyTitle("ToadBIInstaller")]
[assembly: AssemblyProduct("ToadBIInstaller")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

// Burn's managed host creates the bootstrapper application named here.
[assembly: BootstrapperApplication(typeof(ToadBIBA))]

// The tests reach the installer's internal helpers (package info, log collector, registry).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ToadBIInstaller.Tests")]
