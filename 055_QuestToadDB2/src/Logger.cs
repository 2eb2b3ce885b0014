using System;
using System.Diagnostics;
using DorleRia.General.SysInterfaces;

namespace Quest.Toad.DB2
{
	/// <summary>
	/// The DB2 plug-in's diagnostic log: trace lines and errors go to the trace listeners, and the
	/// same log is handed to the schema scripter (LoggerInstance).
	/// </summary>
	public static class Logger
	{
		private static ILogger loggerInstance;

		/// <summary>The log the scripter writes to.</summary>
		public static ILogger LoggerInstance
		{
			get { return loggerInstance ?? (loggerInstance = DorleRia.General.Sys.Logger.LoggerInstance); }
		}

		/// <summary>First load step: makes the log.</summary>
		public static void Initialize()
		{
			loggerInstance = DorleRia.General.Sys.Logger.LoggerInstance;
		}

		/// <summary>Last load step: notes that the plug-in is loaded.</summary>
		public static void Init()
		{
			WriteTrace("DB2 plug-in loaded.");
		}

		public static void WriteTrace(string format, params object[] args)
		{
			string text = format;
			if (args != null && args.Length > 0)
			{
				try { text = string.Format(format, args); }
				catch (FormatException) { text = format + " " + string.Join(" ", Array.ConvertAll(args, a => Convert.ToString(a))); }
			}
			LoggerInstance.Write(text, LogInfoLevel.Trace);
		}

		public static void WriteError(string source, Exception ex)
		{
			LoggerInstance.Write(source + ": " + ex, LogInfoLevel.Error);
		}
	}
}
