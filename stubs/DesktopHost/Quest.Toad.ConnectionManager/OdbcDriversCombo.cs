// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using Microsoft.Win32;

namespace Quest.Toad.ConnectionManager
{
    /// <summary>
    /// A drop-down of the installed ODBC drivers (HKLM\SOFTWARE\ODBC\ODBCINST.INI). Providers
    /// override GetDSNDriverNames to list their own; entries are names, or DriverEntry objects when
    /// 64-bit drivers are allowed.
    /// </summary>
    public partial class OdbcDriversCombo : ComboBoxEdit
    {
        public class DriverEntry
        {
            public DriverEntry(string name, bool is64Bit)
            {
                Name = name;
                Is64Bit = is64Bit;
            }

            public string Name { get; }
            public bool Is64Bit { get; }

            public override string ToString() => Is64Bit ? Name + " (64-bit)" : Name;
        }

        private bool loaded;

        public bool Allow64BitODBC { get; set; }

        public ConnectMediator ConnectOptions { get; set; }

        public string SelectedODBCDriver
        {
            get
            {
                object item = SelectedItem;
                DriverEntry entry = item as DriverEntry;
                return entry != null ? entry.Name : item as string;
            }
            set
            {
                Reload();
                for (int i = 0; i < Items.Count; i++)
                {
                    DriverEntry entry = Items[i] as DriverEntry;
                    string name = entry != null ? entry.Name : Items[i] as string;
                    if (string.Equals(name, value, StringComparison.OrdinalIgnoreCase))
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        public bool IsSelectedODBC64Bit()
        {
            DriverEntry entry = SelectedItem as DriverEntry;
            return entry != null && entry.Is64Bit;
        }

        public virtual object[] GetDSNDriverNames()
        {
            List<object> names = new List<object>();
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ODBC\ODBCINST.INI"))
                {
                    if (key != null)
                        names.AddRange(key.GetSubKeyNames());
                }
            }
            catch (Exception)
            {
            }
            return names.ToArray();
        }

        public void Reload()
        {
            if (loaded)
                return;
            loaded = true;
            Items.Clear();
            Items.AddRange(GetDSNDriverNames());
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Reload();
        }
    }
}
