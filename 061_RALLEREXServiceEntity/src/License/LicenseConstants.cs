//CODE/SERVICES/RALLEREXService.Entity/License/LicenseConstants.cs
namespace RALLEREXService.Entity.License
{
	/// <summary>
	/// Represents module flags
	/// </summary>
	public static class LicenseConstants
	{
		/// <summary>
		/// These are distinct powers of two, so modules combine with bitwise OR. Base |
		/// DataConnectivity is 6, the value of Pre27ModulesFlag.
		/// </summary>
		public const int Base                       = 2;
		public const int DataConnectivity           = 4;

		public const string MODULE_BASE             = "Base";
		public const string MODULE_DATA_CONNECTIVITY = "Data Connectivity";

		public const string OLD_LICENSE_VERSION = "2.X";

		/// <summary>
		/// Takes a single module flag. A combined value such as 6, or any other number, falls
		/// through to "Unknown Module".
		/// </summary>
		public static string GetModuleName(int module)
		{
			switch(module)
			{
				case Base:                  return MODULE_BASE;
				case DataConnectivity:      return MODULE_DATA_CONNECTIVITY;
				default:                    return "Unknown Module";
			}
		}

		//This used for checking old licenses
		public static int Pre27ModulesFlag { get { return RALLEREXService.Entity.License.LicenseConstants.Base | RALLEREXService.Entity.License.LicenseConstants.DataConnectivity; } }
	}
}
