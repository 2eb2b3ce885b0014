/*
 * Loads one grantee's z/OS subsystem-level authorities from SYSIBM.SYSUSERAUTH and prepares them
 * for a grid. Init must run before any instance is built, because the constructor copies the
 * static Sql that Init creates. That Sql holds an 8.1 query and a 9.1 query that adds
 * DEBUGSESSIONAUTH. When loading finishes, Done runs ProcessDone, which makes sure at least one
 * row exists, passes multiple rows to DBUtil.CondenseGrants, hides the key columns, sets captions
 * and passes the authority columns to DBUtil.ReplaceGrant. Show either binds the view to this
 * object or, for a copy, gives it a processed empty table or a copy of the loaded one.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
   internal sealed class UserSubsystemAuthTrlZOS : BaseAuthTrl, ITrlShowCopy, ITrlHelpTopic
   {
      /// <summary>
      /// Shared query set copied by every constructor; it stays null until Init runs, so an
      /// instance built earlier gets a null Sql.
      /// </summary>
      static  Sql _sqlSubsystemAuthzos;
      /// <summary>
      /// Layout for servers below 9.1, used only to build an empty table for a copy: NAME, GRANTOR
      /// and GRANTEE, then 19 authority columns (22 in all), in the select order of
      /// StrSubsystemAuthzos.
      /// </summary>
      private static readonly FastColumn[] SubsystemAuthColumns = new FastColumn[]{
            new FastColumn("NAME", typeof( string ) ),
            new FastColumn("GRANTOR", typeof( string ) ),
            new FastColumn("GRANTEE", typeof( string ) ),
            new FastColumn("SYSOPRAUTH", typeof( string ) ),
            new FastColumn("SYSCTRLAUTH", typeof( string ) ),
            new FastColumn("SYSADMAUTH", typeof( string ) ),
            new FastColumn("CREATEDBCAUTH", typeof( string ) ),
            new FastColumn("CREATEDBAAUTH", typeof( string ) ),
            new FastColumn("CREATESGAUTH", typeof( string ) ),
            new FastColumn("BINDADDAUTH", typeof( string ) ),
            new FastColumn("DISPLAYAUTH", typeof( string ) ),
            new FastColumn("STOPALLAUTH", typeof( string ) ),
            new FastColumn("ARCHIVEAUTH", typeof( string ) ),
            new FastColumn("BINDAGENTAUTH", typeof( string ) ),
            new FastColumn("BSDSAUTH", typeof( string ) ),
            new FastColumn("CREATEALIASAUTH", typeof( string ) ),
            new FastColumn("CREATETMTABAUTH", typeof( string ) ),
            new FastColumn("MON1AUTH", typeof( string ) ),
            new FastColumn("MON2AUTH", typeof( string ) ),
            new FastColumn("RECOVERAUTH", typeof( string ) ),
            new FastColumn("STOSPACEAUTH", typeof( string ) ),
            new FastColumn("TRACEAUTH", typeof( string ) )
         };
      /// <summary>
      /// Same layout with DEBUGSESSIONAUTH appended (23 columns), matching StrSubsystemAuthZosv91.
      /// </summary>
      private static readonly FastColumn[] SubsystemAuthColumnsv91 = new FastColumn[]{
            new FastColumn("NAME", typeof( string ) ),
            new FastColumn("GRANTOR", typeof( string ) ),
            new FastColumn("GRANTEE", typeof( string ) ),
            new FastColumn("SYSOPRAUTH", typeof( string ) ),
            new FastColumn("SYSCTRLAUTH", typeof( string ) ),
            new FastColumn("SYSADMAUTH", typeof( string ) ),
            new FastColumn("CREATEDBCAUTH", typeof( string ) ),
            new FastColumn("CREATEDBAAUTH", typeof( string ) ),
            new FastColumn("CREATESGAUTH", typeof( string ) ),
            new FastColumn("BINDADDAUTH", typeof( string ) ),
            new FastColumn("DISPLAYAUTH", typeof( string ) ),
            new FastColumn("STOPALLAUTH", typeof( string ) ),
            new FastColumn("ARCHIVEAUTH", typeof( string ) ),
            new FastColumn("BINDAGENTAUTH", typeof( string ) ),
            new FastColumn("BSDSAUTH", typeof( string ) ),
            new FastColumn("CREATEALIASAUTH", typeof( string ) ),
            new FastColumn("CREATETMTABAUTH", typeof( string ) ),
            new FastColumn("MON1AUTH", typeof( string ) ),
            new FastColumn("MON2AUTH", typeof( string ) ),
            new FastColumn("RECOVERAUTH", typeof( string ) ),
            new FastColumn("STOSPACEAUTH", typeof( string ) ),
            new FastColumn("TRACEAUTH", typeof( string ) ),
             new FastColumn("DEBUGSESSIONAUTH", typeof( string ) )
         };

      /// <summary>
      /// The first parameter binds GRANTEETYPE and the second binds GRANTEE. NAME is a constant of
      /// eight blanks, the same value ProcessDone writes into its placeholder row, so query rows
      /// and the placeholder agree on that column.
      /// </summary>
      private const string StrSubsystemAuthzos =
    @"SELECT 
         '        ' as Name,
         SYSIBM.RTRIM(Grantor) as GRANTOR,
         SYSIBM.RTRIM(Grantee) as GRANTEE,
         sysoprauth,
         sysctrlauth,
         sysadmauth,
			   Createdbcauth,
			   createdbaauth,
         createsgauth,
         bindaddauth,
         displayauth,
         stopallauth,
         archiveauth,
         bindagentauth,
         bsdsauth,
         createaliasauth,
         createtmtabauth,
         mon1auth,
         mon2auth,
         recoverauth,
         stospaceauth,
         traceauth
        FROM sysibm.sysuserauth
        where granteetype = ? and grantee = ?
      ORDER BY NAME, GRANTOR
        FOR FETCH ONLY with ur";

      /// <summary>
      /// Differs from the 8.1 text only by the trailing debugsessionauth column.
      /// </summary>
      private const string StrSubsystemAuthZosv91 =
    @"SELECT 
         '        ' as Name,
         SYSIBM.RTRIM(Grantor) as GRANTOR,
         SYSIBM.RTRIM(Grantee) as GRANTEE,
         sysoprauth,
         sysctrlauth,
         sysadmauth,
			   Createdbcauth,
			   createdbaauth,
         createsgauth,
         bindaddauth,
         displayauth,
         stopallauth,
         archiveauth,
         bindagentauth,
         bsdsauth,
         createaliasauth,
         createtmtabauth,
         mon1auth,
         mon2auth,
         recoverauth,
         stospaceauth,
         traceauth,
         debugsessionauth
        FROM sysibm.sysuserauth
        where granteetype = ? AND grantee = ?
      ORDER BY NAME, GRANTOR
        FOR FETCH ONLY with ur";

      /// <summary>
      /// Takes its query set from the static field, so Init must already have run; the display name
      /// comes from Global.GetString.
      /// </summary>
      public UserSubsystemAuthTrlZOS ( string trl, IConnection conn )
         : base( trl, conn )
      {
         Sql = _sqlSubsystemAuthzos;
         Name = Global.GetString( "Subsystem" );
      }

      public static void Init( )
      {
         // Registers the base text for DB2ZOS at 8.1; the next line adds the 9.1 text to the same
         // Sql object, so one object carries both texts keyed by version.
         _sqlSubsystemAuthzos = new Sql( typeof( UserSubsystemAuthTrlZOS ), "Subsystem Authorities", "Subsystem Authorities", StrSubsystemAuthzos, "DB2ZOS", "8.1" );
         _sqlSubsystemAuthzos.Add( StrSubsystemAuthZosv91, "DB2ZOS", "9.1" );
      }

      /// <summary>
      /// The loaded table is processed before the base completion handling runs, so that handling
      /// sees the final rows.
      /// </summary>
      protected override void Done( object sender, EventArgs args )
      {
         ProcessDone( FastTable );

         base.Done( sender, args );
      }

      /// <summary>
      /// Show also calls this on an empty table built for a copy, so it must handle zero rows and
      /// either column layout.
      /// </summary>
      private void ProcessDone( FastTable table )
      {
         // With no grants, a placeholder row is added so the grid still shows every authority,
         // with the value 'N'.
         if ( table.Rows.Count == 0 )
         {
            object[] obj = new object[table.Columns.Count];

            // Slots 0 to 2 are NAME, GRANTOR and GRANTEE; every later slot is an authority. With
            // 22 columns, indexes 3 to 21 get 'N' (19 values). With 23 columns, DEBUGSESSIONAUTH
            // at index 22 gets 'N' as well.
            for ( int i = 3; i < table.Columns.Count; i++ )
            {
               obj[i] = "N";
            }

            obj[0] = "        ";
            obj[1] = String.Empty;
            obj[2] = String.Empty;
            table.AddRowAccepted( obj );
         }
         else if ( table.Rows.Count > 1 )
         {
            // Several rows, one per grantor, go to CondenseGrants keyed on NAME; AcceptChanges
            // then commits the pending row changes.
            DBUtil.CondenseGrants( table, true, true, "NAME" );
            table.AcceptChanges();
         }

         // NAME is the same blank constant on every row, and GRANTEE is the user already being
         // viewed, so both are hidden.
         TrlUtil.HideColumn( table, "NAME" );
         TrlUtil.HideColumn( table, "GRANTEE" );

         // The map also names DEBUGSESSIONAUTH, which tables laid out for versions below 9.1 do
         // not contain.
         TrlUtil.SetColumnCaptions
         ( table,
            new System.Collections.Generic.Dictionary<string, string>
            {
               { "GRANTOR", DB2Captions.Grantor },
               { "SYSOPRAUTH", Global.GetString( "System operator" ) },
               { "SYSCTRLAUTH", Global.GetString( "System control" ) },
               { "SYSADMAUTH", Global.GetString( "System administration" ) },
               { "CREATEDBCAUTH", Global.GetString( "Create db with DBCTRL auth" ) },
               { "CREATEDBAAUTH", Global.GetString( "Create db with DBADM auth" ) },
               { "CREATESGAUTH", Global.GetString( "Create storage group" ) },
               { "BINDADDAUTH", Global.GetString( "Bind with ADD option" ) },
               { "DISPLAYAUTH", Global.GetString( "Display commands" ) },
               { "STOPALLAUTH", Global.GetString( "Stop DB2 command" ) },
               { "ARCHIVEAUTH", Global.GetString( "Archive log" ) },
               { "BINDAGENTAUTH", Global.GetString( "Bind agent" ) },
               { "BSDSAUTH", Global.GetString( "Recover BSDS" ) },
               { "CREATEALIASAUTH", Global.GetString( "Create alias" ) },
               { "CREATETMTABAUTH", Global.GetString( "Create global temp tables" ) },
               { "MON1AUTH", Global.GetString( "Monitor 1" ) },
               { "MON2AUTH", Global.GetString( "Monitor 2" ) },
               { "RECOVERAUTH", Global.GetString( "Recover INDOUBT" ) },
               { "STOSPACEAUTH", Global.GetString( "Use STOSPACE" ) },
               { "TRACEAUTH", Global.GetString( "Trace commands" ) },
               { "DEBUGSESSIONAUTH", Global.GetString( "Debug sessions" ) }
            }
         );

         // All 19 authority columns plus DEBUGSESSIONAUTH; NAME, GRANTOR and GRANTEE are left out.
         string[] authCol ={ "SYSOPRAUTH", "SYSCTRLAUTH", "SYSADMAUTH", "CREATEDBCAUTH", "CREATEDBAAUTH", "CREATESGAUTH", "BINDADDAUTH", "DISPLAYAUTH", "STOPALLAUTH", "ARCHIVEAUTH",
                            "BINDAGENTAUTH", "BSDSAUTH", "CREATEALIASAUTH", "CREATETMTABAUTH", "MON1AUTH",  "MON2AUTH", "RECOVERAUTH", "STOSPACEAUTH", "TRACEAUTH", "DEBUGSESSIONAUTH"
                         };

         DBUtil.ReplaceGrant( table, authCol );

         // Commits any pending changes left after ReplaceGrant.
         table.AcceptChanges( );
      }

      public override Control Show( Control previous )
      {
         return Show( previous, false );
      }

      /// <summary>
      /// Reuses previous when it is already a BaseGridViewControl and otherwise creates one; the
      /// grid settings below apply in either case.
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

         // Without copy, the view is bound to this object; with copy, it receives a detached table
         // instead.
         if ( !copy )
         {
            view.Trl = this;
         }
         else if ( IsNew )
         {
            // When IsNew is set there is no loaded table to copy, so an empty table in the
            // version's layout goes through ProcessDone, which adds the all-'N' placeholder row.
            FastTable newTable = new FastTable( );
            // A version below V91 picks the 22-column layout; otherwise the 23-column layout with
            // DEBUGSESSIONAUTH is used.
            newTable.Columns.AddRange( this.Connection.Version < Constants.Versions.V91 ? SubsystemAuthColumns : SubsystemAuthColumnsv91 );
            ProcessDone( newTable );

            view.Grid.DataSource = newTable;
         }
         else
         {
            // Otherwise the grid receives FastTable.Copy() of the already processed table, not the
            // table itself.
            view.Grid.DataSource = FastTable.Copy( );
         }

         return view;
      }

      /// <summary>
      /// Calls Show(null), and null is never a BaseGridViewControl, so a new grid view is always
      /// created and bound to this object.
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
