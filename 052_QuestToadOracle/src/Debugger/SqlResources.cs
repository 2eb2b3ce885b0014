namespace Quest.Toad.Oracle.Debugger
{
	/// <summary>
	/// SQL texts of the JDWP debugger.
	/// </summary>
	internal static class SqlResources
	{
		/// <summary>
		/// Runs the debugged code between connecting the session to the debugger listening at
		/// {0}:{1} and disconnecting it; {2} is the code block.
		/// </summary>
		public const string DebugAnonymousBlock =
			"BEGIN\r\n" +
			"  DBMS_DEBUG_JDWP.CONNECT_TCP('{0}', '{1}');\r\n" +
			"  {2}\r\n" +
			"  DBMS_DEBUG_JDWP.DISCONNECT;\r\n" +
			"END;";
	}
}
