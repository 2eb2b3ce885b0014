/*
 * Provides a hand-built typed data set for configuration parameters: one table for changeable
 * parameters and one for informational ones, each with its own row class. Each table overrides
 * GetRowType and NewRowFromBuilder so that NewRow builds its typed row, which its New...Row method
 * then casts. The rows expose string properties over columns of the same names. Rows made by those
 * methods stay detached until they are added to the table's Rows.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace Quest.Toad.DB2.Dov.Parameters
{
    /// <summary>
    /// Database or instance configuration parameters for the parameters tab: the ones that can be
    /// changed (with current and deferred values and flags) and the informational ones.
    /// </summary>
    [DesignerCategory("code")]
    public class DatabaseParametersDataSet : DataSet
    {
        public DatabaseParametersDataSet()
        {
            DataSetName = "DatabaseParametersDataSet";
            // The tables are registered under the names their constructors pass to base, and the
            // accessor properties below look up those names.
            Tables.Add(new ConfigurableParametersDataTable());
            Tables.Add(new InformationalParametersDataTable());
        }

        public ConfigurableParametersDataTable ConfigurableParameters
        {
            get { return (ConfigurableParametersDataTable)Tables["ConfigurableParameters"]; }
        }

        public InformationalParametersDataTable InformationalParameters
        {
            get { return (InformationalParametersDataTable)Tables["InformationalParameters"]; }
        }

        public class ConfigurableParametersDataTable : DataTable
        {
            public ConfigurableParametersDataTable()
                : base("ConfigurableParameters")
            {
                // All ten columns are strings, including Online, the flags and the performance
                // impact, so every value is held as text.
                foreach (string column in new[] { "ParameterName", "Token", "Online", "CurrentValue", "CurrentFlags", "DelayedValue", "DelayedFlags", "DefaultValue", "PerformanceImpact", "Description" })
                    Columns.Add(column, typeof(string));
            }

            public ConfigurableParametersRow NewConfigurableParametersRow()
            {
                // The cast is valid only because NewRowFromBuilder below returns a
                // ConfigurableParametersRow for every new row.
                return (ConfigurableParametersRow)NewRow();
            }

            /// <summary>
            /// Reports the typed row class to DataTable, so the row arrays it creates, such as
            /// those from Select, use that type.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(ConfigurableParametersRow);
            }

            /// <summary>
            /// DataTable calls this whenever it builds a row, so every row of this table is a
            /// ConfigurableParametersRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ConfigurableParametersRow(builder);
            }
        }

        public class InformationalParametersDataTable : DataTable
        {
            public InformationalParametersDataTable()
                : base("InformationalParameters")
            {
                foreach (string column in new[] { "ParameterName", "Token", "CurrentValue", "Description" })
                    Columns.Add(column, typeof(string));
            }

            public InformationalParametersRow NewInformationalParametersRow()
            {
                return (InformationalParametersRow)NewRow();
            }

            protected override Type GetRowType()
            {
                return typeof(InformationalParametersRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new InformationalParametersRow(builder);
            }
        }

        public class ConfigurableParametersRow : DataRow
        {
            /// <summary>
            /// Internal, so code outside this assembly can get a row only from the table, through
            /// NewRow.
            /// </summary>
            internal ConfigurableParametersRow(DataRowBuilder builder) : base(builder) { }

            public string ParameterName { get { return Get("ParameterName"); } set { this["ParameterName"] = value; } }
            public string Token { get { return Get("Token"); } set { this["Token"] = value; } }
            public string Online { get { return Get("Online"); } set { this["Online"] = value; } }
            public string CurrentValue { get { return Get("CurrentValue"); } set { this["CurrentValue"] = value; } }
            public string CurrentFlags { get { return Get("CurrentFlags"); } set { this["CurrentFlags"] = value; } }
            public string DelayedValue { get { return Get("DelayedValue"); } set { this["DelayedValue"] = value; } }
            public string DelayedFlags { get { return Get("DelayedFlags"); } set { this["DelayedFlags"] = value; } }
            public string DefaultValue { get { return Get("DefaultValue"); } set { this["DefaultValue"] = value; } }
            public string PerformanceImpact { get { return Get("PerformanceImpact"); } set { this["PerformanceImpact"] = value; } }
            public string Description { get { return Get("Description"); } set { this["Description"] = value; } }

            /// <summary>
            /// Turns DBNull, the value of every column in a fresh row, into null and otherwise
            /// returns the stored string. For example, a new row's Online reads null until it is
            /// set.
            /// </summary>
            private string Get(string column) { return IsNull(column) ? null : (string)this[column]; }
        }

        public class InformationalParametersRow : DataRow
        {
            internal InformationalParametersRow(DataRowBuilder builder) : base(builder) { }

            public string ParameterName { get { return Get("ParameterName"); } set { this["ParameterName"] = value; } }
            public string Token { get { return Get("Token"); } set { this["Token"] = value; } }
            public string CurrentValue { get { return Get("CurrentValue"); } set { this["CurrentValue"] = value; } }
            public string Description { get { return Get("Description"); } set { this["Description"] = value; } }

            /// <summary>
            /// Handles null the same way as ConfigurableParametersRow.Get, for this row's four
            /// columns.
            /// </summary>
            private string Get(string column) { return IsNull(column) ? null : (string)this[column]; }
        }
    }
}
