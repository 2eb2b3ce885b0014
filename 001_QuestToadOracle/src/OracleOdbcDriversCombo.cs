/*
 * Lists the ODBC drivers registered under SOFTWARE\ODBC\ODBCINST.INI in HKEY_LOCAL_MACHINE. The
 * 32-bit registry view is read first. When Allow64BitODBC is true and the OS is 64-bit, the 64-bit
 * view is read as well, and each name becomes a DriverEntry flagged with its view. When
 * Allow64BitODBC is false, the result is plain driver-name strings from the 32-bit view only.
 */
using System;
using System.Collections.Generic;

using Microsoft.Win32;

using Quest.Toad.ConnectionManager;

namespace Quest.Toad.Oracle
{
    public class OracleOdbcDriversCombo : OdbcDriversCombo
    {
        public override object[] GetDSNDriverNames()
        {
            RegistryKey rkDriversKey = null;

            // Get list of ODBC drivers
            RegistryKey software32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            // If the key is absent, OpenSubKey returns null, GetSubKeyNames then throws, and the
            // outer catch leaves this view's list empty.
            rkDriversKey = software32.OpenSubKey(@"SOFTWARE\ODBC\ODBCINST.INI");

            List<DriverEntry> drivers = new List<DriverEntry>();
            List<string> drivers32 = new List<string>();

            try
            {
                string[] rgsDriverNames = rkDriversKey.GetSubKeyNames();

                foreach (string driverName in rgsDriverNames)
                {
                    // Errors are swallowed per driver, so one unreadable subkey skips only that
                    // driver.
                    try
                    {
                        RegistryKey rkDriverKey = rkDriversKey.OpenSubKey(driverName);
                        if (rkDriverKey != null)
                        {
                            string[] valueNames = rkDriverKey.GetValueNames();

                            foreach (string valueName in valueNames)
                            {
                                // A subkey counts as a driver only if it has a value named
                                // 'driver', compared without regard to case. The break stops at
                                // the first match, so each subkey adds at most one entry.
                                if (String.Compare(valueName, "driver", true) == 0)
                                {
                                    if (this.Allow64BitODBC)
                                    {
                                        drivers.Add(new DriverEntry(driverName,  false)); //last entry is if its 64 bit or not
                                    }
                                    else
                                    {
                                        drivers32.Add(driverName);
                                    }
                                    break;
                                }
                            }
                            rkDriverKey.Close();
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (rkDriversKey != null)
                {
                    rkDriversKey.Close();
                }

                rkDriversKey = null;
            }

            // A driver registered in both views appears twice, once flagged 32-bit and once
            // 64-bit.
            if (this.Allow64BitODBC && Environment.Is64BitOperatingSystem)
            {
                RegistryKey software64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                rkDriversKey = software64.OpenSubKey(@"SOFTWARE\ODBC\ODBCINST.INI");

                try
                {
                    string[] rgsDriverNames = rkDriversKey.GetSubKeyNames();

                    foreach (string driverName in rgsDriverNames)
                    {
                        try
                        {
                            RegistryKey rkDriverKey = rkDriversKey.OpenSubKey(driverName);
                            if (rkDriverKey != null)
                            {
                                string[] valueNames = rkDriverKey.GetValueNames();

                                foreach (string valueName in valueNames)
                                {
                                    if (String.Compare(valueName, "driver", true) == 0)
                                    {
                                        drivers.Add(new DriverEntry(driverName, true)); //last entry is if its 64 bit or not
                                        break;
                                    }
                                }
                                rkDriverKey.Close();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    if (rkDriversKey != null)
                    {
                        rkDriversKey.Close();
                    }

                    rkDriversKey = null;
                }
            }

            // Depending on Allow64BitODBC, the array holds either strings or DriverEntry objects,
            // so callers must handle both element types.
            return !this.Allow64BitODBC ? (object[])drivers32.ToArray() : (object[])drivers.ToArray();
        }
    }
}
