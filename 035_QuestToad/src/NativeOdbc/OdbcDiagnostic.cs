using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Quest.Toad.NativeOdbc
{
	internal static class OdbcDiagnostic
	{
		/// <summary>
		/// Prints diagnostic information returned from a call to one of the ODBC API functions.
		/// </summary>
		internal static void PrintDiagnosticInformation(OdbcHandle handle, OdbcAPI.RETURNCODE code)
		{
            OdbcAPI.RETURNCODE result;
			StringBuilder state = new StringBuilder();
			StringBuilder buffer = new StringBuilder(16000);
			int nativeError;
			short i = 1;
		    var messages = new List<string>();
		    var listWarnings = new List<string>();
            
            do
			{
				// Records are numbered from 1. The loop keeps asking for the next record until the
				// driver returns anything other than SUCCESS or SUCCESS_WITH_INFO, so after the
				// loop result is NO_DATA or a failure code.
				result = OdbcAPI.SQLGetDiagRecW(handle.HandleType, handle, i, state, out nativeError, buffer, 16000, out _);
				// The index is advanced before the NO_DATA check, so it always points one past the
				// record just read.
				i++;

				if (result.Equals(OdbcAPI.RETURNCODE.NO_DATA))
					break;
			    // On NO_DATA the loop breaks before this line, so state and buffer still hold the
			    // last real record. The IM014 check below relies on that.
			    var stateString = state.ToString();
                
                //here we record warnings for showing to the user
			    if (stateString == "01000")
			    {
			        // A message with state 01000 goes into both lists. It is removed from the
			        // combined text below, and on ERROR it is forwarded as an info message
			        // instead.
			        listWarnings.Add(buffer.ToString());
			    }

			    messages.Add(buffer.ToString());

			} while (result.Equals(OdbcAPI.RETURNCODE.SUCCESS) || result.Equals(OdbcAPI.RETURNCODE.SUCCESS_WITH_INFO));

		    //remove user warnings that we already stored away
            var messagesMinusWarnings = messages.Where(w => !listWarnings.Contains(w));
            // Filtering compares by text, so any non-warning message identical to a warning is
            // dropped too.
            var messagesString = string.Join(Environment.NewLine, messagesMinusWarnings.ToArray());
            //combine messages into buffer for passing up
            if (!string.IsNullOrEmpty(messagesString))
            {
                // If every message was a warning, the combined text is empty and buffer still
                // holds the last raw record, so the error thrown below falls back to that text.
                buffer.Clear();
                buffer.Append(messagesString);
            }
			
			// This check comes before the IM014 check, so an error with no usable message text is
			// reported as the generic error even if its state is IM014.
			if (code.Equals(OdbcAPI.RETURNCODE.ERROR) && result.Equals(OdbcAPI.RETURNCODE.NO_DATA) && string.IsNullOrEmpty(messagesString))
			{
				throw new NativeOdbcException(Quest.Toad.Util.Global.GetString("The driver is reporting an error with no message.  Please check the query for unsupported datatypes."));
			}

			// state holds only the last record's SQLSTATE, so IM014 is detected only when it is
			// the final record.
			if (code.Equals(OdbcAPI.RETURNCODE.ERROR) && result.Equals(OdbcAPI.RETURNCODE.NO_DATA) && state.ToString().Equals("IM014"))
			{
				string bitness = System.Environment.Is64BitProcess ? "64" : "32";
				throw new NativeODBCArchitectureMismatchException(messagesString, Quest.Toad.Util.Global.GetString("The defined DSN does not match the bitness of the application. You are using {0} bit Toad. Please create a {0} bit DSN to use in this connection.", bitness));
			}

			// Success or info calls with no records end here without notifying the connection.
			if (messages.Count == 0)
				return;

			if (code.Equals(OdbcAPI.RETURNCODE.ERROR))
			{
                // conn may be null. In that case the 01000 warnings are only written to the debug
                // output.
                var conn = OdbcDriverManager.GetConnectionForHandle(handle);
                if (conn != null)
                {
                    foreach (var warning in listWarnings)
                    {
                        conn.OnInfoMessage(warning);
                    }
                }
                Debug.WriteLine("OdbcDiagnostic ERROR - " + buffer);
				string stateCode = state.ToString();

                // The SQLSTATE or the "Connection is closed" text marks a lost connection, which
                // gets its own exception type so callers can reconnect instead of just reporting a
                // failure.
                if (stateCode.Equals("08S01", StringComparison.InvariantCultureIgnoreCase) ||
                    stateCode.Equals("08003", StringComparison.InvariantCultureIgnoreCase) ||
                    buffer.ToString().StartsWith("Connection is closed", StringComparison.InvariantCultureIgnoreCase))
				{
                    // Connected database was close maybe lost from the server. 
					if (conn != null && conn.IsFileMaker)
					{						
                        // For FileMaker, when it restart server or close the database file then the connection not lost but it throw below error message. 
                        // Added error handling to tell user to reconnect current database connection.
                        buffer.AppendFormat("{0}Try to reconnect current database connection.", Environment.NewLine);
					}
					throw new ConnectionResetException(buffer.ToString());
				}
				throw new NativeOdbcException(buffer.ToString());
			}
			else
			{
                // Any non-ERROR code, such as SUCCESS_WITH_INFO, passes every message to the
                // connection, warnings included.
                var conn = OdbcDriverManager.GetConnectionForHandle(handle);
                if (conn != null)
                {
                    foreach (var msg in messages)
                    {
                        conn.OnInfoMessage(msg);
                    }
                }
                Debug.WriteLine("OdbcDiagnostic INFO - " + state + " - " + string.Join(String.Empty, messages.ToArray()));
                
			}

		}
	}
}
