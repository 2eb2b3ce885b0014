using System.Runtime.CompilerServices;

// The plug-in's internal script builders (Agent job, copy/move database) are tested through their own code.
[assembly: InternalsVisibleTo("Quest.Toad.SqlServer.Tests")]
