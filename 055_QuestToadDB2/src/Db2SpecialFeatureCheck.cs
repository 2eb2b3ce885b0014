namespace Quest.Toad.DB2
{
	/// <summary>
	/// Slots of DB2ToadConnection.DB2Checked / DB2CheckObjects for the feature probes that are run
	/// once per connection. Slot 0 (version) and the slots indexed by number in DB2ToadConnection
	/// (7 to 11, 15, 16) are not named here.
	/// </summary>
	internal enum Db2SpecialFeatureCheck
	{
		Packages = 1,
		DB2Cmd = 2,
		DB2CmdProc = 3,
		DB2DSN = 4,
		DSTR = 5,
		DSTR91 = 6,
		Federated = 12,
		QMFInsT = 13,
		PureScale = 14,
		SysAccelTabExists = 17
	}
}
