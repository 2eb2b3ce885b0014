using log4net;
using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using MySql.Data.MySqlClient;
using ILog = log4net.ILog;
using System.IdentityModel;
using System.Text;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using RALLEREXService.Entity.User;

namespace ToadBIIdentityService
{
	public class Utils
	{
		
		private static readonly ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private const string keyXml = "RSA_PRIVATE_KEY_XML_PLACEHOLDER";

		/// <summary>
		/// Hub data port is not determined from the hub web service checks.
		/// We read it to determine which database instance to connect to.
		/// </summary>
		private static int dataHubPort = -1;
		private static DateTime dataHubPortLoaded = DateTime.MinValue;
		
		/// <summary>
		/// Port of the hub database, reloaded when its config file has changed.
		/// </summary>
		public static int DataHubPort
		{
			get
			{
				// -1 means no port has been read yet. After that the file is reread only when its
				// UTC write time is later than the last successful load.
				if (dataHubPort == -1 || StaleDataHubPort())
				{
					LoadDataHubPort();
				}
				return dataHubPort;
			}
		}
		
		private static bool StaleDataHubPort()
		{
			return System.IO.File.GetLastWriteTimeUtc(DataHubPortFile) > dataHubPortLoaded;
		}

		private static string DataHubPortFile
		{
			get
			{
				// Attempt to find the install directory
				Uri uri = new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
				// This is the parent of the assembly's own folder, plus hubproxy\config.ini. For
				// example, an assembly in C:\App\bin gives C:\App\hubproxy\config.ini.
				return Path.Combine(Directory.GetParent(Uri.UnescapeDataString(uri.AbsolutePath)).Parent.FullName, "hubproxy", "config.ini");
			}
		}

		public static void ThrowUnauthorizedException(string message)
		{
			WebFaultException<string> wfe = new WebFaultException<string>(message, HttpStatusCode.Unauthorized);
			// The status code is also copied into Data so handlers can read it without knowing the
			// fault type.
			wfe.Data.Add("HttpStatusCode", wfe.StatusCode);
			throw wfe;
		}

		/// <summary>
		/// Adds user to the cached credentials.
		/// </summary>
		/// <param name="username">Username to add.</param>
		/// <param name="message">Possible error message.</param>
		public static void MarkUserAsUnauthorized(string username, string message)
		{
			// An existing cached entry is updated in place, so anyone holding that same object
			// sees the unauthorized flag.
			UserCredential credential = HubCredentialsValidator.GetCachedCredential(username);
			if (credential == null)
			{
				credential = new UserCredential
				{
					Username = username,
					IsUnauthorized = true,
					ErrorMessage = message
				};
				HubCredentialsValidator.AddCachedCredential(username, credential);
			}
			else
			{
				credential.IsUnauthorized = true;
				credential.ErrorMessage = message;
			}
		}

		/// <summary>
		/// Returns the truncated username from the Data Hub from its username
		/// and domain name.
		/// </summary>
		/// <param name="connection">Open connection using the toad_automation account.</param>
		/// <param name="username">Username to truncate</param>
		/// <returns>The user's username truncated to what the hub expects.</returns>
		public static string GetTruncatedUsername(IDbConnection connection, string username)
		{

			using (MySqlCommand command = new MySqlCommand("SELECT hub_user_windows_truncate(@username)",
			(MySqlConnection)connection))
			{
				command.Prepare();
				command.Parameters.AddWithValue("@username", username);
				return (String)command.ExecuteScalar();
			}
		}

