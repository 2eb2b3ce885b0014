/*
 * Loads the tables on which one grantee holds privileges and prepares the result for a grant grid,
 * with separate query text and column layouts for DB2 LUW and z/OS. Init builds the static Sql
 * holding both texts, and every constructor copies it, so Init must run first. Done passes the
 * loaded table to ProcessDone, which sets captions, calls DBUtil.CondenseGrants, hides GRANTEE and
 * applies DBUtil.ReplaceGrant to the provider's authority columns. On z/OS it also blanks the
 * authorities that each table type does not use. The one-argument Show binds a
 * TableGrantsViewControl, while the copy overload fills a plain grid view.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
   public sealed class UserTableAuthTrl : BaseAuthTrl, ITrlShowCopy, ITrlHelpTopic
   {
      /// <summary>
      /// LUW layout for empty copy tables, matching the select list of StrTableAuth, including
      /// CONTROLAUTH.
      /// </summary>
      private static readonly FastColumn[] TableAuthColumns = new FastColumn[] {
            new FastColumn("SCHEMA", typeof( string ) ),
            new FastColumn("NAME", typeof( string ) ),
            new FastColumn("GRANTOR", typeof( string ) ),
            new FastColumn("GRANTEE", typeof( string ) ),
            new FastColumn("TYPE", typeof( string ) ),
            new FastColumn("SELECTAUTH", typeof( string ) ),
            new FastColumn("INSERTAUTH", typeof( string ) ),
            new FastColumn("UPDATEAUTH", typeof( string ) ),
            new FastColumn("DELETEAUTH", typeof( string ) ),
            new FastColumn("CONTROLAUTH", typeof( string ) ),
            new FastColumn("ALTERAUTH", typeof( string ) ),
            new FastColumn("REFAUTH", typeof( string ) ),
            new FastColumn("INDEXAUTH", typeof( string ) )
         };

      /// <summary>
      /// z/OS layout: CREATOR instead of SCHEMA, no CONTROLAUTH, and TRIGGERAUTH at the end,
      /// matching StrTableAuthZos.
      /// </summary>
      private static readonly FastColumn[] TableAuthColumnsZos = new FastColumn[] {
            new FastColumn("CREATOR", typeof( string ) ),
            new FastColumn("NAME", typeof( string ) ),
            new FastColumn("GRANTOR", typeof( string ) ),
            new FastColumn("GRANTEE", typeof( string ) ),
            new FastColumn("TYPE", typeof( string ) ),
            new FastColumn("SELECTAUTH", typeof( string ) ),
            new FastColumn("INSERTAUTH", typeof( string ) ),
            new FastColumn("UPDATEAUTH", typeof( string ) ),
            new FastColumn("DELETEAUTH", typeof( string ) ),
            new FastColumn("ALTERAUTH", typeof( string ) ),
            new FastColumn("REFAUTH", typeof( string ) ),
            new FastColumn("INDEXAUTH", typeof( string ) ),
            new FastColumn("TRIGGERAUTH", typeof( string ) )
         };

      /// <summary>
      /// The Parameters CTE binds the grantee type and the grantee once, and both branches read
      /// them. The second branch adds tables on which the grantee holds only column privileges,
      /// with every table-level authority set to 'N', so such tables still get a row. DISTINCT
      /// folds several column grants from one grantor on one table into a single row. Both branches
      /// keep only Type 'T'.
      /// </summary>
      private const string StrTableAuth =
@"With Parameters (UorG, Grantee) as
  (select cast(? as char), cast(? as varchar(128)) from sysibm.sysdummy1)

SELECT Auth.TabSchema as Schema, Auth.TabName as Name, Auth.Grantor, Auth.Grantee,
  'Table' as Type, 
  Auth.SELECTAUTH, Auth.INSERTAUTH, Auth.UPDATEAUTH,
  Auth.DELETEAUTH, Auth.CONTROLAUTH, Auth.ALTERAUTH,
  Auth.REFAUTH, Auth.INDEXAUTH
FROM SYSCAT.TABAUTH Auth, SYSCAT.TABLES Tabs
WHERE (Auth.GranteeType, Auth.Grantee) in (SELECT * from Parameters) and
  Auth.TabName = Tabs.TabName and Auth.TabSchema = Tabs.TabSchema and Tabs.Type ='T'

UNION ALL

SELECT DISTINCT Cols.TabSchema as Schema, Cols.TabName as Name, Cols.Grantor, Cols.Grantee,
  'Table' as Type, 
  cast('N' as Char) as SelectAuth, cast('N' as Char) as InsertAuth, cast('N' as Char) as UpdateAuth,
  cast('N' as Char) as DeleteAuth, cast('N' as Char) as ControlAuth, cast('N' as Char) as AlterAuth,
  cast('N' as Char) as RefAuth, cast('N' as Char) as IndexAuth
FROM SYSCAT.COLAUTH Cols, SYSCAT.TABLES Tabs2
WHERE (Cols.GranteeType, Cols.Grantee) in (SELECT * from Parameters) and
  Cols.TabName = Tabs2.TabName and Cols.TabSchema = Tabs2.TabSchema and Tabs2.Type = 'T'

ORDER BY Schema, Name, Grantor
FOR FETCH ONLY with UR";

      /// <summary>
      /// Takes tables of type 'T', 'G' and 'X' and labels each one; the row loop in ProcessDone
      /// matches on these labels. When UpdateCols or RefCols is '*', UPDATEAUTH or REFAUTH comes
      /// back as a blank instead of the table-level value.
      /// </summary>
      private const string StrTableAuthZos =
(@"
SELECT SYSIBM.RTRIM(Auth.TCreator) as Creator, Auth.TTName as Name,
SYSIBM.RTRIM(Auth.Grantor) as Grantor, SYSIBM.RTRIM(Auth.Grantee) as Grantee,
CASE (Tabs.Type)         
			WHEN 'G' THEN 'Global Temp'
			WHEN 'T' THEN 'Table'        
			WHEN 'X' THEN 'Auxiliary'
		END as Type, 
Auth.SelectAuth, Auth.INSERTAUTH,
CASE Auth.UpdateCols
  WHEN '*' THEN ' '
  ELSE Auth.UpdateAuth
END AS UpdateAuth,
Auth.DeleteAuth,
Auth.AlterAuth,
CASE Auth.RefCols
  WHEN '*' THEN ' '
  ELSE Auth.ReferencesAuth
END AS RefAuth,
Auth.IndexAuth,
Auth.TriggerAuth
FROM SYSIBM.SYSTABAUTH Auth, SYSIBM.SYSTABLES Tabs
WHERE Auth.TCreator = Tabs.Creator and
  Auth.TTName = Tabs.Name and
  Tabs.Type in ('T', 'G', 'X') and
  Auth.GranteeType = ? and Auth.Grantee = ?
ORDER BY Creator, Name, Grantor
FOR FETCH ONLY WITH UR");

      private static Sql _sqlTableAuth;

      public static void Init( )
      {
         // The LUW text is registered under provider DB2 and the z/OS text under DB2ZOS, both at
         // 8.1.
         _sqlTableAuth = new Sql( typeof( UserTableAuthTrl ), "ShowPrivilegesOnTable", "Show Privileges On Table", StrTableAuth, "DB2", "8.1" );
         _sqlTableAuth.Add( StrTableAuthZos, "DB2ZOS", "8.1" );
         InitLuwColumns( TableAuthColumns );
         // Default SqlColumn AllowDBNull == false.  
         //    Turn AllowDBNull back on for columns that can return null.
      }

      private static void InitLuwColumns( FastColumn[] columns )
      {
         foreach ( var col in columns )
         {
            if ( col.ColumnName != "TYPE" )
               break;
            col.AllowDBNull = true;
            return;
         }
      }

      /// <summary>
      /// Copies the static query set, so Init must already have run.
      /// </summary>
      public UserTableAuthTrl ( string trl, IConnection conn )
         : base( trl, conn )
      {
         Sql = _sqlTableAuth;
         Name = GlobalString.Tables;
      }

      /// <summary>
      /// Rows are processed before the base completion handling runs.
      /// </summary>
      protected override void Done( object sender, EventArgs args )
      {
         ProcessDone( FastTable );

         base.Done( sender, args );
      }

      /// <summary>
      /// Runs on loaded results and also on the empty table that Show builds for a copy. Captions
      /// cover the columns of both layouts; the later steps depend on Connection.Type.
      /// </summary>
      private void ProcessDone( FastTable table )
      {
         TrlUtil.SetColumnCaptions
         ( table,
            new System.Collections.Generic.Dictionary<string, string>
            {
               { "GRANTOR", DB2Captions.Grantor },
               { "NAME", DB2Captions.Name },
               { "TYPE", DB2Captions.Type },
               { "SELECTAUTH", DB2Captions.Select },
               { "INSERTAUTH", DB2Captions.Insert },
               { "UPDATEAUTH", DB2Captions.Update },
               { "DELETEAUTH", DB2Captions.Delete },
               { "ALTERAUTH", DB2Captions.Alter },
               { "INDEXAUTH", DB2Captions.Index },
               { "REFAUTH", DB2Captions.Reference },
               { "SCHEMA", DB2Captions.Schema },
               { "CONTROLAUTH", DB2Captions.Control },
               { "CREATOR", DB2Captions.Creator },
               { "TRIGGERAUTH", DB2Captions.Trigger }
            }
         );

         // Rows are condensed on NAME and committed before GRANTEE is hidden and grants are
         // replaced.
         DBUtil.CondenseGrants( table, true, true, "NAME" );
         table.AcceptChanges( );

         TrlUtil.HideColumn( table, "GRANTEE" );

         // Only the two provider types are handled; any other type throws BaseException, even for
         // an empty copy table.
         switch ( Connection.Type )
         {
            case "DB2":
               // The LUW list includes CONTROLAUTH and omits TRIGGERAUTH, matching
               // TableAuthColumns.
               string[] authColLuw ={ "SELECTAUTH", "INSERTAUTH", "UPDATEAUTH", "ALTERAUTH", "DELETEAUTH", "CONTROLAUTH", "INDEXAUTH", "REFAUTH" };
               DBUtil.ReplaceGrant( table, authColLuw );
               break;
            case "DB2ZOS":
               // The z/OS list swaps CONTROLAUTH for TRIGGERAUTH.
               string[] authColZos ={ "SELECTAUTH", "INSERTAUTH", "UPDATEAUTH", "ALTERAUTH", "DELETEAUTH", "INDEXAUTH", "REFAUTH", "TRIGGERAUTH" };
               DBUtil.ReplaceGrant( table, authColZos );
               // Runs after ReplaceGrant, so the empty strings set here are not passed through it.
               // An 'Auxiliary' row keeps only INDEXAUTH. A 'Global Temp' row keeps SELECTAUTH,
               // INSERTAUTH, DELETEAUTH and ALTERAUTH.
               foreach ( FastRow row in table.Rows )
               {
                  if ( row["TYPE"].ToString( ) == "Global Temp" || row["TYPE"].ToString( ) == "Auxiliary" )
                  {
                     row["UPDATEAUTH"] = "";
                     row["REFAUTH"] = "";
                     row["TRIGGERAUTH"] = "";
                  }
                  if ( row["TYPE"].ToString( ) == "Global Temp" )
                  {   // only INDEXAUTH n/a for global temp
                     row["INDEXAUTH"] = "";
                  }
                  else
                      if ( row["TYPE"].ToString( ) == "Auxiliary" )
                  {
                     row["ALTERAUTH"] = "";
                     row["DELETEAUTH"] = "";
                     row["INSERTAUTH"] = "";
                     row["SELECTAUTH"] = "";
                  }
               }
               break;
            default:
               throw new global::Quest.Toad.Exceptions.BaseException( "Invalid DB2 provider type" );
         }
      }

      /// <summary>
      /// Normal display path: reuses previous when it is a TableGrantsViewControl and binds it to
      /// this object. ITrlShow.Show reaches this overload.
      /// </summary>
      public override Control Show( Control previous )
      {
         TableGrantsViewControl view;
         if ( previous is TableGrantsViewControl )
         {
            view = ( TableGrantsViewControl ) previous;
         }
         else
         {
            view = new TableGrantsViewControl( );
         }

         view.Trl = this;

         return view;
      }

      /// <summary>
      /// Copy-capable path on a plain BaseGridViewControl; with copy false it binds to this object
      /// like the other overload, but in a grid view.
      /// </summary>
      public Control Show( Control previous, bool copy )
      {
         BaseGridViewControl view;
         if ( previous is BaseGridViewControl )
         {
            view = ( BaseGridViewControl ) previous;
         }
         else
         {
            view = new BaseGridViewControl( );
         }

         view.Grid.AllowOpenInReportDesigner = false;
         view.Grid.AllowOpenInTableBrowser = false;
         view.Grid.ShowNavigatorPanel = Grid.SettingOverride.Show;
         view.Grid.ColumnAutoWidth = false;

         if ( !copy )
         {
            view.Trl = this;
         }
         else if ( IsNew )
         {
            // With IsNew set there is no loaded table, so an empty table in the provider's layout
            // goes through the same ProcessDone steps with no rows.
            FastTable newTable = new FastTable( );
            newTable.Columns.AddRange( Connection.Type == "DB2ZOS" ? TableAuthColumnsZos : TableAuthColumns );
            ProcessDone( newTable );

            view.Grid.DataSource = newTable;
         }
         else
         {
            // Otherwise the grid shows FastTable.Copy() of the processed results.
            view.Grid.DataSource = FastTable.Copy( );
         }

         return view;
      }

      /// <summary>
      /// Passes null to Show(previous), so a new TableGrantsViewControl is created.
      /// </summary>
      Control ITrlShow.Show( )
      {
         return Show( null );
      }

      #region ITrlHelpTopic Members

      /// <summary>
      /// Fixed help topic and help file for this view.
      /// </summary>
      public string HelpTopic
      {
         get
         {
            return "1003";
         }
      }

      public string HelpFile
      {
         get
         {
            return "Toad.chm";
         }
      }

      #endregion
   }
}
