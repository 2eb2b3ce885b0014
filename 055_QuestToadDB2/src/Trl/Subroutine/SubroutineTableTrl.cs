/*
 * Shows the columns of the row or table that a function returns, read from the routine parameter
 * catalog. The constructor binds the schema, the specific name and, on z/OS, the routine type to a
 * query that keeps only result-column parameter rows. Done hides SOURCETYPEID, sets readable
 * captions and rewrites code letters as words. Show puts the result in a BaseGridViewControl.
 * Clone rebuilds the node from its location, its connection and the stored function type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.Dov;
using Quest.Toad.DB2.DB;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Grid;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Subroutine
{
    public sealed class SubroutineTableTrl : DB2BaseSqlTrl, ITrlShowExtended, System.ICloneable, ITrlHelpTopic
    {

        private static Sql sqlTable;
        private readonly string m_HelpTopicID;
        public static void Init()
        {

            // Init must run before any construction, since the constructor copies sqlTable. The
            // z/OS and LUW texts are tagged DB2ZOS and DB2.
            sqlTable = new Sql(typeof(SubroutineTableTrl),
                "ShowSubroutineTable",
                "Show subroutine returned table",
                strTable_ZOS,
                "DB2ZOS", "8.1");
            sqlTable.Add(strTable_LUW, "DB2", "8.1");
        }

        /// <summary>
        /// Picks the Row or Table caption and is stored so Clone can pass the same type back to the
        /// constructor.
        /// </summary>
        private readonly SubroutineTrl.FuncType m_FunctionType = SubroutineTrl.FuncType.NA;

        public SubroutineTableTrl(string trl, IConnection conn, SubroutineTrl.FuncType type)
            : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);
            // Fills the RoutineType = ? placeholder of the z/OS query, so only function parameter
            // rows are read.
            char customType = 'F';
            m_HelpTopicID = @"1003";
            
            // Sql is set only for FUNCTION locations; for any other type this constructor does not
            // set it.
            if (parser.Type == @"FUNCTION")
            {
                Sql = sqlTable;
            }
            m_FunctionType = type;

            if (type == SubroutineTrl.FuncType.Row)
            {
                Name = DB2Captions.ReturnedRow;
            }
            else
            {
                Name = DB2Captions.ReturnedTable;
            }
            if (conn.Type == "DB2ZOS")
            {
                // Three values for the three z/OS placeholders, in order: schema, specific name,
                // routine type.
                Parameters = new object[]
                {
                    parser.Schema,
                    parser.DatabaseObject,
                    customType,
                };

            }
            else if (conn.Type == "DB2")
            {
                // The LUW query has two placeholders: schema and specific name.
                Parameters = new object[]
                {
                    parser.Schema,
                    parser.DatabaseObject,
                 };
            }
        }

        protected override void Done(object sender, EventArgs args)
        {

            // SOURCETYPEID is selected only by the z/OS query and is hidden from the grid.
            TrlUtil.HideColumn(FastTable, @"SOURCETYPEID");
            // CCSID from z/OS and CODEPAGE from LUW both get the Code Page caption, so the column
            // reads the same on either connection.
            SetColumnCaptions(new Dictionary<string, string>
			{
				{ @"PARMNAME", DB2Captions.ColumnName },
				{ @"ORDINAL", DB2Captions.ColumnNumber },
				{ @"TYPESCHEMA", DB2Captions.Schema },
				{ @"TYPENAME", DB2Captions.Type },
				{ @"LENGTH", DB2Captions.Length },
				{ @"SCALE", DB2Captions.Scale },
				{ @"LOCATOR", DB2Captions.Locator },
				{ @"SUBTYPE", DB2Captions.Subtype },
				{ @"ENCODING_SCHEME", DB2Captions.Encoding },
				{ @"CCSID", Global.GetString(@"Code Page") },
				{ @"CODEPAGE", Global.GetString(@"Code Page") },
			});
            replaceRowValue(FastTable);
            base.Done(sender, args);

        }

        private void replaceRowValue(FastTable table)
        {

            // The indexes stay -1 unless the column is found. SUBTYPE and ENCODING_SCHEME are
            // looked up only on z/OS because only strTable_ZOS selects them, while LOCATOR is in
            // both queries.
            int idxSubtype = -1;
            int idxEncoding = -1;
            int idxLocator = table.Columns.IndexOf(@"LOCATOR");
            if (Connection.Type == @"DB2ZOS")
            {
                idxSubtype = table.Columns.IndexOf(@"SUBTYPE");
                idxEncoding = table.Columns.IndexOf(@"ENCODING_SCHEME");
            }
            foreach (FastRow row in table.Rows)
            {
                if (idxSubtype >= 0)
                {
                    // The two arrays pair by position, so a SUBTYPE of B maps to FOR BIT DATA, S
                    // to FOR SBCS DATA and M to FOR MIXED DATA.
                    DBUtil.ReplaceRowValue(row, "SUBTYPE",
                        new string[] {
						"B",
						"S",
						"M",
					},
                        new string[] {
						"FOR BIT DATA",
						"FOR SBCS DATA",
						"FOR MIXED DATA",
					});
                }

                if (idxEncoding >= 0)
                {
                    // In the same way, an encoding of A maps to ASCII, E to EBCDIC and U to
                    // UNICODE.
                    DBUtil.ReplaceRowValue(row, "ENCODING_SCHEME",
                        new string[] {
                            "A",
                            "E",
                            "U",
                        },
                        new string[] {
                            "ASCII",
                            "EBCDIC",
                            "UNICODE",
                        });
                }
                if (idxLocator >= 0)
                {
                    DBUtil.ReplaceRowValue(row, "LOCATOR",
                        new string[] {
						@"N",
						@"Y",
					},
                        new string[] {
						"No",
						"Yes",
					})
						;
                }
            }
        }

        public void BindControlAndData(BaseGridViewControl control)
        {
            control.Trl = this;
        }

        public override Control Show(Control previous)
        {
            BaseGridViewControl control;
            // A previous BaseGridViewControl is reused; anything else, including null, gets a new
            // one. The grid options below are set again each time, since a reused control may
            // carry other settings.
            if (previous is BaseGridViewControl)
            {
                control = (BaseGridViewControl)previous;
            }
            else
            {
                control = new BaseGridViewControl();
            }
            control.Grid.AllowOpenInReportDesigner = false;
            control.Grid.AllowOpenInTableBrowser = false;
            control.Grid.ShowNavigatorPanel = SettingOverride.No;

            BindControlAndData(control);
            return control;
        }

        #region ITrlShow Members

        Control ITrlShow.Show()
        {
            return Show(null);
        }

        #endregion


        public object Clone()
        {
            // The constructor recomputes Sql, Name, Parameters and the help topic from Location,
            // so only the function type needs to be carried over.
            return new SubroutineTableTrl(Location, Connection, m_FunctionType);
        }

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get { return m_HelpTopicID; }
        }

        public string HelpFile
        {
            get { return @"Toad.chm"; }
        }

        #endregion

        /// <summary>
        /// Reads RowType C rows from SysParms, matched by schema, specific name and routine type,
        /// ordered by Ordinal, with names right-trimmed.
        /// </summary>
        private static String strTable_ZOS = "select SYSIBM.RTRIM(ParmName) as ParmName, Ordinal, SYSIBM.RTRIM(TypeSchema) as TypeSchema, SYSIBM.RTRIM(TypeName) as TypeName, SubType,  Length, Scale, Encoding_Scheme, CCSID, Locator, SourceTypeID from SYSIBM.SysParms where RowType = 'C' and Schema = ? and  SpecificName = ? and RoutineType = ? order by Ordinal for fetch only with UR";
        /// <summary>
        /// Reads RowType R rows from RoutineParms, ordered by Ordinal, with CodePage in place of
        /// the z/OS CCSID, subtype and encoding columns.
        /// </summary>
        private static String strTable_LUW = "select ParmName, Ordinal, TypeSchema, TypeName,   Length, Scale, CodePage, Locator from SYSCAT.RoutineParms where RowType = 'R' and RoutineSchema = ? and  SpecificName = ? order by Ordinal for fetch only with UR";

       
    }
}
