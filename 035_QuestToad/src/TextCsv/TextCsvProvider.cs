/*
 * Declares CSV text files as an ODBC-based provider with its type, display name, mediator and
 * panel types. Trl builds a resource locator from the data source path and user name.
 * ConnectString points the ODBC text driver at the folder of the chosen file, so every file there
 * with a listed extension is available to the driver.
 */
using System;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc;

namespace Quest.Toad.TextCsv
{
    public sealed class TextCsvProvider : OdbcProvider
    {
        public override string Scheme => "odbc";

        public override string Trl(ConnectMediator connOptions)
        {
            OdbcConnectMediator mediator = (OdbcConnectMediator)(object)connOptions;
            OdbcTrlParser parser = new OdbcTrlParser { HostName = mediator.DataSourceName, User = mediator.UserName, SCHEME_TYPE = this.Scheme };
            return parser.Trl;
        }

        public override string Type => "TextCsv";

        public override string DisplayName => "CSV file";

        public override int ImageIndex => 937;

        public override int ImageOverlayIndex => 938;

        public override Type ConnectMediatorType => typeof(TextCsvConnectMediator);

        public override string ConnectionCategory => Provider.FileConnectionCategory;

        public override string ConnectString(ConnectMediator mediator)
        {
            var m = (TextCsvConnectMediator)(object)mediator;
            // For example, "C:\data\sales.csv" gives
            // "Driver={name};Dbq=C:\data;Extensions=csv,tab,txt". The driver name comes from the
            // installed-driver lookup, which is given the file's extension ".csv".
            var fileInfo = new System.IO.FileInfo(m.DataSourceName);
            var dir = fileInfo.Directory.FullName;
            var driver = OdbcDriverManager.GetBestDriverInstalled("Text Driver", fileInfo.Extension, true);
            var sCon = "Driver={" + driver + "};Dbq=" + dir + ";Extensions=" + TextCsvConnectMediator.FileExtensions;
            return sCon;
        }

        public override Quest.Toad.ConnectionManager.BaseConnectionPropertiesPanel CreateConnectionPanel(IProvider subProvider)
        {
            return new TextCsvConnectionControl();
        }
    }
}
