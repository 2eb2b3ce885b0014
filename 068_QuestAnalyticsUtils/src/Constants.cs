/*
 * Holds the application's shared names, format strings, limits and sizes as constants and static
 * values, plus a computed storage path. Strings containing {0} or {1} take String.Format
 * arguments. APP_NAME has a public setter, and BROWSER_LOCAL_STORAGE_PATH reads it on every call,
 * so it must be set first.
 */
using System;
using System.Collections.Generic;
using Quest.Analytics.StringResources;

namespace Quest.Analytics.Utils
{
    public static class Constants
    {
        /// <summary>
        /// Application name
        /// </summary>
        public static string APP_NAME { get; set; }

        /// <summary>
        /// This list is declared above COUNT_OF_ROWS and the other names it uses, but they are
        /// const and fixed at compile time, so it never gets null entries. The list is a mutable
        /// static, so any code can add to or remove from it.
        /// </summary>
        public static List<string> KeyWords = new List<string>
                                                  {
                                                      COUNT_OF_ROWS,
                                                      SHARED_DATASET,
                                                      "theRowID",
                                                      COLUMN_NAME_ROW,
                                                      Constants.DIMTREE_NODE_COLUMNS,
                                                      Constants.DIMTREE_NODE_CALCULATIONS
                                                  };

        // Configuration settings
        public const String COUNT_OF_ROWS = "Count of rows";
        public const String COUNT_OF_ROWS_FOR_CHART = "count_of_rows";
        /// <summary>
        /// {0} is a column name and {1} a date unit: formatting with "OrderDate" and "Month" gives
        /// TruncateDate([OrderDate],'Month').
        /// </summary>
        public const String TRUNCATE_DATE = "TruncateDate([{0}],'{1}')";
        /// <summary>
        /// Units run from coarsest to finest.
        /// </summary>
        public static List<string> DateComponents = new List<string> { "Year", "Month", "Quarter", "Day", "Hour", "Minute", "Second" };
        public const String COLUMN_NAME_ROW = "row";
        public const String SOURCE_COLUMN_VALUE = "source column value";
        public const String PCT_OF_TOTAL = "Percent Of Total";
        /// <summary>
        /// {0} appears twice: with "Sales" the result is 100*[Sales]/Sum([Sales]), each row's share
        /// of the column total in percent.
        /// </summary>
        public const String PCT_EXPRESSION = "100*[{0}]/Sum([{0}])";
        public const String QUICK_CALC_DIFERENCE_EXP = "[{0}] - [{1}]";
        public const String QUICK_CALC_SUM_EXP = "[{0}] + [{1}]";
        /// <summary>
        /// The difference is taken relative to the first column: with A and B this yields 100*([A]
        /// - [B])/[A].
        /// </summary>
        public const String QUICK_CALC_PCTDIFERRENCE_EXP = "100*([{0}] - [{1}])/[{0}]";
        public const String QUICK_CALC_JOIN_EXP = "({0}) JOIN({1})";
        public const String SAMPLE_STRING = "SampleData";
        public const String SAMPLE_INTEGER = "100";
        public const String SAMPLE_DATETIME = "11/11/2011 12:00:00 PM";
        public const String SAMPLE_TIME = "12:00:00 PM";
        public const String SHARED_DATASET = "Shared";
        /// <summary>
        /// These are .NET custom date formats: HH is the 24-hour clock, MM the month number, mm the
        /// minutes and MMM the abbreviated month name.
        /// </summary>
        public const String ApplicationDateFormat = "dd/MM/yyyy HH:mm:ss";
        public const String DisplayDateFormat = "dd-MMM-yyyy HH:mm:ss";
        public const String DisplayTimeFormat = "HH:mm:ss";
        public const String DisplayDateFormatNoTime = "dd-MMM-yyyy";
        public const String IMDDBDateFormat = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// SmartKeyDateTimeFormat is SmartKeyDateOnlyFormat followed by SmartKeyTimeFormat. It
        /// gives 14 digits with no separators, so keys in this form sort in time order when
        /// compared as text.
        /// </summary>
        public const String SmartKeyDateOnlyFormat = "yyyyMMdd";
        public const String SmartKeyTimeFormat = "HHmmss";
        public const String SmartKeyDateTimeFormat = "yyyyMMddHHmmss";
        public const String TAGS_SEPARATOR_OMDB_SERVICE = "|";
        public const String LOCAL_HUB_NAME = "Decision Point Local Storage";
        public const String OLD_LOCAL_HUB_NAME = "Local Intelligence Central";

