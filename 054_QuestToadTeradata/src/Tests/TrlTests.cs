/*
 * Checks that the Teradata table TRL reports NUMBER column types in the expected text form. It
 * builds a TABLE-type TRL for schema quest_test from the connection and finds the
 * AllTeradata_14_Types table in the list. It then compares the names and Datatype() output of five
 * columns at fixed positions.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Teradata.Trl.Tables;
using Quest.Toad.Trl;

namespace Quest.Toad.Teradata.Tests
{
    public class TrlTests
    {
        /// <summary>
        /// Returns false when the TRL is not a TableListTrl or the table is absent. Throws when any
        /// checked column is missing, misnamed or has the wrong type text. Returns true only after
        /// all five checks pass.
        /// </summary>
        public static bool CheckNumberType(IConnection conn)
        {
            var parser = new TrlParser(conn.TypeTrl);
            parser.Type = "TABLE";
            parser.Schema = "quest_test";
            var trl = TrlScheme.CreateTrl(parser.Trl, conn);
            var tableListTrl = trl as TableListTrl;
            if (tableListTrl != null)
            {
                TableTrl table = null;
                // Takes the first TRL whose Name matches exactly, since Equals is case-sensitive.
                // If that entry is not a TableTrl, table stays null and the method returns false.
                foreach (var tableTrl in tableListTrl.GetTrls())
                {
                    if (tableTrl.Name.Equals("AllTeradata_14_Types"))
                    {
                        table = tableTrl as TableTrl;
                        break;
                    }
                }
                
                if (table != null)
                {
                    var columns = table.GetColumnTrls();
                    // Columns are read by position 35 to 39, so adding or removing columns before
                    // them in the test table shifts every check. The expected strings, including
                    // the space after '(' and after ',', follow the text TableColumnListSql builds
                    // for NUMBER columns.
                    var column = columns[35] as ColumnTrl;
                    if (column == null || !column.Name.Equals("Number_default") || !column.Datatype().Equals("NUMBER"))
                    {
                        // The message names the column when the cast worked and its index
                        // otherwise, for example "Column 35 column has wrong type".
                        throw new Exception(string.Format("{0} column has wrong type", column != null ?  column.Name : "Column 35"));    
                    }
                    column = columns[36] as ColumnTrl;
                    if (column == null || !column.Name.Equals("NumberStar") || !column.Datatype().Equals("NUMBER"))
                    {
                        throw new Exception(string.Format("{0} column has wrong type", column != null ? column.Name : "Column 36"));    
                    }
                    column = columns[37] as ColumnTrl;
                    if (column == null || !column.Name.Equals("NumberStar_3") || !column.Datatype().Equals("NUMBER( *, 3)"))
                    {
                        throw new Exception(string.Format("{0} column has wrong type", column != null ? column.Name : "Column 37"));    
                    }
                    column = columns[38] as ColumnTrl;
                    if (column == null || !column.Name.Equals("Number11") || !column.Datatype().Equals("NUMBER( 11, 0)"))
                    {
                        throw new Exception(string.Format("{0} column has wrong type", column != null ? column.Name : "Column 38"));    
                    }
                    column = columns[39] as ColumnTrl;
                    if (column == null || !column.Name.Equals("Number11_2") || !column.Datatype().Equals("NUMBER( 11, 2)"))
                    {
                        throw new Exception(string.Format("{0} column has wrong type", column != null ? column.Name : "Column 39"));    
                    }
                    return true;
                }
            }

            return false;
        }
    }
}
