/*
 * Base grid control for viewing and editing server configuration parameters. A subclass hands in
 * its grid through InitializeGrid, supplies the data and overrides the virtual hooks. This class
 * then picks an in-place editor for each parameter name and limits what may be entered. Every
 * editor handler reads the parameter name from the first field of the focused FastRow, then sets
 * list items, spin bounds, masks or length limits from the version and ServerType fields. Saving
 * runs from the navigator's end-edit button into the saveChanges hook, and updateScript turns each
 * change into an UPDATE ... CFG statement plus a ParameterChanges record.
 */
using Quest.Toad.Controls;
namespace Quest.Toad.DB2.Dov.Parameters
{
   using System;
   using System.Collections;
   using System.ComponentModel;
   using System.Drawing;
   using System.Windows.Forms;
   using DevExpress.Utils;
   using DevExpress.XtraBars;
   using DevExpress.XtraEditors;
   using DevExpress.XtraEditors.Controls;
   using DevExpress.XtraEditors.Repository;
   using DevExpress.XtraGrid.Views.Base;
   using DevExpress.XtraGrid.Views.Grid;
   using DevExpress.XtraGrid.Views.Grid.ViewInfo;
   using DB2Wrapper;
   using FastData;
   using System.Collections.Generic;
   using Quest.FastData;
   using Quest.Data.DB2.Admin;
   using Quest.Toad.Exceptions;
   using Quest.Toad.Grid;
   using Quest.Toad.DB2.FTP;
   using Quest.Toad.Gui.Confirmations;
   using Quest.Toad.Util;
   using Controls;

   /// <summary>
   /// Subclasses must call InitializeGrid before the user can edit anything, because every handler
   /// here dereferences the grid view assigned there. They must also set MajorVersion, MinorVersion
   /// and ServerType first, since ranges and lists are chosen from them at the moment an editor
   /// opens.
   /// </summary>
   public class ParametersBaseControl : BaseUserControl
   {
      #region Internal classes

      /// <summary>
      /// One recorded configuration change, as built by updateScript. Value holds the value written
      /// into the statement, so an emptied value appears as two double-quote characters. Flags is
      /// filled only when the flags changed or are AUTOMATIC, and Deferred is the text "Yes" or
      /// "No".
      /// </summary>
      public sealed class ParameterChanges
      {
         /// <summary>
         /// Leaves every property null so callers can fill them one by one.
         /// </summary>
         public ParameterChanges()
         {
         }

         /// <summary>
         /// Node is nullable so a change can be recorded without a node; updateScript passes its
         /// own node argument straight through.
         /// </summary>
         public ParameterChanges(short? node, string name, string token, string value, string flags, string deferred)
         {
            Node = node;
            Name = name;
            Token = token;
            Value = value;
            Flags = flags;
            Deferred = deferred;
         }

         public short? Node { get; set; }
         public string Token { get; set; }
         public string Name { get; set; }
         public string Value { get; set; }
         public string Flags { get; set; }
         public string Deferred { get; set; }
      }

      #endregion // Internal classes

      #region Enumerations 

      /// <summary>
      /// Editor kinds the static name map can assign. A name missing from the map is treated as
      /// Text by assignRepositoryEditor.
      /// </summary>
      enum EditorType
      {
         Spin,
         Calc,
         DropDown,
         Text,
         Custom,
         FTP
      }

      #endregion // Enumerations

      #region Constructor & Destructor

      /// <summary>
      /// The handler must be combined into the delegate field before InitializeComponent runs.
      /// InitializeComponent passes the field's current value to the file-browser factory, and
      /// delegates are immutable, so combining it afterwards would leave the factory holding the
      /// earlier, null value.
      /// </summary>
      public ParametersBaseControl()
      {
         this.ftpRepositoryEditorChangedEvent += new System.EventHandler(this.ftpRepositoryEditor_EditValueChangedByButtonEdit);
         InitializeComponent();
      }