        public static String TDPS_START_TAG
        {
            get { return "<$tdps"; }
        }

        public static String TDPS_END_TAG
        {
            get { return "tdps$>"; }
        }

        public static string BROWSER_LOCAL_STORAGE_PATH
        {
            get
            {
                // The path is rebuilt on every read from the APPDATA environment variable and
                // APP_NAME. If APP_NAME is still null it concatenates as empty, so the file lands
                // directly under APPDATA with a doubled separator.
                return Environment.GetEnvironmentVariable("APPDATA") + @"\" + APP_NAME + @"\BrowserLocalStorage.dat";
            }
        }

        /// <summary>
        /// These are static readonly rather than const, so other assemblies read the values at run
        /// time instead of copying them in when compiled.
        /// </summary>
        public readonly static String DataHubUsername = "root";
        public readonly static String DataHubPassword = "";
        public readonly static String DataHubHostname = "localhost";
        public readonly static Int32 DataHubPortNumber = 3566;
        /// <summary>
        /// Skips text up to the first '=' and captures three '&amp;'-separated parts:
        /// "view=a&amp;b&amp;c" gives groups a, b and c.
        /// </summary>
        public readonly static String GAViewNamePattern = "[^=]+=([^&]+)&([^&]+)&([^&]+)";

        public readonly static String PRO_EDITION_NAME = "Professional Edition";
        public readonly static String BASE_EDITION_NAME = "Base Edition";

        /// <summary>
        /// Public, static and not readonly, so any code can change the interval at run time.
        /// </summary>
        public static Int32 WB_AUTO_RECOVER_INTERVAL = 300000; // 5 min

        public const String Default_Header_Text = "Double click to enter heading";
        public const String OTHER_GROUP_NAME = "Other";
        public const String DIMTREE_NODE_COLUMNS = "Columns";
        public const String DIMTREE_NODE_CALCULATIONS = "Calculations";
        public const UInt16 Rollup_Name_Limit = 100;
        public const Int32 Data_Table_Row_Limit = 100000;
        public const String DATASETS_PANE_NAME = "Datasets";

        // MainScreen
        public const String DATASHEET_TAB_NAME = "Datasets";
        public const String PIVOTTABLE_TAB_NAME = "Pivot Table";
        public const String CROSS_TAB_NAME = "Crosstab";

        // Dataset types
        public const String DATASOURCE_TYPE_Microsoft_Excel = "Microsoft Excel file";
        public const String DATASOURCE_TYPE_Delimited_file = "Delimited file";
        public const String DATASOURCE_TYPE_ODBC = "ODBC";
        public const String DATASOURCE_TYPE_Intelligence_Central = "Intelligence Central";
        public const String DATASOURCE_TYPE_Manually_define = "Manually define";
        public const String DATASOURCE_TYPE_Decision_Point = "Decision Point dataset";
        /// <summary>
        /// Same text as LOCAL_HUB_NAME, so a data source of this type and the local hub name
        /// compare equal.
        /// </summary>
        public const String DATASOURCE_TYPE_Toad_Data_Services = "Decision Point Local Storage";

        public const String View_Thumbnail_Size_160x160 = "_160x160";

        public const String Application_Media_Folder = "Media";

