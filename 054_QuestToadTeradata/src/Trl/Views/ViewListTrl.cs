/*
 * Lists the views of one database and opens a ViewTrl for each row. The constructor picks the
 * query from TeradataSettings: listViewNonX when UseNonXView is set, otherwise the shared
 * CommonSql.ListViews. Init fills both queries from the object-list templates.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Loading;
using Quest.Toad.Teradata.Settings;
using Quest.Toad.Teradata.SQLs;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.Toad.Teradata.Trl.Views;
using Quest.Toad.Teradata.Trl.Views.Objects;
using Quest.Toad.Trl;
using Quest.Toad.Util;


namespace Quest.Toad.Teradata.Trl.Views
{
     [InitStep(InitPriority.Low)]
     public class ViewListTrl : TdBaseListTrl
    {
        private static Sql listViewNonX = new Sql(typeof(ViewListTrl), "ShowViews",
                                                       "Show all views for a database(uses V view).");

          public ViewListTrl(string location, IConnection conn)
            : base(location, conn)
        {

               if (TeradataSettings.Instance.UseNonXView)
               {
                      Sql = listViewNonX;
               }
               else
               {
                      Sql = CommonSql.ListViews;
               }

               this.Description = Global.GetString("Views {0}", Parser.Schema);
               Name = Global.GetString("Views");
          }

          public static void Init()
          {
               // Both templates are filled with the quoted literal 'V'. The ObjectsSqlVX result
               // goes into the shared CommonSql.ListViews, and the ObjectsSqlV result goes into
               // listViewNonX.
               string sql = string.Format(SelectStatements.ObjectsSqlVX, "'V'");
               CommonSql.ListViews.Add(sql, "Teradata", "6.0");
               sql = string.Format(SelectStatements.ObjectsSqlV, "'V'");
               listViewNonX.Add(sql, "Teradata", "6.0");
          }

          /// <summary>
          /// TrimEnd removes trailing padding from the name before it is encoded into the child
          /// location. A result without a TableName column gives no child.
          /// </summary>
          protected override ITrl CreateTrl(Quest.FastData.FastRow row)
          {
               if (!row.Table.Columns.Contains("TableName"))
                    return null;

               return new ViewTrl(Location + "/" + TrlParser.Encode(row["TableName"].ToString().TrimEnd()), Connection);
          }

          /// <summary>
          /// The getter returns this fixed text whatever the constructor assigns.
          /// </summary>
          public override string Name
          {
               get { return "Views"; }
          }

          public override int ImageIndex
          {
               get { return 115; }
          }
     }
}
