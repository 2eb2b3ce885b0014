#region Using directives

using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

using DorleRia.QuestComparisonKitVersion;

#endregion

#region Common Assembly Attributes

[assembly: AssemblyTrademark ( "" )]
[assembly: AssemblyCulture ( "" )]

#endregion // Common Assembly Attributes