        public const Int32 Container_Header_Height = 30;
        public const Int32 Dashboard_Header_Height = 40;
        public const Int32 Dashboard_Footer_Height = 30;
        public const Int32 Dashboard_Margin_Left = 30;
        public const Int32 Dashboard_Margin_Right = 30;
        public const Int32 Dashboard_Element_Border_Width = 3;
        public const Int32 Dashboard_FixedLayout_Splitter_Width = 4;
        public const Int32 Dashboard_Container_Min_Height = 200;
        public const Int32 Dashboard_Container_Min_Width = 200;
        public const Int32 Dashboard_Container_Padding_Left = 0;
        public const Int32 Dashboard_Container_Padding_Right = 2;
        public const Int32 Dashboard_Container_Padding_Top = 0;
        public const Int32 Dashboard_Container_Padding_Bottom = 2;
        public const Int32 Dashboard_Container_Border_width = 1;
        public const String DATASET_LINKED_NAME = "Add data";
        public const String NO_FOLDER_ASSIGNED = "No folder assigned";
        public const String FOLDER_ROOT_NODE = "Folders";
        /// <summary>
        /// The trailing space lets this keyword be prefixed directly to a column or expression.
        /// </summary>
        public const String MY_SQL_BINARY = "BINARY ";
        public const String ORACLE_REGEX_LIKE = "REGEXP_LIKE";
        public const String ORACLE_DOWNLOAD_LINK = "http://www.oracle.com/technetwork/database/windows/downloads/utilsoft-098155.html";
        public const String MSACCESS_DOWNLOAD_LINK = "http://www.microsoft.com/en-in/download/driver.aspx";
        /// <summary>
        /// The two literals are joined at compile time, and \n puts the second sentence on its own
        /// line.
        /// </summary>
        public const String DATASET_PROPERTIES_CONNECTION_INFO = "Selected data source type is SQL statement." +
                                                              "\nPlease reconfigure dataset to change the SQL statement";
        public const String DATASET_PROPERTIES_WINDOW = "DatasetPropertyWindow";
        /// <summary>
        /// 65535 is the largest unsigned 16-bit value.
        /// </summary>
        public const Int32 MUSQL_MAX_SIZE_LIMIT = 65535;
        public const Int32 PIPE_TIME_OUT = 2000;
        public const string WB_XML_20_CONVERSION_SCHEMA_XML = "WorkbookConversionSchema_1_0_to_2_0.xml";
        public const string SQLiteDBFileName = "IMCDB.db";
        /// <summary>
        /// The earlier workbook versions are strings while the current one is a float, so comparing
        /// them needs a parse. 3.1f is not exact in binary, so comparing it with the double literal
        /// 3.1 yields false.
        /// </summary>
        public const string APP_WB_VER_10 = "1.0";
        public const string APP_WB_VER_20 = "2.0";
        public const string APP_WB_VER_30 = "3.0";
        public const float APPLICATION_WORKBOOK_VERSION = 3.1f;

        public const string QF_PANEL_CAPTION = "Filtered fields";
        public const string BARCHART_HTML_FILE = "barchartbasic.xhtml";
        /// <summary>
        /// Unlike the other page names here, this one carries a folder path.
        /// </summary>
        public const string PIECHART_HTML_FILE = "/html/pie/pie.xhtml";
        public const string DASHBOARD_HTML_FILE = "dashboard.xhtml";
        public const string DASHBOARD_CONTAINER_HTML_FILE = "dashboardcontainer.html";
        public const string PIVOT_HTML_FILE = "Pivot.xhtml";
        public const string CROSSTAB_HTML_FILE = "CrossTab.xhtml";
        public const string CONTAINER_HTML_FILE = "ChartContainer.html";
        public const string SCATTERPLOT_HTML_FILE = "scatterplot.xhtml";
        public const string NEWDASHBOARDWIZARD_HTML_FILE = "newdashboardwizard.xhtml";
        public const string ADDCONTENT_HTML_FILE = "addcontent.xhtml";

        public const string HTTPSTART_CMD_PARAM = "-httpstart";
        public const string HTTPSTOP_CMD_PARAM = "-httpstop";
        public const string CONVERT_WB_CMD_PARAM = "-convertwb";

        public const string VIEW_DEFAULT_SCHEMA_STATE = "-1";

