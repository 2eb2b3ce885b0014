using System;
using System.Data;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy 
{
	
	/// <summary>
	/// Represents a connection to an Oracle database
	/// </summary>
	/// <remarks>See : <see cref="OracleConnection"/></remarks>
	public interface IOraConnection : IDbConnection, IDisposable
	{
		/// <summary>
		/// ADO.NET Session Based
		/// </summary>
		String Name
		{
			// Callers may set this name, so implementations must keep it writable; it is the only
			// connection property besides Unicode and AutoCommit with a setter.
			get;
			set;
		}
		
		
		/// <summary>
		/// Shows if the proxy is silent, will act as a wrapper
		/// </summary>
		bool IsProxy { get; }
		
		
		/// <summary>
		/// Returns the server there the connection is actually made
		/// </summary>
		String Server
		{
			// For a proxied connection this is the server actually reached, which may differ from
			// what the caller's connection string names.
			get;
		}

		
		/// <summary>
		/// Returns the Oracle client version.
		/// </summary>
		/// <remarks> 
		/// This include the major, and minor fields can be non-zero.
		/// e.g "11.0.0.7.20"
		/// 
		/// You can get the numeric values from the string using the System Version class :
		/// 
		/// Version v = new Version(ClientVersion);
		/// 
		/// </remarks>
		String ClientVersion
		{
			// A value such as "11.0.0.7.20" has five parts, and System.Version accepts at most
			// four, so it must be trimmed before being passed to new Version.
			get;
		}


		/// <summary>
		/// Returns the Oracle Server version
		/// </summary>
		/// <remarks> ServerVersion is automatically set with the first connection (when performing the <see cref="IOraConnection.Ping"/> method) </remarks>
		String ServerVersion
		{
			// Empty or unset until the first connection has been made, so callers must not rely on
			// it before then.
			get;
		}


		/// <summary>
		/// Returns a value indicating whether the connection is normal or privileged.
		/// </summary>
		/// <remarks>See : <see cref="OracleConnectMode"/></remarks>
		OracleConnectMode ConnectMode
		{
			get;
		}

		/// <summary>
		/// Gets a value indicating if the OCI client is used for connecting to the Oracle server. 
		/// </summary>
		/// <remarks> This is determined by the setting of the connection string Direct keyword automatically.</remarks>
		bool Direct 
		{ 
			// Read-only here because it follows from the connection string's Direct keyword;
			// change the connection string instead.
			get;
		}

		/// <summary>
		/// Gets a value indicating whether the connection uses the Unicode character set.
		/// if true, the connection uses the Unicode character set to convert all character data to and from the Oracle database.
		/// if false, the client's character set is used to convert character data from the Oracle database to the .NET data types that are used by the provider. 
		/// </summary>
		/// <remarks>Set to True to use UTF16-based data types.</remarks>
		bool Unicode
		{
			get;
			// Switching this changes how character data is converted on both directions, so it
			// should be set before data is exchanged.
			set;
		}
		
		/// <summary>
		/// Determines whether every SQL statement is automatically committed.
		/// </summary>
		/// <remarks>Use the AutoCommit property to configure the Commit mode.</remarks>
		bool AutoCommit
		{ 
			// When true each statement is committed on its own, so calling Commit or Rollback
			// afterwards has nothing pending to act on.
			get; 
			set; 
		}

		/// <summary>
		/// This is only for non proxy connections, dangerous for proxy connections
		/// Returns a true Oracle Connection (Devart)
		/// </summary>
		OracleConnection ToOracleConnection();

		/// <summary>
		/// This is only for proxy connections, dangerous for non proxy connections
		/// Returns a proxy Oracle Connection (named pipe alias)
		/// </summary>
		OracleProxyConnection ToOracleProxyConnection();

 
		/// <summary>
		/// Changes the password of the Oracle user that opens the connection.
		/// </summary>
		void ChangePassword(String newPassword);

		/// <summary>
		/// Commits a transaction immediately
		/// </summary>
		void Commit();
  
		/// <summary>
		/// Aborts a transaction immediately
		/// </summary>
		void Rollback();

  
		/// <summary>
		/// Sends a ping to the server and returns <c>true</c> if the server is running.
		/// </summary>
		bool Ping();
	}
}
