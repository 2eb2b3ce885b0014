/*
 * Provides one process-wide client that starts a helper executable from this assembly's directory
 * and talks to it over a named pipe through MessagePumpClient. The logging flag must be set before
 * Instance is first read, because it is passed to the base constructor at creation.
 */
using System;
using System.Diagnostics;
using System.IO;
using Quest.NamedPipeRPC;

namespace Quest.Toad.Db.ConnectionProxy
{
	public class Toad64Client : MessagePumpClient
	{
		#region Fields

		private static Toad64Client instance;
		private static object instanceLock = new object();

		private static bool enableLogging;
		#endregion

		#region Path Properties

		public static string AssemblyDirectory
		{
			get
			{
				var codeBase = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
				Uri uri = new Uri(codeBase);
				// Unescaping turns URI escapes such as %20 back into characters before the
				// directory is taken.
				string path = Uri.UnescapeDataString(uri.LocalPath);
				return Path.GetDirectoryName(path);
			}
		}
		#endregion

		#region Constructor

		private Toad64Client() :
			base(Path.Combine(AssemblyDirectory, "Toad64.exe"), MessagePumpTransport.NamedPipe, enableLogging)
		{
		}

		#endregion

		#region Static Class Members

		public static bool EnabledLogging
		{
			set
			{
				lock (instanceLock)
				{
					if (null != instance)
					{
						// Once the instance exists, the flag can no longer reach its constructor,
						// so late changes are refused.
						throw new Exception("You tried to enable logging too late");
					}
					enableLogging = value;
				}
			}
		}

		public static Toad64Client Instance
		{
			get
			{
				if (instance == null)
				{
					lock (instanceLock)
					{
						if (instance == null)
						{
							instance = new Toad64Client();
						}
					}
				}
				return instance;
			}
		}
		#endregion

		protected override ProcessStartInfo CreateProcessStart(string executable, string namedPipeName)
		{
			ProcessStartInfo startInfo = new ProcessStartInfo();
			
			Uri uri = new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            startInfo.WorkingDirectory = Path.GetDirectoryName(uri.LocalPath);
            startInfo.FileName = executable;
			// Shell execution must be off for the standard streams to be redirected.
			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardError = true;
			startInfo.RedirectStandardInput = true;
			startInfo.RedirectStandardOutput = true;

			if (base.EnableLogging)
			{
				// Example: pipe name abc with logging on gives the arguments abc log.
				startInfo.Arguments = $"{namedPipeName} log";
			}
			else
			{
				startInfo.Arguments = namedPipeName;
			}

			return startInfo;
		}
	}
}
