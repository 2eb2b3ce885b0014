/*
 * Starts an external SQL tuning tool and its performance monitor from the editor in one of two
 * ways. The first starts the tool as a separate process and hands it a temporary XML file or an
 * XML argument string built from the current connection. The second loads the tool's native
 * library and drives it through exported functions. The install folder comes from the App Paths
 * registry entry. The native path keeps static state across calls: the library handle, the wakeup
 * delegate and a dictionary that maps "server:user" to an instance handle, so later calls reuse
 * one instance for each server and user. Failures are shown in dialogs or passed to the
 * notification manager rather than rethrown.
 */
using Microsoft.Win32;

using Quest.Toad.Editor;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Map;
using Quest.Toad.Notification;
using Quest.Toad.SAP.Util;
using Quest.Toad.Util;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;


namespace Quest.Toad.SAP.SQLOptimizer
{
	/// <summary>
	/// Holds only static members, and every launch reads the global current connection. A
	/// connection must therefore be open, and its options must be the mediator type, or the casts
	/// throw.
	/// </summary>
	public sealed class SQLOptimizer
	{
		#region delegates

		/// <summary>
		/// Signatures for exports of the native library. Each one is bound at the point of use with
		/// GetProcAddress and GetDelegateForFunctionPointer, so these parameter lists must match
		/// the native exports.
		/// </summary>
		public delegate int LTBringToFront(uint handle);

		public delegate int LTConnectDBEx(uint handle, string id, string pw, string server, string connectas, int driver, int timeout);

		public delegate int LTGetCurrentStatus(uint handle);

		public delegate int LTSetConnection(uint handle, string databaseName, string userid, int timeout);

		public delegate int LTSubmitSQL(uint handle, string szSrcBuffer, int dwAction, string szSQLType, string szOptions, string szFilename);

		public delegate int LTTerminate(uint handle, bool fClose);

		/// <summary>
		/// Returns the instance handle that every other export takes as its first argument. A zero
		/// result is treated as a failed start.
		/// </summary>
		public delegate UInt32 LTWakeup(string szTargetName, bool fDisplay, string szEnablePath, string szDisablePath, string szMenuName);

		#endregion delegates

		public enum TuningInstalled
		{
			ToadTuningInstalled = 0,
			NoTuningInstalled = 1
		}

		public static bool bChecked = false;
		/// <summary>
		/// Each launch method assigns this before combining it with the install folder, so it holds
		/// only the executable of the most recent launch.
		/// </summary>
		public static string strExeName;
		/// <summary>
		/// When the active document is not an editor, the statement, database and user stay empty
		/// and the tool starts without a script.
		/// </summary>
		public static void LaunchSybaseOptimizer()
		{
			
			string sqlStatement = string.Empty;
			string database = string.Empty;
			string user = string.Empty;

			var editor = Global.MainForm.ActiveDocument as EditorForm;
			if (editor != null)
			{
				sqlStatement = editor.SendSql();
				database = editor.SelectedDatabase;
				user = ActionBarSetUser.Instance(editor).Text;
			}
			SQLOptimizer.LaunchSybaseOptimizerWStmt_1(sqlStatement, database, user);
		}

