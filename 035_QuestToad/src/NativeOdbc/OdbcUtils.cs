/*
 * Static helpers for native ODBC work. They include registry lookups that find a data source name
 * and its DBQ or driver entry, a guarded column rename for FastTable, and converters that pack
 * .NET decimal and DateTime values into OdbcAPI numeric and timestamp structs. The helpers share
 * no state.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using Quest.FastData;
using Quest.Toad.ConnectionManager;
using Quest.Toad.NativeOdbc;
using System.Windows.Forms;
using Quest.Toad.Exceptions;
using Quest.Toad.Util;
using System.Numerics;
using Quest.Toad.Extensibility;

namespace Quest.Toad.NativeOdbc
{
	public static class OdbcUtils
	{
		#region User32.dll
		/// <summary>
		/// P/Invoke declarations that return the handle of the foreground window and of the desktop
		/// window.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		public static extern IntPtr GetDesktopWindow();
		#endregion User32.dll

		internal static bool CheckForDSN(string dataSourceName)
		{
			string retVal = ConnectMediator.DatabaseDefault;
			RegistryKey userKey = Registry.CurrentUser;
			// Checks the current user's DSN key first, then the machine's. Only whether the key
			// exists is tested, not any of its values.
			userKey = userKey.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI\" + dataSourceName);
			if (userKey != null) return true;

			RegistryKey machineKey = Registry.LocalMachine;
			machineKey = machineKey.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI\" + dataSourceName);
			if (machineKey != null) return true;

			return false;
		}
		internal static string CheckForDBQ(string dataSourceName)
		{
			string retVal = ConnectMediator.DatabaseDefault;
			RegistryKey userKey = Registry.CurrentUser;
			// Prefers the user DSN's DBQ value and falls back to the machine DSN when that value
			// is null, empty or ConnectMediator.DatabaseDefault. If neither key exists,
			// DatabaseDefault is returned; if the last key read has no DBQ value, null is
			// returned.
			userKey = userKey.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI\" + dataSourceName);
			if (userKey != null)
			{
				retVal = (string)userKey.GetValue("DBQ");
			}

			if (String.IsNullOrEmpty(retVal) || retVal.Equals(ConnectMediator.DatabaseDefault))
			{
				RegistryKey machineKey = Registry.LocalMachine;
				machineKey = machineKey.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI\" + dataSourceName);
				if (machineKey != null)
				{
					retVal = (string)machineKey.GetValue("DBQ");
				}
			}
			return retVal;
		}

		public static string GetODBCDriverForDSN(string dataSourceName)
		{
			string retVal = "";
			RegistryKey userKey = Registry.CurrentUser;
			// Looks only in the current user's ODBC Data Sources list, where each value is named
			// by its DSN. Returns an empty string if that key is missing and null if the DSN has
			// no entry.
			userKey = userKey.OpenSubKey(@"Software\ODBC\ODBC.INI\ODBC Data Sources\");
			if (userKey != null)
			{
				retVal = (string)userKey.GetValue(dataSourceName);
			}
			return retVal;
		}

		public static void AssignColumnName(FastTable originalTable, int index, string columnName)
		{
			// An index past the last column, or a null table, is ignored silently.
			if (originalTable != null && index <= originalTable.Columns.Count - 1)
			{
				originalTable.Columns[index].ColumnName = columnName;
			}
		}

		public static OdbcAPI.NUMERIC_STRUCT SetNumericStruct(decimal value)
		{
			// ODBC numeric structs use 1 for positive and 0 for negative, so zero is given sign 1.
			byte sign = value < 0 ? (byte)0 : (byte)1;
			value = System.Math.Abs(value);
			// Element 3 of Decimal.GetBits holds the scale in bits 16 to 23, which BitConverter
			// places at index 2 on little-endian systems.
			byte scale = System.BitConverter.GetBytes(Decimal.GetBits(value)[3])[2];
			// Example: -1.50 keeps scale 2, so val is 150, precision is 3 (its digit count) and
			// sign is 0.
			BigInteger val = new BigInteger(value * (decimal)System.Math.Pow(10, scale));
			byte precision = (byte)val.ToString().Length;
			OdbcAPI.NUMERIC_STRUCT rethVal = new OdbcAPI.NUMERIC_STRUCT
			{
				scale = (byte)scale,
				precision = precision,
				sign = sign,
				val = new byte[16]
			};

			// BigInteger.ToByteArray is little-endian, the order the struct's val expects. Bytes
			// beyond 16 are dropped, and unused slots stay zero.
			byte[] bytes = val.ToByteArray();
			for (int i = 0; i < rethVal.val.Length && i < bytes.Length; i++)
			{
				rethVal.val[i] = bytes[i];
			}
			return rethVal;
		}

		public static OdbcAPI.TIMESTAMP_STRUCT SetTimestampStruct(DateTime value)
		{
			// Copies the date and time down to whole seconds. Any sub-second part of value is not
			// set here.
			OdbcAPI.TIMESTAMP_STRUCT rethVal = new OdbcAPI.TIMESTAMP_STRUCT
			{
				year = (short)value.Year,
				month = (ushort)value.Month,
				day = (ushort)value.Day,
				hour = (ushort)value.Hour,
				minute = (ushort)value.Minute,
				second = (ushort)value.Second
			};
			return rethVal;
		}
	}
}