		/// <summary>
		/// Retrieves the status of the user with the given username.
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="username"></param>
		/// <param name="domain"></param>
		/// <returns>-1 if the user does not exists, 0 if the user is disabled, and 1 if the user is enabled.</returns>
		public static int GetUserStatus(IDbConnection connection, string username, String domain)
		{
			int returnValue = -1;
			string sql = "SELECT enabled FROM hub_information_schema.hub_get_all_users a where a.username = @username and a.win_domain = @domain";
			using (MySqlCommand command = new MySqlCommand(sql, (MySqlConnection)connection))
			{
				command.Prepare();
				command.Parameters.AddWithValue("@username", username);
				command.Parameters.AddWithValue("@domain", domain);

				IDataReader reader = command.ExecuteReader();

				if (reader.Read())
				{
					// The enabled column is returned as is: 0 for disabled, 1 for enabled. With no
					// matching row for the username and domain pair, the result is -1.
					returnValue = reader.GetInt32(0);
				}
				else
				{
					returnValue = -1;
				}
				reader.Close();
			}

			return returnValue;
		}

		/// <summary>
		/// Builds a Hub database connection string for the given user, without pooling.
		/// </summary>
		/// <param name="databaseName">Name of the database to connect to in the Hub.</param>
		/// <returns>Returns a connection using the given database.</returns>
		public static IDbConnection GetHubConnectionWithoutPooling(string databaseName, string username, string password)
		{
			MySqlConnection connection = new MySqlConnection();
			MySqlConnectionStringBuilder connectionStringBuilder = new MySqlConnectionStringBuilder();
			connectionStringBuilder.Server = "localhost";
			connectionStringBuilder.Database = databaseName;
			// Convert.ToUInt32 throws OverflowException for a negative port, such as the -1 left
			// when no port line exists.
			connectionStringBuilder.Port = Convert.ToUInt32(DataHubPort);
			connectionStringBuilder.UserID = username;
			connectionStringBuilder.Password = password;
			// Each call opens its own physical connection, which is closed for real when disposed.
			connectionStringBuilder.Pooling = false;
			// Zero means commands on this connection never time out.
			connectionStringBuilder.DefaultCommandTimeout = 0;
			connectionStringBuilder.CharacterSet = "utf8";
			connection.ConnectionString = connectionStringBuilder.ToString();
			connection.Open();
			return connection;
		}

		/// <summary>
		/// Builds a Hub database connection string as the toad_automation user.
		/// </summary>
		/// <param name="databaseName">Name of the database to connect to in the Hub.</param>
		/// <returns>Returns a connection using the given database.</returns>
		/// <remarks>This is used to make a connection used for pooling.</remarks>
		public static IDbConnection GetHubConnection(string databaseName, SpecialHubUser specialUser)
		{
			// Only the username depends on specialUser. The password is always the automation
			// password.
			string specialUsername = specialUser.GetUsername();
			string specialPassword = DecryptAutomationPassword();
			return GetHubConnection(databaseName, specialUsername, specialPassword);
		}

		/// <summary>
		/// Builds a Hub database connection string for the given user.
		/// </summary>
		/// <param name="databaseName">Name of the database to connect to in the Hub.</param>
		/// <returns>Returns a connection using the given database.</returns>
		/// <remarks>This is used to make a connection used for pooling.</remarks>
		public static IDbConnection GetHubConnection(string databaseName, string username, string password)
		{
			MySqlConnection connection = new MySqlConnection();
			MySqlConnectionStringBuilder connectionStringBuilder = new MySqlConnectionStringBuilder();
			connectionStringBuilder.Server = "localhost";
			connectionStringBuilder.Database = databaseName;
			connectionStringBuilder.Port = Convert.ToUInt32(DataHubPort);
			connectionStringBuilder.UserID = username;
			connectionStringBuilder.Password = password;
			connectionStringBuilder.DefaultCommandTimeout = 0;
			connectionStringBuilder.CharacterSet = "utf8";
			connection.ConnectionString = connectionStringBuilder.ToString();
			connection.Open();
			return connection;
		}