		/// <summary>
		/// Resolves the install folder, writes the launch settings to a temporary XML file and
		/// starts the tool with the quoted file path as its only argument.
		/// </summary>
		public static void LaunchSybaseOptimizerWStmt_1(string sqlStatement, string database, string user)
		{
			try
			{
				bool error;
				string optimizerPath = GetPathToSqlTuning(out error);
				// The error flag is set only when reading the registry throws. A missing key
				// returns a null path with error false, which falls through to the not-installed
				// message.
				if (error)
				{
					ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error,
						MapValidation.ApplicationShortName,
						Global.GetString("Failed to launch SQL Optimizer for SAP Solutions.  Could not find the Application Path registry value."));
					return;
				}
				strExeName = "QCSYB_SQLTuning.exe";
				if (!String.IsNullOrEmpty(optimizerPath))
				{
					// The path is quoted because temp paths can contain spaces. The process object
					// is not kept or waited on.
					var proc = new Process
					{
						StartInfo = { FileName = Path.Combine(optimizerPath, strExeName), Arguments = String.Format("\"{0}\"", GetLaunchXmlFile(sqlStatement, database, user)) }
					};
					proc.Start();
				}
				else
				{
					ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Exclamation, MapValidation.ApplicationShortName,
						Global.GetString("SQL Optimizer for SAP Solutions is not installed."));
				}
			}
			catch (Exception ex)
			{
				NotificationManager.Exception(typeof(SQLOptimizer), ex);
			}
		}

		/// <summary>
		/// Native launch: loads the library, wakes or reuses an instance for this server and user,
		/// connects it, optionally sets the database and user, and then submits the statement.
		/// </summary>
		public static void LaunchSybaseOptimizerWStmt(string sqlStatement, string database, string user)
		{
			try
			{
				strExeName = "QCSYB_SQLTuning.exe";
				// Uses the registry view of the running process, while GetPathToSqlTuning opens
				// the 32-bit view explicitly.
				RegistryKey tuning = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\QCSYB_SQLTuning.exe");
				if (tuning != null)
				{
					string optimizerPath = string.Empty;
					try
					{
						// GetValue returns null when the Path value is absent, so ToString throws
						// and the catch reports it.
						optimizerPath = tuning.GetValue("Path").ToString();
					}
					catch
					{
						ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error,
							MapValidation.ApplicationShortName,
							Global.GetString("Failed to launch SQL Optimizer for SAP Solutions.  Could not find the Application Path registry value."));
						return;
					}

					// The library is loaded once and cached in _HLTMain across calls. Only a
					// failed load leaves it zero, so the next call tries again.
					if (_HLTMain == IntPtr.Zero)
					{
						_HLTMain = KernelMethods.LoadLibrary(optimizerPath + @"\LTAPI.dll");
					}

					if (_HLTMain == IntPtr.Zero)
					{
						ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error,
							MapValidation.ApplicationShortName,
							Global.GetString("Failed to launch SQL Optimizer for SAP Solutions.  Application Path='{0}'", optimizerPath));
						return;
					}

					// If the export is not found, lto is zero and the delegate conversion throws,
					// which the catch below reports.
					IntPtr lto = KernelMethods.GetProcAddress(_HLTMain, "LTWakeup");
					try
					{
						_LTWakeup = (LTWakeup)Marshal.GetDelegateForFunctionPointer(lto, typeof(LTWakeup));
					}
					catch
					{
						ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error,
							MapValidation.ApplicationShortName,
							Global.GetString("Failed to launch SQL Optimizer for SAP Solutions.  Invalid application address (LTWakeup)."));
						return;
					}

					#region get connection properties

					var sc = (SybaseConnectMediator) Global.CurrentConnection.ConnectOptions;

					string strIFileServer = sc.InterfaceServer;
					// For a user-defined interface server, an entry named after the host is
					// written with its port, and that host name is used from then on. For example,
					// server db01 with port 5000 adds an entry db01 with 5000, and strIFileServer
					// becomes db01.
					if (strIFileServer.Equals("User Defined", StringComparison.InvariantCultureIgnoreCase))
					{
						SqlInterface.AddEntryToInterfaceFile(sc.Server, sc.Server, sc.Port.ToString());
						strIFileServer = sc.Server;
					}

					var u = Global.CurrentConnection.ConnectOptions.UserName;
					var db = Global.CurrentConnection.LastSchema;
					// One instance per server and login, for example "db01:sa".
					var key = strIFileServer + ":" + u;

					#endregion get connection propteries

					// An empty lookup means no instance exists for this key yet. Wakeup then
					// starts one with display false and records its handle, and the lookup
					// prevents Add from meeting a duplicate key.
					if (string.IsNullOrEmpty(OptimizerInstances(key)))
					{
						_HLTWakeup = _LTWakeup(Path.Combine(optimizerPath, strExeName), false, "", "", "SQL Optimizer for SAP Solutions");
						optimizerInstances.Add(key, _HLTWakeup);
					}
					_HLTWakeup = optimizerInstances[key];
					if (_HLTWakeup > 0)
					{
						IntPtr lts = KernelMethods.GetProcAddress(_HLTMain, "LTConnectDBEx");
						var ltcdbe = (LTConnectDBEx) Marshal.GetDelegateForFunctionPointer(lts,
						                                                                   typeof (LTConnectDBEx));

						// A null or empty decrypted password is passed as an empty string.
						string p = Encryption.Decrypt(Global.CurrentConnection.ConnectOptions.Password);
						if (string.IsNullOrEmpty(p))
						{
							p = string.Empty;
						}
						int driver = 0;
						int timeout = 30000;

						int ret;

						// When the interface file exists, the server name is resolved through it.
						// Otherwise the address is given inline; server db01 with port 5000
						// becomes db01[:db01:5000].
						if (File.Exists(SqlInterface.FilePath))
						{
							ret = ltcdbe(_HLTWakeup, u, p, strIFileServer, null, driver, timeout);
						}
						else
						{
							strIFileServer = string.Format("{0}[:{0}:{1}]", ((SybaseConnectMediator) Global.CurrentConnection.ConnectOptions).Server,
							                               ((SybaseConnectMediator) Global.CurrentConnection.ConnectOptions).Port);
							ret = ltcdbe(_HLTWakeup, u, p, strIFileServer, null, driver, timeout);
						}

						// sleep to allow connection to initialize
						Thread.Sleep(1000);
						// Database and user are set only after a successful connect and only when
						// both are given. The export looked up here is LTSetConnectionProp, bound
						// to the LTSetConnection signature.
						if (ret == 0 && !string.IsNullOrEmpty(database) && !string.IsNullOrEmpty(user))
						{
							lts = KernelMethods.GetProcAddress(_HLTMain, "LTSetConnectionProp");
							var ltsc = (LTSetConnection) Marshal.GetDelegateForFunctionPointer(lts,
							                                                                      typeof (LTSetConnection));
							ret = ltsc(_HLTWakeup, database, user, timeout);
						}

						if (ret == 0)
						{
							if (!string.IsNullOrEmpty(sqlStatement))
							{

								lts = KernelMethods.GetProcAddress(_HLTMain, "LTGetCurrentStatus");
								var ltgcs = (LTGetCurrentStatus)Marshal.GetDelegateForFunctionPointer(lts,
																				typeof(LTGetCurrentStatus));

								int retCode = ltgcs(_HLTWakeup);
								var statusWatch = Stopwatch.StartNew();
								// Polls the status every 100 ms until it returns 4 or 30000 ms
								// pass. The statement is submitted only on status 4; otherwise it
								// is not sent and nothing is reported.
								while (retCode != 4 && statusWatch.ElapsedMilliseconds < timeout)
								{
									Thread.Sleep(100);
									retCode = ltgcs(_HLTWakeup);
								}

								if (retCode == 4)
								{
									lts = KernelMethods.GetProcAddress(_HLTMain, "LTSubmitSQL");
									var ltss = (LTSubmitSQL)Marshal.GetDelegateForFunctionPointer(lts,
																				typeof(LTSubmitSQL));

									// Submits with action 0 and empty type, options and file name.
									// The return value is not inspected.
									int ret1 = ltss(_HLTWakeup, sqlStatement, 0, "", "", "");
								}
							}
						}
						else
						{
							// Terminates the failed instance with fClose false before the
							// dictionary entry is replaced by a freshly woken instance.
							IntPtr ltt = KernelMethods.GetProcAddress(_HLTMain, "LTTerminate");
							var lttt = (LTTerminate)Marshal.GetDelegateForFunctionPointer(ltt,
							                                                              typeof(LTTerminate));

							int retCode = lttt(_HLTWakeup, false);

							//after the first failed attempt, to connect or set connection properties, 
							//the launch of an additional SQL optimizer instance fails (first instance fails to display the status bar).
							//This is just a hack to make it work or at least provide an additional connection attempt.
							optimizerInstances.Remove(key);
							// The key was removed just above, so Add does not meet a duplicate.
							// The new handle is stored even if it is zero.
							_HLTWakeup = _LTWakeup(Path.Combine(optimizerPath, strExeName), false, "", "", "SQL Optimizer for SAP Solutions");
							optimizerInstances.Add(key, _HLTWakeup);
							//repeat connect and set connection properties
							if (_HLTWakeup > 0)
							{
								lts = KernelMethods.GetProcAddress(_HLTMain, "LTConnectDBEx");
								ltcdbe =
									(LTConnectDBEx)Marshal.GetDelegateForFunctionPointer(lts,
																					typeof(LTConnectDBEx));

								p = Encryption.Decrypt(Global.CurrentConnection.ConnectOptions.Password);
								if (string.IsNullOrEmpty(p))
								{
									p = string.Empty;
								}
								driver = 0;
								timeout = 30000;

								if (File.Exists(SqlInterface.FilePath))
								{
									ret = ltcdbe(_HLTWakeup, u, p, strIFileServer, null, driver, timeout);
								}
								else
								{
									// Formatting again from the options yields the same inline
									// address as the first attempt, because it depends only on
									// server and port.
									strIFileServer = string.Format("{0}[:{0}:{1}]", ((SybaseConnectMediator)Global.CurrentConnection.ConnectOptions).Server,
																   ((SybaseConnectMediator)Global.CurrentConnection.ConnectOptions).Port);
									ret = ltcdbe(_HLTWakeup, u, p, strIFileServer, null, driver, timeout);
								}


								// sleep to allow connection to initialize
								Thread.Sleep(1000);
								if (ret == 0 && !string.IsNullOrEmpty(database) && !string.IsNullOrEmpty(user))
								{
									lts = KernelMethods.GetProcAddress(_HLTMain, "LTSetConnectionProp");
									var ltsc = (LTSetConnection)Marshal.GetDelegateForFunctionPointer(lts,
																						  typeof(LTSetConnection));
									ret = ltsc(_HLTWakeup, database, user, timeout);
								}

								if (ret == 0)
								{
									if (!string.IsNullOrEmpty(sqlStatement))
									{

										lts = KernelMethods.GetProcAddress(_HLTMain, "LTGetCurrentStatus");
										var ltgcs = (LTGetCurrentStatus)Marshal.GetDelegateForFunctionPointer(lts,
																						typeof(LTGetCurrentStatus));

										retCode = ltgcs(_HLTWakeup);
										var statusWatch = Stopwatch.StartNew();
										while (retCode != 4 && statusWatch.ElapsedMilliseconds < timeout)
										{
											Thread.Sleep(100);
											retCode = ltgcs(_HLTWakeup);
										}

										if (retCode == 4)
										{
											lts = KernelMethods.GetProcAddress(_HLTMain, "LTSubmitSQL");
											var ltss = (LTSubmitSQL)Marshal.GetDelegateForFunctionPointer(lts,
																						typeof(LTSubmitSQL));

											int ret1 = ltss(_HLTWakeup, sqlStatement, 0, "", "", "");
										}
									}
								}
								else
								{
									// After a second failure the instance is terminated and its
									// entry dropped, so the next call starts over with a new
									// wakeup.
									ltt = KernelMethods.GetProcAddress(_HLTMain, "LTTerminate");
									lttt = (LTTerminate)Marshal.GetDelegateForFunctionPointer(ltt,
																					  typeof(LTTerminate));
									retCode = lttt(_HLTWakeup, false);

									optimizerInstances.Remove(key);
								}

								//end of hack.

							}

						}
					}
					else
					{
						// A zero handle removes the dictionary entry and frees the loaded library.
						ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error,
							MapValidation.ApplicationShortName,
							Global.GetString("Failed to launch SQL Optimizer for SAP Solutions.  Invalid application handle."));
						optimizerInstances.Remove(key);
						if (_HLTMain != IntPtr.Zero)
						{
							KernelMethods.FreeLibrary(_HLTMain);
						}
					}
				}
				else
				{
					ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Exclamation, MapValidation.ApplicationShortName,
						Global.GetString("SQL Optimizer for SAP Solutions is not installed."));
				}
			}
			catch (Exception ex)
			{
				// Any exception is reported and clears the cached library handle, so the next call
				// loads the library again. The wakeup delegate and the dictionary of instances are
				// kept.
				NotificationManager.Exception(typeof(SQLOptimizer), ex);
				_HLTMain = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Same process launch as LaunchSybaseOptimizerWStmt_1 but with a different executable from
		/// the same folder. It passes the XML text itself, quoted, instead of a file path.
		/// </summary>
		public static void LaunchSybaseOptimizerPerformanceMonitor()
		{
		    try
		    {
				bool error;
				string optimizerPath = GetPathToSqlTuning(out error);
				// Assigned before the error check, so the name changes even when the launch is
				// abandoned.
				strExeName = "SDBE_PM.exe";
				if (error)
				{
					ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error,
						MapValidation.ApplicationShortName,
						Global.GetString("Failed to launch SQL Optimizer Performance Monitor for SAP Solutions.  Could not find the Application Path registry value."));
					return;
				}
				
				if (!String.IsNullOrEmpty(optimizerPath))
				{
					var proc = new Process
					               {
						               StartInfo =
							               {
								               FileName = Path.Combine(optimizerPath, strExeName),
								               Arguments = String.Format("\"{0}\"", GetLaunchXmlArguments())
							               }
					               };
					proc.Start();
				}
				else
                {
                    ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Exclamation, MapValidation.ApplicationShortName,
                        Global.GetString("SQL Optimizer Performance Monitor for SAP Solutions is not installed."));
				}
			}
		    catch (Exception ex)
		    {
				NotificationManager.Exception(typeof(SQLOptimizer), ex);
			}
		}

		#region Private Methods

		/// <summary>
		/// Writes a root element whose children come in a fixed order: ServerIP, LoginName,
		/// Password, EncryptPassword, Port, DatabaseName, User, Action, Script. An empty database,
		/// user or script still produces its element, left empty.
		/// </summary>
		private static string GetLaunchXmlFile(string sqlStatement, string database, string user)
		{
			var sc = Global.CurrentConnection.ConnectOptions.HostName;
			var us = Global.CurrentConnection.ConnectOptions.UserName;
			var pa = Encryption.Decrypt(Global.CurrentConnection.ConnectOptions.Password);
			var sy = (SybaseConnectMediator) Global.CurrentConnection.ConnectOptions;
			var po = sy.Port;
			var da = Global.CurrentConnection.LastSchema;

			var xDoc = new XmlDocument();
			XmlNode nodeCreated = xDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
			xDoc.AppendChild(nodeCreated);

			XmlElement docEle = xDoc.CreateElement("Sybase");
			xDoc.AppendChild(docEle);

			XmlElement pNode = xDoc.CreateElement("ServerIP");
			pNode.InnerText = sc;
			docEle.AppendChild(pNode);

			pNode = xDoc.CreateElement("LoginName");
			pNode.InnerText = us;
			docEle.AppendChild(pNode);

			// The decrypted password is encrypted again with the tool-specific routine and stored
			// in a CDATA section, so its characters are written without XML escaping.
			string encrypted = Encryption.EncryptSQLOptimizer(pa, "Key_SQLOptimizer");

			pNode = xDoc.CreateElement("Password");
			var cdata = xDoc.CreateCDataSection(Convert.ToString(encrypted));
			pNode.AppendChild(cdata);
			docEle.AppendChild(pNode);

			// Writes lower-case true or false here, whereas GetLaunchXmlArguments writes
			// upper-case TRUE or FALSE.
			if (sy.EnableEncryptionPassword)
			{
				pNode = xDoc.CreateElement("EncryptPassword");
				pNode.InnerText = "true";
				docEle.AppendChild(pNode);
			}
			else
			{
				pNode = xDoc.CreateElement("EncryptPassword");
				pNode.InnerText = "false";
				docEle.AppendChild(pNode);
			}

			pNode = xDoc.CreateElement("Port");
			pNode.InnerText = po.ToString();
			docEle.AppendChild(pNode);

			pNode = xDoc.CreateElement("DatabaseName");
			if(!string.IsNullOrEmpty(database))
			{
				pNode.InnerText = database;
			}
			docEle.AppendChild(pNode);

			pNode = xDoc.CreateElement("User");
			if (!string.IsNullOrEmpty(user))
			{
				pNode.InnerText = user;
			}
			docEle.AppendChild(pNode);

			pNode = xDoc.CreateElement("Action");
			pNode.InnerText = "3";
			docEle.AppendChild(pNode);

			pNode = xDoc.CreateElement("Script");
			if (!string.IsNullOrEmpty(sqlStatement))
			{
				pNode.InnerText = sqlStatement;
			}
			docEle.AppendChild(pNode);

			string s = xDoc.InnerXml;
			// Changing the extension gives an .xml path next to the temp file, and Save creates
			// the file there. The returned path is what the launched tool receives.
			string tempFile = Path.GetTempFileName();
			tempFile = Path.ChangeExtension(tempFile, "xml");
			xDoc.Save(tempFile);
			return tempFile;
		}

		/// <summary>
		/// Unlike GetLaunchXmlFile, this has no XML declaration, Action or Script element. It takes
		/// DatabaseName from the connection's last schema, always leaves User empty and returns the
		/// serialized string.
		/// </summary>
		private static string GetLaunchXmlArguments()
		{
			var sc = Global.CurrentConnection.ConnectOptions.HostName;
			var us = Global.CurrentConnection.ConnectOptions.UserName;
			var pa = Encryption.Decrypt(Global.CurrentConnection.ConnectOptions.Password);
			var sy = (SybaseConnectMediator)Global.CurrentConnection.ConnectOptions;
			var po = sy.Port;
			var da = Global.CurrentConnection.LastSchema;

			var doc = new XmlDocument();

			XmlElement docEle = doc.CreateElement("Sybase");
			doc.AppendChild(docEle);

			XmlElement pNode = doc.CreateElement("ServerIP");
			pNode.InnerText = sc;
			docEle.AppendChild(pNode);

			pNode = doc.CreateElement("LoginName");
			pNode.InnerText = us;
			docEle.AppendChild(pNode);

			pNode = doc.CreateElement("Password");
			pNode.InnerText = pa;
			docEle.AppendChild(pNode);

			if (sy.EnableEncryptionPassword)
			{
				pNode = doc.CreateElement("EncryptPassword");
				pNode.InnerText = "TRUE";
				docEle.AppendChild(pNode);
			}
			else
			{
				pNode = doc.CreateElement("EncryptPassword");
				pNode.InnerText = "FALSE";
				docEle.AppendChild(pNode);
			}
			
			pNode = doc.CreateElement("Port");
			pNode.InnerText = po.ToString();
			docEle.AppendChild(pNode);

			pNode = doc.CreateElement("DatabaseName");
			pNode.InnerText = da;
			docEle.AppendChild(pNode);

			pNode = doc.CreateElement("User");
			docEle.AppendChild(pNode);

			string s = doc.InnerXml;
			return s;
		}

	    /// <summary>
	    /// Reads the Path value of the App Paths entry in the 32-bit registry view. It returns null
	    /// with error false when the key is missing, and null with error true when anything throws,
	    /// such as a missing Path value.
	    /// </summary>
	    public static string GetPathToSqlTuning(out bool error)
		{
			try
			{
				error = false;
				RegistryKey local = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);

				if (local == null)
				{ return null; }

				RegistryKey tuning = local.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\QCSYB_SQLTuning.exe");

				if (tuning == null)
				{ return null; }

				string tuningPath = string.Empty;
				tuningPath = tuning.GetValue("Path").ToString();
				return tuningPath;
			}
			catch
			{
				error = true;
			}
			return null;
		}
		#endregion Private Methods

		#region OptimizerInstances

		/// <summary>
		/// Maps "server:user" to the instance handle returned by wakeup. The native launch adds and
		/// removes entries as instances start, fail or are terminated.
		/// </summary>
		private static Dictionary<string, UInt32> optimizerInstances = new Dictionary<string, UInt32>();

		/// <summary>
		/// Returns the handle as decimal text, or an empty string when the key is absent. The
		/// caller only tests the result for empty.
		/// </summary>
		public static string OptimizerInstances(string dbKey)
		{
			lock (optimizerInstances)
			{
				if (!optimizerInstances.ContainsKey(dbKey))
					return string.Empty;
				else
					return optimizerInstances[dbKey].ToString();
			}
		}

		#endregion OptimizerInstances

        /// <summary>
        /// Module handle from LoadLibrary, zero until the library loads. It is shared by every
        /// native launch.
        /// </summary>
        public static IntPtr _HLTMain = IntPtr.Zero;
		public static LTWakeup _LTWakeup = null;
		/// <summary>
		/// Handle of the instance in use, taken from the most recent wakeup or dictionary lookup.
		/// </summary>
		public static UInt32 _HLTWakeup = 0;
    }
}
