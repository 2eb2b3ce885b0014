using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Microsoft.Win32;
using Quest.Toad.ConnectionManager;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Grouping;
using Quest.Toad.Map;
using Quest.Toad.SupportBundle;
using Quest.Toad.TreeList;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.ProviderCommon
{
	/// <summary>
	/// Static helpers that locate DB2 Data Server Clients (DSC) and Data Server Driver Packages
	/// (DSD) in the registry, persist the user's choice and drive related menu state. Registry
	/// access goes through advapi32 so each call can pick the 64-bit or 32-bit view explicitly.
	/// </summary>
	public static class DB2Utils
	{
		/// <summary>The debug-log category of the DB2 provider.</summary>
		public const string CategoryDB2Prov = "DB2PROVIDER";

		/// <summary>
		/// Access masks and value types passed to and returned by the native registry calls;
		/// OpenRegKey ORs one WOW64 flag into KEY_READ.
		/// </summary>
		private const int KEY_READ = 0x20019;
		private const int KEY_QUERY_VALUE = 0x0001;
		private const int KEY_WOW64_REG64 = 0x0100;
		private const int KEY_WOW64_REG32 = 0x0200;
		private const int REG_NONE = 0;
		private const int REG_SZ = 1;
		private const int REG_EXPAND_SZ = 2;
		private const int REG_BINARY = 3;
		private const int REG_DWORD = 4;
		private const int REG_MULTI_SZ = 7;
		private const int Success = 0;

		/// <summary>
		/// Every native call here returns a Win32 error code; 0 means success and every caller
		/// compares against 0, not against Success.
		/// </summary>
		public static int RegOpenKeyExW(UIntPtr hKey, [In] string subKey, uint options, int samDesired, out UIntPtr phkResult) { return Win32Registry.RegOpenKeyExW(hKey, subKey, options, samDesired, out phkResult); }

		public static int RegEnumKeyW(UIntPtr hKey, int index, StringBuilder nameBuffer, int bufferLength) { return Win32Registry.RegEnumKeyW(hKey, index, nameBuffer, bufferLength); }

		public static int RegQueryValueExW(UIntPtr hKey, [In] string valueName, IntPtr reserved, out int lpType, [Out] byte[] lpData, ref int lpcbData) { return Win32Registry.RegQueryValueExW(hKey, valueName, reserved, out lpType, lpData, ref lpcbData); }

		public static int RegCloseKey(UIntPtr hKey) { return Win32Registry.RegCloseKey(hKey); }

		/// <summary>
		/// Guards the one-time default installation check in DB2InstallationOK.
		/// </summary>
		private static object lockThisObj = new object();
		private static readonly UIntPtr HKEY_CURRENT_USER = new UIntPtr(0x80000001u);
		private static readonly UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);
		public static readonly bool OS_64_BIT = ToadEnvironment.IsOS64Bit();
		public static readonly bool TOAD_64_BIT = ToadEnvironment.IsApp64Bit();
		/// <summary>
		/// The DB2 bin folder must contain this file for an installation to count; a 64-bit process
		/// on a 64-bit OS needs the 64-bit library, every other combination uses the 32-bit name.
		/// </summary>
		public static readonly string DB2_APP_NAME = (OS_64_BIT && TOAD_64_BIT) ? "db2app64.dll" : "db2app.dll";
		static string DB2_ROOT = @"SOFTWARE\IBM\DB2";
		static string DB2_CURRENTVERSION = @"SOFTWARE\IBM\DB2\CurrentVersion";
		static string DB2_INSTALLEDCOPIES = @"SOFTWARE\IBM\DB2\InstalledCopies";
		static string DB2_GLOBALPROFILE = @"SOFTWARE\IBM\DB2\GLOBAL_PROFILE";

		/// <summary>
		/// Value names written under the per-user application key; DSC choices are stored by
		/// instance name, DSD choices by DB2 copy name.
		/// </summary>
		static string TOAD_DB2_DSC_CLIENT_NAME_REG = "TOADDB2INSTANCE";
		static string TOAD_DB2_DSD_CLIENT_NAME_REG = "TOADLASTDSDCLIENT";
		static string TOAD_DB2_LAST_CLIENT_TYPE_REG = "TOADDB2LASTCLIENTTYPE";

		/// <summary>
		/// Cached result of DB2InstallationOK; once the flag is set the registry is never read
		/// again for the process lifetime.
		/// </summary>
		private static bool checkedDefaultDB2Installation = false;
		private static bool defaultDB2InstallationExists = false;

		//True if IBM Data Server Driver is listed in the registry
		private static bool dsdInstallationFound = false;

		/// <summary>
		/// When null, ClientIsSupported accepts every client.
		/// </summary>
		private static Version supportedDB2ClientVersion = null;

		public static Version SupportedDB2ClientVersion
		{
			get { return supportedDB2ClientVersion; }
			set { supportedDB2ClientVersion = value; }
		}

		/// <summary>
		/// Default installations older than this are discarded by GetDefaultDB2Installation and
		/// Is32BitClientInstalled; the fourth part is the fix level.
		/// </summary>
		private static Version minimumSupportedDB2ClientVersion = new Version(9, 7, 6, 0);
		public static Version MinimumSupportedDB2ClientVersion
		{
			get { return minimumSupportedDB2ClientVersion; }
		}

		private static Version minimumSupportedClientInterfaceVersion = new Version(9, 7, 6, 0);
		public static Version MinimumSupportedClientInterfaceVersion
		{
			get { return minimumSupportedClientInterfaceVersion; }
		}

		private static ClientInfo activeDB2Client = null;
		public static ClientInfo ActiveDB2Interface
		{
			get { return activeDB2Client; }
			// Setting the client also toggles whether DatabaseLUWActionOptionsItemIdle can be
			// created: allowed with no client or any non-DSD client, blocked only for a Driver
			// Package.
			set
			{
				activeDB2Client = value;
				DatabaseLUWActionOptionsItemIdle.CanCreate =
					activeDB2Client == null || !(activeDB2Client.InstallationType == DB2InstallationType.DataServerDriverPackage);
			}
		}

		/// <summary>
		/// Returns true is we are using the Administration dll DB2ADMIN.dll to read the system catalog
		/// </summary>
		public static bool CanUseAdminDll
		{
			get
			{
				// False both when no client is selected and when the selected one is a Driver
				// Package.
				return !(ActiveDB2Interface == null || ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerDriverPackage);
			}
		}

		public static Dictionary<IsolationLevel, string> GetIsolationLevels()
		{
			Dictionary<IsolationLevel, string> levels = new Dictionary<IsolationLevel, string> {
				{ IsolationLevel.ReadCommitted, "Read Committed" },
				{ IsolationLevel.ReadUncommitted, "Read Uncommitted" },
				{ IsolationLevel.RepeatableRead, "Repeatable Read" },
				{ IsolationLevel.Serializable, "Serializable" }
			};
			return levels;
		}

		/// <summary>
		/// Maps a display name from GetIsolationLevels back to its level; an unknown or null name
		/// gives Unspecified. The match is case-sensitive, so "read committed" is not found.
		/// </summary>
		public static IsolationLevel GetMediatorLevel(string isolation)
		{
			Dictionary<IsolationLevel, string> levels = DB2Utils.GetIsolationLevels();
			if (!levels.ContainsValue(isolation))
			{
				return IsolationLevel.Unspecified;
			}
			else
			{
				return levels.FirstOrDefault(x => x.Value == isolation).Key;
			}
		}

		public static bool ClientIsSupported(ClientInfo client)
		{
			if (SupportedDB2ClientVersion == null)
			{
				return true;
			}
			else
			{
				return client.Version.Major == SupportedDB2ClientVersion.Major &&
					client.Version.Minor == SupportedDB2ClientVersion.Minor &&
					client.Version.Build == SupportedDB2ClientVersion.Build;
			}
		}

		/// <summary>
		/// Returns the installed client whose stored name matches the one saved for this type, or
		/// null when the type is None, nothing is saved, or the saved client is no longer
		/// installed. Enumerates all clients on every call.
		/// </summary>
		public static ClientInfo GetUserSelectedClient(DB2InstallationType type)
		{
			ClientInfo selectedInstallation = null;

			string toadRegDBVersion = MapValidation.ApplicationShortVersion.ToString();
			string appRegSubKey = MapValidation.AppRegistrySubKeyName;
			string regSetting = null;
			string regKey = string.Empty;

			if (type == DB2InstallationType.DataServerClient)
			{
				regKey = TOAD_DB2_DSC_CLIENT_NAME_REG;
			}
			else if (type == DB2InstallationType.DataServerDriverPackage)
			{
				regKey = TOAD_DB2_DSD_CLIENT_NAME_REG;
			}
			else
			{
				return null;
			}

			// Same per-user key that SetToadLastUsedDb2Client writes; the registry key is
			// case-insensitive, so the differing capitalisation reaches the same key.
			RegistryKey toadKey = Registry.CurrentUser.OpenSubKey(string.Format(@"SOFTWARE\QUEST SOFTWARE\{0}\{1}", appRegSubKey, toadRegDBVersion));
			if (toadKey != null)
			{
				object value;
				value = toadKey.GetValue(regKey);
				if (value != null)
				{
					regSetting = value.ToString();
				}
			}

			if (!string.IsNullOrEmpty(regSetting))
			{
				List<ClientInfo> dscClients;
				List<ClientInfo> dsdClients;

				EnumerateClients(out dscClients, out dsdClients);
				if (type == DB2InstallationType.DataServerClient)
				{
					if (dscClients != null)
					{
						foreach (ClientInfo client in dscClients)
						{
							// DSC clients are matched on instance name, case-insensitively.
							if (string.Compare(client.Instance, regSetting, true, CultureInfo.InvariantCulture) == 0)
							{
								selectedInstallation = client;
								break;
							}
						}
					}
				}
				else if (type == DB2InstallationType.DataServerDriverPackage)
				{
					if (dsdClients != null)
					{
						foreach (ClientInfo client in dsdClients)
						{
							// DSD clients are matched on copy name, since they carry an empty
							// instance.
							if (string.Compare(client.Db2CopyName, regSetting, true, CultureInfo.InvariantCulture) == 0)
							{
								selectedInstallation = client;
								break;
							}
						}
					}
				}
			}
			return selectedInstallation;
		}

		/// <summary>
		/// Returns None when nothing is saved or the saved text is not one of the two enum names
		/// written by SetToadLastUsedDb2Client.
		/// </summary>
		public static DB2InstallationType GetUserSelectedClientType()
		{
			DB2InstallationType type = DB2InstallationType.None;

			string toadRegDBVersion = MapValidation.ApplicationShortVersion.ToString();
			string appRegSubKey = MapValidation.AppRegistrySubKeyName;
			string regSetting = string.Empty;


			RegistryKey toadKey = Registry.CurrentUser.OpenSubKey(string.Format(@"SOFTWARE\QUEST SOFTWARE\{0}\{1}", appRegSubKey, toadRegDBVersion));
			if (toadKey != null)
			{
				object value;
				value = toadKey.GetValue(TOAD_DB2_LAST_CLIENT_TYPE_REG);
				if (value != null)
				{
					regSetting = value.ToString();
					if (regSetting == DB2InstallationType.DataServerClient.ToString())
					{
						type = DB2InstallationType.DataServerClient;
					}
					else if (regSetting == DB2InstallationType.DataServerDriverPackage.ToString())
					{
						type = DB2InstallationType.DataServerDriverPackage;
					}
				}
			}

			return type;
		}

		/// <summary>
		/// Saves the client's name and type for the current user and makes it the active client.
		/// Returns false for an installation type other than DSC or DSD, and when security settings
		/// block access; in that case the error is shown, or printed under unit tests.
		/// </summary>
		public static bool SetToadLastUsedDb2Client(ClientInfo client)
		{
			bool retVal = false;

			string toadRegDBVersion = MapValidation.ApplicationShortVersion.ToString();
			string appRegSubKey = MapValidation.AppRegistrySubKeyName;
			string regKeyPath = string.Format(@"Software\Quest Software\{0}\{1}", appRegSubKey, toadRegDBVersion);

			RegistryKey oToadRegKey = null;
			try
			{
				oToadRegKey = Registry.CurrentUser.OpenSubKey(regKeyPath, true);
				// Opening for write fails when the key does not exist yet, so it is created on
				// first use.
				if (oToadRegKey == null)
				{
					oToadRegKey = Registry.CurrentUser.CreateSubKey(regKeyPath);
				}
				if (oToadRegKey != null)
				{
					string regKey;
					string regString;

					if (client.InstallationType == DB2InstallationType.DataServerClient)
					{
						regKey = TOAD_DB2_DSC_CLIENT_NAME_REG;
						regString = client.Instance;
					}
					else if (client.InstallationType == DB2InstallationType.DataServerDriverPackage)
					{
						regKey = TOAD_DB2_DSD_CLIENT_NAME_REG;
						regString = client.Db2CopyName;
					}
					else
					{
						// The finally block still closes the key on this early return, and
						// ActiveDB2Interface stays unchanged.
						return false;
					}
					oToadRegKey.SetValue(regKey, regString, RegistryValueKind.String);
					oToadRegKey.SetValue(TOAD_DB2_LAST_CLIENT_TYPE_REG, client.InstallationType.ToString(), RegistryValueKind.String);
					retVal = true;
				}
			}
			catch (System.Security.SecurityException secEx)
			{
				string message = string.Format(Global.GetString("Your current security settings caused the following error - {0}. Please check your settings and try again.", secEx.Message));
				if (Global.UnitTesting)
				{
					Console.WriteLine(message);
				}
				else
				{
					ConfirmationForm.Show(SystemIcons.Error, message);
				}
			}
			finally
			{
				if (oToadRegKey != null)
				{
					oToadRegKey.Close();
				}
			}

			// The active client changes only after both values were written.
			if (retVal)
			{
				ActiveDB2Interface = client;
			}

			return retVal;
		}

		/// <summary>
		/// Enumerates the registry to find all installed DB2 clients
		/// </summary>
		/// <param name="dscClients">List of detected IBM DB2 Data Server Client installations</param>
		/// <param name="dsdClients">List of detected IBM Data Server Driver Package installations</param>
		public static void EnumerateClients(out List<ClientInfo> dscClients, out List<ClientInfo> dsdClients)
		{
			// A 64-bit OS is searched in its 64-bit view; a 32-bit process additionally searches
			// the 32-bit view. A 64-bit process on a 64-bit OS therefore sees only 64-bit copies,
			// and a 32-bit process on a 32-bit OS only the 32-bit view.
			dscClients = new List<ClientInfo>();

			//If we're on a 64 bit OS we need to find out information about 64-bit clients since we're not 64 bit
			if (OS_64_BIT)
			{
				EnumerateDscClients(dscClients, true);
			}
			//If we're a 32 bit application, we need to find all the 32 bit clients.
			if (!TOAD_64_BIT)
			{
				EnumerateDscClients(dscClients, false);
			}

			dsdClients = new List<ClientInfo>();
			//If we're on a 64 bit OS we need to find out information about 64-bit clients since we're not 64 bit
			if (OS_64_BIT)
			{
				EnumerateDsdClients(dsdClients, true);
			}
			//If we're a 32 bit application, we need to find all the 32 bit clients.
			if (!TOAD_64_BIT)
			{
				EnumerateDsdClients(dsdClients, false);
			}
		}

		/// <summary>
		/// Queries the registry to find all copies of DB2
		/// </summary>
		/// <param name="clientList">List of ClientInfo to add the found clients to. Takes a parameter in case the containing method wants to traverse different roots in the registry</param>
		/// <param name="redirect64">If true it will search for 64-bit installations only, if false itwill search for 32-bit installations only</param>
		/// <returns></returns>
		static List<ClientInfo> EnumerateDscClients(List<ClientInfo> clientList, bool redirect64)
		{
			object tmp;
			string installPath = null;
			UIntPtr hkey = HKEY_LOCAL_MACHINE;
			UIntPtr installedCopiesKey;

			// HKCU is read only when the HKLM key cannot be opened; the assignment inside the
			// condition makes hkey point at HKCU for all later subkey opens.
			if (OpenRegKey(hkey, DB2_INSTALLEDCOPIES, redirect64, out installedCopiesKey) == 0 || //Check local machine first
				OpenRegKey(hkey = HKEY_CURRENT_USER, DB2_INSTALLEDCOPIES, redirect64, out installedCopiesKey) == 0) //Check Current user for installations, they are needed for non-admin users to get their installations
			{
				int returnCode = 0;
				StringBuilder buffer = new StringBuilder(2048);
				UIntPtr productKey;
				// Loop runs until RegEnumKeyW returns non-zero, which includes the normal end of
				// the list and any error.
				for (int i = 0; returnCode == 0; i++)
				{
					Version productVersion = null;
					installPath = null;

					// The buffer is reused for copy names and profile names; each ToString is
					// taken before the next enumeration overwrites it.
					returnCode = RegEnumKeyW(installedCopiesKey, i, buffer, buffer.Capacity);
					if (returnCode == 0)
					{
						string productName = buffer.ToString();
						string subKey = string.Format(DB2_INSTALLEDCOPIES + @"\{0}", productName);
						if (OpenRegKey(hkey, subKey, redirect64, out productKey) == 0)
						{
							if (OpenRegKey(hkey, subKey + @"\CurrentVersion", redirect64, out UIntPtr versionKey) == 0)
							{
								productVersion = getVersion(versionKey);

								if (QueryRegKey(productKey, "DB2 Path Name", out tmp) == 0)
								{
									installPath = tmp.ToString();
									// Copies whose bin folder lacks the DB2 library are skipped.
									// The continue leaves the copy and version keys open, since
									// the closing calls below are bypassed.
									if (!File.Exists(installPath + @"BIN\" + DB2_APP_NAME))
									{
										continue;
									}

									if (OpenRegKey(hkey, subKey + @"\PROFILES", redirect64, out UIntPtr profilesKey) == 0)
									{
										int returnCodeProfile = 0;
										int iProfile = 0;
										while (returnCodeProfile == 0)
										{
											returnCodeProfile = RegEnumKeyW(profilesKey, iProfile, buffer,
												buffer.Capacity);
											if (returnCodeProfile == 0)
											{
												// One ClientInfo per profile (instance) under the
												// copy, so a copy with three instances adds three
												// entries; the copy name is also used as its name
												// and copy name.
												ClientInfo client = new ClientInfo(productName, installPath, productVersion, buffer.ToString(), productName, DB2InstallationType.DataServerClient);
												// Contains relies on ClientInfo equality, which
												// keeps the 64-bit and 32-bit passes from adding the
												// same entry twice when equality compares these
												// fields.
												if (!clientList.Contains(client))
												{
													clientList.Add(client);
												}
											}

											iProfile++;
										}
										CloseRegKey(profilesKey);
									}
								}
								CloseRegKey(versionKey);
							}
							CloseRegKey(productKey);
						}
					}
				}
				CloseRegKey(installedCopiesKey);
			}
			StringBuilder message = new StringBuilder();
			foreach (ClientInfo client in clientList)
			{
				message.AppendLine(client.Name + ", ");
			}
			DebugLogging.Debug("GetDB2Client", string.Format("{0}bit OS DSC Client Search list: {1}", redirect64 ? "64" : "32", message.ToString()));

			return clientList;
		}


		/// <summary>
		/// Enumerate the DB2 data server driver packages that are installed on the user machine
		/// </summary>
		/// <param name="clientList">List of IBM Data Server Driver Package installations, may be empty when passed in.</param>
		/// <param name="redirect64">If we should redirect so that we find only 64-bit installations or only 32-bit ones</param>
		/// <returns></returns>
		static List<ClientInfo> EnumerateDsdClients(List<ClientInfo> clientList, bool redirect64)
		{
			UIntPtr hkey = HKEY_LOCAL_MACHINE;
			int returnCode;

			// Unlike the DSC search this looks only under HKLM.
			if (OpenRegKey(hkey, DB2_INSTALLEDCOPIES, redirect64, out UIntPtr installedCopiesKey) == 0)
			{
				returnCode = 0;
				StringBuilder copiesBuffer = new StringBuilder(2048);
				for (int i = 0; returnCode == 0; i++)
				{
					returnCode = RegEnumKeyW(installedCopiesKey, i, copiesBuffer, copiesBuffer.Capacity);
					if (returnCode == 0)
					{
						string copyName = copiesBuffer.ToString();
						string copyKeyPath = string.Format(DB2_INSTALLEDCOPIES + @"\{0}", copyName);

						if (OpenRegKey(hkey, copyKeyPath, redirect64, out UIntPtr copyKey) == 0)
						{
							if (QueryRegKey(copyKey, "DB2 Path Name", out object tmp) == 0)
							{
								string installPath = tmp.ToString();
								if (File.Exists(installPath + @"BIN\" + DB2_APP_NAME))
								{
									// Set as soon as the library file is present, even if the
									// Driver Package subkey below is missing; GetClientError uses
									// this to report a corrupted install.
									dsdInstallationFound = true;
									// Only copies with an "IBM Data Server Driver Package" subkey
									// are treated as DSD; a plain DSC copy fails this open and is
									// skipped.
									if (OpenRegKey(hkey, copyKeyPath + @"\IBM Data Server Driver Package", redirect64, out UIntPtr productKey) == 0)
									{
										Version productVersion = null;
										// If the version key is missing, the client is created
										// with a null version.
										if (OpenRegKey(hkey, copyKeyPath + @"\IBM Data Server Driver Package\CurrentVersion", redirect64, out UIntPtr versionKey) == 0)
										{
											productVersion = getVersion(versionKey);
											CloseRegKey(versionKey);
										}

										string dataPath = string.Empty;
										if (OpenRegKey(hkey, copyKeyPath + @"\GLOBAL_PROFILE", redirect64, out UIntPtr profileKey) == 0)
										{
											if (QueryRegKey(profileKey, "DB2_COMMON_APP_DATA_PATH", out tmp) == 0)
											{
												dataPath = tmp.ToString();
											}
											CloseRegKey(profileKey);
										}

										//We have to pass the copyName twice because there is no currently implemented
										//way to retrieve the instance for a DSD installation since it's only used for
										//load balancing.
										ClientInfo client = new ClientInfo(copyName, installPath, productVersion, string.Empty, copyName, DB2InstallationType.DataServerDriverPackage);
										client.CommonDataPath = dataPath;

										if (!clientList.Contains(client))
										{
											clientList.Add(client);
										}
										CloseRegKey(productKey);
									}
								}
							}
							CloseRegKey(copyKey);
						}
					}
				}
				CloseRegKey(installedCopiesKey);
			}

			StringBuilder message = new StringBuilder();
			foreach (ClientInfo client in clientList)
			{
				message.AppendLine(client.Name + ", ");
			}
			DebugLogging.Debug("GetDB2Client", string.Format("{0}bit OS DSD Client Search list: {1}", redirect64 ? "64" : "32", message.ToString()));

			return clientList;
		}

		/// <summary>
		/// Finds the default DSC and DSD for this process's bitness; either output is null when
		/// none is found or its version is below the minimum.
		/// </summary>
		public static void GetDefaultDB2Installation(out ClientInfo defaultDscClient, out ClientInfo defaultDsdInstallation)
		{
			defaultDscClient = null;
			if (OS_64_BIT)//If we're on a 64 bit OS we need to find out information about 64-bit clients since we're not 64 bit
			{
				defaultDscClient = SearchForDefaultDB2Client(true);
			}
			// The 32-bit view is tried only for a 32-bit process and only when the 64-bit view
			// gave no default.
			if (defaultDscClient == null && !TOAD_64_BIT)//If we're a 32 bit application, we need to find the 32 bit default clients if we didn't find a 64-bit one, not that we found one for 32bit OS
			{
				defaultDscClient = SearchForDefaultDB2Client(false);
			}
			if (defaultDscClient != null)
			{
				// A client whose version could not be read fully still has a Version, because
				// getVersion substitutes a fix level; only a missing Version value raises an
				// exception there.
				if (defaultDscClient.Version.CompareTo(MinimumSupportedDB2ClientVersion) < 0)
				{
					//The client is not supported, clear the clientInfo object to prevent problems elsewhere
					defaultDscClient = null;
				}
			}

			defaultDsdInstallation = null;
			if (OS_64_BIT)//If we're on a 64 bit OS we need to find out information about 64-bit clients since we're not 64 bit
			{
				defaultDsdInstallation = SearchForDefaultDsdInterface(true);
			}
			if (defaultDsdInstallation == null && !TOAD_64_BIT)//If we're a 32 bit application, we need to find the 32 bit default clients if we didn't find a 64-bit one, not that we found one for 32bit OS
			{
				defaultDsdInstallation = SearchForDefaultDsdInterface(false);
			}
			if (defaultDsdInstallation != null)
			{
				if (defaultDsdInstallation.Version.CompareTo(MinimumSupportedClientInterfaceVersion) < 0)
				{
					//The client is not supported, clear the clientInfo object to prevent problems elsewhere
					defaultDsdInstallation = null;
				}
			}
		}

		/// <summary>
		/// Checks the 32-bit view with the 32-bit library name regardless of this process's
		/// bitness, so a 64-bit process can tell the user a 32-bit client is present.
		/// </summary>
		public static bool Is32BitClientInstalled()
		{
			ClientInfo clientDscClient = null;
			if (clientDscClient == null)
			{
				clientDscClient = SearchForDefaultDB2Client(false, true);
			}
			if (clientDscClient != null)
			{
				if (clientDscClient.Version.CompareTo(MinimumSupportedDB2ClientVersion) < 0)
				{
					//The client is not supported we don't need this anymore
					clientDscClient = null;
				}
			}
			ClientInfo clientDsdClient = null;
			if (clientDsdClient == null)
			{
				clientDsdClient = SearchForDefaultDsdInterface(false, true);
			}
			if (clientDsdClient != null)
			{
				if (clientDsdClient.Version.CompareTo(MinimumSupportedClientInterfaceVersion) < 0)
				{
					//The client is not supported we don't need this anymore
					clientDsdClient = null;
				}
			}
			return clientDscClient != null || clientDsdClient != null;
		}

		public static string GetClientError()
		{
			// Checked in priority order: a 32-bit client under a 64-bit process first, then a
			// corrupted driver, else the generic message.
			if (TOAD_64_BIT && Is32BitClientInstalled())
			{
				return "Toad discovered 32 bit DB2 client, which is not compatible with 64 bit Toad." + Environment.NewLine + "Install a supported default 64 bit DB2 Client to create a connection.";
			}
			else if (dsdInstallationFound)
			{
				return "Toad discovered IBM Data Server Driver installation is corrupted." + Environment.NewLine + "DSD installer may need to be run with Administrator permissions.";
			}
			else
			{
				// {0} is the line break and {1} adds "64 bit " only for a 64-bit process.
				string message = string.Format(
					"Toad did not find a supported default {1}DB2 client and cannot continue.{0}" +
					"Please shut down Toad, install a default {1}DB2 client or select a previously installed client as the default.",
					Environment.NewLine, TOAD_64_BIT ? "64 bit " : "");

				return message;
			}
		}

		/// <summary>
		/// Queries the registry to find the default DB2 client only
		/// </summary>
		/// <param name="redirect64">True to read the 64-bit default client; False to read the 32-bit default client.</param>
		/// <returns>Data regarding the default DB2 installation or null if one was not found</returns>
		private static ClientInfo SearchForDefaultDB2Client(bool redirect64, bool force32appname = false)
		{
			Version installedVersion = null;
			string installPath = null;
			object tmp;
			ClientInfo retVal = null;
			// force32appname lets the caller probe for the 32-bit library even from a 64-bit
			// process.
			string appName = force32appname ? "db2app.dll" : DB2_APP_NAME;

			if (OpenRegKey(HKEY_LOCAL_MACHINE, DB2_ROOT, redirect64, out UIntPtr rootKey) == 0)
			{
				if (OpenRegKey(HKEY_LOCAL_MACHINE, DB2_CURRENTVERSION, redirect64, out UIntPtr currentVersionKey) == 0)
				{
					string installName = null;
					installedVersion = getVersion(currentVersionKey);
					if (QueryRegKey(rootKey, "DB2 Path Name", out tmp) == 0)
					{
						installPath = tmp.ToString();
						// A path without the library is cleared so no client is returned.
						if (!File.Exists(installPath + @"BIN\" + appName))
						{
							installPath = null;
						}
					}

					if (OpenRegKey(HKEY_LOCAL_MACHINE, DB2_GLOBALPROFILE, redirect64, out UIntPtr globalProfileKey) == 0)
					{
						// DB2INSTDEF names the default instance.
						if (QueryRegKey(globalProfileKey, "DB2INSTDEF", out tmp) == 0)
						{
							installName = tmp.ToString();
							// The global profile key is closed only when DB2INSTDEF was read.
							CloseRegKey(globalProfileKey);
						}
					}

					// Both the default instance and a valid install path are needed to report a
					// default client.
					if (installName != null && installPath != null)
					{
						string dsdWrapperName = GetDb2CopyName(installName, redirect64);
						retVal = new ClientInfo("Default", installPath, installedVersion, installName, dsdWrapperName, DB2InstallationType.DataServerClient);
					}
					CloseRegKey(currentVersionKey);
				}
				CloseRegKey(rootKey);
			}

			DebugLogging.Debug("GetDB2Client", string.Format("{0}bit OS Default DB2 Client: {1}", redirect64 ? "64" : "32", retVal == null ? "none" : retVal.Instance));

			return retVal;
		}

		/// <summary>
		/// Find the IBM DB Data Server Driver that the DB2 Instance is using.
		/// </summary>
		/// <param name="instance">The IBM DB2 Instance name</param>
		/// <param name="redirect64">True to read the 64-bit default client; False to read the 32-bit default client</param>
		/// <returns>If a matching IBM DB2 copy is found, returns its name; otherwise returns an empty string.</returns>
		private static string GetDb2CopyName(string instance, bool redirect64)
		{
			// Finds which installed copy lists the given instance among its profiles; returns
			// empty when none does. Uses the same HKLM-then-HKCU fallback as EnumerateDscClients.
			string retVal = string.Empty;
			UIntPtr hkey = HKEY_LOCAL_MACHINE;

			if (OpenRegKey(hkey, DB2_INSTALLEDCOPIES, redirect64, out UIntPtr installedCopiesKey) == 0 || //Check local machine first
				OpenRegKey(hkey = HKEY_CURRENT_USER, DB2_INSTALLEDCOPIES, redirect64, out installedCopiesKey) == 0) //Check Current user for installations, they are needed for non-admin users to get their installations
			{
				int returnCode = 0;
				StringBuilder buffer = new StringBuilder(2048);
				object tmp;
				for (int i = 0; returnCode == 0; i++)
				{
					string installPath = null;

					returnCode = RegEnumKeyW(installedCopiesKey, i, buffer, buffer.Capacity);
					if (returnCode == 0)
					{
						string installKey = buffer.ToString();
						string subKey = string.Format(DB2_INSTALLEDCOPIES + @"\{0}", installKey);
						if (OpenRegKey(hkey, subKey, redirect64, out UIntPtr installKeyPath) == 0)
						{
							if (QueryRegKey(installKeyPath, "DB2 Path Name", out tmp) == 0)
							{
								installPath = tmp.ToString();
								if (!File.Exists(installPath + @"BIN\" + DB2_APP_NAME))
								{
									continue;
								}

								if (OpenRegKey(hkey, subKey + @"\PROFILES", redirect64, out UIntPtr profilesKey) == 0)
								{
									int returnCodeProfile = 0;
									int iProfile = 0;
									while (returnCodeProfile == 0)
									{
										returnCodeProfile = RegEnumKeyW(profilesKey, iProfile, buffer,
											buffer.Capacity);
										if (returnCodeProfile == 0)
										{
											string profile = buffer.ToString();
											if (string.Compare(profile, instance, true, CultureInfo.InvariantCulture) == 0)
											{
												retVal = installKey;
												// Breaks only the profile loop; the copy enumeration
												// continues, so when several copies list the
												// instance the last match wins.
												break;
											}
										}
										iProfile++;
									}
									CloseRegKey(profilesKey);
								}
							}
							CloseRegKey(installKeyPath);
						}
					}
				}
				CloseRegKey(installedCopiesKey);
			}
			return retVal;
		}

		/// <summary>
		/// Queries the registry to find the default DB2 client only
		/// </summary>
		/// <param name="redirect64">True to read the 64bit default DB2 Data Server Driver installation; False to redirect and read the 32bit default DB2 Data Server Driver installation.</param>
		/// <returns></returns>
		private static ClientInfo SearchForDefaultDsdInterface(bool redirect64, bool force32appname = false)
		{
			ClientInfo retVal = null;
			string appName = force32appname ? "db2app.dll" : DB2_APP_NAME;

			if (OpenRegKey(HKEY_LOCAL_MACHINE, DB2_INSTALLEDCOPIES, redirect64, out UIntPtr installedCopiesKey) == 0)
			{
				object tmp;
				string dsdName = null;
				bool defaultWasFirstInstall = false;
				if (QueryRegKey(installedCopiesKey, "defaultClientInterfaceCopy", out tmp) == 0)
				{
					dsdName = tmp.ToString();
				}
				else
				{
					StringBuilder copiesBuffer = new StringBuilder(2048);
					if (RegEnumKeyW(installedCopiesKey, 0, copiesBuffer, copiesBuffer.Capacity) == 0)
					{
						dsdName = copiesBuffer.ToString();
					}
					defaultWasFirstInstall = true;
				}

				if (!string.IsNullOrEmpty(dsdName))
				{
					string copyKeyPath = string.Format(DB2_INSTALLEDCOPIES + @"\{0}", dsdName);
					if (OpenRegKey(HKEY_LOCAL_MACHINE, copyKeyPath, redirect64, out UIntPtr productKey) == 0)
					{
						if (QueryRegKey(productKey, "DB2 Path Name", out tmp) == 0)
						{
							string installPath = tmp.ToString();
							if (File.Exists(installPath + @"BIN\" + appName))
							{
								//We've found a DSD client
								dsdInstallationFound = true;
								//If we found this DSD because it was the first client found, we don't want to say it's the default as it isn't selected
								//If we're putting this in the class collection to return from this method.
								if (defaultWasFirstInstall)
								{
									//Since it's not really the default, we need to clear the class object
									return null;
								}

								if (OpenRegKey(HKEY_LOCAL_MACHINE, copyKeyPath + @"\IBM Data Server Driver Package", redirect64, out UIntPtr interfaceKey) == 0)
								{
									Version installedVersion = null;
									if (OpenRegKey(HKEY_LOCAL_MACHINE, copyKeyPath + @"\IBM Data Server Driver Package\CurrentVersion", redirect64, out UIntPtr versionKey) == 0)
									{
										installedVersion = getVersion(versionKey);
										CloseRegKey(versionKey);
									}

									string dataPath = string.Empty;
									if (OpenRegKey(HKEY_LOCAL_MACHINE, copyKeyPath + @"\GLOBAL_PROFILE", redirect64, out UIntPtr profilesKey) == 0)
									{
										if (QueryRegKey(profilesKey, "DB2_COMMON_APP_DATA_PATH", out tmp) == 0)
										{
											dataPath = tmp.ToString();
										}
										CloseRegKey(profilesKey);
									}

									if (installedVersion != null)
									{
										retVal = new ClientInfo("Default", installPath, installedVersion, String.Empty, dsdName, DB2InstallationType.DataServerDriverPackage);
										retVal.CommonDataPath = dataPath;
									}
									CloseRegKey(interfaceKey);
								}
							}
							CloseRegKey(productKey);
						}
					}
				}
				CloseRegKey(installedCopiesKey);
			}

			return retVal;
		}

		/// <summary>
		/// Reads the registry to build a version object out of the Version, Release, Modification and Fix Level keys under the current version key passed in
		/// </summary>
		/// <param name="versionKey">Registry key handle for an instance of a DB2 installation currentversion key</param>
		/// <returns>Returns a System.Version object filled with the values found in the registry or a bad version with 0s if there is a problem</returns>
		static Version getVersion(UIntPtr versionKey)
		{
			QueryRegKey(versionKey, "Version", out object version);
			QueryRegKey(versionKey, "Release", out object release);
			QueryRegKey(versionKey, "Modification", out object modification);
			QueryRegKey(versionKey, "Fix Level", out object fixLevel);

			// CR Fix level 000 not stored in the registry
			if (fixLevel == null)
			{
				fixLevel = "000";
			}

			string strConstructor = string.Format("{0}.{1}.{2}.{3}", version ?? string.Empty, release ?? string.Empty, modification ?? string.Empty, fixLevel ?? string.Empty);

			return new Version(strConstructor);
		}

		static string getVersionString(UIntPtr versionKey)
		{
			QueryRegKey(versionKey, "Version", out object version);
			QueryRegKey(versionKey, "Release", out object release);
			QueryRegKey(versionKey, "Modification", out object modification);
			QueryRegKey(versionKey, "Fix Level", out object fixLevel);

			// CR Fix level 000 not stored in the registry
			if (fixLevel == null)
			{
				fixLevel = "000";
			}

			string strConstructor = string.Format("{0}.{1}.{2}.{3}", version ?? string.Empty, release ?? string.Empty, modification ?? string.Empty, fixLevel ?? string.Empty);
			return strConstructor;
		}

		public static DatabaseVersion GetClientVersion()
		{
			if (activeDB2Client != null)
			{
				return new DatabaseVersion(activeDB2Client.Version.ToString());
			}
			// 0.0 stands for "no active client".
			return new DatabaseVersion(0, 0);
		}

		/// <summary>
		/// redirect64 picks the registry view: true adds KEY_WOW64_64KEY, false KEY_WOW64_32KEY, so
		/// the result does not depend on this process's bitness.
		/// </summary>
		public static int OpenRegKey(UIntPtr rootdir, string subkey, bool redirect64, out UIntPtr regKey)
		{
			int mask = KEY_READ;
			if (redirect64)
			{
				mask |= KEY_WOW64_REG64;
			}
			else
			{
				mask |= KEY_WOW64_REG32;
			}
			return RegOpenKeyExW(rootdir, subkey, 0, mask, out regKey);
		}

		/// <summary>
		/// Reads a value into a 4096-byte buffer; larger values fail with the native error code and
		/// value stays null. Unsupported types, such as REG_MULTI_SZ, return -1.
		/// </summary>
		public static int QueryRegKey(UIntPtr regKey, string valueName, out object value)
		{
			value = null;
			int valueType;
			int bufSize = 4096;

			byte[] lpBuffer = new byte[bufSize];
			int returnCode = RegQueryValueExW(regKey, valueName, IntPtr.Zero, out valueType, lpBuffer, ref bufSize);

			if (returnCode == 0)
			{
				switch (valueType)
				{
					case REG_NONE:
					case REG_BINARY:
						// The whole 4096-byte buffer is returned, not just the bytes that were
						// read.
						value = lpBuffer; //no encoding, return as byte array
						break;

					case REG_DWORD: // 32-bit number
						// Little-endian assembly of the four bytes; bytes FF FF FF FF give -1, not
						// 4294967295, because the OR is done in int before widening.
						value = (Int64)(lpBuffer[0] | (lpBuffer[1] << 8) | (lpBuffer[2] << 16) | (lpBuffer[3] << 24));
						break;

					case REG_SZ:
						// strip trailing character and create a string
						if (bufSize > 2)
						{
							// bufSize is the byte count including the two-byte null terminator, so
							// "AB" (6 bytes) decodes 4 bytes.
							value = System.Text.Encoding.Unicode.GetString(lpBuffer, 0, bufSize - 2);
						}
						else
						{
							value = string.Empty;
						}
						break;

					case REG_EXPAND_SZ:
						// expand environment varaible
						value = Environment.ExpandEnvironmentVariables(System.Text.Encoding.Unicode.GetString(lpBuffer, 0, bufSize));
						break;
					default:
						returnCode = -1;
						break;
				}
			}

			return returnCode;
		}

		public static void CloseRegKey(UIntPtr regKey)
		{
			RegCloseKey(regKey);
		}

		/// <summary>
		/// Gets a list of DB2 clients that are installed and are supported by Toad for DB2
		/// </summary>
		/// <returns></returns>
		public static List<ClientInfo> GetSupportedDB2Clients()
		{
			List<ClientInfo> dscClients;
			List<ClientInfo> dsdClients;

			EnumerateClients(out dscClients, out dsdClients);
			List<ClientInfo> supportedClients = new List<ClientInfo>();
			if (dscClients != null)
			{
				foreach (ClientInfo client in dscClients)
				{
					if (!DB2Utils.ClientIsSupported(client))
					{
						continue;
					}

					if (!supportedClients.Contains(client))
					{
						supportedClients.Add(client);
					}
				}
			}
			return supportedClients;
		}

		public static bool ShowAllClients()
		{
			string strShowAll = Environment.GetEnvironmentVariable("SHOW_ALL_CLIENTS");
			return (strShowAll == "YES");
		}

		public static void BuildFlatTree(object sender, ItemClickEventArgs e)
		{
			if (MapValidation.IsAnalystsApp())
			{
				ConfirmationForm.Show(Global.GetString("Action not available in {0}.", MapValidation.AnalystAppTitle()),
										new ConfIcon(SystemIcons.Information),
										new ConfButtons(ConfirmationButtons.OK),
										new ConfCaption(Global.GetString("Toad")));
				return;
			}
			ToadTreeList connectionTree = null;
			ConnectionControl connControl = sender as ConnectionControl;
			if (connControl == null)
			{
				return;
			}
			connectionTree = connControl.ConnectionTree;
			if (connectionTree == null)
			{
				return;
			}

			ConnGroupNode DB2Group = Global.ConnHierarchy.FindGroup("DB2", "DB2");
			if (DB2Group == null)
			{
				return;
			}

			if (ConfirmationForm.Show(
				Global.GetString("Click OK to show DB2 connections in a flat tree. This action is not reversible and all current DB2 connection groups will be lost."),
				new ConfIcon(SystemIcons.Warning),
				new ConfButtons(ConfirmationButtons.OKCancel),
				new ConfCaption(Global.GetString("Toad"))) != DialogResult.OK)
			{
				return;
			}
			// Restarts the scan after each removal because RemoveGroup changes DB2Group's child
			// indices.
			connectionTree.BeginUpdate();
			bool doAgain = true;
			while (doAgain)
			{
				doAgain = false;
				for (int i = 0; i < DB2Group.ChildCount; i++)
				{
					ConnGroupNode child = DB2Group.Child(i) as ConnGroupNode;
					if (child != null && child.IsGroup)
					{
						RemoveGroup(child, DB2Group);
						doAgain = true;
						break;
					}
				}
			}
			connectionTree.EndUpdate();
		}

		/// <summary>
		/// Moves every host under currGroup, at any depth, into DB2Group, then removes the emptied
		/// group. The loop always takes child 0, so it relies on Move and the recursive call taking
		/// that child out of currGroup; a child of any other type would never leave and the loop
		/// would not end.
		/// </summary>
		private static void RemoveGroup(ConnGroupNode currGroup, ConnGroupNode DB2Group)
		{
			while (currGroup.ChildCount > 0)
			{
				Node child = currGroup.Child(0);
				if (child is ConnHostNode)
				{
					Global.ConnHierarchy.Move(child, DB2Group, MoveEffect.Copy);
				}
				else if (child is ConnGroupNode && (child as Node).IsGroup)
				{
					RemoveGroup(child as ConnGroupNode, DB2Group);
				}
			}
			Global.ConnHierarchy.Remove(currGroup);
		}

		/// <summary>
		/// For Menu Item in DB2 Client connection tree
		/// </summary>
		/// <param name="sender">Supplies reference to Build QC Menu Item context</param>
		/// <param name="e">Standard Click Event arguments</param>
		public static void CallBuildQCTree(object sender, ItemClickEventArgs e)
		{
			// A Data Server Client uses the catalog-based control; no client or a Driver Package
			// falls back to the free-form control.
			if (ActiveDB2Interface != null && ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerClient)
			{
				DB2ConnectionControl.BuildQCTree(sender, e);
			}
			else
			{
				DB2ConnectionControlFreeForm.BuildQCTree(sender, e);
			}
		}

		/// <summary>
		/// For Menu Item in DB2 Client connection tree
		/// </summary>
		/// <param name="sender">Supplies reference to Import Connections Menu Item context</param>
		/// <param name="e">Standard Click Event arguments</param>
		public static void CallImportConnections(object sender, ItemClickEventArgs e)
		{
			if (ActiveDB2Interface != null && ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerClient)
			{
				DB2ConnectionControl.ImportDB2Connections(sender, e);
			}
			else
			{
				DB2ConnectionControlFreeForm.ImportDB2Connections(sender, e);
			}
		}

		public static void isAnalyst(BarItem barItem)
		{
			if (MapValidation.ApplicationPlatformType == ApplicationPlatformType.Analyst)
			{
				barItem.Visibility = BarItemVisibility.Never;
			}
			else
			{
				barItem.Visibility = BarItemVisibility.Always;
			}
		}

		/// <summary>
		/// Gets a value indicating if the user can use the Import DB2 Connections menu item
		/// </summary>
		/// <param name="barItem">The Import Connections menu for DB2Z</param>
		public static void canImportDB2Connections(BarItem barItem)
		{
			if (MapValidation.ApplicationPlatformType == ApplicationPlatformType.Analyst)
			{
				barItem.Visibility = BarItemVisibility.Never;
			}
			else
			{
				barItem.Visibility = BarItemVisibility.Always;
			}
			if (!DB2InstallationOK())
			{
				barItem.Enabled = false;
			}
			else
			{
				barItem.Enabled = true;
			}
		}

		public static void canConfigureCatalog(BarItem barItem)
		{
			if (MapValidation.ApplicationPlatformType == ApplicationPlatformType.Analyst)
			{
				barItem.Visibility = BarItemVisibility.Never;
			}
			else if (activeDB2Client != null && activeDB2Client.InstallationType == DB2InstallationType.DataServerClient)
			{
				barItem.Visibility = BarItemVisibility.Always;
			}
			else
			{
				barItem.Visibility = BarItemVisibility.Never;
			}

			if (!DB2InstallationOK())
			{
				barItem.Enabled = false;
			}
			else
			{
				barItem.Enabled = true;
			}
		}

		public static void canImportCatalog(BarItem barItem)
		{
			if (activeDB2Client != null && activeDB2Client.InstallationType == DB2InstallationType.DataServerClient)
			{
				barItem.Visibility = BarItemVisibility.Always;
			}
			else
			{
				barItem.Visibility = BarItemVisibility.Never;
			}
			if (!DB2InstallationOK())
			{
				barItem.Enabled = false;
			}
			else
			{
				barItem.Enabled = true;
			}
		}

		/// <summary>
		/// Runs the default installation search once per process under a lock; the result is read
		/// outside the lock but is written before the flag can be seen set by another caller
		/// through the lock.
		/// </summary>
		public static bool DB2InstallationOK()
		{
			lock (lockThisObj)
			{
				if (!checkedDefaultDB2Installation)
				{
					checkedDefaultDB2Installation = true;
					ClientInfo defaultDscClient;
					ClientInfo defaultDsdInstallation;
					GetDefaultDB2Installation(out defaultDscClient, out defaultDsdInstallation);
					defaultDB2InstallationExists = defaultDscClient != null || defaultDsdInstallation != null;
				}
			}
			return defaultDB2InstallationExists;
		}

		/// <summary>
		/// Returns "LOCAL" for an alias catalogued without a node, else the node's system name or,
		/// if that is blank, its TCP/IP host name; empty when the alias is not found. The alias
		/// compare is case-sensitive with trailing blanks trimmed from catalog names only.
		/// </summary>
		public static string GetSystemName(string databaseAlias, bool includeLDAP)
		{
			string result = string.Empty;
			string alias = databaseAlias;

			DB2NodeCollection coll = new DB2NodeCollection(true, includeLDAP);
			DatabasesCollection dbColl = coll.Databases;
			foreach (DictionaryEntry de in dbColl)
			{
				Database db = de.Value as Database;
				if (db.AliasName.TrimEnd() == alias)
				{
					if (db.NodeName.TrimEnd().Length == 0)
					{
						result = "LOCAL";
						break;
					}
					foreach (DictionaryEntry de2 in coll)
					{
						DB2Node dbNode = de2.Value as DB2Node;
						if (dbNode.NodeName.TrimEnd() == db.NodeName.TrimEnd())
						{
							// A database entry of type 52 is paired only with nodes of type 36,
							// and every other entry type only with nodes that are not 36.
							if ((db.EntryType == 52 && dbNode.CatalogNodeType == 36) || (db.EntryType != 52 && dbNode.CatalogNodeType != 36))
							{
								// Breaks only the node loop; later databases with the same alias
								// can overwrite the result.
								if (string.IsNullOrWhiteSpace(dbNode.SystemName))
								{
									result = dbNode.TCPIPHostName;
									break;
								}
								else
								{
									result = dbNode.SystemName;
									break;
								}
							}
						}
					}
				}
			}
			return result.TrimEnd();
		}

		public static string GetDatabaseName(string databaseAlias, bool includeLDAP)
		{
			string result = string.Empty;
			string alias = databaseAlias;

			DB2NodeCollection coll = new DB2NodeCollection(true, includeLDAP);
			DatabasesCollection dbColl = coll.Databases;
			foreach (DictionaryEntry de in dbColl)
			{
				Database db = de.Value as Database;
				// No break, so with duplicate aliases the last catalog entry wins.
				if (db.AliasName.TrimEnd() == alias)
				{
					result = db.DatabaseName;
				}
			}
			return result.Trim();
		}
	}
}