		/// <summary>
		/// Loads the port the hub database uses from the config.ini file in the hubproxy
		/// directory.
		/// </summary>
		private static void LoadDataHubPort()
		{
			StreamReader sr = new StreamReader(DataHubPortFile);
			string line;
			while ((line = sr.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.StartsWith("port", StringComparison.OrdinalIgnoreCase))
				{
					// The first line starting with "port" (any case) wins, and the value is
					// whatever follows the last '='. For example, "Port = 3306" gives 3306. Text
					// that is not a number makes int.Parse throw.
					dataHubPort = int.Parse(line.Substring(line.LastIndexOf("=", StringComparison.OrdinalIgnoreCase) + 1).Trim(), CultureInfo.InvariantCulture);
					// The load time is set only when a port line was found. Without one, the port
					// stays at its old value, possibly -1, and the file is read again on every
					// access.
					dataHubPortLoaded = DateTime.UtcNow;
					break;
				}
			}

			sr.Close();
		}

		/// <summary>
		/// Reads the encrypted automation password from the app server data folder and decrypts it.
		/// </summary>
		/// <returns></returns>
		public static string DecryptAutomationPassword()
		{
			/* Prevent unauthorized callers */
			CheckTrustedCaller("DecryptAutomationPassword");

			// If the setting is absent, folder is null and the path becomes just the file name.
			string folder = ConfigurationManager.AppSettings["AppServer_Data_Folder"];

			byte[] encryptedData;
			try
			{
				// The file name is appended with a backslash, so the setting should not end with
				// one.
				encryptedData = System.IO.File.ReadAllBytes(Path.Combine(folder, "toad_automation.pwd"));
			}
			catch (Exception e)
			{
				// The full file path is logged before the exception is rethrown to the caller.
				log.Error("Could not read Toad Automation user password from '" + folder + @"\toad_automation.pwd'", e);
				throw e;
			}

			return Utils.Decrypt(encryptedData);
		}

		/// <summary>
		/// Checks the caller of the method that calls this one: only its declaring type is checked,
		/// and it must match one of these five full names exactly. Any other caller is logged and
		/// gets an ApplicationException before the key is loaded.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void CheckTrustedCaller(string method)
		{
			Type type = new StackFrame(2).GetMethod().DeclaringType;
			if (type.FullName != "DataHubUtilities.DataHubConnectionManager"
				&& type.FullName != "ToadBIIdentityService.HubCredentialsValidator"
				&& type.FullName != "DataHubUtilities.DataHubConnectorFactory"
				&& type.FullName != "ToadBIIdentityService.Utils"
				&& type.FullName != "RALLEREXService.BLL.Script.MonitorScriptJob")
			{
				string error = method + "() cannot be called from untrusted sources. Source = " + type.FullName;
				log.Error(error);
				throw new ApplicationException(error);
			}
		}

		/// <summary>
		/// This is the only place where the password is decoded.
		/// Protects against calling this method from untrusted callers.
		/// </summary>
		/// <param name="encryptedData"></param>
		/// <returns></returns>
		public static string Decrypt(byte[] encryptedData)
		{
			/* Prevent unauthorized callers */
			CheckTrustedCaller("Decrypt");

			using (var RSA = new RSACryptoServiceProvider(2048))
			{
				RSA.FromXmlString(keyXml);
				// True selects OAEP padding, so the data must have been encrypted with OAEP under
				// the matching public key. The result is read as UTF-8 text.
				var decryptedBytes = RSA.Decrypt(encryptedData, true);
				return UnicodeEncoding.UTF8.GetString(decryptedBytes);
			}
		}
	}

	public interface IUserContext
	{
		/// <summary>
		/// User name with domain e.g. DOMAIN\user
		/// </summary>
		string UserName { get; }
		/// <summary>
		/// Just the user name e.g. user
		/// </summary>
		string ADUserName { get;}
	}
	
#if SPECIALHUBUSER_COPY // built once, as RALLEREXService.Entity.User.SpecialHubUser
	public enum SpecialHubUser
	{
		RallerexAppServerUser,
		ToadAutomationUser
	}
#endif
}
