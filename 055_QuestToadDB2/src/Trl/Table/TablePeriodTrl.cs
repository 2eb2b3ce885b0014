/*
 * Handler that tidies a table-period query result. It renames PERIODNAME and PERIODTYPE to NAME
 * and TYPE with captions, captions the begin and end column names and the history table schema and
 * name, and accepts the changes. It then translates the TYPE codes "A" and "S" into Application
 * and System.
 */
using System;

using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Db.Info;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Table
{
    public sealed class TablePeriodTrl : BaseSqlTrl
    {
        public TablePeriodTrl ( string trl ,IConnection conn )
            : base ( trl )
        {
        }

        public static void TablePeriodsQueryDone ( object sender ,EventArgs e )
        {
            FastTable dt = TrlUtil.GetDataTable ( sender );
            // When the sender yields no table, the handler returns without doing anything.
            if ( dt == null ) return;

            TrlUtil.SetColumnName ( dt ,"PERIODNAME" ,"NAME" ,DB2Captions.Name );
            // The rename has to come first, because DescribeTablePeriodColumns looks up "TYPE",
            // not "PERIODTYPE".
            TrlUtil.SetColumnName ( dt ,"PERIODTYPE" ,"TYPE" ,DB2Captions.Type );
            TrlUtil.SetColumnCaption ( dt ,"BEGINCOLNAME" ,DB2Captions.TablePeriodBeginColName );
            TrlUtil.SetColumnCaption ( dt ,"ENDCOLNAME" ,DB2Captions.TablePeriodEndColName );
            TrlUtil.SetColumnCaption ( dt ,"HISTORYTABSCHEMA" ,DB2Captions.TablePeriodHistoryTableSchema );
            TrlUtil.SetColumnCaption ( dt ,"HISTORYTABNAME" ,DB2Captions.TablePeriodHistoryTableName );

            dt.AcceptChanges ();
            DescribeTablePeriodColumns ( dt );
        }

        public static void DescribeTablePeriodColumns(FastTable dt)
        {
            TrlUtil.TranslateColumn(dt, "TYPE", new String[,]
                                                    {
                                                        { "A", "Application" },
                                                        { "S", "System" },
                                                    });
        }
    }
}
