namespace Quest.Toad
{
	internal static class DbProviders
	/*===========================================================================*\
	  SUMMARY: Provider designations.
	  
	  NOTES:   Not all db provides are "first class" citizens so it is possible
			   that you will not find functionality in all Toad builds.
	\*===========================================================================*/
	{
		/// <summary>
		/// These strings are provider keys, so changing a value breaks any lookup or stored setting
		/// that matches on the old text.
		/// </summary>
		internal const string Access = @"Access";
		internal const string CloudDB = @"Cloud Database";
		/// <summary>
		/// Team Server is kept as its own key apart from CloudDB even though it sits on the cloud
		/// database side.
		/// </summary>
		internal const string TeamServer = @"TeamServer"; // CloudDB Team Server(Stapi)
		internal const string DB2 = @"DB2";
		internal const string DB2ZOS = @"DB2ZOS";
		internal const string Excel = @"Excel";
		internal const string LocalDB = @"Local Storage";
		internal const string MySQL = @"MySQL";
		internal const string Odbc = @"Odbc";
		internal const string Oracle = @"Oracle";
		internal const string PostgreSQL = @"PostgreSQL";
		internal const string Sybase = @"Sybase";
		/// <summary>
		/// The Sybase family uses short separate keys, ASE, IQ and SQLAnywhere, rather than one
		/// shared Sybase key.
		/// </summary>
		internal const string SybaseASE = @"ASE";
		internal const string SybaseIQ = @"IQ";
		internal const string SybaseSqlAnywhere = @"SQLAnywhere";
		internal const string SapHana = @"SAP Hana";
		internal const string SqlServer = @"SqlServer";
		internal const string SqlAzure = @"SqlAzure";
		internal const string SqlAzureDW = @"SqlAzureDW";
		internal const string SqlAzureManagedInstance = @"SqlAzureManagedInstance";
		internal const string SqlServerPDW = @"PDW";
		internal const string Teradata = @"Teradata";
		internal const string TextCsv = @"TextCsv";
	}
}
