/*
 * Makes Excel workbooks available as an ODBC-backed file connection type. It supplies the scheme,
 * names, icon indexes, the ExcelConnectMediator settings type and the settings panel.
 * ConnectString turns a mediator's settings into an ODBC connection string, using a driver chosen
 * for the file's extension. When no driver is found and the registry version's major number is
 * above 13, it shows a dialog with a download link (except in unit tests) and aborts with
 * IgnoredException. Trl builds a location string from the data source name, user and scheme.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.ImportExport;
using Quest.Toad.NativeOdbc;
using Quest.Toad.ConnectionManager;
using System.IO;
using Quest.Toad.Exceptions;
using System.Runtime.InteropServices;
using Quest.Toad.Util;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Odbc;
using System.Text;

namespace Quest.Toad.Excel
{
    public sealed class ExcelProvider : OdbcProvider
    {
        public override string Scheme
        {
            get
            {
                return "excel";
            }
        }

        public override string Trl(ConnectionManager.ConnectMediator connOptions)
        {
            // Casts to the ODBC base mediator, so it accepts any ODBC-derived mediator, including
            // the Excel one.
            OdbcConnectMediator tmp = (OdbcConnectMediator)connOptions;
            OdbcTrlParser ts = new OdbcTrlParser();
            ts.HostName = tmp.DataSourceName;
            ts.User = tmp.UserName;
            ts.SCHEME_TYPE = Scheme;
            return ts.Trl;
        }

        public override string Type
        {
            get
            {
                return "Excel";
            }
        }

        public override string DisplayName
        {
            get
            {
                return "Microsoft Excel";
            }
        }

        public override int ImageIndex
        {
            get { return 508; }
        }

        public override int ImageOverlayIndex
        {
            get { return 531; }
        }

        public override Type ConnectMediatorType
        {
            get
            {
                return typeof(ExcelConnectMediator);
            }
        }

        public override string ConnectionCategory
        {
            get
            {
                return FileConnectionCategory;
            }
        }

        public override string ConnectString(ConnectMediator mediator)
        {
            ExcelConnectMediator excelOptions = (ExcelConnectMediator)mediator;
            // DataSourceName must be a file path. FileInfo throws on a null or empty path.
            FileInfo fi = new FileInfo(excelOptions.DataSourceName);
            var folder = fi.Directory.FullName;
            var excelVersion = ExcelExportUserControl.ExcelVersionFromRegistry();
            // Looks up a driver by the name fragment and the file extension. The last argument is
            // false only for ".csv" in any case: ".XLSX" gives true and ".CSV" gives false.
            string driverName = OdbcDriverManager.GetBestDriverInstalled("Excel Driver", fi.Extension, fi.Extension.ToLower() != ".csv");
            // With no driver and a major version of 13 or lower, the code carries on and builds
            // "Driver={};".
            if (string.IsNullOrEmpty(driverName) && excelVersion.Major > 13)
            {
                if (!Global.UnitTesting)
                {
                    LinkLabel installExcelLink = new LinkLabel();
                    installExcelLink.DisabledLinkColor = Color.Silver;
                    installExcelLink.VisitedLinkColor = Color.Blue;
                    installExcelLink.LinkColor = Color.Navy;
                    installExcelLink.TabIndex = 0;
                    installExcelLink.TabStop = true;
                    // Only the first 20 characters of the label text are clickable.
                    installExcelLink.LinkArea = new LinkArea(0, 20);
                    installExcelLink.Links[0].Visited = true;
                    installExcelLink.Height = 26;
                    installExcelLink.Width = 260;
                    installExcelLink.BackColor = Color.Transparent;
                    installExcelLink.Text = Global.GetString("Microsoft Downloads");
                    installExcelLink.LinkClicked += linkLabel_LinkClicked;
                    // The address is stored as LinkData and opened by linkLabel_LinkClicked.
                    installExcelLink.Links[0].LinkData = "https://www.microsoft.com/en-us/download/details.aspx?id=54920";

                    StringBuilder sb = new StringBuilder();
                    string message;
                    // An 8-byte pointer means a 64-bit process, so the message asks for a database
                    // engine that matches the process's bitness.
                    string arch = (Marshal.SizeOf(typeof(IntPtr)) == 8 ? "64" : "32");
                    sb.Append(Global.GetString("You will need to install {0}-bit version of MS Access Database Engine to connect. Please use the following link and try connecting again.", arch));
                    message = sb.ToString();

                    var result = ConfirmationForm.Show(Confirmations.ExcelConnection, ConfirmationButtons.OkRetryCancel, SystemIcons.Information, Global.GetString("Microsoft Excel Connection"), message, null, installExcelLink);
                    // Retry starts the search only when Global.InvokeRequired is true. The search
                    // then runs through Global.Invoke.
                    if(result == DialogResult.Retry && Global.InvokeRequired)
                    {
                        Action a = delegate ()
                        {
                            Global.MainForm.DoSearch("Can not connect to Excel");
                        };
                        Global.Invoke(a);
                    }
                }

                // Thrown after the dialog, and also in unit tests without one, so the caller stops
                // connecting.
                throw new IgnoredException();
            }

            string driver = "Driver={" + driverName + "};";
            string importMode = String.Empty;
            if (excelOptions.ImportMode)
            {
                // Added only in import mode and appended last in the string.
                importMode = "Extended Properties='IMEX=1';";
            }

            // For "C:\d\book.xlsx" in import mode with read-only on, this gives
            // "Driver={X};READONLY=1;Dbq=C:\d\book.xlsx;DefaultDir=C:\d;Extended
            // Properties='IMEX=1';".
            return driver + String.Format("READONLY={3};Dbq={0};DefaultDir={1};{2}", 
                excelOptions.DataSourceName, folder, importMode,
                excelOptions.ReadOnly ? "1" : "0");
        }

        static void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only string link data is opened. Any exception from Process.Start is caught and
            // discarded, so a failed launch does not propagate from the click.
            if (e.Link.LinkData is string datatext)
            {
                try
                {
                    System.Diagnostics.Process.Start(datatext);
                }
                catch { }
            }
        }

        public override BaseConnectionPropertiesPanel CreateConnectionPanel(IProvider subProvider)
        {
            // subProvider is ignored, and each call returns a new panel.
            return new ExcelConnectionControl();
        }
    }
}
