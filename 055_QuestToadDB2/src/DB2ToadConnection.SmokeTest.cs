using System;

namespace Quest.Toad.DB2
{
	public sealed partial class DB2ToadConnection
	{
		/// <summary>
		/// A pause in milliseconds after each z/OS statement, for the automated smoke test runner
		/// (read once from the environment variable of the same name; 0 when not set).
		/// </summary>
		private static readonly Lazy<int> DB2SmokeTestRunnerCommandDelay = new Lazy<int>(() =>
		{
			int delay;
			return int.TryParse(Environment.GetEnvironmentVariable("DB2SmokeTestRunnerCommandDelay"), out delay) ? delay : 0;
		});
	}
}
