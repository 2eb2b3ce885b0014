/*
 * Identifies which compare tool or host uses the shared UI code; Unknown is 0, the default value.
 */
namespace DorleRia.General.UI
{
	public enum WhoUseIt
	{
		Unknown, TOADOracleCompare, TOADMySQLCompare, Toad2TOADMySQL, 
		TOADMsSQLCompare, Toad2TOADMsSQL, ConsoleCompare, DB2CompareGUI,
		TOADDB2Compare, Toad2TOADDB2, TestApplication
	}
}
