using System.Reflection;
using System.Runtime.CompilerServices;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("Workflow")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Quest Software")]
[assembly: AssemblyProduct("Workflow")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyCulture("")]

[assembly: AssemblyVersion("1.1.0.360")]