        public const Int32 CHART_DEFAULT_AXIS_HEIGHT = 300;
        public const Int32 HORIZONTAL_CHART_DEFAULT_AXIS_HEIGHT = 600;
        public const Int32 VERTICAL_DIM_LABEL_HEIGHT = 20;
        public const Int32 HORIZONTAL_DIM_LABEL_WIDTH = 80;
        public const Int32 CHART_DEFAULT_AXIS_WIDTH = 75;
        public const Int32 CAHRT_AXIS_MIN_HEIGHT = 30;
        public const Int32 HORIZONTAL_CHART_DEFAULT_AXIS_WIDTH = 65;
        public const String CHART_DATA_SEPARATOR = "|-|";
        public const String CHART_SERIES_TITLE = "Series Value";
        public const String CHART_FILE_EXTENSION = ".html";
        /// <summary>
        /// With "sales" this yields sales_data.js.
        /// </summary>
        public const String CHART_DATAFILE_NAME = "{0}_data.js";
        /// <summary>
        /// {0} is inserted between the fixed prefix and the .info extension.
        /// </summary>
        public const String APPSERVER_INFO_FILE_NAME_FORMAT = "TDPAppServer_{0}.info";
        public const String TREND_LINE_SERIES_PREFIX = "_TREND_LINE_";

        // Data cache
        public const String DATA_CACHE_KEY_PREFIX = "getdata-cache-";

        public const String WCF_SERVICE_APP_NAME = "AnalyticAppService";

        // wordpress plugin export
        public const String BOARDS_FILE_EXTENSION = ".bd";
        /// <summary>
        /// The same stylesheet name is repeated as BOARD_LOCAL_PUBLISH_CSS below.
        /// </summary>
        public const String BOARD_PUBLISH_STYLE = "board_publish_style.css";
        public const String BOARD_PUBLISH_ARCHIVE_KEY= "boardZipArchive";
        public const String BOARD_PUBLISH_JQUERY = "jquery.js";

        // desktop client export
        public const String BOARD_LOCAL_PUBLISH_CSS = "board_publish_style.css";
        public const String BOARD_LOCAL_PUBLISH_JQUERY = "jquery-1.7.2.js";
        public const String BOARD_LOCAL_PUBLISH_JMPRESS = "jmpress.js";


        public const String COLUMN_DIGITS_BEFORE_DECIMAL = "Digits_Before_Decimal";
        public const String COLUMN_DIGITS_AFTER_DECIMAL = "Digits_After_Decimal";

        public const Int32 CHART_DEFAULT_MAX_BARS = 50000;
        public const Int32 CHART_DEFAULT_MAX_SERIES = 200;

        public const String CHART_FOOTER_DEFAULT = "This information is included in footer";
        public const String CHART_EXTRA_FOOTER_DEFAULT = "More footer info here";

        public const Int32 PIE_CHART_DEFAULT_SEGMENTS = 12;
        public const Int32 PIE_CHART_MAX_OVERFLOW = 210;
        /// <summary>
        /// The tildes set this value apart from ordinary category values. The text shown for it,
        /// PIE_CHART_MAX_OVERFLOW_TEXT, matches OTHER_GROUP_NAME.
        /// </summary>
        public const String PIE_CHART_MAX_OVERFLOW_TEXT_VALUE = "~pie_other_overflow~";
        public const String PIE_CHART_MAX_OVERFLOW_TEXT = "Other";
        /// <summary>
        /// A #RRGGBB string, the same form ColorCodeConverter.ColorToHexString produces.
        /// </summary>
        public const String PIE_CHART_MAX_OVERFLOW_COLOR = "#70E00E";

        public const String PIE_CHART_CATEGORY_LABEL_KEY = "~{[category]}~";
        public const String PIE_CHART_PERCENT_LABEL_KEY = "~{[percent]}~";
        public const String PIE_CHART_VALUE_LABEL_KEY = "~{[value]}~";
        public const Int32 MAX_UNDO_LOG = 5;
        public const String NULL_VALUE_AS_STRING = "{null}";
    }
}
