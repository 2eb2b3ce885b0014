/*
 * Represents one federated-server option as a key, value and remark shown in a localized property
 * grid, and keeps a fixed map from each data source type to the option names that apply to it. The
 * static constructor builds that map once from a table whose rows start with an option followed by
 * the source types that accept it. It then sorts each type's list by option name text.
 * GetAvailableOptions returns a read-only view of the stored list, or every option sorted by name
 * when the type has no entry.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;

#endregion

namespace Quest.Toad.DB2.Doe.Server
{
    /// <summary>
    /// Instances carry only the three editable strings and an ordinal; the option-to-source mapping
    /// is static and shared by every instance.
    /// </summary>
    public sealed class FederatedServerOption : GlobalizedObject
    {
        // ReSharper disable InconsistentNaming
        public enum OptionsListEnum
        {
            /// <summary>
            /// Each member's GlobalizedName key is the same text as the member name. Declaration
            /// order is not alphabetical, for example DB2_TABLE_QUOTE_CHAR precedes
            /// DB2_MAXIMAL_PUSHDOWN and the SSL_* members come last. Sorting in this class uses
            /// ToString of the member, not these attribute keys.
            /// </summary>
            [GlobalizedNameAttribute("APP_ISOLATION_ENABLE")]
            APP_ISOLATION_ENABLE,

            [GlobalizedNameAttribute("APP_TYPE")]
            APP_TYPE,

            [GlobalizedNameAttribute("CASE_SENSITIVE")]
            CASE_SENSITIVE,

            [GlobalizedNameAttribute("CODEPAGE")]
            CODEPAGE,

            [GlobalizedNameAttribute("COLLATING_SEQUENCE")]
            COLLATING_SEQUENCE,

            [GlobalizedNameAttribute("COLUMN_DELIMITER")]
            COLUMN_DELIMITER,

            [GlobalizedNameAttribute("COMM_RATE")]
            COMM_RATE,

            [GlobalizedNameAttribute("CONV_EMPTY_STRING")]
            CONV_EMPTY_STRING,

            [GlobalizedNameAttribute("CPU_RATIO")]
            CPU_RATIO,

            [GlobalizedNameAttribute("DAEMON_PORT")]
            DAEMON_PORT,

            [GlobalizedNameAttribute("DATE_COMPAT")]
            DATE_COMPAT,

            [GlobalizedNameAttribute("DATEFORMAT")]
            DATEFORMAT,

            [GlobalizedNameAttribute("DB2_AUTHID_QUOTE_CHAR")]
            DB2_AUTHID_QUOTE_CHAR,

            [GlobalizedNameAttribute("DB2_ID_QUOTE_CHAR")]
            DB2_ID_QUOTE_CHAR,

            [GlobalizedNameAttribute("DB2_MAX_ASYNC_REQUESTS_PER_QUERY")]
            DB2_MAX_ASYNC_REQUESTS_PER_QUERY,

            [GlobalizedNameAttribute("DB2_TABLE_QUOTE_CHAR")]
            DB2_TABLE_QUOTE_CHAR,

            [GlobalizedNameAttribute("DB2_MAXIMAL_PUSHDOWN")]
            DB2_MAXIMAL_PUSHDOWN,

            [GlobalizedNameAttribute("DB2_TWO_PHASE_COMMIT")]
            DB2_TWO_PHASE_COMMIT,

            [GlobalizedNameAttribute("DB2_UM_PLUGIN")]
            DB2_UM_PLUGIN,

            [GlobalizedNameAttribute("DB2_UM_PLUGIN_LANG")]
            DB2_UM_PLUGIN_LANG,

            [GlobalizedNameAttribute("DBNAME")]
            DBNAME,

            [GlobalizedNameAttribute("DRIVER_CLASS")]
            DRIVER_CLASS,

            [GlobalizedNameAttribute("DRIVER_PACKAGE")]
            DRIVER_PACKAGE,

            [GlobalizedNameAttribute("FAULT_QUEUE")]
            FAULT_QUEUE,

            [GlobalizedNameAttribute("FED_PROXY_USER")]
            FED_PROXY_USER,

            [GlobalizedNameAttribute("FILE_PATH")]
            FILE_PATH,

            [GlobalizedNameAttribute("FOLD_ID")]
            FOLD_ID,

            [GlobalizedNameAttribute("FOLD_PW")]
            FOLD_PW,

            [GlobalizedNameAttribute("HMMPFAM_OPTIONS")]
            HMMPFAM_OPTIONS,

            [GlobalizedNameAttribute("HMMSEARCH_OPTIONS")]
            HMMSEARCH_OPTIONS,

            [GlobalizedNameAttribute("IFILE")]
            IFILE,

            [GlobalizedNameAttribute("INFORMIX_CLIENT_LOCALE")]
            INFORMIX_CLIENT_LOCALE,

            [GlobalizedNameAttribute("INFORMIX_DB_LOCALE")]
            INFORMIX_DB_LOCALE,

            [GlobalizedNameAttribute("INFORMIX_LOCK_MODE")]
            INFORMIX_LOCK_MODE,

            [GlobalizedNameAttribute("IO_RATIO")]
            IO_RATIO,

            [GlobalizedNameAttribute("IUD_APP_SVPT_ENFORCE")]
            IUD_APP_SVPT_ENFORCE,

            [GlobalizedNameAttribute("JDBC_LOG")]
            JDBC_LOG,

            [GlobalizedNameAttribute("KEY_COLUMN")]
            KEY_COLUMN,

            [GlobalizedNameAttribute("LOGIN_TIMEOUT")]
            LOGIN_TIMEOUT,

            [GlobalizedNameAttribute("MAX_ROWS")]
            MAX_ROWS,

            [GlobalizedNameAttribute("MQ_CONN_NAME")]
            MQ_CONN_NAME,

            [GlobalizedNameAttribute("MQ_MANAGER")]
            MQ_MANAGER,

            [GlobalizedNameAttribute("MQ_RESPONSE_TIMEOUT")]
            MQ_RESPONSE_TIMEOUT,

            [GlobalizedNameAttribute("MQ_SVRCONN_CHANNELNAME")]
            MQ_SVRCONN_CHANNELNAME,

            [GlobalizedNameAttribute("NO_EMPTY_STRING")]
            NO_EMPTY_STRING,

            [GlobalizedNameAttribute("NODE")]
            NODE,

            [GlobalizedNameAttribute("NUMBER_COMPAT")]
            NUMBER_COMPAT,

            [GlobalizedNameAttribute("OLD_NAME_GEN")]
            OLD_NAME_GEN,

            [GlobalizedNameAttribute("PACKET_SIZE")]
            PACKET_SIZE,

            [GlobalizedNameAttribute("PASSWORD")]
            PASSWORD,

            [GlobalizedNameAttribute("PLAN_HINTS")]
            PLAN_HINTS,

            [GlobalizedNameAttribute("PORT")]
            PORT,

            [GlobalizedNameAttribute("PROCESSORS")]
            PROCESSORS,

            [GlobalizedNameAttribute("PROXY_AUTHID")]
            PROXY_AUTHID,

            [GlobalizedNameAttribute("PROXY_PASSWORD")]
            PROXY_PASSWORD,

            [GlobalizedNameAttribute("PROXY_SERVER_NAME")]
            PROXY_SERVER_NAME,

            [GlobalizedNameAttribute("PROXY_SERVER_PORT")]
            PROXY_SERVER_PORT,

            [GlobalizedNameAttribute("PROXY_TYPE")]
            PROXY_TYPE,

            [GlobalizedNameAttribute("PUSHDOWN")]
            PUSHDOWN,

            [GlobalizedNameAttribute("REQUEST_QUEUE")]
            REQUEST_QUEUE,

            [GlobalizedNameAttribute("RESPONSE_QUEUE")]
            RESPONSE_QUEUE,

            [GlobalizedNameAttribute("RESULTSET_ENABLED")]
            RESULTSET_ENABLED,

            [GlobalizedNameAttribute("SAME_DECFLT_ROUNDING")]
            SAME_DECFLT_ROUNDING,

            [GlobalizedNameAttribute("SERVER_PRINCIPAL_NAME")]
            SERVER_PRINCIPAL_NAME,

            [GlobalizedNameAttribute("SOCKET_TIMEOUT")]
            SOCKET_TIMEOUT,

            [GlobalizedNameAttribute("SORTED")]
            SORTED,

            [GlobalizedNameAttribute("TIMEFORMAT")]
            TIMEFORMAT,

            [GlobalizedNameAttribute("TIMEOUT")]
            TIMEOUT,

            [GlobalizedNameAttribute("TIMESTAMPFORMAT")]
            TIMESTAMPFORMAT,

            [GlobalizedNameAttribute("URL")]
            URL,

            [GlobalizedNameAttribute("VALIDATE_DATA_FILE")]
            VALIDATE_DATA_FILE,

            [GlobalizedNameAttribute("VARCHAR_NO_TRAILING_BLANKS")]
            VARCHAR_NO_TRAILING_BLANKS,

            [GlobalizedNameAttribute("VARCHAR2_COMPAT")]
            VARCHAR2_COMPAT,

            [GlobalizedNameAttribute("XA_OPEN_STRING_OPTIONS")]
            XA_OPEN_STRING_OPTIONS,

            [GlobalizedNameAttribute("SSL_CLIENT_CERTIFICATE_LABEL")]
            SSL_CLIENT_CERTIFICATE_LABEL,

            [GlobalizedNameAttribute("SSL_KEYSTORE_FILE")]
            SSL_KEYSTORE_FILE,

            [GlobalizedNameAttribute("SSL_KEYSTORE_PASSWORD")]
            SSL_KEYSTORE_PASSWORD,

            [GlobalizedNameAttribute("SSL_VERIFY_SERVER_CERTIFICATE")]
            SSL_VERIFY_SERVER_CERTIFICATE,
        }

        // ReSharper restore InconsistentNaming

        internal enum DataSourceType
        {
            /// <summary>
            /// Keys of AvailableOptions. Every member listed here appears in at least one row of
            /// the constructor's table, so each one gets a stored list.
            /// </summary>
            BioRS,
            DB2,
            Excel,
            Informix,
            JDBC,
            SqlServer,
            ODBC,
            Oracle,
            Script,
            Sybase,
            Teradata,
            TabStructFile,
            WebService,
            XML
        }

        /// <summary>
        /// Browsable(false) keeps it out of the property grid; nothing in this class reads or
        /// writes it.
        /// </summary>
        [Browsable(false)]
        public short OptionOrdinal { get; set; }

        /// <summary>
        /// PropertyOrder places it second, after OptionKey's 1, even though it is declared first.
        /// Like OptionKey it carries PropertyChange(true), which OptionRemark lacks.
        /// </summary>
        [GlobalizedName("OptionsValues")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(2)]
        [PropertyChange(true)]
        public string OptionValue { get; set; }

        /// <summary>
        /// Holds the option name as free text; nothing here checks it against OptionsListEnum or
        /// against GetAvailableOptions.
        /// </summary>
        [GlobalizedName("Options")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        public string OptionKey { get; set; }

        /// <summary>
        /// Third in the grid and the only displayed property without PropertyChange.
        /// </summary>
        [GlobalizedName("Remarks")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(3)]
        public string OptionRemark { get; set; }

        /// <summary>
        /// Filled only inside the static constructor and never changed afterwards. Each list is
        /// shared, so GetAvailableOptions wraps it read-only rather than returning it directly.
        /// </summary>
        private static readonly Dictionary<DataSourceType, List<OptionsListEnum>> AvailableOptions =
            new Dictionary<DataSourceType, List<OptionsListEnum>>();

        /// <summary>
        /// Runs once, before the first access to the class, so AvailableOptions is complete and
        /// sorted before GetAvailableOptions can read it. A row whose elements are not the expected
        /// enum types would make the unboxing casts below throw, and the type would then fail to
        /// initialize.
        /// </summary>
        static FederatedServerOption()
        {
            // Each row is jagged: element 0 is the option, and elements 1 onward are the data
            // source types that accept it. Rows such as APP_TYPE, FAULT_QUEUE, MAX_ROWS and the
            // MQ_* options list no type at all. They therefore never enter any per-type list and
            // only show up in GetAvailableOptions' fallback.
            object[][] options =
            {
                new object[] {OptionsListEnum.APP_ISOLATION_ENABLE, DataSourceType.DB2},
                new object[] {OptionsListEnum.APP_TYPE},
                new object[] {OptionsListEnum.CASE_SENSITIVE, DataSourceType.BioRS},
                new object[] {OptionsListEnum.CODEPAGE, DataSourceType.SqlServer, DataSourceType.ODBC, DataSourceType.TabStructFile},
                new object[] {OptionsListEnum.COLLATING_SEQUENCE, DataSourceType.DB2, DataSourceType.Informix, DataSourceType.JDBC, DataSourceType.SqlServer, DataSourceType.ODBC, DataSourceType.Oracle, DataSourceType.Sybase, DataSourceType.Teradata},
                new object[] {OptionsListEnum.COLUMN_DELIMITER, DataSourceType.TabStructFile},
                new object[] {OptionsListEnum.COMM_RATE, DataSourceType.DB2, DataSourceType.Informix, DataSourceType.JDBC, DataSourceType.SqlServer, DataSourceType.ODBC, DataSourceType.Oracle, DataSourceType.Sybase, DataSourceType.Teradata},
                new object[] {OptionsListEnum.CONV_EMPTY_STRING, DataSourceType.Sybase},
                new object[] {OptionsListEnum.CPU_RATIO, DataSourceType.DB2, DataSourceType.Informix, DataSourceType.JDBC, DataSourceType.SqlServer, DataSourceType.ODBC, DataSourceType.Oracle, DataSourceType.Sybase, DataSourceType.Teradata},
                new object[] {OptionsListEnum.DAEMON_PORT, DataSourceType.Script},
                new object[] {OptionsListEnum.DATE_COMPAT, DataSourceType.DB2},
                new object[] {OptionsListEnum.DATEFORMAT, DataSourceType.JDBC, DataSourceType.ODBC},
                new object[] {OptionsListEnum.DB2_AUTHID_QUOTE_CHAR, DataSourceType.ODBC},
                new object[] {OptionsListEnum.DB2_ID_QUOTE_CHAR, DataSourceType.ODBC, DataSourceType.Sybase},
                new object[] {OptionsListEnum.DB2_MAX_ASYNC_REQUESTS_PER_QUERY, DataSourceType.BioRS, DataSourceType.DB2, DataSourceType.Excel, DataSourceType.Informix, DataSourceType.JDBC, DataSourceType.SqlServer, DataSourceType.ODBC, DataSourceType.Oracle, DataSourceType.Script, DataSourceType.Sybase, DataSourceType.Teradata, DataSourceType.WebService, DataSourceType.XML},
                new object[] {OptionsListEnum.DB2_MAXIMAL_PUSHDOWN, DataSourceType.DB2, DataSourceType.Informix, DataSourceType.JDBC, DataSourceType.SqlServer, DataSourceType.ODBC, DataSourceType.Oracle, DataSourceType.Sybase, DataSourceType.Teradata},
                new object[] {OptionsListEnum.DB2_TABLE_QUOTE_CHAR, DataSourceType.ODBC},
                new object[] {OptionsListEnum.DB2_TWO_PHASE_COMMIT, DataSourceType.DB2, DataSourceType.Informix, DataSourceType.SqlServer, DataSourceType.Oracle, DataSourceType.Sybase},
                new object[] {OptionsListEnum.DB2_UM_PLUGIN, DataSourceType.BioRS, DataSourceType.DB2, DataSourceType.Informix, DataSourceType.JDBC, DataSourceType.SqlServer, DataSourceType.ODBC, DataSourceType.Oracle, DataSourceType.Sybase, DataSourceType.Teradata, DataSourceType.WebService},
                new object[] {OptionsListEnum.DB2_UM_PLUGIN_LANG, DataSourceType.BioRS, DataSourceType.DB2, DataSourceType.Informix, DataSourceType.JDBC, DataSourceType.SqlServer, DataSourceType.ODBC, DataSourceType.Oracle, DataSourceType.Sybase, DataSourceType.Teradata, DataSourceType.WebService},
                new object[] {OptionsListEnum.DBNAME, DataSourceType.DB2, DataSourceType.Informix, DataSourceType.SqlServer, DataSourceType.ODBC, DataSourceType.Sybase},
                new object[] {OptionsListEnum.DRIVER_CLASS, DataSourceType.JDBC},
                new object[] {OptionsListEnum.DRIVER_PACKAGE, DataSourceType.JDBC},
                new object[] {OptionsListEnum.FAULT_QUEUE},
                new object[] {OptionsListEnum.FED_PROXY_USER, DataSourceType.DB2, DataSourceType.Oracle},
                new object[] {OptionsListEnum.FILE_PATH, DataSourceType.TabStructFile},
                new object[] {OptionsListEnum.FOLD_ID, DataSourceType.DB2, DataSourceType.Informix, DataSourceType.JDBC, DataSourceType.SqlServer, DataSourceType.ODBC, DataSourceType.Oracle, DataSourceType.Sybase},
                new object[] {OptionsListEnum.FOLD_PW, DataSourceType.DB2, DataSourceType.Informix, DataSourceType.JDBC, DataSourceType.SqlServer, DataSourceType.ODBC, DataSourceType.Oracle, DataSourceType.Sybase},
                new object[] {OptionsListEnum.HMMPFAM_OPTIONS},
                new object[] {OptionsListEnum.HMMSEARCH_OPTIONS},
                new object[] {OptionsListEnum.IFILE, DataSourceType.Sybase},
                new object[] {OptionsListEnum.INFORMIX_CLIENT_LOCALE, DataSourceType.Informix},
                new object[] {OptionsListEnum.INFORMIX_DB_LOCALE, DataSourceType.Informix},
                new object[] {OptionsListEnum.INFORMIX_LOCK_MODE, DataSourceType.Informix},
                new object[] {OptionsListEnum.IO_RATIO, DataSourceType.DB2, DataSourceType.Informix, DataSourceType.JDBC, DataSourceType.SqlServer, DataSourceType.ODBC, DataSourceType.Oracle, DataSourceType.Sybase, DataSourceType.Teradata},
                new object[] {OptionsListEnum.IUD_APP_SVPT_ENFORCE, DataSourceType.Informix},
                new object[] {OptionsListEnum.JDBC_LOG, DataSourceType.JDBC},
                new object[] {OptionsListEnum.KEY_COLUMN, DataSourceType.TabStructFile},
                new object[] {OptionsListEnum.LOGIN_TIMEOUT, DataSourceType.Sybase},
                new object[] {OptionsListEnum.MAX_ROWS},
                new object[] {OptionsListEnum.MQ_CONN_NAME},
                new object[] {OptionsListEnum.MQ_MANAGER},
                new object[] {OptionsListEnum.MQ_RESPONSE_TIMEOUT},
                new object[] {OptionsListEnum.MQ_SVRCONN_CHANNELNAME},
                new object[] {OptionsListEnum.NO_EMPTY_STRING, DataSourceType.DB2},
                new object[] {OptionsListEnum.NODE, DataSourceType.BioRS, DataSourceType.Informix, DataSourceType.SqlServer, DataSourceType.ODBC, DataSourceType.Oracle, DataSourceType.Script, DataSourceType.Sybase, DataSourceType.Teradata},
                new object[] {OptionsListEnum.NUMBER_COMPAT, DataSourceType.DB2},
                new object[] {OptionsListEnum.OLD_NAME_GEN, DataSourceType.DB2, DataSourceType.Informix, DataSourceType.JDBC, DataSourceType.SqlServer, DataSourceType.ODBC, DataSourceType.Oracle, DataSourceType.Sybase, DataSourceType.Teradata},
                new object[] {OptionsListEnum.PACKET_SIZE, DataSourceType.Sybase},
                new object[] {OptionsListEnum.PASSWORD, DataSourceType.SqlServer},
                new object[] {OptionsListEnum.PLAN_HINTS, DataSourceType.Oracle, DataSourceType.Sybase},
                new object[] {OptionsListEnum.PORT, DataSourceType.BioRS},
                new object[] {OptionsListEnum.PROCESSORS},
                new object[] {OptionsListEnum.PROXY_AUTHID, DataSourceType.BioRS, DataSourceType.Script, DataSourceType.WebService, DataSourceType.XML},
                new object[] {OptionsListEnum.PROXY_PASSWORD, DataSourceType.BioRS, DataSourceType.Script, DataSourceType.WebService, DataSourceType.XML},
                new object[] {OptionsListEnum.PROXY_SERVER_NAME, DataSourceType.BioRS, DataSourceType.Script, DataSourceType.WebService, DataSourceType.XML},
                new object[] {OptionsListEnum.PROXY_SERVER_PORT, DataSourceType.BioRS, DataSourceType.Script, DataSourceType.WebService, DataSourceType.XML},
                new object[] {OptionsListEnum.PROXY_TYPE, DataSourceType.BioRS, DataSourceType.Script, DataSourceType.WebService, DataSourceType.XML},
                new object[] {OptionsListEnum.PUSHDOWN, DataSourceType.DB2, DataSourceType.Informix, DataSourceType.JDBC, DataSourceType.SqlServer, DataSourceType.ODBC, DataSourceType.Oracle, DataSourceType.Sybase, DataSourceType.Teradata},
                new object[] {OptionsListEnum.REQUEST_QUEUE},
                new object[] {OptionsListEnum.RESPONSE_QUEUE},
                new object[] {OptionsListEnum.RESULTSET_ENABLED},
                new object[] {OptionsListEnum.SAME_DECFLT_ROUNDING, DataSourceType.DB2},
                new object[] {OptionsListEnum.SERVER_PRINCIPAL_NAME, DataSourceType.Sybase},
                new object[] {OptionsListEnum.SOCKET_TIMEOUT, DataSourceType.XML},
                new object[] {OptionsListEnum.SORTED, DataSourceType.TabStructFile},
                new object[] {OptionsListEnum.TIMEFORMAT, DataSourceType.JDBC, DataSourceType.ODBC},
                new object[] {OptionsListEnum.TIMEOUT, DataSourceType.BioRS, DataSourceType.Sybase},
                new object[] {OptionsListEnum.TIMESTAMPFORMAT, DataSourceType.JDBC, DataSourceType.ODBC},
                new object[] {OptionsListEnum.URL, DataSourceType.JDBC},
                new object[] {OptionsListEnum.VALIDATE_DATA_FILE, DataSourceType.TabStructFile},
                new object[] {OptionsListEnum.VARCHAR_NO_TRAILING_BLANKS, DataSourceType.JDBC, DataSourceType.ODBC, DataSourceType.Oracle},
                new object[] {OptionsListEnum.VARCHAR2_COMPAT, DataSourceType.DB2},
                new object[] {OptionsListEnum.XA_OPEN_STRING_OPTIONS, DataSourceType.SqlServer, DataSourceType.Oracle, DataSourceType.Sybase},
                new object[] {OptionsListEnum.SSL_CLIENT_CERTIFICATE_LABEL, DataSourceType.WebService, DataSourceType.XML},
                new object[] {OptionsListEnum.SSL_KEYSTORE_FILE, DataSourceType.WebService, DataSourceType.XML},
                new object[] {OptionsListEnum.SSL_KEYSTORE_PASSWORD, DataSourceType.WebService, DataSourceType.XML},
                new object[] {OptionsListEnum.SSL_VERIFY_SERVER_CERTIFICATE, DataSourceType.WebService, DataSourceType.XML}
            };
            // Inverts the table from option-to-types into type-to-options. For example, the
            // DB2_MAX_ASYNC_REQUESTS_PER_QUERY row adds that option to thirteen type lists, and it
            // is the only row that names Excel, so Excel's list ends up with that single option.
            foreach (var options1 in options)
            {
                // A row of length 1 has an option but no source types, so it contributes nothing.
                // An empty row would also be skipped here instead of failing on options1[0].
                if (options1.Length <= 1)
                    continue;
                // Unboxes the leading element; the cast requires it to be an OptionsListEnum, not
                // some other boxed type.
                var optionID = (OptionsListEnum)options1[0];
                // Starts at 1 to skip the option itself and visit only the source types in the
                // row.
                for (var jIndex = 1; jIndex < options1.Length; jIndex++)
                {
                    // Each remaining element is unboxed as a DataSourceType.
                    var sType = (DataSourceType)options1[jIndex];
                    List<OptionsListEnum> opSet;
                    // The first time a type is seen, it gets a new list, which is stored in the
                    // dictionary. Later rows naming the same type append to that same list object.
                    if (!AvailableOptions.TryGetValue(sType, out opSet))
                    {
                        opSet = new List<OptionsListEnum>();
                        AvailableOptions.Add(sType, opSet);
                    }
                    // No duplicate check is made: if a row named a type twice, the option would be
                    // added to that type's list twice.
                    opSet.Add(optionID);
                }
            }

            // The lists were filled in table row order, which follows the enum's non-alphabetical
            // order. Sorting by the option's name string gives every type's list a name order
            // instead. string.CompareTo uses the current culture, so the relative order of names
            // that differ in underscores or digits can depend on that culture.
            foreach (var list in AvailableOptions.Values) 
                list.Sort((o1, o2) => o1.ToString().CompareTo(o2.ToString()));
        }

        /// <summary>
        /// Returns the options a data source of the given type accepts, ready for display in name
        /// order.
        /// </summary>
        internal static IList<OptionsListEnum> GetAvailableOptions(DataSourceType sType)
        {
            // The stored list is returned through AsReadOnly, so callers see the shared sorted
            // list but cannot change it. The fallback builds a new mutable list of every
            // OptionsListEnum member, ordered with OrderBy on the name. Because every declared
            // DataSourceType has an entry, that branch is reached only for a value outside the
            // declared members, such as an integer cast to DataSourceType.
            return AvailableOptions.ContainsKey(sType)
                ? AvailableOptions[sType].AsReadOnly()
                : Enum.GetValues(typeof(OptionsListEnum)).Cast<OptionsListEnum>().OrderBy(o => o.ToString()).ToList();
        }

    }
}
