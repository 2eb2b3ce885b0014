using System;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using System.Data.Common;
using System.IO;

namespace Quest.Analytics.Utils
{
    /// <summary>
    /// Clas for handling CSV files.
    /// </summary>
    public static class CsvFile
    {
      
        /// <summary>
        /// Create a CSV file.
        /// </summary>
        /// <param name="datatTable">Data Table from which to generate the CSV file.</param>
        /// <param name="filePath">Path to save the file with name of the file included in the path.</param>
        public static void CsvFileWriter( DataTable datatTable , string filePath )
        {
            int counter = datatTable.Columns.Count;
            // The header is written first by CreateSchemaForCSVFile. Values containing commas,
            // quotes or newlines are written quoted.
            using (StreamWriter sw = CreateSchemaForCSVFile(filePath, datatTable))
            {
                foreach (DataRow row in datatTable.Rows)
                {
                    for (int i = 0; i < counter; i++)
                    {
                        if (!Convert.IsDBNull(row[i]))
                            sw.Write(EscapeCsvValue(row[i].ToString()));
                        if (i < counter - 1)
                            sw.Write(",");
                    }
                    // DBNull becomes an empty field between commas.
                    sw.Write(sw.NewLine);
                }
            }
        }


        /// <summary>
        /// Create a CSV file.
        /// </summary>
        /// <param name="dataReader">Data Reader from which to generate the CSV file.</param>
        /// <param name="filePath">Path to save the file with name of the file included in the path.</param>
        public static void CsvFileWriter(DbDataReader dataReader, string filePath)
        {
            // GetSchemaTable has one row per result column, so its row count is the field count.
            DataTable schemaTable = dataReader.GetSchemaTable();
            int counter = schemaTable.Rows.Count;
            // The header row holds the reader's column names.
            using (StreamWriter sw = new StreamWriter(filePath, false))
            {
                for (int i = 0; i < counter; i++)
                {
                    sw.Write(dataReader.GetName(i));
                    if (i < counter - 1)
                        sw.Write(",");
                }
                sw.Write(sw.NewLine);
                while(dataReader.Read())
                { 
                    for (int i = 0; i < counter; i++)
                    {
                        if (!Convert.IsDBNull(dataReader[i]))
                            sw.Write(EscapeCsvValue(dataReader[i].ToString()));
                        if (i < counter - 1)
                            sw.Write(",");
                    }
                    sw.Write(sw.NewLine);
                }
            }
        }

        /// <summary>
        /// Creates CSV File with the headers as Column Names from a data table
        /// </summary>
        /// <param name="filePath">Path to save the file with name of the file included in the path.</param>
        /// <param name="dt">Input Datatable</param>
        /// <returns>Return a Stream Writer object with headers already writen to the file</returns>
        public static StreamWriter CreateSchemaForCSVFile(string filePath, DataTable dt)
        {
            // The StreamWriter below creates or truncates the file on its own. The directory must
            // already exist.
            if (!File.Exists(filePath))
            {
                var fs = File.Create(filePath);
                fs.Close();
            }
            StreamWriter sw = new StreamWriter(filePath, false);
            //headers    
            int count = dt.Columns.Count;
            for (int i = 0; i < count; i++)
            {
                // A DataColumn writes its ColumnName through ToString.
                sw.Write(dt.Columns[i]);
                if (i < count - 1)
                {
                    sw.Write(",");
                }
            }
            sw.Write(sw.NewLine);
            // The caller owns the writer and must close it, directly or through CloseCsvFile.
            return sw;
        }

        /// <summary>
        /// Writes a single Data Row to the CSV file
        /// </summary>
        /// <param name="dataRow">Current Data Row</param>
        /// <param name="sw">Stream Writer object</param>
        public static void CsvFileWriter(DataRow dataRow, StreamWriter sw)
        {
            // Writes no header; use CreateSchemaForCSVFile first for one.
            int counter = dataRow.Table.Columns.Count;
                for (int i = 0; i < counter; i++)
                {
                    if (!Convert.IsDBNull(dataRow[i]))
                        sw.Write(EscapeCsvValue(dataRow[i].ToString()));

                    if (i < counter - 1)
                        sw.Write(",");
                }
                sw.Write(sw.NewLine); 
        }

        /// <summary>
        /// Closes the StreamWriter object
        /// </summary>
        /// <param name="sw">Stream Writer object</param>
        public static void CloseCsvFile(StreamWriter sw)
        {
            if (sw != null)
                sw.Close();
        }

        private static readonly char[] CsvReservedChars = { ',', '"', '\r', '\n' };

        private static string EscapeCsvValue(string value)
        {
            if (value.IndexOfAny(CsvReservedChars) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }


        /// <summary>
        /// / Get a CSV file.
        /// </summary>
        /// <param name="filePath">Path from where to read the file with name of the file included in the path.</param>
        /// <returns>Returns Data Table</returns>
        public static DataTable CsvFileReader(string filePath)
        {
            OleDbConnectionStringBuilder connBuilder = new OleDbConnectionStringBuilder();
            // The Jet 4.0 OLE DB provider is 32-bit only, so this fails in a 64-bit process.
            connBuilder.Provider = "Microsoft.Jet.OleDb.4.0";
            connBuilder.DataSource = Path.GetDirectoryName(filePath);
            // Treats the folder as the database and the first line as column names. The Text
            // driver guesses column types from the leading rows.
            connBuilder["Extended Properties"] = "Text;HDR=YES;FMT=Delimited";
            string connString = connBuilder.ConnectionString;
            using (OleDbConnection oConn = new OleDbConnection(connString))
            {
                oConn.Open();
                // The file name is the table name. Brackets are escaped by doubling ']'.
                String csvSQL = "SELECT * FROM [" + Path.GetFileName(filePath).Replace("]", "]]") + "]";
                using (OleDbDataAdapter oda = new OleDbDataAdapter(csvSQL, oConn))
                {
                    DataSet ds = new DataSet("CSV File");
                    oda.Fill(ds);
                    // Only the table is returned. The connection and adapter are disposed on leaving.
                    return ds.Tables[0];
                }
            }
        }



    }
}