      /// <summary>
      /// Disposes the repository items created in InitializeComponent and clears their fields, so a
      /// repeated call finds them null and skips them before the base class disposes the rest.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
            if (this.emptyRepository != null)
            {
               this.emptyRepository.Dispose();
               this.emptyRepository = null;
            }
            if (this.valueRepositorySpinEdit != null)
            {
               this.valueRepositorySpinEdit.Dispose();
               this.valueRepositorySpinEdit = null;
            }
            if (this.valueRepositoryComboBox != null)
            {
               this.valueRepositoryComboBox.Dispose();
               this.valueRepositoryComboBox = null;
            }
            if (this.flagRepositoryEditor != null)
            {
               this.flagRepositoryEditor.Dispose();
               this.flagRepositoryEditor = null;
            }
            if (this.valueRepositoryCustomEdit != null)
            {
               this.valueRepositoryCustomEdit.Dispose();
               this.valueRepositoryCustomEdit = null;
            }
            if (this.ftpRepositoryEditor != null)
            {
               this.ftpRepositoryEditor.Dispose();
               this.ftpRepositoryEditor = null;
            }
         }
         base.Dispose(disposing);
      }

      #endregion // Constructor & Destructor

      #region Protected methods

      /// <summary>
      /// Wires this control to the grid a subclass supplies; it must run before any editor opens,
      /// since every handler reads parametersGridView. The view is taken with an as-cast, so a grid
      /// whose main view is not a GridView leaves the field null and the later handler hookup
      /// fails.
      /// </summary>
      protected void InitializeGrid(ToadGridControl gridControl)
      {
         this.parametersGridControl = gridControl;
         this.parametersGridView = parametersGridControl.GridView as GridView;
         
         // Registering the shared repository items with this grid lets assignRepositoryEditor hand
         // them to its cells.
         parametersGridControl.RegisterRepository(this.flagRepositoryEditor);
         parametersGridControl.RegisterRepository(this.valueRepositoryComboBox);
         parametersGridControl.RegisterRepository(this.valueRepositorySpinEdit);
         parametersGridControl.RegisterRepository(this.valueRepositoryCustomEdit);
         parametersGridControl.RegisterRepository(this.ftpRepositoryEditor);

         // The shared StringFormat is configured here rather than at construction. The custom cell
         // painter uses it to draw text aligned to the top of the cell and clipped instead of
         // wrapped.
         sf.LineAlignment = StringAlignment.Near;
         sf.FormatFlags = StringFormatFlags.NoWrap;

         // Custom drawing colours the parameter-name cell by state and paints other cells red when
         // the reset item applies to them.
         parametersGridView.CustomDrawCell += new RowCellCustomDrawEventHandler(parametersGridView_CustomDrawCell);
         parametersGridControl.Navigator.ButtonClick += new NavigatorButtonClickEventHandler(Navigator_ButtonClick);
         // Rows mirror the parameters the server reports, so adding and removing rows are switched
         // off both on the navigator and on the grid itself.
         parametersGridControl.Navigator.Buttons.Append.Visible = false;
         parametersGridControl.Navigator.Buttons.Remove.Visible = false;
         parametersGridControl.AllowCardView = false;
         parametersGridControl.AllowDeleteRow = false;
         parametersGridControl.AllowInsertRow = false;
         parametersGridView.GroupPanelText = "Configurable Parameters";
         // Mouse movement drives the description tooltip shown over parameter-name cells.
         parametersGridControl.GridControl.MouseMove += new MouseEventHandler(gridControl_MouseMove);

         // Editors the generator creates later get their validation handlers attached as each one
         // is generated, through RepositoryGenerator_RepositoryGenerated.
         parametersGridControl.RepositoryGenerator.RepositoryGenerated += RepositoryGenerator_RepositoryGenerated;

         // The three context-menu items are created once per grid. Their visibility is decided
         // again on every popup by the virtual Show hooks.
         bbiResetValue = new BarButtonItem(parametersGridControl.BarManager, Global.GetString("Reset to original value"));
         bbiSetValueToDefault = new BarButtonItem(parametersGridControl.BarManager, Global.GetString("Set to default value"));
         bbiSetAllNodesToValue = new BarButtonItem(parametersGridControl.BarManager, Global.GetString("Set all nodes to this value"));
         parametersGridControl.BarManager.Items.AddRange(new BarItem[] { bbiSetAllNodesToValue,
                                                                         bbiSetValueToDefault,
                                                                         bbiResetValue});
         // Each link is inserted at position 0, so the final order at the top of the menu is
         // Reset, Set to default, then Set all nodes. Only the Reset link is flagged as beginning
         // a group.
         parametersGridControl.PopupMenu.LinksPersistInfo.Insert(0, new LinkPersistInfo(this.bbiSetAllNodesToValue, false));
         parametersGridControl.PopupMenu.LinksPersistInfo.Insert(0, new LinkPersistInfo(this.bbiSetValueToDefault, false));
         parametersGridControl.PopupMenu.LinksPersistInfo.Insert(0, new LinkPersistInfo(this.bbiResetValue, true));
         parametersGridControl.BarManager.QueryShowPopupMenu += new QueryShowPopupMenuEventHandler(barManager_QueryShowPopupMenu);

         // The map is static, so the first InitializeGrid call in the process builds it and every
         // later instance and grid reuses it unchanged.
         if (editorDictionary == null)
         {
            editorDictionary = new Dictionary<string, EditorType>();

            // ContainsKey keeps the first kind assigned. The lists are read in the order Spin,
            // Calc, DropDown, Custom, FTP, so a name placed in two lists keeps the kind of the
            // earlier list.
            foreach (string key in spinEdits)
            {
               if (!editorDictionary.ContainsKey(key))
               {
                  editorDictionary.Add(key, EditorType.Spin);
               }
            }

            foreach (string key in floatEdits)
            {
               if (!editorDictionary.ContainsKey(key))
               {
                  editorDictionary.Add(key, EditorType.Calc);
               }
            }

            foreach (string key in dropEdits)
            {
               if (!editorDictionary.ContainsKey(key))
               {
                  editorDictionary.Add(key, EditorType.DropDown);
               }
            }

            foreach (string key in customEdits)
            {
               if (!editorDictionary.ContainsKey(key))
               {
                  editorDictionary.Add(key, EditorType.Custom);
               }
            }

            foreach (string key in ftpEdits)
            {
               if (!editorDictionary.ContainsKey(key))
               {
                  editorDictionary.Add(key, EditorType.FTP);
               }
            }
         }
      }

      /// <summary>
      /// Attaches handlers by the generator's type key. String editors get the length check, the
      /// expanded string editor gets its popup hooks on Enter, and number editors get masks on
      /// Enter and range checks while changing. Any other key gets no handlers.
      /// </summary>
      void RepositoryGenerator_RepositoryGenerated(object sender, RepositoryGeneratedEventArgs args)
      {
         switch (args.Type)
         {
            case " StringEditor":
               args.Item.EditValueChanging += this.repositoryItemStringEdit_EditValueChanging;
               break;

            case " StringExpandedEditor":
               args.Item.Enter += this.repositoryItemStringExpandedEdit_Enter;
               break;

            case " NumberEditor":
               args.Item.EditValueChanging += this.repositoryItemCalcEdit_EditValueChanging;
               args.Item.Enter += this.repositoryItemCalcEdit_Enter;
               break;
         }
      }

      /// <summary>
      /// Chooses the editor for a value cell from the parameter name, filling the RepositoryItem of
      /// the per-cell edit request that a subclass passes in. Spin, DropDown, Custom and FTP
      /// parameters share this control's repository fields, so the per-parameter setup happens in
      /// their Enter handlers rather than here.
      /// </summary>
      protected void assignRepositoryEditor(string parameterName, CustomRowCellEditEventArgs e)
      {
         EditorType editor;
         // A name absent from the map falls back to Text, so parameters unknown to this class
         // still get a plain string editor.
         if(!editorDictionary.TryGetValue(parameterName, out editor))
         {
            editor = EditorType.Text;
         }

         switch (editor)
         {
            case EditorType.Spin:
               e.RepositoryItem = this.valueRepositorySpinEdit;
               break;

            case EditorType.Calc:
               // Calc parameters get a number editor from the grid's generator instead of a shared
               // field.
               e.RepositoryItem = parametersGridControl.RepositoryGenerator.NumberEditor();
               break;

            case EditorType.DropDown:
               e.RepositoryItem = this.valueRepositoryComboBox;
               break;

            case EditorType.Custom:
               e.RepositoryItem = this.valueRepositoryCustomEdit;
               break;

            case EditorType.Text:
               // A memo editor already set on the column wins over a generated one, so long values
               // keep their expandable editor.
               RepositoryItemMemoExEdit ri = e.Column.ColumnEdit as RepositoryItemMemoExEdit;
               if (ri != null)
               {
                  e.RepositoryItem = ri;
               }
               else
               {
                  e.RepositoryItem = parametersGridControl.RepositoryGenerator.StringEditor();
               }
               break;

            case EditorType.FTP:
               e.RepositoryItem = this.ftpRepositoryEditor;
               break;
         }
      }

      #endregion // Protected methods

      #region Protected Properties

      /// <summary>
      /// Server version parts set by subclasses and compared throughout the editor handlers. For
      /// example, version 9.5 is MajorVersion 9 with MinorVersion 5, which many branches use as the
      /// boundary between older and newer ranges.
      /// </summary>
      protected int MajorVersion
      {
         get { return majorVersion; }
         set { majorVersion = value; }
      }
      protected int MinorVersion
      {
         get { return minorVersion; }
         set { minorVersion = value; }
      }
      protected int Revision { get; set; }
      /// <summary>
      /// Matched by substring: "AIX", "NT", "SUN", "LINUX" and "64" choose platform-specific lists
      /// and bounds. A value holding several markers, such as a 64-bit Linux string, takes
      /// whichever branch its switch case tests first.
      /// </summary>
      protected string ServerType
      {
         get { return serverType; }
         set { serverType = value; }
      }
      /// <summary>
      /// Disabled, read-only text editor exposed for subclasses to put on cells that cannot be
      /// edited.
      /// </summary>
      protected RepositoryItemTextEdit EmptyRepository { get { return this.emptyRepository; } }
      protected RepositoryItemComboBox FlagRepositoryEditor { get { return this.flagRepositoryEditor; } }
      /// <summary>
      /// Exposes the StringFormat the cell painter uses, so drawing in subclasses can match it.
      /// </summary>
      protected StringFormat SF { get { return sf; } }
      public bool IsPartitioned { get; set; }
      /// <summary>
      /// Change lists keyed by a short value; getChanges returns the same shape.
      /// </summary>
      public Dictionary<short, List<ParameterChanges>> Updates { get; set; }

      #endregion // Protected Properties

      #region Private methods

      /// <summary>
      /// Hides all three items first, so they stay hidden unless the right-click lands on a row
      /// cell of a grid view. In that case each item's visibility comes from its virtual hook for
      /// the clicked column and row. With the base hooks every item stays hidden.
      /// </summary>
      private void barManager_QueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e)
      {
         bbiResetValue.Visibility = BarItemVisibility.Never;
         bbiSetValueToDefault.Visibility = BarItemVisibility.Never;
         bbiSetAllNodesToValue.Visibility = BarItemVisibility.Never;
         if (e.Control is DevExpress.XtraGrid.GridControl)
         {
            DevExpress.XtraGrid.GridControl grid = e.Control as DevExpress.XtraGrid.GridControl;
            if (grid.FocusedView is GridView)
            {
               GridView view = grid.FocusedView as GridView;
               // The popup position is in screen coordinates, so it is converted to the grid's
               // client space before hit-testing.
               GridHitInfo hittinfo = view.CalcHitInfo(grid.PointToClient(e.Position));
               if (hittinfo.InRowCell == true)
               {
                  bbiResetValue.Visibility = ShowResetValue(hittinfo.Column.Name, hittinfo.RowHandle);
                  bbiSetValueToDefault.Visibility = ShowDefaultValue(hittinfo.Column.Name, hittinfo.RowHandle);
                  bbiSetAllNodesToValue.Visibility = ShowSetAllNodesToValue(hittinfo.Column.Name, hittinfo.RowHandle);
               }
            }
         }
      }

      /// <summary>
      /// Base hooks that return Never; subclasses override them per column name and row handle.
      /// ShowResetValue is also read by the cell painter, where Always turns the cell text red.
      /// </summary>
      protected virtual BarItemVisibility ShowResetValue(string columnName, int rowHandle)
      {
         return BarItemVisibility.Never;
      }

      protected virtual BarItemVisibility ShowDefaultValue(string columnName, int rowHandle)
      {
         return BarItemVisibility.Never;
      }

      protected virtual BarItemVisibility ShowSetAllNodesToValue(string columnName, int rowHandle)
      {
         return BarItemVisibility.Never;
      }

      /// <summary>
      /// Paints the ParameterName cell with a gradient showing the row's state and draws its text
      /// itself. Other cells are painted here only when the reset item applies to them; otherwise
      /// the grid's default painting runs.
      /// </summary>
      private void parametersGridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
      {
         const int IconSize = 12;
         Rectangle cellRect = e.Bounds;

         // parameter row
         if (e.Column.FieldName == "ParameterName")
         {
            int modifiableIndex = -1;
            FastRow row = parametersGridView.GetRow(e.RowHandle) as FastRow;
            if (row != null)
            {
               // Only the first letter is tested, so any Online value starting with Y counts.
               // Online rows get the green gradient whatever the Modifiable column says.
               if (row["Online"].ToString().StartsWith("Y"))
               {
                  e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(cellRect, Color.LightGreen, Color.GreenYellow, 45.0f), cellRect);
               }
               else
               {
                  // A table without a Modifiable column is treated as modifiable.
                  int index = row.Table.Columns.IndexOf("Modifiable");
                  modifiableIndex = index;
                  // no "Modifiable" column or "Modifiable" column is Yes
                  if (((index) < 0) || row[modifiableIndex].ToString().StartsWith("Y"))
                  {
                     e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(cellRect, Color.GreenYellow, Color.Yellow, 45.0f), cellRect);
                  }
                  else
                  {
                     e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(cellRect, Color.Yellow, Color.Linen, 45.0f), cellRect);

                     // The icon is at most IconSize square and shrinks with a smaller cell, and
                     // the text rectangle then starts after it. For a 100x20 cell the icon is
                     // 12x12 and the text gets X+12 with width 88; for a cell 8 wide the icon
                     // takes all 8 and the text width becomes 0.
                     int width = (cellRect.Width >= IconSize) ? IconSize : cellRect.Width;
                     int height = (cellRect.Height >= IconSize) ? IconSize : cellRect.Height;
                     Rectangle r = new Rectangle(cellRect.X, cellRect.Y, width, height);
                     e.Graphics.DrawImage(Global.ImageList.Images[363], r);
                     cellRect.Width -= width;
                     cellRect.X += width;
                  }
               }
               // DrawBold is a subclass hook; the base returns false, so text is drawn in the
               // grid's normal font.
               if (DrawBold(row))
               {
                  System.Drawing.Font boldFont = new Font(parametersGridControl.Font, FontStyle.Bold);
                  e.Graphics.DrawString(e.DisplayText, boldFont, new SolidBrush(parametersGridControl.ForeColor), cellRect, sf);
               }
               else
               {
                  e.Graphics.DrawString(e.DisplayText, parametersGridControl.Font, new SolidBrush(parametersGridControl.ForeColor), cellRect, sf);
               }
            }
            // Set even when the row is not a FastRow, so the default painter never draws over a
            // parameter-name cell.
            e.Handled = true;
         // other rows
         } else
         {
            // Red text is drawn only when the reset hook reports Always for this cell; otherwise
            // the cell is left to default painting.
            if (this.ShowResetValue(e.Column.Name, e.RowHandle) == BarItemVisibility.Always)
            {
               e.Graphics.DrawString(e.DisplayText, parametersGridControl.Font, new SolidBrush(Color.Red), cellRect, sf);
               e.Handled = true;
            }
         }
      }

      /// <summary>
      /// Prepares the file-browser popup for the focused parameter. It picks a file filter from the
      /// parameter name and fills host, user and password from the current connection.
      /// </summary>
      void ftpRepositoryEditor_Enter(object sender, EventArgs e)
      {
         ButtonEdit editor = sender as ButtonEdit;
         if (editor == null)
         {
            return;
         }

         int focusedRow = -1;

         string name = string.Empty;
         if ((focusedRow = this.parametersGridView.FocusedRowHandle) >= 0)
         {
            FastRow row = (FastRow)this.parametersGridView.GetRow(focusedRow);
            name = row[0].ToString();
         }
         if (string.IsNullOrEmpty(name))
         {
            return;
         }

         // The FileBrowserControl is reached through the repository item's Tag; without one there
         // is nothing to configure.
         FileBrowserControl fileBrowserControl = this.ftpRepositoryEditor.Tag as FileBrowserControl;
         if (fileBrowserControl == null)
         {
            return;
         }

         // Names other than these four keep whatever filter the browser already had.
         switch(name)
         {
            case "SSL_CLNT_KEYDB":
            case "SSL_SVR_KEYDB":
               fileBrowserControl.Filter = "Key Files (*.kbd)|*.kbd|All files (*.*)|*.*";
               break;

            case "SSL_CLNT_STASH":
            case "SSL_SVR_STASH":
               fileBrowserControl.Filter = "Stash Files (*.sth)|*.sth|All files (*.*)|*.*";
               break;
         }

         // Host and credentials are set only for a connection of the expected type; otherwise the
         // browser keeps its earlier values.
         DB2ToadConnection connection = Global.CurrentConnection as DB2ToadConnection;
         if (connection != null) 
         {
            DB2Node node = null;
            try
            {
               Database db = null;
               // The node collection is built on first use and kept in the nodes field, so later
               // entries reuse it rather than reading the catalog again.
               if (nodes == null)
               {
                  nodes = new DB2NodeCollection(true, true);
               }
               // Walks the catalogued databases for the one whose alias matches the connection's
               // database and takes the node it is catalogued under; the first match ends the
               // search.
               foreach (DictionaryEntry entry in nodes.Databases)
               {
                  db = entry.Value as Database;
                  if (db != null)
                  {
                     if (db.AliasName == connection.Database)
                     {
                        node = nodes[db.NodeName];
                        break;
                     }
                  }
               }
            } catch
            {
            }
            // Any failure during the lookup is swallowed and leaves node null, so the host falls
            // back to an empty string.
            if (node != null)
            {
               fileBrowserControl.HostName = node.TCPIPHostName;
            } else
            {
               fileBrowserControl.HostName = string.Empty;
            }
            // User and password are copied from the connection whether or not a host was found.
            fileBrowserControl.UserID = connection.User;
            fileBrowserControl.Password = connection.Password;
         }
      }

      /// <summary>
      /// Callback handed to the file-browser factory. It stores the chosen value like a normal edit
      /// and then closes the editor, so the value is committed to the row at once.
      /// </summary>
      private void ftpRepositoryEditor_EditValueChangedByButtonEdit(object sender, EventArgs e)
      {
         this.ftpRepositoryEditor_EditValueChanged(sender, e);
         CloseEditor();
      }

      /// <summary>
      /// Copies the editor's text into the focused row at the focused column's absolute index.
      /// Nothing is written without a focused data row and a focused column.
      /// </summary>
      private void ftpRepositoryEditor_EditValueChanged(object sender, EventArgs e)
      {
         ButtonEdit editor = sender as ButtonEdit;
         if (editor != null)
         {
            int focusedRow = -1;
            int editColumnHandle = -1;

            string name = string.Empty;
            string val = string.Empty;

            if ((focusedRow = this.parametersGridView.FocusedRowHandle) >= 0)
            {
               if ((editColumnHandle = this.parametersGridView.FocusedColumn.AbsoluteIndex) >= 0)
               {
                  FastRow row = (FastRow)this.parametersGridView.GetRow(focusedRow);
                  row[editColumnHandle] = editor.Text;
                  name = row[0].ToString();
                  val = row[editColumnHandle].ToString();
               }
            }
         }
      }

      /// <summary>
      /// Rebuilds the flag list every time the editor opens. The designer's initial Automatic and
      /// Manual items are cleared first, so a row without a name leaves the list empty.
      /// </summary>
      private void flagRepositoryEditor_Enter(object sender, EventArgs e)
      {
         ComboBoxEdit editor = sender as ComboBoxEdit;
         int focusedRow = -1;

         string name = string.Empty;
         if (editor == null)
         {
            return;
         }

         editor.Properties.Items.Clear();

         if ((focusedRow = this.parametersGridView.FocusedRowHandle) >= 0)
         {
            FastRow row = (FastRow)this.parametersGridView.GetRow(focusedRow);
            name = row[0].ToString();
         }
         if (string.IsNullOrEmpty(name))
         {
            return;
         }

         // DATABASE_MEMORY on version 9 or later offers Computed. Automatic is added for versions
         // above 9, for 9.5 and up, and for AIX or NT servers. Trace: 9.1 on a Linux server gives
         // Computed and Manual, while 9.1 on AIX gives all three.
         if ((name == "DATABASE_MEMORY") &&
             (majorVersion >= 9))
         {
            // Short-circuit evaluation reads ServerType only for versions 9.0 to 9.4, so it must
            // be set before those versions reach this point.
            if ((majorVersion > 9) ||
                ((majorVersion == 9) && (minorVersion >= 5)) ||
                (serverType.Contains("AIX")) ||
                (serverType.Contains("NT")))
            {
               editor.Properties.Items.AddRange(FlagRangeWCalc);
            }
            else
            {
               editor.Properties.Items.AddRange(FlagRangeWOAuto);
            }
         }
         else
         {
            // Every other parameter, and DATABASE_MEMORY before version 9, gets only Automatic and
            // Manual.
            editor.Properties.Items.AddRange(FlagRange);
         }
      }

      /// <summary>
      /// Fills the value drop-down from the focused parameter name. A name with no case here gets
      /// no items added, and nothing happens when no row is focused.
      /// </summary>
      private void valueRepositoryComboBox_Enter(object sender, EventArgs e)
      {
         ComboBoxEdit editor = sender as ComboBoxEdit;
         int focusedRow = -1;

         string name = string.Empty;
         if ((focusedRow = this.parametersGridView.FocusedRowHandle) >= 0)
         {
            FastRow row = (FastRow)this.parametersGridView.GetRow(focusedRow);
            name = row[0].ToString();
         }
         if (string.IsNullOrEmpty(name))
         {
            return;
         }
         if (editor == null)
         {
            return;
         }

         switch (name)
         {
            case "ALT_COLLATE":
               editor.Properties.Items.AddRange(AltCollateItems);
               break;

            case "BLK_LOG_DSK_FUL":
            case "CATALOG_NOAUTH":
            case "DATALINKS":
            case "DIR_CACHE":
            case "DFT_SQLMATHWARN":
            case "DL_UPPER":
            case "ENABLE_XMLCHAR":
            case "FED_NOAUTH":
            case "FEDERATED":
            case "KEEPFENCED":
            case "MIN_DEC_DIV_3":
            case "SEQDETECT":
            case "USE_SNA_AUTH":
               editor.Properties.Items.AddRange(YesNoItems);
               break;

            case "ALTERNATE_AUTH_ENC":
               editor.Properties.Items.AddRange(AlternateAuthItems);
               break;

            case "AUTHENTICATION":
               editor.Properties.Items.AddRange(AuthItems);
               break;

            case "AUTO_REVAL":
               editor.Properties.Items.AddRange(AutoRevalItems);
               break;

            case "CUR_COMMIT":
               editor.Properties.Items.AddRange(CurCommitItems);
               break;

            case "DEC_TO_CHAR_FMT":
               editor.Properties.Items.AddRange(DecToCharFmtItems);
               break;

            case "DISCOVER":
               editor.Properties.Items.AddRange(DiscoverItems);
               break;

            case "DISCOVER_DB":
            case "DISCOVER_INST":
            case "DYN_QUERY_MGMT":
            case "EXTENDED_ROW_SZ":
               editor.Properties.Items.AddRange(EnabDisabItems);
               break;

            case "DECFLT_ROUNDING":
               editor.Properties.Items.AddRange(DecFltItems);
               break;

            case "DFT_REFRESH_AGE":
               editor.Properties.Items.AddRange(RefreshAgeItems);
               break;

            case "HADR_SYNCMODE":
               editor.Properties.Items.AddRange(HADRSyncItems);
               break;

            // The instance-level list lacks SYSTEM. IsDBM, overridden by subclasses, decides which
            // list applies.
            case "INDEXREC":
               if (IsDBM)
               {
                  editor.Properties.Items.AddRange(IndexrecItemsDBM);
               }
               else
               {
                  editor.Properties.Items.AddRange(IndexrecItemsDB);
               }
               break;

            case "INTRA_PARALLEL":
               editor.Properties.Items.AddRange(IntrParItems);
               break;

            case "LOGARCHMETH2":
               editor.Properties.Items.AddRange(LogArchMeth2Items);
               break;

            case "LOGRETAIN":
               editor.Properties.Items.AddRange(LogRetainItems);
               break;

            case "MON_ACT_METRICS":
            case "MON_OBJ_METRICS":
            case "MON_REQ_METRICS":
               editor.Properties.Items.AddRange(MonMetricItems);
               break;

            case "MON_DEADLOCK":
            case "MON_LOCKTIMEOUT":
            case "MON_LOCKWAIT":
               editor.Properties.Items.AddRange(MonConfigItems);
               break;

            case "MON_RTN_DATA":
            case "MON_UOW_DATA":
               editor.Properties.Items.AddRange(MonUOWItems);
               break;

            case "SRVCON_AUTH":
               editor.Properties.Items.AddRange(SrvConAuthItems);
               break;

            case "SRV_PLUGIN_MODE":
               editor.Properties.Items.AddRange(SrvPluginModeItems);
               break;

            case "SSL_VERSIONS":
               editor.Properties.Items.AddRange(SSLVersionsItems);
               break;

            case "STMT_CONC":
               editor.Properties.Items.AddRange(StmtConcItems);
               break;

            case "TRUST_ALLCLNTS":
               editor.Properties.Items.AddRange(TrustAllClntsItems);
               break;

            case "TRUST_CLNTAUTH":
               editor.Properties.Items.AddRange(TrustClntAuthItems);
               break;

            // The same parameter offers ON and OFF from version 9 and YES and NO before it.
            case "USEREXIT":
               if (majorVersion >= 9)
               {
                  editor.Properties.Items.AddRange(OnOffItems);
               }
               else
               {
                  editor.Properties.Items.AddRange(YesNoItems);
               }
               break;

            case "STRING_UNITS":
               editor.Properties.Items.AddRange(StringItems);
               break;

            case "NCHAR_MAPPING":
               editor.Properties.Items.AddRange(CharItems);
               break;

            case "AUTO_MAINT":
            case "AUTO_DB_BACKUP":
            case "AUTO_TBL_MAINT":
            case "AUTORESTART":
            case "AUTO_RUNSTATS":
            case "AUTO_STATS_PROF":
            case "AUTO_STMT_STATS":
            case "AUTO_PROF_UPD":
            case "AUTO_REORG":
            case "AUTO_DEL_REC_OBJ":
            case "DFT_MON_BUFPOOL":
            case "DFT_MON_LOCK":
            case "DFT_MON_SORT":
            case "DFT_MON_STMT":
            case "DFT_MON_TABLE":
            case "DFT_MON_TIMESTAMP":
            case "DFT_MON_UOW":
            case "HEALTH_MON":
            case "LOGINDEXBUILD":
            case "MON_RTN_EXECLIST":
            case "SELF_TUNING_MEM":
            case "TRACKMOD":
               editor.Properties.Items.AddRange(OnOffItems);
               break;

            case "CF_TRANSPORT_METHOD":
               editor.Properties.Items.AddRange(TransportMethodItems);
               break;

            case "DFT_TABLE_ORG":
               editor.Properties.Items.AddRange(OrganizedByItems);
               break;
         }
      }

      /// <summary>
      /// Sets spin bounds for the focused parameter. Many bounds depend on version, platform text,
      /// or other parameters read from the same grid column through getNum and getMaxAppls, so they
      /// reflect the values currently shown in the grid rather than the server's.
      /// </summary>
      private void valueRepositorySpinEdit_Enter(object sender, EventArgs e)
      {
         SpinEdit editor = sender as SpinEdit;
         int focusedRow = -1;

         string name = string.Empty;
         if ((focusedRow = this.parametersGridView.FocusedRowHandle) >= 0)
         {
            FastRow row = (FastRow)this.parametersGridView.GetRow(focusedRow);
            name = row[0].ToString();
         }
         if (string.IsNullOrEmpty(name))
         {
            return;
         }
         if (editor == null)
         {
            return;
         }

         // The current value is saved before the bounds change and written back after them, so
         // whatever the bound changes do to Value, the editor ends up holding the value it started
         // with.
         decimal spinVal = editor.Value;

         // spin marks parameters whose valid values have a gap between a sentinel such as -1 or 0
         // and their lowest normal value. Only for these are the gap handlers attached at the end.
         bool spin = false;
         switch (name)
         {
            case "CF_CATCHUP_TRGT":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = 600;
               break;

            case "CF_DB_MEM_SZ":
               editor.Properties.MinValue = 32768;
               editor.Properties.MaxValue = uint.MaxValue;
               break;

            case "CF_LOCK_SZ":
               editor.Properties.MinValue = 4096;
               editor.Properties.MaxValue = 1073741824;
               break;

            case "CF_SCA_SZ":
               editor.Properties.MinValue = 2048;
               editor.Properties.MaxValue = 1073741824;
               break;

            case "CF_GBP_SZ":
               editor.Properties.MinValue = 4096;
               editor.Properties.MaxValue = 4294967296;
               break;

            case "PAGE_AGE_TRGT_GCR":
            case "PAGE_AGE_TRGT_MCR":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = 65535;
               break;

            case "DIAGSIZE":
               editor.Properties.MinValue = 2;
               // No upper limit is applied here beyond the widest unsigned value.
               editor.Properties.MaxValue = uint.MaxValue;
               break;

            case "RSTRT_LIGHT_MEM":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = 50;
               break;

            // Trace: 9.1 on any platform, or any NT server, gives 8 to 1000. A 32-bit Linux server
            // at 9.5 or later gives 16 to 1024, and every other case, such as 64-bit Linux at 9.7,
            // gives 256 to 32768.
            case "AGENT_STACK_SZ":
               if ((majorVersion < 9) ||
                   ((majorVersion == 9) && (minorVersion < 5))  ||
                   (serverType.Contains("NT")))
               {
                  editor.Properties.MinValue = 8;
                  editor.Properties.MaxValue = 1000;
               }
               else if ((serverType.Contains("LINUX")) &&
                        (serverType.Contains("64") == false))
               {
                  editor.Properties.MinValue = 16;
                  editor.Properties.MaxValue = 1024;
               }
               else
               {
                  editor.Properties.MinValue = 256;
                  editor.Properties.MaxValue = 32768;
               }
               break;

            // The first matching platform wins: AIX 41 to 125, NT 0 to 6, SUN 0 to 59, and
            // anything else 41 to 128.
            case "AGENTPRI":
               if (serverType.Contains("AIX"))
               {
                  editor.Properties.MinValue = 41;
                  editor.Properties.MaxValue = 125;
               }
               else if (serverType.Contains("NT"))
               {
                  editor.Properties.MinValue = 0;
                  editor.Properties.MaxValue = 6;
               }
               else if (serverType.Contains("SUN"))
               {
                  editor.Properties.MinValue = 0;
                  editor.Properties.MaxValue = 59;
               }
               else
               {
                  editor.Properties.MinValue = 41;
                  editor.Properties.MaxValue = 128;
               }
               break;

            case "APP_CTL_HEAP_SZ":
            case "MAXAGENTS":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = 64000;
               break;

            case "APPGROUP_MEM_SZ":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = 1000000;
               break;

            case "APPLHEAPSZ":
               editor.Properties.MinValue = 16;
               editor.Properties.MaxValue = 60000;
               break;

            case "APPL_MEMORY":
               editor.Properties.MinValue = 128;
               editor.Properties.MaxValue = uint.MaxValue;
               break;

            case "ARCHRETRYDELAY":
            case "NUM_LOG_SPAN":
            case "NUMARCHRETRY":
               editor.Properties.MinValue = 0;
               editor.Properties.MaxValue = 65535;
               break;

            case "ASLHEAPSZ":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = 524288;
               break;

            case "AUDIT_BUF_SZ":
               editor.Properties.MinValue = 0;
               editor.Properties.MaxValue = 65000;
               break;

            // The upper bound follows MAXAPPLS in the focused column. For example, MAXAPPLS 40
            // gives 1 to 40, while a missing, zero or non-numeric MAXAPPLS gives 1 to 60000.
            case "AVG_APPLS":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = this.getMaxAppls();
               break;

            // From 9.5 the maximum is five times MAXAPPLS, so MAXAPPLS 40 gives 200 and a missing
            // MAXAPPLS gives 300000. Before 9.5 it is a fixed 524288.
            case "CATALOGCACHE_SZ":
               editor.Properties.MinValue = -1;
               if ((majorVersion > 9) ||
                   ((majorVersion == 9) && (minorVersion >= 5)))
               {
                  editor.Properties.MaxValue = this.getMaxAppls() * 5;
               }
               else 
               {
                  editor.Properties.MaxValue = 524288;
               }
               spin = true;
               break;

            case "CHNGPGS_THRESH":
               editor.Properties.MinValue = 5;
               editor.Properties.MaxValue = 99;
               break;

            case "DATABASE_MEMORY":
            case "HADR_PEER_WINDOW":
               editor.Properties.MinValue = 0;
               editor.Properties.MaxValue = uint.MaxValue;
               break;

            case "DBHEAP":
               editor.Properties.MinValue = 32;
               editor.Properties.MaxValue = 524288;
               break;

            case "CONN_ELAPSE":
            case "DB_MEM_THRESH":
            case "MAX_CONNRETRIES":
            case "MAX_LOG":
               editor.Properties.MinValue = 0;
               editor.Properties.MaxValue = 100;
               break;

            case "DFT_DEGREE":
            case "MAX_QUERYDEGREE":
               editor.Properties.MinValue = -1;
               editor.Properties.MaxValue = 32767;
               spin = true;
               break;

            case "DFT_EXTENT_SZ":
            case "LOGPRIMARY":
               editor.Properties.MinValue = 2;
               editor.Properties.MaxValue = 256;
               break;

            case "DFT_LOADREC_SES":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = 30000;
               break;

            case "DFT_PREFETCH_SZ":
            case "NUM_FREQVALUES":
            case "NUM_QUANTILES":
               editor.Properties.MinValue = 0;
               editor.Properties.MaxValue = 32767;
               break;

            case "DFT_QUERYOPT":
               editor.Properties.MinValue = 0;
               editor.Properties.MaxValue = 9;
               break;

            case "DIAGLEVEL":
            case "NOTIFYLEVEL":
               editor.Properties.MinValue = 0;
               editor.Properties.MaxValue = 4;
               break;

            case "DL_EXPINT":
            case "DL_WT_IEXPINT":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = 31536000;
               break;

            case "DL_NUMCOPIES":
               editor.Properties.MinValue = 0;
               editor.Properties.MaxValue = 15;
               break;

            case "DL_TIME_DROP":
               editor.Properties.MinValue = 0;
               editor.Properties.MaxValue = 365;
               break;

            case "DLCHKTIME":
               editor.Properties.MinValue = 1000;
               editor.Properties.MaxValue = 600000;
               break;

            case "ESTORE_SEG_SZ":
               editor.Properties.MinValue = 0;
               if (serverType.Contains("NT"))
               {
                  editor.Properties.MaxValue = 16777216;
               }
               else
               {
                  editor.Properties.MaxValue = 1048575;
               }
               break;

            // The upper bound is FCM_NUM_RQB from the focused column. If that row is missing or
            // not numeric, getNum yields 0 and the maximum becomes 0.
            case "FCM_NUM_ANCHORS":
            case "FCM_NUM_CONNECT":
               editor.Properties.MinValue = -1;
               editor.Properties.MaxValue = this.getNum("FCM_NUM_RQB");
               spin = true;
               break;

            case "FCM_NUM_BUFFERS":
               editor.Properties.MinValue = 128;
               if (serverType.Contains("64"))
               {
                  editor.Properties.MaxValue = 524288;
               }
               else
               {
                  editor.Properties.MaxValue = 65300;
               }
               break;

            case "FCM_NUM_CHANNELS":
               editor.Properties.MinValue = 128;
               if (serverType.Contains("64"))
               {
                  editor.Properties.MaxValue = 524288;
               }
               else
               {
                  editor.Properties.MaxValue = 120000;
               }
               break;

            // The 64 marker is tested before NT, so a 64-bit NT server gets 128 to 524288 and only
            // a 32-bit NT server gets 250 to 2097152.
            case "FCM_NUM_RQB":
               if (serverType.Contains("64"))
               {
                  editor.Properties.MinValue = 128;
                  editor.Properties.MaxValue = 524288;
               }
               else if (serverType.Contains("NT"))
               {
                  editor.Properties.MinValue = 250;
                  editor.Properties.MaxValue = 2097152;
               }
               else
               {
                  editor.Properties.MinValue = 128;
                  editor.Properties.MaxValue = 120000;
               }
               break;

            case "FEDERATED_ASYNC":
            case "LOCKTIMEOUT":
               editor.Properties.MinValue = -1;
               editor.Properties.MaxValue = 32767;
               break;

            case "FENCED_POOL":
               editor.Properties.MinValue = -1;
               // Before 9.5 the ceiling is MAX_COORDAGENTS taken from the same grid column.
               if ((majorVersion < 9) || ((majorVersion == 9) && (minorVersion < 5)))
               // Version 9.1 - 9.5
               {
                  editor.Properties.MaxValue = this.getNum("MAX_COORDAGENTS");
               }
               else
               // Version 9.5++
               {
                  editor.Properties.MaxValue = 64000;
               }
               break;

            case "GROUPHEAP_RATIO":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = 99;
               break;

            case "HADR_TIMEOUT":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = uint.MaxValue;
               break;

            // Before 9: 8 to 524288. From 9.0 to 9.4: 8 to uint.MaxValue. From 9.5 on, a 64-bit
            // server gets 0 to 68719476736 and any other server 0 to 1000000.
            case "INSTANCE_MEMORY":
               if (majorVersion < 9)
               {
                  editor.Properties.MinValue = 8;
                  editor.Properties.MaxValue = 524288;
               }
               else if ((majorVersion == 9) && (minorVersion < 5))
               {
                  editor.Properties.MinValue = 8;
                  editor.Properties.MaxValue = uint.MaxValue;
               }
               else if (serverType.Contains("64"))
               {
                  editor.Properties.MinValue = (decimal)0;
                  editor.Properties.MaxValue = 68719476736;
               }
               else
               {
                  editor.Properties.MinValue = (decimal)0;
                  editor.Properties.MaxValue = 1000000;
               }
               break;

            case "JAVA_HEAP_SZ":
               editor.Properties.MinValue = 0;
               editor.Properties.MaxValue = 524288;
               break;

            case "LOCKLIST":
               editor.Properties.MinValue = 4;
               editor.Properties.MaxValue = 524288;
               break;

            case "LOGBUFSZ":
               editor.Properties.MinValue = 4;
               if (serverType.Contains("64"))
               {
                  editor.Properties.MaxValue = 65535;
               }
               else
               {
                  editor.Properties.MaxValue = 4096;
               }
               break;

            // The maximum is 262144 before version 9, 524286 from 9.0 through 9.6, and 1048572
            // from 9.7 and in every later major version.
            case "LOGFILSIZ":
               editor.Properties.MinValue = 4;
               if (majorVersion < 9)
               {
                  editor.Properties.MaxValue = 262144;
               }
               else if ((majorVersion == 9) && (minorVersion < 7))
               {
                  editor.Properties.MaxValue = 524286;
               }
               else
               {
                  editor.Properties.MaxValue = 1048572;
               }
               break;

            case "LOGSECOND":
               editor.Properties.MinValue = -1;
               editor.Properties.MaxValue = 254;
               break;

            case "MAX_CONNECTIONS":
               editor.Properties.MinValue = -1;
               editor.Properties.MaxValue = 64000;
               spin = true;
               break;

            case "MAX_COORDAGENTS":
               editor.Properties.MinValue = -1;
               // version 9.1 - 9.5
               if ((majorVersion < 9) || ((majorVersion == 9) && (minorVersion < 5)))
               {
                  // Before 9.5 the ceiling is the grid's MAXAGENTS value, so it moves whenever
                  // that row's value is edited.
                  editor.Properties.MaxValue = this.getNum("MAXAGENTS");
               }
               else // Version 9.5++
               { 
                  editor.Properties.MaxValue = 6400;
               }
               break;

            case "MAX_TIME_DIFF":
            case "START_STOP_TIME":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = 1440;
               break;

            case "MAXCAGENTS":
               editor.Properties.MinValue = -1;
               editor.Properties.MaxValue = this.getNum("MAX_COORDAGENTS");
               spin = true;
               break;

            case "MAXAPPLS":
            case "RESYNC_INTERVAL":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = 60000;
               break;

            // Before 9.5 the minimum is 2, with maximum 32768 on NT, 1950 before version 9 and
            // otherwise 65536. From 9.5 the minimum is 64: NT gets 65535 if 64-bit and 32768 if
            // not, 32-bit Linux gets 30720, and anything else 61440.
            case "MAXFILOP":
               if ((majorVersion < 9)  || ((majorVersion == 9) && (minorVersion < 5)))
               {
                  editor.Properties.MinValue = 2;
                  if (serverType.Contains("NT"))
                  {
                     editor.Properties.MaxValue = 32768;
                  }
                  else if (majorVersion < 9)
                  {
                     editor.Properties.MaxValue = 1950;
                  }
                  else
                  {
                     editor.Properties.MaxValue = 65536;
                  }
               }
               else
               {
                  editor.Properties.MinValue = 64;
                  if (serverType.Contains("NT"))
                  {
                     if (serverType.Contains("64"))
                     {
                        editor.Properties.MaxValue = 65535;
                     }
                     else
                     {
                        editor.Properties.MaxValue = 32768;
                     }
                  }
                  else if ((serverType.Contains("LINUX")) &&
                           (serverType.Contains("64") == false))
                  {
                     editor.Properties.MaxValue = 30720;
                  }
                  else
                  {
                     editor.Properties.MaxValue = 61440;
                  }
               }
               break;

            case "MAXLOCKS":
            case "SOFTMAX":
            case "UTIL_IMPACT_LIM":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = 100;
               break;

            case "MAXTOTFILOP":
               editor.Properties.MinValue = 100;
               editor.Properties.MaxValue = 32768;
               break;

            case "MIN_PRIV_MEM":
               editor.Properties.MinValue = 32;
               editor.Properties.MaxValue = 112000;
               break;

            case "MINCOMMIT":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = 25;
               break;

            case "MON_HEAP_SZ":
               editor.Properties.MinValue = 0;
               editor.Properties.MaxValue = 60000;
               break;

            case "MON_LW_THRESH":
               editor.Properties.MinValue = 100;
               editor.Properties.MaxValue = 5000000;
               break;

            case "NUM_DB_BACKUPS":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = 32767;
               break;

            case "NUM_INITAGENTS":
               editor.Properties.MinValue = 0;
               if ((majorVersion < 9) || ((majorVersion == 9) && (minorVersion < 5)))
               // Version 9.1 - 9.5
               {
                  editor.Properties.MaxValue = this.getNum("NUM_POOLAGENTS");
               }
               else // Version 9.5++
               { 
                  editor.Properties.MaxValue = 64000;
               }
               break;

            case "NUM_INITFENCED":
               editor.Properties.MinValue = 0;
               if ((majorVersion < 9) || ((majorVersion == 9) && (minorVersion < 5)))
               // Version 9.1 - 9.5
               {
                  // Before 9.5 the ceiling is computed from three grid values. For example,
                  // MAX_CONNECTIONS 100, MAXAGENTS 200 and MAX_COORDAGENTS 150 give 100 + (200 -
                  // 150) = 150.
                  editor.Properties.MaxValue = this.getNum("MAX_CONNECTIONS") + (this.getNum("MAXAGENTS") - this.getNum("MAX_COORDAGENTS"));
               }
               else // Version 9.5++
               {
                  editor.Properties.MaxValue = 64000;
               }
               break;

            case "NUM_IOCLEANERS":
               editor.Properties.MinValue = 0;
               editor.Properties.MaxValue = 255;
               break;

            case "NUM_IOSERVERS":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = 255;
               break;

            case "NUM_ESTORE_SEGS":
               editor.Properties.MinValue = 0;
               editor.Properties.MaxValue = int.MaxValue;
               break;

            case "NUM_POOLAGENTS":
               editor.Properties.MinValue = -1;
               if ((majorVersion < 9) || ((majorVersion == 9) && (minorVersion < 5)))
               // Version 9.1 - 9.5
               {
                  editor.Properties.MaxValue = this.getNum("MAXAGENTS");
               }
               else // Version 9.5++
               {
                  editor.Properties.MaxValue = 64000;
               }
               break;

            case "NUMDB":
               editor.Properties.MinValue = 1;
               editor.Properties.MaxValue = 256;
               break;

            // A server without the 64 marker gets 128000 whatever its version. A 64-bit server
            // gets 524288 before 9.7 and 2147483646 from 9.7 on.
            case "PCKCACHESZ":
               editor.Properties.MinValue = -1;
               if (serverType.Contains("64") == false)
               {
                  editor.Properties.MaxValue = 128000;
               }
               else if ((majorVersion < 9) || ((majorVersion == 9) && (minorVersion < 7)))
               {
                  editor.Properties.MaxValue = 524288;
               }
               else
               {
                  editor.Properties.MaxValue = 2147483646;
               }
               spin = true;
               break;

            case "PRIV_MEM_THRESH":
               editor.Properties.MinValue = -1;
               editor.Properties.MaxValue = 112000;
               break;

            case "QUERY_HEAP_SZ":
               editor.Properties.MinValue = 2;
               editor.Properties.MaxValue = 524288;
               break;

            case "REC_HIS_RETENTN":
               editor.Properties.MinValue = -1;
               editor.Properties.MaxValue = 30000;
               break;

            case "RQRIOBLK":
               editor.Properties.MinValue = 4096;
               editor.Properties.MaxValue = 65535;
               break;

            // Bitness picks the maximum and version picks the minimum: 250 before version 9 and 0
            // from 9 on, on both branches.
            case "SHEAPTHRES":
               if (serverType.Contains("64"))
               {
                  editor.Properties.MaxValue = int.MaxValue;
                  if (majorVersion < 9)
                  {
                     editor.Properties.MinValue = 250;
                  }
                  else
                  {
                     editor.Properties.MinValue = 0;
                  }
               }
               else
               {
                  editor.Properties.MaxValue = 2097152;
                  if (majorVersion < 9)
                  {
                     editor.Properties.MinValue = 250;
                  }
                  else
                  {
                     editor.Properties.MinValue = 0;
                  }
               }
               break;

            // Only 32-bit servers vary by version here: 524288 from version 9 and 2097152 before
            // it, with 64-bit servers always capped at int.MaxValue.
            case "SHEAPTHRES_SHR":
               editor.Properties.MinValue = 250;
               if (serverType.Contains("64"))
               {
                  editor.Properties.MaxValue = int.MaxValue;
               }
               else
               {
                  if (majorVersion >= 9)
                  {
                     editor.Properties.MaxValue = 524288;
                  }
                  else
                  {
                     editor.Properties.MaxValue = 2097152;
                  }
               }
               break;

            case "SORTHEAP":
               editor.Properties.MinValue = 16;
               if (serverType.Contains("64"))
               {
                  editor.Properties.MaxValue = 4194303;
               }
               else
               {
                  editor.Properties.MaxValue = 524288;
               }
               break;

            case "SPM_LOG_FILE_SZ":
               editor.Properties.MinValue = 4;
               editor.Properties.MaxValue = 1000;
               break;

            case "SPM_MAX_RESYNC":
               editor.Properties.MinValue = 10;
               editor.Properties.MaxValue = 256;
               break;

            case "STAT_HEAP_SZ":
               editor.Properties.MinValue = 1096;
               editor.Properties.MaxValue = 524288;
               break;

            case "STMTHEAP":
               editor.Properties.MinValue = 128;
               editor.Properties.MaxValue = 524288;
               break;

            case "UTIL_HEAP_SZ":
               editor.Properties.MinValue = 16;
               editor.Properties.MaxValue = 524288;
               break;

            case "WLM_COLLECT_INT":
               editor.Properties.MinValue = 0;
               editor.Properties.MaxValue = 32767;
               spin = true;
               break;
         }

         // Restores the value captured before the bounds were changed.
         editor.Value = spinVal;

         // Attached on each Enter of a gap parameter and removed again by
         // valueRepositorySpinEdit_Leave.
         if (spin == true)
         {
            editor.Spin += new SpinEventHandler(valueRepositorySpinEdit_Spin);
            editor.EditValueChanged += new EventHandler(valueRepositorySpinEdit_EditValueChanged);
            editor.Leave += new EventHandler(valueRepositorySpinEdit_Leave);
         }
      }

      /// <summary>
      /// Detaches the three handlers attached on Enter, so they act only while a gap parameter is
      /// being edited. Removal with new delegate instances works because delegates compare equal by
      /// target and method.
      /// </summary>
      private void valueRepositorySpinEdit_Leave(object sender, EventArgs e)
      {
         SpinEdit formatSpinEdit = sender as SpinEdit;
         if (formatSpinEdit == null)
         {
            return;
         }
         formatSpinEdit.Spin -= new SpinEventHandler(valueRepositorySpinEdit_Spin);
         formatSpinEdit.EditValueChanged -= new EventHandler(valueRepositorySpinEdit_EditValueChanged);
         formatSpinEdit.Leave -= new EventHandler(valueRepositorySpinEdit_Leave);
      }

      /// <summary>
      /// Makes the arrows jump over the gap between a parameter's sentinel and its lowest normal
      /// value; Handled stops the editor's own step. Trace for FCM_NUM_CONNECT: at 128 a down-step
      /// goes to -1, at -1 an up-step goes to 128, and any other value steps normally.
      /// </summary>
      private void valueRepositorySpinEdit_Spin(object sender, SpinEventArgs e)
      {
         SpinEdit editor = sender as SpinEdit;
         int focusedRow = -1;

         string name = string.Empty;
         if ((focusedRow = this.parametersGridView.FocusedRowHandle) >= 0)
         {
            FastRow row = (FastRow)this.parametersGridView.GetRow(focusedRow);
            name = row[0].ToString();
         }
         else
         {
            return;
         }
         if (editor == null)
         {
            return;
         }

         decimal spinValue = editor.Value;

         switch (name)
         {
            // WLM_COLLECT_INT uses 0 as its sentinel and 5 as its lowest normal value, unlike the
            // -1 sentinel of the other cases.
            case "WLM_COLLECT_INT":
               if ((spinValue == 5) && (!e.IsSpinUp))
               {
                  editor.Value = 0;
                  e.Handled = true;
               }
               else if ((spinValue == 0) && (e.IsSpinUp))
               {
                  editor.Value = 5;
                  e.Handled = true;
               }
               break;

            case "FCM_NUM_ANCHORS":
            case "FCM_NUM_CONNECT":
               if ((spinValue == 128) && (!e.IsSpinUp))
               {
                  editor.Value = -1;
                  e.Handled = true;
               }
               else if ((spinValue == -1) && (e.IsSpinUp))
               {
                  editor.Value = 128;
                  e.Handled = true;
               }
               break;

            case "CATALOGCACHE_SZ":
               if ((spinValue == 8) && (!e.IsSpinUp))
               {
                  editor.Value = -1;
                  e.Handled = true;
               }
               else if ((spinValue == -1) && (e.IsSpinUp))
               {
                  editor.Value = 8;
                  e.Handled = true;
               }
               break;

            case "DFT_DEGREE":
            case "MAX_QUERYDEGREE":
            case "MAXCAGENTS":
               if ((spinValue == 1) && (!e.IsSpinUp))
               {
                  editor.Value = -1;
                  e.Handled = true;
               }
               else if ((spinValue == -1) && (e.IsSpinUp))
               {
                  editor.Value = 1;
                  e.Handled = true;
               }
               break;

            case "PCKCACHESZ":
            case "PRIV_MEM_THRESH":
               if ((spinValue == 32) && (!e.IsSpinUp))
               {
                  editor.Value = -1;
                  e.Handled = true;
               }
               else if ((spinValue == -1) && (e.IsSpinUp))
               {
                  editor.Value = 32;
                  e.Handled = true;
               }
               break;

            // From version 9 the pair is -1 and 1. Before 9 the lowest normal value is the grid's
            // MAX_COORDAGENTS, so with 200 there a down-step from 200 goes to -1 and an up-step
            // from -1 returns to 200.
            case "MAX_CONNECTIONS":
               if (majorVersion >= 9)
               {
                  if ((spinValue == 1) && (!e.IsSpinUp))
                  {
                     editor.Value = -1;
                     e.Handled = true;
                  }
                  else if ((spinValue == -1) && (e.IsSpinUp))
                  {
                     editor.Value = 1;
                     e.Handled = true;
                  }
               }
               else
               {
                  decimal mca = getNum("MAX_COORDAGENTS");
                  if ((spinValue == mca) && (!e.IsSpinUp))
                  {
                     editor.Value = -1;
                     e.Handled = true;
                  }
                  else if ((spinValue == -1) && (e.IsSpinUp))
                  {
                     editor.Value = mca;
                     e.Handled = true;
                  }
               }
               break;
         }
      }

      /// <summary>
      /// Snaps a typed value that falls inside a gap to the sentinel. Trace: WLM_COLLECT_INT typed
      /// as 3 becomes 0, CATALOGCACHE_SZ typed as 5 becomes -1, and DFT_DEGREE changes only 0.
      /// Setting Value raises this event again, but the sentinel matches no condition, so it does
      /// not repeat.
      /// </summary>
      private void valueRepositorySpinEdit_EditValueChanged(object sender, EventArgs e)
      {
         SpinEdit editor = sender as SpinEdit;
         int focusedRow = -1;

         string name = string.Empty;
         if ((focusedRow = this.parametersGridView.FocusedRowHandle) >= 0)
         {
            FastRow row = (FastRow)this.parametersGridView.GetRow(focusedRow);
            name = row[0].ToString();
         }
         else
         {
            return;
         }
         if (editor == null)
         {
            return;
         }

         decimal spinValue = editor.Value;
         switch (name)
         {
            case "WLM_COLLECT_INT":
               if ((spinValue > 0) && (spinValue < 5))
               {
                  editor.Value = 0;
               }
               break;

            case "FCM_NUM_ANCHORS":
            case "FCM_NUM_CONNECT":
               if ((spinValue > -1) && (spinValue < 128))
               {
                  editor.Value = -1;
               }
               break;

            case "CATALOGCACHE_SZ":
               if ((spinValue > -1) && (spinValue < 8))
               {
                  editor.Value = -1;
               }
               break;

            case "DFT_DEGREE":
            case "MAX_QUERYDEGREE":
            case "MAXCAGENTS":
               if (spinValue == 0)
               {
                  editor.Value = -1;
               }
               break;

            case "PCKCACHESZ":
            case "PRIV_MEM_THRESH":
               if ((spinValue > -1) && (spinValue < 32))
               {
                  editor.Value = -1;
               }
               break;

            case "MAX_CONNECTIONS":
               if (majorVersion >= 9)
               {
                  if (spinValue == 0)
                  {
                     editor.Value = -1;
                  }
               }
               else
               {
                  // Before version 9 the gap runs up to the grid's MAX_COORDAGENTS, so with 200
                  // there any typed value from 0 to 199 becomes -1.
                  decimal mca = getNum("MAX_COORDAGENTS");
                  if ((spinValue > -1) && (spinValue < mca))
                  {
                     editor.Value = -1;
                  }
               }
               break;
         }
      }

      /// <summary>
      /// Closing the editor as soon as a list item is picked commits the choice to the row without
      /// waiting for focus to move. Both the value and flag combo boxes share this handler.
      /// </summary>
      private void RepositoryComboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
         this.CloseEditor();
      }

      /// <summary>
      /// Opens the dialog for the focused parameter, passing the cell's current text and the server
      /// version. On OK the dialog's StrValue is written into the row and the row is repainted. The
      /// editor is closed afterwards in every case, including names with no dialog.
      /// </summary>
      private void valueRepositoryCustomEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
      {
         int focusedRow = -1;
         int editColumnHandle = -1;

         string name = string.Empty;
         string val = string.Empty;

         if ((focusedRow = this.parametersGridView.FocusedRowHandle) >= 0)
         {
            // The column handle doubles as the field index into the FastRow, so grid columns must
            // line up with table columns.
            if ((editColumnHandle = this.parametersGridView.FocusedColumn.ColumnHandle) >= 0)
            {
               FastRow row = (FastRow)this.parametersGridView.GetRow(focusedRow);
               name = row[0].ToString();
               val = row[editColumnHandle].ToString();
               switch (name)
               {
                  case "DFT_MTTB_TYPES":
                     using (ParamMTTBTypesDialog mttbTypesDialog = new ParamMTTBTypesDialog(val,
                                                                                majorVersion,
                                                                                minorVersion))
                     {
                        if (mttbTypesDialog.ShowDialog() == DialogResult.OK)
                        {
                           row[editColumnHandle] = mttbTypesDialog.StrValue;
                           this.parametersGridView.RefreshRow(focusedRow);
                        }
                     }
                     break;

                  case "LOGARCHMETH1":
                     using (ParamLOGARCHMETH1Dialog paramLOGARCHMETH1Dialog = new ParamLOGARCHMETH1Dialog(val,
                                                                                               majorVersion,
                                                                                               minorVersion))
                     {
                        if (paramLOGARCHMETH1Dialog.ShowDialog() == DialogResult.OK)
                        {
                           row[editColumnHandle] = paramLOGARCHMETH1Dialog.StrValue;
                           this.parametersGridView.RefreshRow(focusedRow);
                        }
                     }
                     break;

                  case "SSL_CIPHERSPECS":
                     using (ParamSSLCipherspecsDialog paramSSLCipherspecsDialog = new ParamSSLCipherspecsDialog(val,
                                                                                                 majorVersion,
                                                                                                 minorVersion))
                     {
                        if (paramSSLCipherspecsDialog.ShowDialog() == DialogResult.OK)
                        {
                           row[editColumnHandle] = paramSSLCipherspecsDialog.StrValue;
                           this.parametersGridView.RefreshRow(focusedRow);
                        }
                     }
                     break;
               }
            }
         }

         this.CloseEditor();
      }

      /// <summary>
      /// The expanded memo editor needs the same length check as the plain string editor. Closing
      /// its popup commits the edit through CloseEditor.
      /// </summary>
      void repositoryItemStringExpandedEdit_Enter(object sender, EventArgs e)
      {
         MemoExEdit memo = sender as MemoExEdit;
         if (memo == null)
         {
            return;
         }

         memo.EditValueChanging += repositoryItemStringEdit_EditValueChanging;
         memo.Closed += memoExEdit_Closed;
      }

      /// <summary>
      /// Cancels a change that would make the text longer than the focused parameter's limit, so
      /// the editor keeps its previous text. Unlisted names allow 256 characters, and with no
      /// focused row every change is cancelled. Example: for DL_TOKEN, typing an eleventh character
      /// is refused.
      /// </summary>
      void repositoryItemStringEdit_EditValueChanging(object sender, ChangingEventArgs e)
      {
         int maxSize = 0;
         int focusedRow = -1;

         string name = string.Empty;
         if ((focusedRow = this.parametersGridView.FocusedRowHandle) >= 0)
         {
            FastRow row = (FastRow)this.parametersGridView.GetRow(focusedRow);
            name = row[0].ToString();
         }
         else
         {
            e.Cancel = true;
            return;
         }

         switch(name)
         {
            case "CLNT_KRB_PLUGIN":
            case "CLNT_PW_PLUGIN":
            case "GROUP_PLUGIN":
            case "LOCAL_GSSPLUGIN":
            case "SRVCON_PW_PLUGIN":
               maxSize = 33;
               break;

            case "CLUSTER_MGR":
               maxSize = 262;
               break;

            case "DFT_ACCOUNT_STR":
               maxSize = 25;
               break;

            case "DFTDBPATH":
            case "DIAGPATH":
               maxSize = 215;
               break;

            case "DL_TOKEN":
               maxSize = 10;
               break;

            case "FAILARCHPATH":
               maxSize = 243;
               break;

            case "HADR_LOCAL_HOST":
            case "HADR_REMOTE_HOST":
               maxSize = 256;
               break;

            case "HADR_LOCAL_SVC":
            case "HADR_REMOTE_SVC":
               maxSize = 41;
               break;

            case "HADR_REMOTE_INST":
               maxSize = 9;
               break;

            case "JDK_PATH":
               maxSize = 255;
               break;

            case "LOGARCHOPT1":
            case "LOGARCHOPT2":
               maxSize = 243;
               break;

            case "MIRRORLOGPATH":
            case "NEWLOGPATH":
            case "OVERFLOWLOGPATH":
            case "VENDOROPT":
               maxSize = 242;
               break;

            case "NNAME":
            case "TM_DATABASE":
               maxSize = 8;
               break;

            case "SPM_LOG_PATH":
               maxSize = 226;
               break;

            case "SPM_NAME":
               maxSize = 8;
               break;

            case "SSL_SVCENAME":
            case "SVCENAME":
               maxSize = 14;
               break;

            case "SSL_SVR_LABEL":
               maxSize = 1023;
               break;

            case "SYSADM_GROUP":
            case "SYSCTRL_GROUP":
            case "SYSMAINT_GROUP":
            case "SYSMON_GROUP":
               if ((majorVersion < 9) || ((majorVersion == 9) && (minorVersion < 5))) // 9.1 - 9.5
               {
                  maxSize = 30;
               }
               else // 9.5++
               {
                  maxSize = 128;
               }
               break;

            case "TP_MON_NAME":
               maxSize = 19;
               break;

            case "TSM_MGMTCLASS":
               maxSize = 30;
               break;

            case "TSM_NODENAME":
            case "TSM_OWNER":
            case "TSM_PASSWORD":
            case "TPNAME":
               maxSize = 64;
               break;

            default:
               maxSize = 256;
               break;
         }
         // NewValue is expected to be a string. The whole new text is measured, so a paste that
         // would exceed the limit is refused as a whole rather than truncated.
         if (((string)e.NewValue).Length > maxSize)
         {
            e.Cancel = true;
         }
      }

      /// <summary>
      /// Closing the memo popup commits its text to the row immediately.
      /// </summary>
      void memoExEdit_Closed(object sender, ClosedEventArgs e)
      {
         this.CloseEditor();
      }

      /// <summary>
      /// Sets precision and a regular-expression input mask for the two fractional parameters;
      /// other number editors are left as generated.
      /// </summary>
      void repositoryItemCalcEdit_Enter(object sender, EventArgs e)
      {
         CalcEdit editor = sender as CalcEdit;
         int focusedRow = -1;

         string name = string.Empty;
         if ((focusedRow = this.parametersGridView.FocusedRowHandle) >= 0)
         {
            FastRow row = (FastRow)this.parametersGridView.GetRow(focusedRow);
            name = row[0].ToString();
         }
         if (string.IsNullOrEmpty(name))
         {
            return;
         }
         if (editor == null)
         {
            return;
         }

         switch (name)
         {
            case "COMM_BANDWIDTH":
               editor.Properties.Precision = 1;
               editor.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
               // The pattern allows up to three digits, one optional character of any kind, then
               // at most one digit. Precision 1 matches the single fractional digit.
               editor.Properties.Mask.EditMask = "\\d{0,3}.?\\d?";
               break;

            case "CPUSPEED":
               editor.Properties.Precision = 10;
               editor.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
               // The pattern allows one optional digit, one optional character, then up to ten
               // digits, with Precision 10 to match.
               editor.Properties.Mask.EditMask = "\\d?.?\\d{0,10}";
               break;
         }
      }

      /// <summary>
      /// Rejects out-of-range values for the two fractional parameters while the user types; other
      /// names accept any value. With no focused row every change is cancelled.
      /// </summary>
      void repositoryItemCalcEdit_EditValueChanging(object sender, ChangingEventArgs e)
      {
         int focusedRow = -1;

         string name = string.Empty;
         if ((focusedRow = this.parametersGridView.FocusedRowHandle) >= 0)
         {
            FastRow row = (FastRow)this.parametersGridView.GetRow(focusedRow);
            name = row[0].ToString();
         }
         else
         {
            e.Cancel = true;
            return;
         }

         decimal outValue = default(decimal);
         if (e.NewValue is string)
         {
            // Unparsable text leaves 0, which is below both minimums, so it is cancelled for the
            // two checked names. Trace: COMM_BANDWIDTH typed as 150000 or 0.05 is cancelled, while
            // 12.5 is kept.
            decimal.TryParse(e.NewValue.ToString(), out outValue);
         }
         else
         {
            // A non-string value is unboxed as decimal, so the editor must supply a boxed decimal
            // here.
            outValue = (decimal)e.NewValue;
         }

         switch (name)
         {
            case "COMM_BANDWIDTH":
               if ((outValue < 0.1M) || (outValue > 100000M))
               {
                  e.Cancel = true;
               }
               break;

            case "CPUSPEED":
               if ((outValue < 0.0000000001M) || (outValue > 1M))
               {
                  e.Cancel = true;
               }
               break;
         }
      }

      /// <summary>
      /// Returns MAXAPPLS from the grid column matching the focused column, or 60000 if none
      /// applies. The grid column's name without its first three characters names the data column,
      /// so a column named "colValue" reads the "Value" field. A non-numeric MAXAPPLS stops the
      /// search with 60000, while zero or a negative value keeps scanning.
      /// </summary>
      decimal getMaxAppls()
      {
         decimal retVal = 60000;
         string colName = this.parametersGridView.FocusedColumn.Name;
         int focusedColumn = -1;
         FastTable t = this.parametersGridControl.DataSource as FastTable;
         if (t != null)
         {
            if (colName.Length > 3)
            {
               if ((focusedColumn = t.Columns.IndexOf(colName.Substring(3))) >= 0)
               {
                  foreach (FastRow r in t)
                  {
                     if (r[0].ToString().Equals("MAXAPPLS"))
                     {
                        decimal val = 0;
                        if (decimal.TryParse(r[focusedColumn].ToString(), out val))
                        {
                           if (val > 0)
                           {
                              retVal = val;
                              break;
                           }
                        }
                        else
                        {
                           break;
                        }
                     }
                  }
               }
            }
         }
         return retVal;
      }

      /// <summary>
      /// Returns the named parameter's numeric value from the data column matching the focused grid
      /// column, found the same way as in getMaxAppls. A missing row, missing column or unparsable
      /// text gives 0, and callers use that 0 directly as a bound.
      /// </summary>
      decimal getNum(string parameter)
      {
         decimal retVal = 0;
         string colName = this.parametersGridView.FocusedColumn.Name;
         int focusedColumn = -1;
         FastTable t = this.parametersGridControl.DataSource as FastTable;
         if (t != null)
         {
            if (colName.Length > 3)
            {
               if ((focusedColumn = t.Columns.IndexOf(colName.Substring(3))) >= 0)
               {
                  foreach (FastRow r in t)
                  {
                     if (r[0].ToString().Equals(parameter))
                     {
                        // TryParse writes 0 on failure, so an unparsable value still returns 0.
                        decimal.TryParse(r[focusedColumn].ToString(), out retVal);
                        break;
                     }
                  }
               }
            }
         }
         return retVal;
      }

      /// <summary>
      /// Cancel discards all pending table edits and is marked handled. End-edit commits the open
      /// editor, then runs the subclass's saveChanges. AdminApiException and DatabaseException are
      /// shown in an error dialog with their help link and inner message, and any other exception
      /// is rethrown, which skips the Handled assignment.
      /// </summary>
      void Navigator_ButtonClick(object sender, NavigatorButtonClickEventArgs e)
      {
         if (e.Button.ButtonType == NavigatorButtonType.CancelEdit)
         {
            (this.parametersGridControl.DataSource as FastTable).RejectChanges();
            // we need to unhook the save button, at this level, as this is the original server value that we have been editing
            // hence nothing to save.  set the e.handled = true so that the save button handler at this level is not fired.
            e.Handled = true;
         }
         else if (e.Button.ButtonType == NavigatorButtonType.EndEdit)
         {
            // The open editor is committed first so its value is part of what saveChanges reads.
            CloseEditor();
            Exception err = this.saveChanges();
            if (err != null)
            {
               string message = null;
               string helpLink = null;
               string innerException = null;

               if ((err is AdminApiException) || (err is DatabaseException))
               {
                  message = err.Message;
                  helpLink = err.HelpLink;
                  if (err.InnerException != null)
                  {
                     innerException = err.InnerException.Message;
                  }
               }
               else
               {
                  throw err;
               }

               if (!string.IsNullOrEmpty(message))
               {
                  ConfirmationForm.Show(message,
                                        new ConfIdentifier(Confirmations.Retry),
                                        new ConfButtons(ConfirmationButtons.OK),
                                        new ConfIcon(SystemIcons.Error),
                                        new ConfCaption(Global.GetString("Database Error")),
                                        new ConfHelp(helpLink),
                                        new ConfExtra(innerException));
               }
            }
            e.Handled = true;
         }
      }
      
      /// <summary>
      /// Closing the grid editor alone leaves the FastRow in edit mode, so EndEdit is called on the
      /// focused row to commit the value. Nothing happens when no editor is open.
      /// </summary>
      public void CloseEditor()
      {
         if (this.parametersGridView.IsEditing)
         {
            this.parametersGridView.CloseEditor();
            int focusedRow = -1;

            if ((focusedRow = this.parametersGridView.FocusedRowHandle) >= 0)
            {
               FastRow row = (FastRow)this.parametersGridView.GetRow(focusedRow);
               row.EndEdit();
            }
         }
      }

      /// <summary>
      /// Appends one configuration statement to script and records the change in newValuesList.
      /// Only changed parts are appended. Trace: a database parameter SORTHEAP changed from 256 to
      /// 512 on version 10, partition 0, gives "UPDATE DB CFG DBPARTITIONNUM 0 USING SORTHEAP 512";
      /// a flags-only change to Automatic on an instance gives "UPDATE DBM CFG USING SORTHEAP
      /// AUTOMATIC".
      /// </summary>
      protected void updateScript(short? node,
                                  System.Text.StringBuilder script,
                                  List<ParameterChanges> newValuesList,
                                  System.Data.DataRow row,
                                  string newValue,
                                  string oldValue,
                                  string newFlags,
                                  string oldFlags,
                                  bool isDeferred,
                                  int partitionNo)
      {
         const string UPDATEDBSTMT = "UPDATE DB CFG ";
         string UPDTEDBVAR1 = UPDATEDBSTMT;
         const string UPDATEDVAR2 = "USING {0}";
         // From version 10 the database form names the partition, so its format string takes the
         // partition and the name; before 10 it takes only the name.
         if (majorVersion >= 10)
         {
            UPDTEDBVAR1 += "DBPARTITIONNUM {0} USING {1}";
         }
         else
         {
            UPDTEDBVAR1 += UPDATEDVAR2;
         }
         const string UPDATEMASTERSTMT = "UPDATE {0} CFG USING {1}";
         const string UPDATEMASTEROBJ = "DB";
         const string UPDATEMASTERINS = "DBM";
         string stmtText = string.Empty;
         // Instance (DBM) statements never name a partition, whatever the version.
         string cfgObj = this.IsDBM ? UPDATEMASTERINS : UPDATEMASTEROBJ;
         string parm = row["ParameterName"].ToString();
         if (this.IsDBM)
         {
            stmtText = string.Format(UPDATEMASTERSTMT, cfgObj, parm);
         }
         else
         {
            if (majorVersion >= 10)
            {
               stmtText = string.Format(UPDTEDBVAR1, partitionNo, parm);
            }
            else
            {
               stmtText = string.Format(UPDTEDBVAR1, parm);
            }
         }
         // An empty value becomes two double-quote characters so the statement still carries an
         // argument. The comparison below runs after this substitution, so an empty-to-empty value
         // counts as unchanged.
         if (newValue == string.Empty)
         {
            newValue = "\"\"";
         }
         if (oldValue == string.Empty)
         {
            oldValue = "\"\"";
         }
         if (newValue != oldValue)
         {
            stmtText += " " + newValue;
         }
         // newFlags must be non-null, since it is upper-cased here and again in the AUTOMATIC test
         // below.
         if (newFlags != oldFlags)
         {
            stmtText += " " + newFlags.ToUpperInvariant();
         }
         if (isDeferred)
         {
            stmtText += " DEFERRED";
         }
         // The first change for a node, detected by an empty list, is preceded by a localized
         // comment header naming the configuration kind and node. A blank line separates it from
         // any earlier text.
         if (node != null)
         {
            if (newValuesList.Count <= 0)
            {
               if (script.Length > 0)
               {
                  script.AppendLine(string.Empty);
               }
               script.AppendLine("-- " + Global.GetString("{0} parameter changes for node {1}.", cfgObj, node));
            }
         }
         // The recorded flag text is the new flags when they changed. AUTOMATIC is recorded even
         // when unchanged, matched case-insensitively; anything else records an empty string.
         string tempReset = string.Empty;
         if (newFlags != oldFlags)
         {
            tempReset = newFlags;
         }
         else
         {
            if (newFlags.ToUpperInvariant() == "AUTOMATIC")
            {
               tempReset = newFlags;
            }
         }
         script.AppendLine(stmtText);
         // The record keeps the substituted value, so an emptied parameter is stored as two double
         // quotes, and takes its token from the row's Token field.
         newValuesList.Add(new ParameterChanges(node, parm, row["Token"].ToString(), newValue, tempReset, isDeferred ? "Yes" : "No"));
      }

      /// <summary>
      /// Selects instance (DBM) or database configuration, both for the INDEXREC lists and for the
      /// statements built by updateScript.
      /// </summary>
      protected virtual bool IsDBM
      {
         get { return false; }
      }

      protected virtual string Database
      {
         get { return string.Empty; }
      }

      /// <summary>
      /// Subclass hook deciding whether the parameter-name cell is drawn bold.
      /// </summary>
      protected virtual bool DrawBold(FastRow row)
      {
         return false;
      }

      /// <summary>
      /// Returns the error rather than throwing it. The navigator's save path shows
      /// AdminApiException and DatabaseException in a dialog and rethrows every other type; null
      /// means success.
      /// </summary>
      protected virtual Exception saveChanges()
      {
         return null;
      }

      /// <summary>
      /// Subclass hook returning pending changes in the same shape as Updates; the base has none.
      /// </summary>
      public virtual Dictionary<short, List<ParameterChanges>> getChanges()
      {
         return null;
      }

      #endregion // Private methods

      #region Protected Variables

      /// <summary>
      /// Context-menu items created in InitializeGrid. They are protected so subclasses can handle
      /// their clicks.
      /// </summary>
      protected BarButtonItem bbiResetValue;
      protected BarButtonItem bbiSetValueToDefault;
      protected BarButtonItem bbiSetAllNodesToValue;

      /// <summary>
      /// One format shared by all custom drawing; InitializeGrid sets its alignment and no-wrap
      /// flag.
      /// </summary>
      readonly StringFormat sf = new StringFormat();

      #endregion // Protected Variables

      #region Private Variables

      /// <summary>
      /// Parameter name to editor kind, built once by InitializeGrid from the lists below and
      /// shared by all instances.
      /// </summary>
      static Dictionary<string, EditorType> editorDictionary;

      /// <summary>
      /// Names edited with the shared integer spin editor; their bounds are set in
      /// valueRepositorySpinEdit_Enter.
      /// </summary>
      static readonly string[] spinEdits = 
      {
         "AGENT_STACK_SZ",
         "AGENTPRI",
         "APP_CTL_HEAP_SZ",
         "APPGROUP_MEM_SZ",
         "APPLHEAPSZ",
         "APPL_MEMORY",
         "ARCHRETRYDELAY",
         "ASLHEAPSZ",
         "AUDIT_BUF_SZ",
         "AVG_APPLS",
         "CATALOGCACHE_SZ",
         "CHNGPGS_THRESH",
         "CONN_ELAPSE",
         "DATABASE_MEMORY",
         "DBHEAP",
         "DB_MEM_THRESH",
         "DFT_DEGREE",
         "DFT_EXTENT_SZ",
         "DFT_LOADREC_SES",
         "DFT_PREFETCH_SZ",
         "DFT_QUERYOPT",
         "DIAGLEVEL",
         "DL_EXPINT",
         "DL_NUMCOPIES",
         "DL_TIME_DROP",
         "DL_WT_IEXPINT",
         "DLCHKTIME",
         "ESTORE_SEG_SZ",
         "FCM_NUM_ANCHORS",
         "FCM_NUM_BUFFERS",
         "FCM_NUM_CHANNELS",
         "FCM_NUM_CONNECT",
         "FCM_NUM_RQB",
         "FEDERATED_ASYNC",
         "FENCED_POOL",
         "GROUPHEAP_RATIO",
         "HADR_PEER_WINDOW",
         "HADR_TIMEOUT",
         "INSTANCE_MEMORY",
         "JAVA_HEAP_SZ",
         "LOCKLIST",
         "LOCKTIMEOUT",
         "LOGBUFSZ",
         "LOGFILSIZ",
         "LOGPRIMARY",
         "LOGSECOND",
         "MAX_CONNECTIONS",
         "MAX_CONNRETRIES",
         "MAX_COORDAGENTS",
         "MAX_LOG",
         "MAX_QUERYDEGREE",
         "MAXAGENTS",
         "MAXCAGENTS",
         "MAXAPPLS",
         "MAXFILOP",
         "MAXLOCKS",
         "MAXTOTFILOP",
         "MIN_PRIV_MEM",
         "MINCOMMIT",
         "MON_HEAP_SZ",
         "MON_LW_THRESH",
         "NOTIFYLEVEL",
         "NUM_DB_BACKUPS",
         "NUM_ESTORE_SEGS",
         "NUM_FREQVALUES",
         "NUM_INITAGENTS",
         "NUM_INITFENCED",
         "NUM_IOCLEANERS",
         "NUM_IOSERVERS",
         "NUM_LOG_SPAN",
         "NUM_POOLAGENTS",
         "NUM_QUANTILES",
         "NUMARCHRETRY",
         "NUMDB",
         "PCKCACHESZ",
         "PRIV_MEM_THRESH",
         "QUERY_HEAP_SZ",
         "REC_HIS_RETENTN",
         "RESYNC_INTERVAL",
         "RQRIOBLK",
         "SHEAPTHRES",
         "SHEAPTHRES_SHR",
         "SOFTMAX",
         "SORTHEAP",
         "SPM_LOG_FILE_SZ",
         "SPM_MAX_RESYNC",
         "START_STOP_TIME",
         "STAT_HEAP_SZ",
         "STMTHEAP",
         "UTIL_HEAP_SZ",
         "UTIL_IMPACT_LIM",
         "WLM_COLLECT_INT",
         "CF_CATCHUP_TRGT",
         "CF_DB_MEM_SZ",
         "CF_GBP_SZ",
         "CF_LOCK_SZ",
         "CF_SCA_SZ",
         "PAGE_AGE_TRGT_GCR",
         "PAGE_AGE_TRGT_MCR",
         "DIAGSIZE",
         "RSTRT_LIGHT_MEM"
      };

      /// <summary>
      /// Names edited with a generated number editor, given masks and range checks by the
      /// number-editor handlers.
      /// </summary>
      static readonly string[] floatEdits =
      {
         "COMM_BANDWIDTH",
         "CPUSPEED"
      };

      /// <summary>
      /// Names edited with the shared drop-down; their items come from
      /// valueRepositoryComboBox_Enter.
      /// </summary>
      static readonly string[] dropEdits =
      {
         "ALT_COLLATE",
         "ALTERNATE_AUTH_ENC",
         "AUTO_MAINT",
         "AUTO_REVAL",
         "AUTO_DB_BACKUP",
         "AUTO_TBL_MAINT",
         "AUTORESTART",
         "AUTO_RUNSTATS",
         "AUTO_STATS_PROF",
         "AUTO_STMT_STATS",
         "AUTO_PROF_UPD",
         "AUTO_REORG",
         "AUTHENTICATION",
         "AUTO_DEL_REC_OBJ",
         "BLK_LOG_DSK_FUL",
         "CATALOG_NOAUTH",
         "CUR_COMMIT",
         "DATALINKS",
         "DEC_TO_CHAR_FMT",
         "DECFLT_ROUNDING",
         "DFT_MON_BUFPOOL",
         "DFT_MON_LOCK",
         "DFT_REFRESH_AGE",
         "DFT_MON_SORT",
         "DFT_MON_STMT",
         "DFT_MON_TABLE",
         "DFT_MON_TIMESTAMP",
         "DFT_MON_UOW",
         "DFT_SQLMATHWARN",
         "DIR_CACHE",
         "DISCOVER",
         "DISCOVER_DB",
         "DISCOVER_INST",
         "DL_UPPER",
         "DYN_QUERY_MGMT",
         "ENABLE_XMLCHAR",
         "FED_NOAUTH",
         "FEDERATED",
         "HADR_SYNCMODE",
         "HEALTH_MON",
         "INDEXREC",
         "INTRA_PARALLEL",
         "KEEPFENCED",
         "LOGARCHMETH2",
         "LOGINDEXBUILD",
         "LOGRETAIN",
         "MIN_DEC_DIV_3",
         "MON_ACT_METRICS",
         "MON_DEADLOCK",
         "MON_LOCKTIMEOUT",
         "MON_LOCKWAIT",
         "MON_OBJ_METRICS",
         "MON_REQ_METRICS",
         "MON_UOW_DATA",
         "SELF_TUNING_MEM",
         "SEQDETECT",
         "STMT_CONC",
         "SRVCON_AUTH",
         "SRV_PLUGIN_MODE",
         "SSL_VERSIONS",
         "TRACKMOD",
         "TRUST_ALLCLNTS",
         "TRUST_CLNTAUTH",
         "USE_SNA_AUTH",
         "USEREXIT",
         "MON_RTN_DATA",
         "MON_RTN_EXECLIST",
         "EXTENDED_ROW_SZ",
         "STRING_UNITS",
         "CF_TRANSPORT_METHOD",
         "DFT_TABLE_ORG",
         "NCHAR_MAPPING"
      };

      /// <summary>
      /// Names edited with the file-browser editor; the key-database and stash names also get a
      /// file filter on Enter.
      /// </summary>
      static readonly string[] ftpEdits =
      {
         "SSL_SVR_KEYDB",
         "SSL_SVR_STASH",
         "SSL_CLNT_KEYDB",
         "SSL_CLNT_STASH"
      };

      /// <summary>
      /// Names whose button opens a dedicated dialog in valueRepositoryCustomEdit_ButtonClick.
      /// </summary>
      static readonly string[] customEdits =
      {
         "DFT_MTTB_TYPES",
         "LOGARCHMETH1",
         "SSL_CIPHERSPECS"
      };

      /// <summary>
      /// Flag choices; flagRepositoryEditor_Enter picks one of these three per parameter and
      /// version.
      /// </summary>
      static readonly string[] FlagRange = { "Automatic", "Manual" };
      static readonly string[] FlagRangeWCalc = { "Automatic", "Computed", "Manual" };
      static readonly string[] FlagRangeWOAuto = { "Computed",  "Manual" };

      /// <summary>
      /// Fixed value lists that valueRepositoryComboBox_Enter adds to the drop-down by parameter
      /// name.
      /// </summary>
      static readonly string[] OnOffItems = { "ON", "OFF" };
      static readonly string[] YesNoItems = { "YES", "NO" };
      static readonly string[] DiscoverItems = { "DISABLE", "KNOWN", "SEARCH" };
      static readonly string[] EnabDisabItems = { "ENABLE", "DISABLE" };
      static readonly string[] AltCollateItems = { "IDENTITY_16BIT" };
      static readonly string[] AlternateAuthItems = { "NOT_SPECIFIED", "AES_CMP", "AES_ONLY" };
      static readonly string[] AuthItems = { "NOT_SPECIFIED", "SERVER", "CLIENT", "SERVER_ENCRYPT", "DATA_ENCRYPT", "DATA_ENCRYPT_CMP", "KERBEROS", "KRB_SERVER_ENCRYPT", "GSSPLUGIN", "GSS_SERVER_ENCRYPT" };
      static readonly string[] AutoRevalItems = { "DISABLED", "IMMEDIATE", "DEFERRED", "DEFERRED_FORCE" };
      static readonly string[] CurCommitItems = { "DISABLED", "ON", "AVAILABLE" };
      static readonly string[] DecToCharFmtItems = { "V95", "NEW" };
      static readonly string[] DecFltItems = { "ROUND_HALF_EVEN", "ROUND_HALF_UP", "ROUND_DOWN", "ROUND_CEILING", "ROUND_FLOOR" };
      static readonly string[] HADRSyncItems = { "SYNC", "NEARSYNC", "ASYNC" };
      static readonly string[] IndexrecItemsDBM = { "RESTART", "RESTART_NO_REDO", "ACCESS", "ACCESS_NO_REDO" };
      static readonly string[] IndexrecItemsDB = { "SYSTEM", "RESTART", "RESTART_NO_REDO", "ACCESS", "ACCESS_NO_REDO" };
      static readonly string[] IntrParItems = { "SYSTEM", "NO", "YES" };
      static string[] LogArchMeth1Items = { "OFF", "LOGRETAIN", "USEREXIT", "DISK", "TSM", "VENDOR" };
      static readonly string[] LogArchMeth2Items = { "OFF" };
      static readonly string[] LogRetainItems = { "NO", "RECOVERY" };
      static readonly string[] MonMetricItems = { "NONE", "BASE", "EXTENDED" };
      static readonly string[] MonConfigItems = { "NONE", "WITHOUT_HIST", "WITH_HIST", "HIST_AND_VALUES" };
      static readonly string[] MonUOWItems = { "NONE", "BASE" };
      static readonly string[] RefreshAgeItems = { "0", "ANY" };
      static readonly string[] SrvConAuthItems = { "SERVER", "CLIENT", "SERVER_ENCRYPT", "KERBEROS", "KRB_SERVER_ENCRYPT", "GSSPLUGIN", "GSS_SERVER_ENCRYPT" };
      static readonly string[] SSLVersionsItems = { "", "TLSv1" };
      static readonly string[] SrvPluginModeItems = { "UNFENCED" };
      static readonly string[] StmtConcItems = { "OFF", "LITERALS" };
      static readonly string[] TrustAllClntsItems = { "YES", "NO", "DRDAONLY" };
      static readonly string[] TrustClntAuthItems = { "CLIENT", "SERVER" };
      static readonly string[] StringItems = { "SYSTEM", "CODEUNITS32" };
      static readonly string[] CharItems = { "CHAR_CU32", "GRAPHIC_CU32", "GRAPHIC_CU16", "NOT_APPLICABLE" };
      static readonly string[] TransportMethodItems = { "SYSTEM" };
      static readonly string[] OrganizedByItems = { "ROW", "COLUMN" };

      /// <summary>
      /// The last grid and parameter name a tooltip was shown for, so mouse moves within the same
      /// cell do not show it again.
      /// </summary>
      string lastHintColumn = string.Empty;
      object lastHintObject = null;

      /// <summary>
      /// Catalog node collection, created on the first file-browser Enter and reused afterwards.
      /// </summary>
      DB2NodeCollection nodes = null;
      int majorVersion;
      int minorVersion;
      string serverType;

      /// <summary>
      /// Callback passed to the file-browser factory in InitializeComponent; it is filled in the
      /// constructor before that call.
      /// </summary>
      readonly EventHandler ftpRepositoryEditorChangedEvent;

      #endregion // Private Variables

      #region Private Components

      /// <summary>
      /// Repository items shared by every cell that uses them; each editor's per-parameter setup
      /// happens in its Enter handler.
      /// </summary>
      private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit emptyRepository;
      private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit valueRepositorySpinEdit;
      private DevExpress.XtraEditors.Repository.RepositoryItemComboBox valueRepositoryComboBox;
      private DevExpress.XtraEditors.Repository.RepositoryItemComboBox flagRepositoryEditor;
      private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit valueRepositoryCustomEdit;
      private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ftpRepositoryEditor;

      private System.ComponentModel.IContainer components;
      /// <summary>
      /// Assigned by InitializeGrid; every handler that reads the focused row depends on these two
      /// fields.
      /// </summary>
      private Quest.Toad.Grid.ToadGridControl parametersGridControl;
      private DevExpress.XtraGrid.Views.Grid.GridView parametersGridView;
      #endregion

      #region Designer

      /// <summary>
      /// Creates the repository items and wires their handlers. The spin editor accepts whole
      /// numbers with an optional minus sign. The combo boxes allow only list picks and commit on
      /// selection. The custom editor's button opens the parameter dialogs. The file-browser item
      /// comes from its factory with the callback delegate.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametersBaseControl));

         this.emptyRepository = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
         this.valueRepositorySpinEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
         this.valueRepositoryComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
         this.flagRepositoryEditor = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
         this.valueRepositoryCustomEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
         this.ftpRepositoryEditor = FileBrowserControl.NewRepositoryItemFileBrowser(this.ftpRepositoryEditorChangedEvent);
         ((System.ComponentModel.ISupportInitialize)(this.emptyRepository)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.valueRepositorySpinEdit)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.valueRepositoryComboBox)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.flagRepositoryEditor)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.valueRepositoryCustomEdit)).BeginInit();
         this.SuspendLayout();

         this.emptyRepository.Enabled = false;
         this.emptyRepository.ReadOnly = true;
         this.emptyRepository.Name = "emptyRepository";
         // 
         // valueRepositorySpinEdit
         // 
         this.valueRepositorySpinEdit.NullText = "{null}";
         this.valueRepositorySpinEdit.IsFloatValue = false;
         this.valueRepositorySpinEdit.Mask.EditMask = "-?\\d+";
         this.valueRepositorySpinEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
         this.valueRepositorySpinEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
         this.valueRepositorySpinEdit.Name = "valueRepositorySpinEdit";
         this.valueRepositorySpinEdit.Enter += new System.EventHandler(this.valueRepositorySpinEdit_Enter);
         // 
         // valueRepositoryComboBox
         // 
         this.valueRepositoryComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
         this.valueRepositoryComboBox.Name = "valueRepositoryComboBox";
         this.valueRepositoryComboBox.Enter += new System.EventHandler(this.valueRepositoryComboBox_Enter);
         this.valueRepositoryComboBox.SelectedIndexChanged += new System.EventHandler(this.RepositoryComboBox_SelectedIndexChanged);
         // 
         // flagRepositoryEditor
         // 
         this.flagRepositoryEditor.Items.AddRange(new object[] {
            "Automatic",
            "Manual"});
         this.flagRepositoryEditor.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
         this.flagRepositoryEditor.Name = "flagRepositoryEditor";
         this.flagRepositoryEditor.Enter += new System.EventHandler(this.flagRepositoryEditor_Enter);
         this.flagRepositoryEditor.SelectedIndexChanged += new System.EventHandler(this.RepositoryComboBox_SelectedIndexChanged);
         // 
         // valueRepositoryCustomEdit
         // 
         this.valueRepositoryCustomEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
         this.valueRepositoryCustomEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
         this.valueRepositoryCustomEdit.Name = "valueRepositoryCustomEdit";
         this.valueRepositoryCustomEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.valueRepositoryCustomEdit_ButtonClick);
        // 
        // ftpRepositoryEditor
        // 
         this.ftpRepositoryEditor.Name = "ftpRepositoryEditor";
         this.ftpRepositoryEditor.EditValueChanged += new System.EventHandler(this.ftpRepositoryEditor_EditValueChanged);
         this.ftpRepositoryEditor.Enter += new System.EventHandler(this.ftpRepositoryEditor_Enter);

         this.helpTopicProvider.SetHelpFile(this, "");
         this.helpTopicProvider.SetHelpTopic(this, "");
         this.Name = "ParametersEditorControl";
         resources.ApplyResources(this, "$this");
         ((System.ComponentModel.ISupportInitialize)(this.emptyRepository)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.valueRepositorySpinEdit)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.valueRepositoryComboBox)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.flagRepositoryEditor)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.valueRepositoryCustomEdit)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion // Designer

      #region Hints

      /// <summary>
      /// Shows the row's Description text as a tooltip while the mouse is over a parameter-name
      /// cell, and hides it anywhere else.
      /// </summary>
      protected void gridControl_MouseMove(object sender, MouseEventArgs e)
      {
         DevExpress.XtraGrid.GridControl grid = sender as DevExpress.XtraGrid.GridControl;
         if (grid == null)
         {
            return;
         }
         GridView view = grid.MainView as GridView;
         if (view == null)
         {
            return;
         }

         GridHitInfo hitinfo = view.CalcHitInfo(e.Location);
         if ((hitinfo.InRowCell == true) && (hitinfo.Column.Name == "colParameterName"))
         {
            FastRow row = (FastRow)view.GetRow(hitinfo.RowHandle);
            if (row == null)
            {
               return;
            }
            // The stored "column" value is the cell's text, the parameter name, so the tooltip is
            // shown again only after moving to another parameter or another grid.
            if ((lastHintObject == sender) &&
                (this.lastHintColumn == row[hitinfo.Column.AbsoluteIndex].ToString()))
            {
               return;
            }
            int idx = -1;
            // A table without a Description column shows nothing and leaves the stored state
            // unchanged.
            if ((idx = row.Table.Columns.IndexOf("Description")) >= 0)
            {
               lastHintObject = sender;
               this.lastHintColumn = row[hitinfo.Column.AbsoluteIndex].ToString();
               string desc = row[idx].ToString();
               toolTip.ShowHint(desc);
            }
         }
         else
         {
            // Clearing the stored state lets the same parameter's tooltip show again when the
            // mouse comes back to it.
            lastHintObject = null;
            this.lastHintColumn = string.Empty;
            toolTip.HideHint();
         }
      }
      #endregion // Hints

      #region Context Help

      /// <summary>
      /// The designer sets an empty help file and topic, so the real ones are applied only when
      /// context help is requested.
      /// </summary>
      public override bool InvokeContextHelp()
      {
         this.helpTopicProvider.SetHelpTopic(this, "6");
         this.helpTopicProvider.SetHelpFile(this, "TS90.chm");
         return false;
      }

      #endregion Context Help
   }
}
