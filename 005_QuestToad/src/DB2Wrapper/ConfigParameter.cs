/*
 * Holds one DB2 configuration parameter (name, token, current, delayed and default values with
 * their flags, and the modifiable indicator) as settable strings and exposes them to a grid as a
 * one-row DataTable. Reading ParameterData builds that table on first access: initDataTable lays
 * out the columns with addColumns, copies the fields into a new row with setRowValues and adds it.
 * The result is cached in m_dataTable, so property changes made after the first read do not reach
 * the table.
 */
using System;
using System.Data;
using Quest.Data.DB2.Admin;

namespace Quest.Toad.DB2Wrapper
{
    /// <summary>
    /// Stores a DB2 configuration parameter.
    /// </summary>
    [Serializable]
    public sealed class ConfigParameter
    {
        /// <summary>
        /// Null until ParameterData is first read, then reused for every later read; it is never
        /// rebuilt.
        /// </summary>
        private DataTable m_dataTable;

        // Toad Configuration Parameter
        ConfigurationParameter m_DBParameterData;

        //DB2 Configuration Parameter
        private string m_paramName;
        private string m_paramToken;
        private string m_paramCurrentValue;
        /// <summary>
        /// The three flag fields start as empty strings rather than null. A parameter whose source
        /// XML has no flag attribute therefore still shows an empty cell.
        /// </summary>
        private string m_paramCurrentFlags = String.Empty;
        private string m_paramDelayedValue;
        private string m_paramDelayedFlags = String.Empty;
        private string m_paramDefaultValue;
        private string m_paramDefaultFlags = String.Empty;
        private string m_paramModifiable;

        /// <summary>
        /// The first string of each call is the key that setRowValues writes under, so the two
        /// lists must stay in step. A column missing here makes the row assignment throw. The three
        /// flag columns share the text "Auto".
        /// </summary>
        void addColumns(DataTable dataTable)
        {
            Util.addColumn(dataTable, this, "Name", "Name");
            Util.addColumn(dataTable, this, "Token", "Token");
            Util.addColumn(dataTable, this, "CurrentValue", "Current");
            Util.addColumn(dataTable, this, "CurrentFlags", "Auto");
            Util.addColumn(dataTable, this, "DelayedValue", "Delayed");
            Util.addColumn(dataTable, this, "DelayedFlags", "Auto");
            Util.addColumn(dataTable, this, "DefaultValue", "Default");
            Util.addColumn(dataTable, this, "DefaultFlags", "Auto");
            Util.addColumn(dataTable, this, "Modifiable", "Modifiable");
        }
        /// <summary>
        /// Copies whatever the fields hold at this moment. Because of the cache, it runs only once
        /// per object.
        /// </summary>
        void setRowValues(DataRow row)
        {
            row["Name"] = m_paramName;
            row["Token"] = m_paramToken;
            row["CurrentValue"] = m_paramCurrentValue;
            row["CurrentFlags"] = m_paramCurrentFlags;
            row["DelayedValue"] = m_paramDelayedValue;
            row["DelayedFlags"] = m_paramDelayedFlags;
            row["DefaultValue"] = m_paramDefaultValue;
            row["DefaultFlags"] = m_paramDefaultFlags;
            row["Modifiable"] = m_paramModifiable;
        }
        /// <summary>
        /// Gets DataTable with one row - sets grid header text
        /// </summary>
        /// <returns>DataTable with one row - sets grid header text</returns>
        DataTable initDataTable()
        {
            // The columns must exist before NewRow so that the new row takes this schema.
            DataTable dTable = new DataTable("ConfigParameters");

            addColumns(dTable);

            // NewRow only creates a row with the table's schema. It belongs to the table's rows
            // after Rows.Add.
            DataRow dRow = dTable.NewRow();
            setRowValues(dRow);
            dTable.Rows.Add(dRow);

            return dTable;
        }

        DataTable parameterData()
        {
            // Builds the table only on the first call. Later calls return the same instance, even
            // if properties have changed since.
            if (m_dataTable == null)
            {
                m_dataTable = initDataTable();
            }
            return m_dataTable;
        }

        public ConfigParameter(ConfigurationParameter parameterData)
        {
            m_DBParameterData = parameterData;
        }

        /// <summary>
        /// Lists and combo boxes that hold these objects show the parameter name. If Name was never
        /// set, this returns null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        public DataTable ParameterData
        {
            get
            {
                return parameterData();
            }
        }

        public string Name
        {
            get
            {
                return m_paramName;
            }
            set
            {
                m_paramName = value;
            }
        }

        public string Token
        {
            get
            {
                return m_paramToken;
            }
            set
            {
                m_paramToken = value;
            }
        }

        public string CurrentValue
        {
            get
            {
                return m_paramCurrentValue;
            }
            set
            {
                m_paramCurrentValue = value;
            }
        }
        
        public string DelayedValue
        {
            get
            {
                return m_paramDelayedValue;
            }
            set
            {
                m_paramDelayedValue = value;
            }
        }

        public string DefaultValue
        {
            get
            {
                return m_paramDefaultValue;
            }
            set
            {
                m_paramDefaultValue = value;
            }       
        }

        public string Modifiable
        {
            get
            {
                return m_paramModifiable;
            }
            set
            {
                m_paramModifiable = value;
            }
        }

        public string CurrentFlags
        {
            get { return m_paramCurrentFlags; }
            set { m_paramCurrentFlags = value; }
        }

        public string DelayedFlags
        {
            get { return m_paramDelayedFlags; }
            set { m_paramDelayedFlags = value; }
        }

        public string DefaultFlags
        {
            get { return m_paramDefaultFlags; }
            set { m_paramDefaultFlags = value; }
        }
    }
}
