#region Using directives

using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

using DorleRia.QuestComparisonKitVersion;

#endregion

[assembly: AssemblyVersion ( SystemValues.AssemblyVersion )]
[assembly: AssemblyFileVersion ( SystemValues.AssemblyFileVersion )]
[assembly: NeutralResourcesLanguage ( "en-US" ) ]
