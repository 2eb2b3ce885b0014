using System.Runtime.CompilerServices;

// The app server runs the log-archiving task that this plug-in builds (one copy of the class, here).
[assembly: InternalsVisibleTo("ToadBIAppServer")]
