/*
 * Edits the object privileges on one database object. The user moves users and roles from a
 * filterable list into a privileges grid, then sets each privilege cell to "No", "Yes" or "Yes -
 * Grant". Initialize reads the schema and object name from the form's Trl. It decides whether
 * grants are editable, loads the user/role list, and makes a working copy of the current
 * privileges. Edits touch only that copy. GetScript matches each row against the untouched
 * snapshot by NAME and TYPE and writes REVOKE and GRANT statements for the differences. The
 * user/role list is rebuilt when its source reports an update, and the filter editor follows
 * changes to the shared filter context.
 */
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Exceptions;
using Quest.Toad.Filter;
using Quest.Toad.Oracle.Trl.Directories;
using Quest.Toad.Oracle.Trl.Privileges;
using Quest.Toad.Oracle.Trl.Procedures;
using Quest.Toad.Oracle.Trl.Sequences;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.UserDefinedTypes;
using Quest.Toad.Oracle.Trl.Views;
using Quest.Toad.Settings;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Privileges
{
   public sealed partial class PrivilegesEditForm : OracleDoeForm
   {
      #region fields

      /// <summary>
      /// These are the three cell states. They equal the check editor's ValueUnchecked,
      /// ValueChecked and ValueGrayed strings, so Script and the tooltip read a cell's state by
      /// comparing its text with these constants.
      /// </summary>
      const string no = "No";
      const string yes = "Yes";
      const string yesGrant = "Yes - Grant";
      /// <summary>
      /// In both templates, {0} is the privilege column name, {1} the schema, {2} the object and
      /// {3} the grantee; in grant, {4} is either empty or withGrant.
      /// </summary>
      const string revoke = "REVOKE {0} ON {1}.{2} FROM {3};\n";
      const string grant = "GRANT {0} ON {1}.{2} TO {3}{4};\n";
      const string withGrant = " WITH GRANT OPTION";

      /// <summary>
      /// Set on mouse down in either grid. gridContro_MouseMove starts a drag once the pointer
      /// leaves a 5 pixel box around its HitPoint, then clears it.
      /// </summary>
      GridHitInfo hitInfo;
      bool hasGrantAny = false;
      bool objectOwner = false;
      /// <summary>
      /// True when the object's schema is the connection's default schema or the connection holds
      /// the grant-any-object privilege. It gates every add/remove button, the user/role list and
      /// the Shown layout.
      /// </summary>
      bool grantsEditable = false;
      string dbObject;
      string schema;
      /// <summary>
      /// Grid the current drag started from; gridControl_DragOver refuses drops back onto it.
      /// </summary>
      GridControl sourceGrid;
      /// <summary>
      /// View over the user/role table that keeps every role and every user except the connected
      /// one. It stays null when grants are not editable.
      /// </summary>
      FastView dataViewUsersAndRoles;
      /// <summary>
      /// Working copy that all edits change; GetScript compares it with originalPrivilegesTable.
      /// </summary>
      FastTable privilegesTable;
      /// <summary>
      /// Privileges as loaded from the database. Nothing edits it, so it is the baseline for the
      /// generated script.
      /// </summary>
      FastTable originalPrivilegesTable;
      UserAndRoleListTrl userAndRoleListTrl;
      /// <summary>
      /// AcceptButton parked while criteriaEdit has focus, so that pressing Enter there does not
      /// trigger the form's accept button.
      /// </summary>
      IButtonControl holdAcceptButton;

      #endregion fields

      #region constructors

      public PrivilegesEditForm() : base()
      {
         InitializeComponent();
         this.DatabaseType = nameof(ToadObjectType.PRIVILEGE);
         // Puts the Revoke All bar item on the privileges page.
         doePageControlPrivileges.BarItems = new DevExpress.XtraBars.BarItem[] { barButtonItemRevokeAll };
         DevExpress.Utils.ImageCollection images = Quest.Toad.Controls.GlobalImageListManager.ImageList;
         repositoryItemCheckEditGrant.PictureChecked = images.Images[384];
         repositoryItemCheckEditGrant.PictureGrayed = images.Images[364];
         repositoryItemCheckEditGrant.PictureUnchecked = images.Images[385];
         this.ActiveControl = gridControlUsersOrRoles;
      }

      #endregion constructors

      #region methods

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
            // The Updated handler is attached only in SetUsersAndRolesTable, which runs only when
            // grants are editable. It is therefore detached only in that case. Removing through a
            // new delegate works because delegates compare by target and method.
            if (grantsEditable)
            {
               userAndRoleListTrl.Updated -= new EventHandler(userAndRoleListTrl_Updated);
            }
            Global.Settings.FilterContext.ContextChanged -= new TrlContextCollection.TrlContextChangedHandler(FilterContext_ContextChanged);
         }
         base.Dispose(disposing);
      }

      protected override void Initialize()
      {
         TrlParser trlParser = new TrlParser(Trl);
         hasGrantAny = ((OracleToadConnection)this.Connection).HasGrantAnyObjectPrivilege;
         // The object counts as owned when the schema parsed from the Trl equals the connection's
         // default schema, as in schema S with default schema S.
         objectOwner = trlParser.Schema == ((OracleToadConnection)this.Connection).DefaultSchema;
         grantsEditable = objectOwner || hasGrantAny;
         dbObject = trlParser.DatabaseObject;
         schema = trlParser.Schema;
         // The order matters. grantsEditable must be set before SetUsersAndRolesTable and
         // EnableButtons, which both read it. privilegesTable must exist before AdjustColumnWidth
         // looks up its columns.
         SetUsersAndRolesTable();        
         SetPrivilegesTable();
         AdjustColumnWidth();
         EnableButtons();
         UpdateCriteria();
         Global.Settings.FilterContext.ContextChanged += new TrlContextCollection.TrlContextChangedHandler(FilterContext_ContextChanged);
      }

      void SetPrivilegesTable()
      {
         PrivilegesListTrl trl = new PrivilegesListTrl(Trl.Location + "/PRIVILEGES", this.Connection);
         originalPrivilegesTable = trl.Data as FastTable;
         // Copy lets edits leave the snapshot as loaded. AcceptChanges then marks the copied rows
         // as unchanged.
         privilegesTable = originalPrivilegesTable.Copy();
         privilegesTable.AcceptChanges();
         gridControlPrivileges.DataSource = privilegesTable;
      }

      void AdjustColumnWidth()
      {
         // Hides any grid column whose field is missing from privilegesTable. Elsewhere, "visible
         // and not fixed" is the test for a privilege column, so only privileges present in the
         // loaded data can be edited.
         foreach (GridColumn gridColumn in gridViewPrivileges.Columns)
         {
            FastColumn column = privilegesTable.Columns[gridColumn.FieldName];
            gridColumn.Visible = column != null;
            if (gridColumn.Fixed == DevExpress.XtraGrid.Columns.FixedStyle.None)
            {
               Size size = TextRenderer.MeasureText(gridColumn.Caption, gridColumn.AppearanceHeader.GetFont());
               // Sets the width to the caption's measured text width plus 15 pixels; a caption
               // measuring 40 pixels gives a width of 55.
               gridColumn.Width = size.Width + 15;
            }
         }
      }

      void SetUsersAndRolesTable()
      {
         // When grants are not editable, nothing is loaded and dataViewUsersAndRoles stays null.
         if (grantsEditable)
         {
            // On a reload triggered by Updated, the old instance is unhooked and disposed before a
            // new one replaces it.
            if (userAndRoleListTrl != null)
            {
               userAndRoleListTrl.Updated -= new EventHandler(userAndRoleListTrl_Updated);
               userAndRoleListTrl.Dispose();
            }

            userAndRoleListTrl = new UserAndRoleListTrl(this.Connection.SchemaTrl.Location + "/USERANDROLE", this.Connection);

            FastTable dataTable = null;
            FilterInfo filter = Global.Settings.FilterContext[userAndRoleListTrl];
            // With a stored filter, the table is fetched through it, applying it unless the filter
            // is marked Unfiltered; otherwise the unfiltered FastTable is used.
            if (filter != null)
            {
               dataTable = userAndRoleListTrl.GetFastTable(!filter.Unfiltered, filter);
            }
            else
            {
               dataTable = userAndRoleListTrl.FastTable;
            }
            if (dataTable != null) dataTable.TableName = "UsersAndRoles";
            // The connected user name is placed in quotes inside the expression. The result is
            // that the connected user is never listed as a grantee while all roles are.
            dataViewUsersAndRoles = new FastView(dataTable, new FastViewExpression(string.Format("TYPE='Role' OR (TYPE = 'User' AND NAME != '{0}')", this.Connection.ConnectOptions.UserName)));
            gridControlUsersOrRoles.DataSource = dataViewUsersAndRoles;
            // The subscription goes on the new instance, so each later update calls this method
            // again.
            userAndRoleListTrl.Updated += new EventHandler(userAndRoleListTrl_Updated);
         }
      }

      protected override bool HandleType(ITrl trl)
      {
         // Accepts only Trls on this form's connection whose type is one of the eight listed
         // object kinds.
         return trl.Connection == this.Connection &&
               (typeof(TableTrl).IsInstanceOfType(trl) ||
               typeof(ViewTrl).IsInstanceOfType(trl) ||
               typeof(SequenceTrl).IsInstanceOfType(trl) ||
               typeof(ProcedureTrl).IsInstanceOfType(trl) ||
               typeof(FunctionTrl).IsInstanceOfType(trl) ||
               typeof(DirectoryTrl).IsInstanceOfType(trl) ||
               typeof(PackageTrl).IsInstanceOfType(trl) ||
               typeof(UserDefinedTypeTrl).IsInstanceOfType(trl));
      }

      void EnableButtons()
      {
         if (grantsEditable)
         {
            // A negative focused row handle means no data row is focused, so the single add and
            // remove actions need a handle of zero or more. The all-actions need a non-empty
            // source.
            simpleButtonAddAll.Enabled = dataViewUsersAndRoles.Rows.Count > 0;
            simpleButtonRemoveAll.Enabled = privilegesTable.Rows.Count > 0;
            simpleButtonAdd.Enabled = gridViewUsersOrRoles.FocusedRowHandle >= 0;
            simpleButtonRemove.Enabled = gridViewPrivileges.FocusedRowHandle >= 0;
            barButtonItemRevokeAll.Enabled = gridViewPrivileges.FocusedRowHandle >= 0;
         }
         else
         {
            // Without grant rights, every add, remove and revoke action stays off.
            simpleButtonAddAll.Enabled = false;
            simpleButtonRemoveAll.Enabled = false;
            simpleButtonAdd.Enabled = false;
            simpleButtonRemove.Enabled = false;
            barButtonItemRevokeAll.Enabled = false;
         }
      }

      private void UpdateCriteria()
      {
         ITrl trl = userAndRoleListTrl;
         ITrlFilter filterable = trl as ITrlFilter;
         // When there is no list Trl, because grants are not editable, only the default filter
         // image is shown.
         if (trl != null)
         {
            FilterInfo filter = Global.Settings.FilterContext[trl];
            if (filter == null || filter.Unfiltered)
            {
               // A missing or Unfiltered filter shows the default criteria text instead of the
               // filter's own.
               criteriaEdit.EditValue = FilterInfo.DefaultCriteria();
            }
            else
            {
               criteriaEdit.EditValue = filter.ToString();
            }
            criteriaEdit.Properties.Buttons[0].Image = Global.ImageList.Images[FilterInfo.FilterImageIndex(filter)];
         }
         else
         {
            criteriaEdit.Properties.Buttons[0].Image = Global.ImageList.Images[FilterInfo.FilterImageIndex(null)];
         }
         // The editor is enabled only when the list Trl supports filtering, so it is disabled when
         // that Trl is null.
         criteriaEdit.Enabled = filterable != null;
      }

      private string CurrentCriteria
      {
         get
         {
            ITrl trl = userAndRoleListTrl;
            if (trl != null)
            {
               FilterInfo filter = Global.Settings.FilterContext[trl];
               // Falls back to the default criteria when there is no Trl or no stored filter.
               if (filter != null) return filter.ToString();
            }
            return FilterInfo.DefaultCriteria();
         }

         set
         {
            ITrl trl = userAndRoleListTrl;
            ITrlFilter filterable = trl as ITrlFilter;
            // Only a filterable list Trl can take criteria; otherwise the assignment is ignored.
            if (filterable != null)
            {
               FilterInfo filter = Global.Settings.FilterContext[trl];
               // When no filter is stored yet, one is created from the Trl's FilterInfoType.
               if (filter == null) filter = (FilterInfo)Activator.CreateInstance(filterable.FilterInfoType);
               // An unchanged value does nothing. A new value is parsed into the filter, shown,
               // stored in the global filter context, and the Trl's cache is invalidated.
               if (filter.ToString() != value)
               {
                  filter = FilterEditor.FromString(filter, value);
                  criteriaEdit.EditValue = filter.ToString();
                  Global.Settings.FilterContext[trl] = filter;
                  UpdateCriteria();
                  ITrlCache trlCache = trl as ITrlCache;
                  if (trlCache != null) trlCache.InvalidateCache();
               }
            }
         }
      }
      
      /// <summary>
      /// Locks or unlocks editing and focus together for one privilege column.
      /// </summary>
      private void PrepColumn(GridColumn gridColumn, bool grantable)
      {
         gridColumn.OptionsColumn.AllowEdit = grantable;
         gridColumn.OptionsColumn.AllowFocus = grantable;
      }

      void AddPrivilege(string name, string userOrRole)
      {
         // Looks for a row with the same NAME and TYPE. If one exists, nothing is added, so adding
         // the same grantee twice changes nothing.
         FastView documents = new FastView(privilegesTable, new int[] { privilegesTable.Columns.IndexOf("NAME"), privilegesTable.Columns.IndexOf("TYPE") }, new object[] { name, userOrRole });
         if (documents.Rows.Count == 0)
         {
            FastRow newrow = privilegesTable.AddRowEmpty();
            newrow["NAME"] = name;
            newrow["TYPE"] = userOrRole;
            // A new row records the connected user as grantor and sets every visible privilege
            // column to "Yes", which means granted without the grant option.
            newrow["GRANTOR"] = Connection.ConnectOptions.UserName;
            foreach (GridColumn gridColumn in gridViewPrivileges.Columns)
            {
               if (gridColumn.Visible && gridColumn.Fixed == DevExpress.XtraGrid.Columns.FixedStyle.None)
               {
                  FastColumn column = privilegesTable.Columns[gridColumn.FieldName];
                  newrow[column] = yes;
               }
            }
            AcceptChangesAndUpdateGrid();
         }
         EnableButtons();
      }

      void AcceptChangesAndUpdateGrid()
      {
         privilegesTable.AcceptChanges();
         // Clearing and resetting DataSource makes the grid rebind to the rows that were just
         // added or removed.
         gridControlPrivileges.DataSource = null;
         gridControlPrivileges.DataSource = privilegesTable;
      }

      void RemovePrivilege(int focusedRowHandle)
      {
         // The grid row handle is converted to the data source index, because the grid's row order
         // can differ from the table's.
         privilegesTable.Rows.RemoveAt(gridViewPrivileges.GetDataSourceRowIndex(focusedRowHandle));
         AcceptChangesAndUpdateGrid();
         EnableButtons();      
      }

      public override ScriptInfo GetScript()
      {
         ScriptInfo scriptInfo = new ScriptInfo();
         NotificationInfo notificationInfo = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Modified, Trl);

         // First pass: each working row is paired with its snapshot row by NAME and TYPE. A
         // grantee with no snapshot row gets Script(row, null), which scripts grants from nothing.
         foreach (FastRow row in privilegesTable.Rows)
         {
            FastView privView = new FastView(originalPrivilegesTable, new int[] { originalPrivilegesTable.Columns.IndexOf("NAME"), originalPrivilegesTable.Columns.IndexOf("TYPE") }, new object[] { row["NAME"], row["TYPE"] });
            if (privView.Rows.Count > 0)
            {
               notificationInfo.Append(Script(row, privView.Rows[0]));
            }
            else
            {
               notificationInfo.Append(Script(row, null));
            }
         }
         // Second pass: snapshot grantees that are gone from the working copy get Script(null,
         // row), which revokes everything they held.
         foreach (FastRow row in originalPrivilegesTable.Rows)
         {
            FastView privView = new FastView(privilegesTable, new int[] { privilegesTable.Columns.IndexOf("NAME"), privilegesTable.Columns.IndexOf("TYPE") }, new object[] { row["NAME"], row["TYPE"] });
            if (privView.Rows.Count == 0)
            {
               notificationInfo.Append(Script(null, row));
            }
         }
         // All statements go into one notification marked Modified for this object.
         scriptInfo.NotificationInfo.Add(notificationInfo);
         return scriptInfo;
      }

      string Script(IFastRow privRow, IFastRow origRow)
      {
         string privPriv, origPriv, with;
         StringBuilder script = new StringBuilder();

         if (origRow == null)
         {
            // For a new grantee, a blank row is built whose every column holds "No", so each
            // comparison treats the grantee as holding nothing. The row is added to a copy of the
            // snapshot table, leaving the snapshot's own rows unchanged.
            origRow = originalPrivilegesTable.Copy().AddRowEmpty();
            for (int index = 0; index < originalPrivilegesTable.Columns.Count; index++)
            {
               origRow[index] = no;
            }
         }
         if (privRow != null)
         {
            foreach (FastColumn column in privilegesTable.Columns)
            {
               // Only columns after the first three are compared as privileges.
               if (privilegesTable.Columns.IndexOf(column) > 2)
               {
                  // An empty cell counts as "No".
                  if (privRow[column] == null)
                  {
                     privPriv = no;
                  }
                  else
                  {
                     privPriv = privRow[column].ToString();
                  }
                  origPriv = origRow[column.ColumnName].ToString();
                  // A change to "No" gives only a REVOKE. A change from a granted state to the
                  // other granted state gives a REVOKE and then a GRANT. For example, column P on
                  // object S.T for grantee R going from "Yes" to "Yes - Grant" yields "REVOKE P ON
                  // S.T FROM R;" followed by "GRANT P ON S.T TO R WITH GRANT OPTION;".
                  if (privPriv != origPriv)
                  {
                     if (privPriv == no)
                     {
                        script.AppendFormat(revoke, column.ColumnName, schema, dbObject, privRow["NAME"].ToString());
                     }
                     else
                     {
                        if (origPriv != no)
                        {
                           script.AppendFormat(revoke, column.ColumnName, schema, dbObject, privRow["NAME"].ToString());
                        }
                        with = string.Empty;
                        if (privPriv == yesGrant) with = withGrant;
                        script.AppendFormat(grant, column.ColumnName, schema, dbObject, privRow["NAME"].ToString(), with);
                     }
                  }
               }
            }
         }
         else
         {
            // For a grantee that was removed, every privilege column that is not "No" in the
            // snapshot is revoked.
            foreach (FastColumn column in originalPrivilegesTable.Columns)
            {
               if (originalPrivilegesTable.Columns.IndexOf(column) > 2)
               {
                  privPriv = no;
                  origPriv = origRow[column.ColumnName].ToString();
                  if (privPriv != origPriv)
                  {
                     script.AppendFormat(revoke, column.ColumnName, schema, dbObject, origRow["NAME"].ToString());
                  }
               }
            }
         }
         return script.ToString();
      }

      #endregion methods

      #region events

      private void barButtonItemRevokeAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         foreach (GridColumn gridColumn in gridViewPrivileges.Columns)
         {
            if (gridViewPrivileges.FocusedRowHandle >= 0 && gridColumn.Visible && gridColumn.Fixed == DevExpress.XtraGrid.Columns.FixedStyle.None)
            {
               // Sets every privilege cell of the focused row to "No". GetScript compares values,
               // so the revokes appear in the script without accepting changes.
               privilegesTable.Rows[gridViewPrivileges.GetDataSourceRowIndex(gridViewPrivileges.FocusedRowHandle)][gridColumn.FieldName] = no;
            }
         }
      }

      private void panelPrivilegesTop_Resize(object sender, EventArgs e)
      {
      }

      private void simpleButtonAdd_Click(object sender, EventArgs e)
      {
         // Also reached by double-clicking the user/role grid and through barButtonItemAdd. It
         // uses the focused handle as the row index into the filtered view.
         if (gridViewUsersOrRoles.FocusedRowHandle >= 0)
         {
            IFastRow newrow = dataViewUsersAndRoles.Rows[gridViewUsersOrRoles.FocusedRowHandle];
            AddPrivilege(newrow["NAME"].ToString(), newrow["TYPE"].ToString());
         }
      }

      private void simpleButtonRemove_Click(object sender, EventArgs e)
      {
         // Skips the call when the focused handle equals int.MinValue.
         if (gridViewPrivileges.FocusedRowHandle != int.MinValue)
         {
            RemovePrivilege(gridViewPrivileges.FocusedRowHandle);
         }
      }

      private void simpleButtonAddAll_Click(object sender, EventArgs e)
      {
         // Offers every listed user and role; AddPrivilege skips those already present.
         foreach (FastRow usersOrRolesRow in dataViewUsersAndRoles)
         {
            AddPrivilege(usersOrRolesRow["NAME"].ToString(), usersOrRolesRow["TYPE"].ToString());
         }
      }
 
      private void simpleButtonRemoveAll_Click(object sender, EventArgs e)
      {
         // Empties the working copy, so GetScript then revokes everything held in the snapshot.
         privilegesTable.Clear();
         AcceptChangesAndUpdateGrid();
      }

      private void barButtonItemAdd_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         // Each bar item forwards to the matching button handler.
         simpleButtonAdd_Click(sender, e);
      }

      private void barButtonItemRemove_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         simpleButtonRemove_Click(sender, e);
      }

      private void barButtonItemAddAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         simpleButtonAddAll_Click(sender, e);
      }

      private void barButtonItemRemoveAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         simpleButtonRemoveAll_Click(sender, e);
      }
 
      private void gridControl_MouseDown(object sender, MouseEventArgs e)
      {
         // Records where the press landed in whichever grid received it.
         if (sender == gridControlPrivileges)
         {
            hitInfo = gridViewPrivileges.CalcHitInfo(new Point(e.X, e.Y));
         }
         else if (sender == gridControlUsersOrRoles)
         {
            hitInfo = gridViewUsersOrRoles.CalcHitInfo(new Point(e.X, e.Y));
         }
      }

      private void gridContro_MouseMove(object sender, MouseEventArgs e)
      {
         // Any move without the left button held cancels the pending drag.
         if (hitInfo == null || e.Button != MouseButtons.Left) 
         {
            hitInfo = null;
         }
         else
         {
            GridView gridView;
            if (sender == gridControlPrivileges)
            {
               gridView = gridViewPrivileges;
            }
            else if (sender == gridControlUsersOrRoles)
            {
               gridView = gridViewUsersOrRoles;
            }
            else
            {
               hitInfo = null;
               return;
            }
            if (gridView.FocusedRowHandle < 0)
            {
               hitInfo = null;
            }
            else
            {
               GridControl gridControl = sender as GridControl;
               Point newPoint = new Point(e.X, e.Y);
               // A drag starts once the pointer moves more than 5 pixels on either axis. A press
               // at (10,10) followed by a move to (16,10) gives a difference of 6, so the drag
               // begins. The payload is the focused row handle.
               if (Math.Abs(newPoint.X - hitInfo.HitPoint.X) > 5 || Math.Abs(newPoint.Y - hitInfo.HitPoint.Y) > 5)
               {
                  sourceGrid = gridControl;
                  gridControl.DoDragDrop(gridView.FocusedRowHandle, DragDropEffects.Copy);
                  hitInfo = null;
               }
            }
         }
      }

      private void gridControl_DragOver(object sender, DragEventArgs e)
      {
         // Accepts a Copy drop only onto the grid the drag did not start from.
         if (sender != sourceGrid && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
         {
            e.Effect = DragDropEffects.Copy;
         }
         else
         {
            e.Effect = DragDropEffects.None;
         }
      }

      private void gridControl_DragDrop(object sender, DragEventArgs e)
      {
         // The payload is the source grid's row handle. A drop on the privileges grid adds the
         // user or role found at that index in the list view; a drop on the list removes the
         // privilege row with that handle.
         int focusedRow = (int)e.Data.GetData(typeof(int));
         if (sender == gridControlPrivileges)
         {
            IFastRow newrow = dataViewUsersAndRoles.Rows[focusedRow];
            AddPrivilege(newrow["NAME"].ToString(), newrow["TYPE"].ToString());
         }
         else
         {
            RemovePrivilege(focusedRow);
         }
         EnableButtons();
      }

      private void criteriaEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
      {
         // Refreshes the editor from the stored filter before opening the filter dialog for the
         // list Trl.
         UpdateCriteria();
         ITrl trl = userAndRoleListTrl;
         if (trl != null)
         {
            FilterEditor.ShowDialog(trl);
         }
      }
 
      private void criteriaEdit_Enter(object sender, EventArgs e)
      {
         holdAcceptButton = this.AcceptButton;
         // Restored in criteriaEdit_Leave, which is wired to both the editor's Leave and its
         // Validated events.
         this.AcceptButton = null;
      }

      private void criteriaEdit_Leave(object sender, EventArgs e)
      {
         ITrl trl = userAndRoleListTrl;
         FilterInfo info = Global.Settings.FilterContext[trl];
         SimpleFilterInfo simpleFilter = info as SimpleFilterInfo;
         // A regular expression is checked only when the stored filter is a simple filter using
         // regular expressions, or when there is no filter and the default filter type is regular
         // expressions.
         if (// Simple filter using regular expressions?
             simpleFilter != null && simpleFilter.CriteriaType == FilterCriteriaType.RegularExpressions
             ||
           //New simple filter? - simply look at the default filter type
             (info == null && DatabaseBrowser.BrowserSettings.Instance.DefaultFilterType == FilterCriteriaType.RegularExpressions))
         {
            try
            {
               Regex rx = new Regex((string)criteriaEdit.EditValue);
            }
            catch (ArgumentException)
            {
               // An expression that does not parse raises an InformationException, and the
               // criteria are not applied.
               throw new
               InformationException(SystemIcons.Error, Global.GetString("Invalid regular expression"));
            }
         }
         CurrentCriteria = (string)criteriaEdit.EditValue;
         this.AcceptButton = holdAcceptButton;
      }

      private void criteriaEdit_KeyPress(object sender, KeyPressEventArgs e)
      {
         if (e.KeyChar == '\r')
         {
            // Enter is consumed so it does not reach the form. The criteria are applied without
            // moving focus, and only the default filter type decides whether the regular
            // expression check runs.
            e.Handled = true;
            if (DatabaseBrowser.BrowserSettings.Instance.DefaultFilterType == FilterCriteriaType.RegularExpressions)
            {
               try
               {
                  Regex rx = new Regex((string)criteriaEdit.EditValue);
               }
               catch (ArgumentException)
               {
                  throw new
                  InformationException(SystemIcons.Error, Global.GetString("Invalid regular expression"));
               }
            }
            CurrentCriteria = (string)criteriaEdit.EditValue;
         }
      }

      private void FilterContext_ContextChanged(object sender, TrlContextCollection.TrlContextChangedArgs args)
      {
         // Keeps the editor text and image in step with filter changes made through the shared
         // filter context.
         UpdateCriteria();
      }

      private void userAndRoleListTrl_Updated(object sender, EventArgs e)
      {
         // Rebuilds the user/role list from a fresh Trl whenever the current one reports an
         // update.
         SetUsersAndRolesTable();
      }

      private void gridViewPrivileges_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
      {
         if (gridViewPrivileges.FocusedColumn.Visible && gridViewPrivileges.FocusedColumn.Fixed == DevExpress.XtraGrid.Columns.FixedStyle.None)
         {
            // The grayed state, "Yes - Grant", is allowed only on User rows. Roles can therefore
            // only toggle between "No" and "Yes", and WITH GRANT OPTION is scripted only for
            // users.
            repositoryItemCheckEditGrant.AllowGrayed = privilegesTable.Rows[gridViewPrivileges.GetDataSourceRowIndex(gridViewPrivileges.FocusedRowHandle)]["TYPE"].ToString() == "User";
         }
      }

      private void PrivilegesEditForm_Shown(object sender, EventArgs e)
      {
         // Without grant rights, the list, the move buttons and the SQL page are hidden. Which
         // privilege columns stay editable then depends on what the connection may grant on this
         // object.
         if (!grantsEditable)
         {
            panelUserOrRole.Visible = false;
            panelControlMoveButtons.Visible = false;
            this.ShowSqlPage = false;
            PrivilegesGrantableByUserListTrl clearPrivileges = new PrivilegesGrantableByUserListTrl(Trl.Location + "/PRIVILEGESGRANTABLE", Connection);
            TrlCollection trls = clearPrivileges.GetTrls();
            // With nothing grantable, every privilege column is locked and the
            // insufficient-privileges message is shown.
            if (trls.Count == 0)
            {
               string label = Global.GetString("Insufficient Privileges");
               StringBuilder message = new StringBuilder();
               message.AppendLine(Global.GetString("You do not have sufficient privileges to grant or revoke privileges on this object."));
               message.Append(Global.GetString("You may only grant privileges on objects in your own schema, or objects which have been granted to you with the ADMIN OPTION "));
               message.Append(Global.GetString("...unless you have the \"GRANT ANY OBJECT PRIVILEGE\" system privilege (Oracle 9i Release 2 or newer), in which case you can grant privileges on any object. "));
               message.Append(Global.GetString("You may only revoke privileges which you have granted."));
               
               foreach (GridColumn gridColumn in gridViewPrivileges.Columns)
               {
                  if (gridColumn.Visible && gridColumn.Fixed == DevExpress.XtraGrid.Columns.FixedStyle.None)
                  {
                     PrepColumn(gridColumn, false);
                  }
               }
               Global.DisplayMessage(label, message.ToString(), new object[] { null });
            }
            else
            {
               StringCollection privileges = new StringCollection();
               foreach (PrivilegesGrantableByUserTrl trl in trls)
               {
                  privileges.Add(trl.Privilege);
               }
               foreach (GridColumn gridColumn in gridViewPrivileges.Columns)
               {
                  if (gridColumn.Visible && gridColumn.Fixed == DevExpress.XtraGrid.Columns.FixedStyle.None)
                  {
                     // Otherwise, a privilege column stays editable only when its FieldName
                     // appears among the grantable privileges.
                     PrepColumn(gridColumn, privileges.Contains(gridColumn.FieldName));
                  }
               }
            }
         }
      }

      private void gridViewPrivileges_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
      {
      }

      private void toolTip_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
      {
         if (e.SelectedControl == gridControlPrivileges)
         {
            GridHitInfo hitInfo = gridViewPrivileges.CalcHitInfo(e.ControlMousePosition);
            // Only cells that use the grant check editor get a tooltip.
            if (hitInfo.InRowCell && hitInfo.Column.ColumnEdit == repositoryItemCheckEditGrant)
            {
               string privilege = Global.GetString("Privilege \"{0}\"", hitInfo.Column.Caption);
               string toolTip = Global.GetString("{0} not granted", privilege);
               string current = privilegesTable.Rows[gridViewPrivileges.GetDataSourceRowIndex(hitInfo.RowHandle)][hitInfo.Column.FieldName].ToString();
               // The tooltip text follows the cell value: "Yes - Grant" means granted with grant
               // option, "Yes" means granted, and any other value means not granted.
               if (current == yesGrant)
               {
                  toolTip = Global.GetString("{0} granted with grant option", privilege);
               }
               else if (current == yes)
               {
                  toolTip = Global.GetString("{0} granted", privilege);
               }
               e.Info = new DevExpress.Utils.ToolTipControlInfo(new CellToolTipInfo(hitInfo.RowHandle, hitInfo.Column, "cell"), toolTip);
            }
         }
      }
      #endregion events
   }
}
