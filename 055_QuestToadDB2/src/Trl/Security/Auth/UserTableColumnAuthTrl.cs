/*
 * Loads the column-level UPDATE and REFERENCES privileges that one grantee holds on ordinary
 * tables, with one query for DB2 LUW and one for z/OS; each query takes the grantee type and then
 * the grantee as parameters. Init must run before construction, because the constructor copies the
 * static Sql. Done sets captions and passes both authority columns to DBUtil.ReplaceGrant, then
 * hands off to the base. Show binds a grid to this object or gives it a processed empty table or a
 * copied one.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
   public sealed class UserTableColumnAuthTrl : BaseAuthTrl, ITrlShowCopy
   {
      /// <summary>
      /// LUW layout for empty copy tables, in the select order of StrTableColumnGrantsLuw.
      /// </summary>
      private static readonly FastColumn[] TableColumnAuthColumns = new FastColumn[]{
            new FastColumn("NAME", typeof( string ) ),
            new FastColumn("UPDATEAUTH", typeof( string ) ),
            new FastColumn("REFAUTH", typeof( string ) ),
            new FastColumn("TABSCHEMA", typeof( string ) ),
            new FastColumn("TABNAME", typeof( string ) ),
            new FastColumn("GRANTOR", typeof( string ) )
         };

      /// <summary>
      /// z/OS layout, with CREATOR in place of TABSCHEMA.
      /// </summary>
      private static readonly FastColumn[] TableColumnAuthColumnsZos = new FastColumn[]{
            new FastColumn("NAME", typeof( string ) ),
            new FastColumn("UPDATEAUTH", typeof( string ) ),
            new FastColumn("REFAUTH", typeof( string ) ),
            new FastColumn("CREATOR", typeof( string ) ),
            new FastColumn("TABNAME", typeof( string ) ),
            new FastColumn("GRANTOR", typeof( string ) )
         };

      /// <summary>
      /// Each COLAUTH row holds one privilege, so concatenating PrivType and Grantable picks both
      /// the column and the value: 'UG' gives UpdateAuth 'G' and RefAuth 'N', while 'RN' gives
      /// UpdateAuth 'N' and RefAuth 'Y'.
      /// </summary>
      private const string StrTableColumnGrantsLuw =
@"Select Cols.ColName as Name, 
  Case Cols.PrivType || Cols.Grantable
    when 'UG' then 'G'
    when 'UN' then 'Y'
    else 'N'
  end as UpdateAuth,	 
  Case Cols.PrivType || Cols.Grantable
    when 'RG' then 'G'
    when 'RN' then 'Y'
    else 'N'
  end as RefAuth,
  Cols.TabSchema, Cols.TabName, Cols.Grantor
From Syscat.Colauth Cols, Syscat.Tables Tabs
Where Cols.TabName = Tabs.TabName and Cols.TabSchema = Tabs.TabSchema and
  Tabs.Type = 'T' and Cols.GranteeType = ? and Cols.Grantee = ?
FOR FETCH ONLY with UR";

      /// <summary>
      /// Each SYSCOLAUTH row is joined to the SYSTABAUTH row with the same Timestamp. A blank
      /// Privilege takes UpdateAuth from that row, 'R' takes ReferencesAuth, and the other column
      /// is set to 'N'.
      /// </summary>
      private const string StrTableColumnGrantsZos =
@"Select Cols.ColName as Name,
  Case Cols.Privilege
    when ' ' then Auth.UpdateAuth
    else 'N'
  end as UpdateAuth,
  Case Cols.Privilege
    when 'R' then Auth.ReferencesAuth
    else 'N'
  end as RefAuth,
  Cols.Creator, Cols.TName as TabName, Cols.Grantor  
From Sysibm.SysColAuth Cols, Sysibm.SysTables Tabs, Sysibm.SysTabAuth Auth
Where Cols.Timestamp = Auth.Timestamp and
  Cols.Creator = Tabs.Creator and Cols.TName = Tabs.Name and
  Cols.GranteeType <> 'P' and Tabs.Type = 'T' and
  Cols.GranteeType = ? and Cols.Grantee = ?
FOR FETCH ONLY with UR";

      private static Sql _sqlUserTableColumnAuth;

      public static void Init( )
      {
         _sqlUserTableColumnAuth = new Sql( typeof( UserTableColumnAuthTrl ), "EditUserTableColumnPrivileges", "Edit User Table Column Privileges", StrTableColumnGrantsLuw, "DB2", "8.1" );
         _sqlUserTableColumnAuth.Add( StrTableColumnGrantsZos, "DB2ZOS", "8.1" );
      }

      public UserTableColumnAuthTrl ( string trl, IConnection conn )
         : base( trl, conn )
      {
         Sql = _sqlUserTableColumnAuth;
         Name = GlobalString.TableColumnGrantsByUser;
      }

      protected override void Done( object sender, EventArgs args )
      {
         FastTable table = FastTable;
         // When no table exists, neither ProcessDone nor base.Done runs.
         if ( table == null )
         {
            return;
         }

         ProcessDone( table );

         base.Done( sender, args );
      }

      /// <summary>
      /// Static, with no row edits of its own, so it behaves the same on loaded results and on an
      /// empty copy table; no rows are condensed and no columns are hidden.
      /// </summary>
      private static void ProcessDone( FastTable table )
      {
         FastUtil.RenameCaption( table, "NAME", DB2Captions.ColumnName );
         FastUtil.RenameCaption( table, "REFAUTH", DB2Captions.Reference );
         FastUtil.RenameCaption( table, "UPDATEAUTH", DB2Captions.Update );

         string[] authCol ={ "UPDATEAUTH", "REFAUTH" };

         DBUtil.ReplaceGrant( table, authCol );
      }

      public override Control Show( Control previous )
      {
         return Show( previous, false );
      }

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

         if ( !copy )
         {
            view.Trl = this;
         }
         else if ( IsNew )
         {
            // With IsNew set there is nothing to copy, so an empty table in the provider's layout
            // is processed and shown instead.
            FastTable newTable = new FastTable( );
            newTable.Columns.AddRange( Connection.Type == "DB2ZOS" ? TableColumnAuthColumnsZos : TableColumnAuthColumns );

            ProcessDone( newTable );

            view.Grid.DataSource = newTable;
         }
         else
         {
            view.Grid.DataSource = FastTable.Copy( );
         }

         return view;
      }

      /// <summary>
      /// Calls Show(null), which creates a new grid view bound to this object.
      /// </summary>
      Control ITrlShow.Show( )
      {
         return Show( null );
      }
   }
}
