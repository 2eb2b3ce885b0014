/*
 * Provides a document window for editing a scheme definition: a tree on the left holds a "General
 * Settings" node followed by type definitions with their tab definitions as children, and the
 * right side shows either the scheme-wide settings panel or the configuration control for the
 * focused node. Edits live in node Tags and panel fields until UpdateDefinition copies them back
 * into the working definition, which every save, install, preview and mail path calls first. Every
 * focus change first stores the open control's definition into its node, then swaps in a new
 * control. Drag and drop and the add commands reorder nodes by removing and recreating them rather
 * than moving them in place.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using NJFLib;
using Quest.Toad.Db;
using Quest.Toad.EMail;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Drawing;
using System.Threading;
using System.IO;
using Quest.Toad.Util.Iterators;

namespace Quest.Toad.Odbc.Scheme.Editor
{
  public sealed class SchemeEditorForm : DocumentForm
  {
    /// <summary>
    /// Wraps a Facility so the combo box shows its Description through ToString while AskFacility
    /// can still return the Facility itself.
    /// </summary>
    private sealed class FacilityHolder
    {
      readonly Facility facility;

      public FacilityHolder(Facility facility)
      {
        this.facility = facility;
      }

      public Facility Facility { get { return facility; } }

      public override string ToString()
      {
        return facility.Description;
      }
    }

    /// <summary>
    /// Node whose definition currentControl is showing; SaveChanges writes into it, so it is set to
    /// null whenever that node is removed or recreated.
    /// </summary>
    private TreeListNode currentNode = null;
    /// <summary>
    /// Configuration control for currentNode, or null while the General Settings node is focused; a
    /// new one is created and the old one disposed on each focus change.
    /// </summary>
    private SchemeConfigControl currentControl = null;
    /// <summary>
    /// Working copy being edited; set by DoFileOpen or cloned from the connection in the load
    /// handler, so edits do not touch the connection's own definition until Install.
    /// </summary>
    private SchemeDefinition schemeDefinition = null;
    /// <summary>
    /// Scheme-wide settings panel, shown when the focused node carries no definition Tag.
    /// </summary>
    private readonly SchemeDataControl schemeData;
    /// <summary>
    /// Mail session created by SendMail and logged off in Dispose.
    /// </summary>
    private Mapi mapi;
    private System.ComponentModel.IContainer components = null;
    private LeftListControl leftListControl;
    private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter;

    /// <summary>
    /// Events are wired after InitializeComponent has created leftListControl; the settings panel
    /// is added last and brought to front so it fills the space left by the list and splitter.
    /// </summary>
    public SchemeEditorForm()
    {
      InitializeComponent();
      leftListControl.TreeList.FocusedNodeChanged += TreeList_FocusedNodeChanged;
      leftListControl.TreeList.BeforeDragNode += TreeList_BeforeDragNode;
      leftListControl.TreeList.DragOver += TreeList_DragOver;
      leftListControl.TreeList.DragDrop += TreeList_DragDrop;
      leftListControl.RemoveTypeItem.ItemClick += RemoveTypeItem_ItemClick;
      leftListControl.RemoveTabItem.ItemClick += RemoveTabItem_ItemClick;
      leftListControl.AddTabItem.ItemClick += AddTabItem_ItemClick;
      leftListControl.AddTypeItem.ItemClick += AddTypeItem_ItemClick;
      leftListControl.SchemaItem.ShowingEditor += new ItemCancelEventHandler(SchemaItem_ShowingEditor);
      leftListControl.ObjectItem.ShowingEditor += new ItemCancelEventHandler(ObjectItem_ShowingEditor);

      schemeData = new SchemeDataControl();
      schemeData.Dock = DockStyle.Fill;
      schemeData.Parent = this;
      schemeData.BringToFront();
      Load += SchemeEditorForm_Load;
    }

    /// <summary>
    /// When no file was opened, the connection's definition is cloned and the file name is taken
    /// from the ODBC type, e.g. a type of MyDb gives MyDb.tsd.
    /// </summary>
    private void SchemeEditorForm_Load(object sender, EventArgs e)
    {
      if (schemeDefinition == null)
      {
        schemeDefinition = (SchemeDefinition)((OdbcToadConnection)Connection).SchemeDefinition.Clone();
        FileName = ((OdbcToadConnection)Connection).OdbcDBType + ".tsd";
      }
      if (ValidConnection == null)
        Global.BeginInvoke(new ThreadStart(WarnConnection));

      // RefreshTree adds the General Settings node first, then one node per type.
      RefreshTree(schemeDefinition);
      schemeData.DefinitionControl.Connection = ValidConnection;
      if (schemeDefinition.MaximumVersion != null)
        schemeData.MaximumVersionEdit.Text = schemeDefinition.MaximumVersion.ToString();
      if (schemeDefinition.MinimumVersion != null)
        schemeData.MinimumVersionEdit.Text = schemeDefinition.MinimumVersion.ToString();
      schemeData.AuthorEdit.Text = schemeDefinition.Author;
      schemeData.TypeEdit.Text = schemeDefinition.Type;
      if (schemeDefinition.SchemeVersion != null)
        schemeData.VersionEdit.Text = schemeDefinition.SchemeVersion.ToString();
      // The selected index is the enum's integer value; UpdateDefinition casts it back the same
      // way, so the list order must match the enum order.
      schemeData.UserTypeEdit.SelectedIndex = (int)schemeDefinition.UserType;
      schemeData.LocaleEdit.Text = schemeDefinition.Locale;
      schemeData.UsesOwnerEdit.Checked = schemeDefinition.UsesOwner;
      schemeData.StartQuoteEdit.EditValue = schemeDefinition.StartQuote;
      schemeData.EndQuoteEdit.EditValue = schemeDefinition.EndQuote;
      schemeData.StatementTerminatorEdit.EditValue = schemeDefinition.StatementTerminator;
      schemeData.BatchTerminatorEdit.EditValue = schemeDefinition.BatchTerminator;
      schemeData.ParameterMarkerEdit.EditValue = schemeDefinition.ParameterMarker;
      // Each SQL dictionary entry is shown with the name and description that Sql.Get returns for
      // its key; UpdateDefinition rebuilds the dictionary from each item's Id.
      List<DataDefinitionItem> items = new List<DataDefinitionItem>();
      foreach (System.Collections.Generic.KeyValuePair<string, DataDefinition> pair in schemeDefinition.SqlDictionary)
      {
        Sql sql = Sql.Get(pair.Key);
        items.Add(new DataDefinitionItem(pair.Value, sql.Name, sql.Description));
      }
      schemeData.DefinitionControl.DataDefinitions = items;
      // Called directly to show the panel for whichever node is focused once the tree is built;
      // the handler does not read its arguments.
      TreeList_FocusedNodeChanged(null, null);
    }

    private void WarnConnection()
    {
      ConfirmationForm.Show(Global.GetString("You currently do not have the correct connection to edit this definition. All preview functionality will be disabled"));
    }

    /// <summary>
    /// UpdateDefinition runs first so the written file holds the tree and panel edits not yet
    /// copied into schemeDefinition.
    /// </summary>
    public override void DoFileSave(string file)
    {
      UpdateDefinition();
      schemeDefinition.SaveDefinition(file);
      FileName = file;
    }

    public override void DoFileSaveAs(string file)
    {
      DoFileSave(file);
    }

    /// <summary>
    /// Only sets the working definition and file name; the tree and panel are filled from it in the
    /// load handler, which skips cloning when schemeDefinition is already set.
    /// </summary>
    public override void DoFileOpen(string file)
    {
      schemeDefinition = new SchemeDefinition(file);
      FileName = file;
    }

    /// <summary>
    /// Uses the same acceptance test as DragOver. The focus handler is detached while nodes are
    /// removed and recreated so SaveChanges and the control swap do not run mid-move; currentNode
    /// is then set by hand to the node left focused.
    /// </summary>
    private void TreeList_DragDrop(object sender, DragEventArgs e)
    {
      e.Effect = DragDropEffects.None;
      TreeListHitInfo hitInfo = leftListControl.TreeList.CalcHitInfo(leftListControl.TreeList.PointToClient(new Point(e.X, e.Y)));
      TreeListNode n = hitInfo.Node;
      TreeListNode sourceNode = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
      if (n != null && sourceNode != null && n != sourceNode && n.Tag is BaseTrlDefinition && sourceNode.Tag is BaseTrlDefinition)
      {
        if (sourceNode.ParentNode == null && n.ParentNode != null)
          return;

        leftListControl.TreeList.FocusedNodeChanged -= TreeList_FocusedNodeChanged;

        // A type dropped on a type is moved within the root list to sit before the target.
        if (sourceNode.ParentNode == null)
        {
          InternalMoveItem(sourceNode, n, leftListControl.TreeList.Nodes);
          currentNode = leftListControl.TreeList.FocusedNode;
        }
        else
        {
          BaseTrlDefinition trl = (BaseTrlDefinition)sourceNode.Tag;
          sourceNode.ParentNode.Nodes.Remove(sourceNode);
          if (n.ParentNode == null)
          {
            sourceNode = leftListControl.TreeList.FocusedNode = currentNode = leftListControl.TreeList.AppendNode(new object[] { NodeName(trl) }, n);
            sourceNode.Tag = trl;
          }
          else
          {
            sourceNode = leftListControl.TreeList.AppendNode(new object[] { NodeName(trl) }, n.ParentNode);
            sourceNode.Tag = trl;
            InternalMoveItem(sourceNode, n, n.ParentNode.Nodes);
            currentNode = leftListControl.TreeList.FocusedNode;
          }
        }
        leftListControl.TreeList.FocusedNodeChanged += TreeList_FocusedNodeChanged;
      }
    }

    /// <summary>
    /// E.g. a description "Tables" with a facility described as "Table List" gives "Tables (Table
    /// List)".
    /// </summary>
    private string NodeName(BaseTrlDefinition def)
    {
      return Global.GetString("{0} ({1})", def.Description, def.Facility.Description);
    }

    /// <summary>
    /// Allows a move only when both nodes carry a definition and differ, and a type is not over a
    /// tab; the General Settings node has no Tag, so it is never a source or target.
    /// </summary>
    private void TreeList_DragOver(object sender, DragEventArgs e)
    {
      TreeListHitInfo hitInfo = leftListControl.TreeList.CalcHitInfo(leftListControl.TreeList.PointToClient(new Point(e.X, e.Y)));
      TreeListNode n = hitInfo.Node;
      TreeListNode sourceNode = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
      if (n != null && sourceNode != null && n != sourceNode && n.Tag is BaseTrlDefinition && sourceNode.Tag is BaseTrlDefinition)
      {
        if (sourceNode.ParentNode == null && n.ParentNode != null)
        {
          e.Effect = DragDropEffects.None;
          return;
        }

        e.Effect = DragDropEffects.Move;
      }
      else
        e.Effect = DragDropEffects.None;
    }

    private void TreeList_BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
    {
      if (e.Node.Tag is BaseTrlDefinition)
        e.CanDrag = true;
      else
        e.CanDrag = false;
    }

    /// <summary>
    /// Returns the connection only if it is ODBC, its type equals the definition's Type, and its
    /// version lies within the optional inclusive bounds; e.g. minimum 9.0 with no maximum accepts
    /// 10.2. It reads the stored bounds, so panel edits count only after UpdateDefinition.
    /// </summary>
    internal OdbcToadConnection ValidConnection
    {
      get
      {
        OdbcToadConnection odbcConnection = Connection as OdbcToadConnection;
        if (odbcConnection == null)
          return null;
        if (odbcConnection.OdbcDBType != schemeDefinition.Type)
          return null;
        if (schemeDefinition.MinimumVersion != null && !(schemeDefinition.MinimumVersion <= odbcConnection.Version))
          return null;
        if (schemeDefinition.MaximumVersion != null && !(schemeDefinition.MaximumVersion >= odbcConnection.Version))
          return null;
        return odbcConnection;
      }
    }

    /// <summary>
    /// Fills the example object list when its editor opens, using the type that owns the focused
    /// node (a tab's parent type) and the chosen example schema; types not marked InSchema give an
    /// empty list.
    /// </summary>
    void ObjectItem_ShowingEditor(object sender, ItemCancelEventArgs e)
    {
      using (new Busy())
      {
        leftListControl.RepositoryObject.Items.Clear();
        if (ValidConnection != null)
        {
          UpdateDefinition();
          TreeListNode node = leftListControl.TreeList.FocusedNode;
          if (node.ParentNode != null)
            node = node.ParentNode;

          TypeTrlDefinition itemTrl = node.Tag as TypeTrlDefinition;
          if (itemTrl != null && itemTrl.InSchema)
          {
            // The location is the type list location, then the encoded type Id, "/", and the
            // encoded schema name.
            ITrlList objectTrl = itemTrl.BaseTrlImplementation.CreateTrl(Connection, Connection.TypeTrl.Location + TrlParser.Encode(itemTrl.Id) + "/" + TrlParser.Encode(leftListControl.SchemaItem.EditValue), itemTrl) as ITrlList;
            if (objectTrl != null)
            {
              ITrlCache cache = objectTrl as ITrlCache;
              // The cache is invalidated so the list reflects the database now, not an earlier
              // read.
              if (cache != null)
                cache.InvalidateCache();

              foreach (ITrl trl in objectTrl.GetTrls())
                leftListControl.RepositoryObject.Items.Add(new TrlNameHolder(trl));
            }
          }
        }
      }
    }

    /// <summary>
    /// Fills the example schema list with the names returned by the definition's SchemaType list,
    /// after UpdateDefinition so the current edits are used.
    /// </summary>
    void SchemaItem_ShowingEditor(object sender, ItemCancelEventArgs e)
    {
      using (new Busy())
      {
        leftListControl.RepositoryDatabase.Items.Clear();
        if (ValidConnection != null)
        {
          UpdateDefinition();
          if (schemeDefinition.SchemaType != null)
          {
            ITrlList schemaTrl = schemeDefinition.SchemaType.BaseTrlImplementation.CreateTrl(Connection, Connection.TypeTrl.Location + schemeDefinition.SchemaType.Id, schemeDefinition.SchemaType) as ITrlList;
            ITrlCache cache = schemaTrl as ITrlCache;
            if (cache != null)
              cache.InvalidateCache();
            if (schemaTrl != null)
            {
              foreach (ITrl trl in schemaTrl.GetTrls())
                leftListControl.RepositoryDatabase.Items.Add(trl.Name);
            }
          }
        }
      }
    }

    /// <summary>
    /// A clone is saved and assigned, so later edits in this window do not change the installed
    /// definition.
    /// </summary>
    public void Install()
    {
      UpdateDefinition();
      SchemeDefinition newDef = (SchemeDefinition)schemeDefinition.Clone();
      newDef.SaveDefinition();
      newDef.AssignDefinition();
      ConfirmationForm.Show(Global.GetString("The new browser definition will be used for any new connections."));
    }

    /// <summary>
    /// Writes the definition to the temp folder under the type name with a .tsd extension and mails
    /// it as an attachment, naming the type and user type in subject and body.
    /// </summary>
    public void Send()
    {
      string definitionFile = System.IO.Path.Combine(Path.GetTempPath(), schemeDefinition.Type + ".tsd");
      UpdateDefinition();
      schemeDefinition.SaveDefinition(definitionFile);
      SendMail(Global.MainForm, null, "browser.definitions@vendor.example",
        definitionFile,
        Global.GetString("Browser Customizations for {0}", schemeDefinition.Type),
        Global.GetString("Toad Browser Customizations for {0} directed towards {1}.", schemeDefinition.Type, schemeDefinition.UserType.ToString()));
    }

    /// <summary>
    /// The owner form is disabled while the mail client runs and re-enabled in finally even when
    /// sending throws; its handle is passed to Logon, or zero without an owner. A failed logon
    /// sends nothing and raises nothing, and a cancelled send is not treated as an error.
    /// </summary>
    private void SendMail(Form owner, string sender, string recipient, string attachment, string subject, string text)
    {
      try
      {
        IntPtr handle = IntPtr.Zero;
        if (owner != null)
        {
          owner.Enabled = false;
          handle = owner.Handle;
        }
        mapi = new Mapi();
        if (mapi.Logon(handle))
        {
          if (!String.IsNullOrEmpty(sender))
            mapi.SetSender("", sender);
          if (recipient.Length > 0)
            mapi.AddRecip(recipient, null, false);
          if (attachment.Length > 0)
            mapi.Attach(attachment);
          if (!mapi.Send(subject, text))
            if (mapi.ErrorValue != Mapi.ReturnValue.Cancel)
              throw new Exception(mapi.Error);

          mapi.Reset();
        }
      }
      finally
      {
        if (owner != null)
          owner.Enabled = true;
      }
    }

    /// <summary>
    /// SaveChanges runs first so the open control's edits are in its node Tag before the tree is
    /// read; UpdateTypes runs last, after every field is set.
    /// </summary>
    private void UpdateDefinition()
    {
      SaveChanges();
      // The schema type's name is kept before Types is cleared so SchemaType can be pointed at the
      // rebuilt type of the same name; if none matches, the old object stays.
      string schemaName = schemeDefinition == null || schemeDefinition.SchemaType == null ? null : schemeDefinition.SchemaType.Name;
      schemeDefinition.Types.Clear();
      // Types are rebuilt in tree order; the General Settings node's null Tag fails the cast and
      // is skipped.
      foreach (TreeListNode node in leftListControl.TreeList.Nodes)
      {
        TypeTrlDefinition definition = GetUpdatedDefinition(node) as TypeTrlDefinition;
        if (definition != null)
        {
          schemeDefinition.Types.Add(definition);
          if (definition.Name == schemaName)
            schemeDefinition.SchemaType = definition;
        }
      }
      // An empty field gives a null version, which ValidConnection treats as no bound.
      schemeDefinition.MaximumVersion = ReadVersion(schemeData.MaximumVersionEdit);
      schemeDefinition.MinimumVersion = ReadVersion(schemeData.MinimumVersionEdit);
      schemeDefinition.SchemeVersion = ReadVersion(schemeData.VersionEdit);
      schemeDefinition.Author = schemeData.AuthorEdit.Text;
      schemeDefinition.UserType = (SchemeUserType)schemeData.UserTypeEdit.SelectedIndex;
      schemeDefinition.Locale = schemeData.LocaleEdit.Text;
      schemeDefinition.SqlDictionary.Clear();
      foreach (DataDefinitionItem item in schemeData.DefinitionControl.DataDefinitions)
        schemeDefinition.SqlDictionary.Add(item.Id, item.Definition);

      schemeDefinition.UsesOwner = schemeData.UsesOwnerEdit.Checked;
      schemeDefinition.StartQuote = schemeData.StartQuoteEdit.Text;
      schemeDefinition.EndQuote = schemeData.EndQuoteEdit.Text;
      schemeDefinition.ParameterMarker = schemeData.ParameterMarkerEdit.Text;
      schemeDefinition.StatementTerminator = schemeData.StatementTerminatorEdit.Text;
      schemeDefinition.BatchTerminator = schemeData.BatchTerminatorEdit.Text;

      schemeDefinition.UpdateTypes();
    }

    /// <summary>
    /// Trims the text and parses it; e.g. " 10.2 " is read as "10.2", while empty or blank text
    /// gives null.
    /// </summary>
    private DatabaseVersion ReadVersion(TextEdit edit)
    {
      string versionText = edit.Text;
      if (versionText != null)
        versionText = versionText.Trim();
      if (!String.IsNullOrEmpty(versionText))
        return new DatabaseVersion(versionText);
      return null;
    }

    /// <summary>
    /// The object picked in the example object list, or null when none is picked.
    /// </summary>
    public ITrl ExampleObjectTrl
    {
      get
      {
        TrlNameHolder nh = (TrlNameHolder)leftListControl.ObjectItem.EditValue;
        if (nh == null)
          return null;
        return nh.Trl;
      }
    }

    /// <summary>
    /// Empty string rather than null when no schema is picked.
    /// </summary>
    public string ExampleSchema
    {
      get
      {
        string schema = (string)leftListControl.SchemaItem.EditValue;
        if (schema == null)
          return string.Empty;
        return schema;
      }
    }

    /// <summary>
    /// Shows the facilities in a sorted, non-typable combo with Items[0] preselected; returns null
    /// for an empty array, on Cancel, or when nothing is selected.
    /// </summary>
    private Facility AskFacility(Facility[] facilities, string question)
    {
      if (facilities.Length > 0)
      {
        ComboBoxEdit facilitiesEdit = new ComboBoxEdit();
        facilitiesEdit.Properties.Sorted = true;
        facilitiesEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        foreach (Facility f in facilities)
          facilitiesEdit.Properties.Items.Add(new FacilityHolder(f));
        facilitiesEdit.EditValue = facilitiesEdit.Properties.Items[0];

        if (ConfirmationForm.Show(Confirmations.Information,
            ConfirmationButtons.OKCancel,
            SystemIcons.Question,
            Global.ApplicationTitle,
            question,
            null,
            facilitiesEdit) == DialogResult.OK)
        {
          FacilityHolder holder = facilitiesEdit.SelectedItem as FacilityHolder;
          if (holder != null)
            return holder.Facility;
        }
      }
      return null;
    }

    /// <summary>
    /// Keeps the open control's edits by storing its Definition in the node and refreshing the node
    /// text; does nothing when either field is null.
    /// </summary>
    private void SaveChanges()
    {
      if (currentNode != null && currentControl != null)
      {
        BaseTrlDefinition definition = currentControl.Definition;
        currentNode.Tag = definition;
        currentNode[0] = NodeName(definition);
      }
    }

    /// <summary>
    /// Reorders by rebuilding: the moving node and every definition node from insertBefore onward
    /// are removed, then the moving node is recreated followed by the others in their old order.
    /// E.g. A, B, C, D with D moved before B gives A, D, B, C. With a null insertBefore only the
    /// moving node is recreated, at the end.
    /// </summary>
    private void InternalMoveItem(TreeListNode node, TreeListNode insertBefore, TreeListNodes nodes)
    {
      List<BaseTrlDefinition> insertNodes = new List<BaseTrlDefinition>();
      bool found = false;
      foreach (TreeListNode n in new IterIsolate(nodes))
      {
        if (n == insertBefore)
          found = true;
        if (n == node)
        {
          // The result is unused; the call copies a type's child tabs into TabTrls, since
          // CreateNode rebuilds tabs from there.
          GetUpdatedDefinition(n);
          nodes.Remove(n);
        }
        else if (found && n.Tag is BaseTrlDefinition)
        {
          BaseTrlDefinition insertNode = GetUpdatedDefinition(n);
          insertNodes.Add(insertNode);
          nodes.Remove(n);
        }
      }

      node = CreateNode((BaseTrlDefinition)node.Tag, nodes);
      foreach (BaseTrlDefinition def in insertNodes)
        CreateNode(def, nodes);
      leftListControl.TreeList.FocusedNode = node;
    }

    /// <summary>
    /// Turns "after" into "before": null means the first position, otherwise the next sibling. E.g.
    /// General, T1, T2 plus a new N appended, with T1 focused, gives insertBefore T2 and the order
    /// General, T1, N, T2. currentNode is cleared because its node was recreated, then the handler
    /// loads the control for the new focus.
    /// </summary>
    private void MoveItem(TreeListNode node, TreeListNode insertAfter, TreeListNodes nodes)
    {
      if (node == insertAfter)
        return;

      TreeListNode insertBefore;
      if (insertAfter == null)
        insertBefore = nodes.FirstNode;
      else
        insertBefore = insertAfter.NextNode;

      SaveChanges();
      leftListControl.TreeList.FocusedNodeChanged -= TreeList_FocusedNodeChanged;
      InternalMoveItem(node, insertBefore, nodes);
      leftListControl.TreeList.FocusedNodeChanged += TreeList_FocusedNodeChanged;
      currentNode = null;
      TreeList_FocusedNodeChanged(null, null);
    }

    /// <summary>
    /// For a type node, replaces TabTrls with the child nodes' Tags in tree order and calls
    /// UpdateTypes; a tab's definition is returned unchanged.
    /// </summary>
    private BaseTrlDefinition GetUpdatedDefinition(TreeListNode n)
    {
      BaseTrlDefinition definition = n.Tag as BaseTrlDefinition;
      TypeTrlDefinition type = definition as TypeTrlDefinition;
      if (type != null)
      {
        type.TabTrls.Clear();
        foreach (TreeListNode child in n.Nodes)
          type.TabTrls.Add((BaseTrlDefinition)child.Tag);
        type.UpdateTypes();
      }
      return definition;
    }


    /// <summary>
    /// The new type is appended, then moved to sit right after the focused node.
    /// </summary>
    private void AddTypeItem_ItemClick(object sender, ItemClickEventArgs e)
    {
      Facility facility = AskFacility(BaseTrlImplementation.ObjectListFacilities(), Global.GetString("Choose the type list to add:"));
      if (facility != null)
      {
        BaseTrlImplementation implementation = (BaseTrlImplementation)facility.Instance;
        TreeListNode n = CreateNode(implementation.CreateDefinition(facility, null), leftListControl.TreeList.Nodes);
        MoveItem(n, leftListControl.TreeList.FocusedNode, leftListControl.TreeList.Nodes);
      }
    }

    /// <summary>
    /// With a tab focused, the new tab goes right after it in the same type; with a type focused,
    /// it becomes that type's last tab and is focused directly.
    /// </summary>
    private void AddTabItem_ItemClick(object sender, ItemClickEventArgs e)
    {
      if (leftListControl.TreeList.FocusedNode != null && leftListControl.TreeList.FocusedNode.Tag is BaseTrlDefinition)
      {
        Facility facility = AskFacility(BaseTrlImplementation.TabTypeFacilities(), Global.GetString("Choose the tab type to add:"));
        if (facility != null)
        {
          BaseTrlImplementation implementation = (BaseTrlImplementation)facility.Instance;
          TreeListNode parent = leftListControl.TreeList.FocusedNode.ParentNode;
          if (parent != null)
          {
            TreeListNode n = CreateNode(implementation.CreateDefinition(facility, null), parent.Nodes);
            parent.Expanded = true;

            MoveItem(n, leftListControl.TreeList.FocusedNode, parent.Nodes);
          }
          else
          {
            TreeListNode n = CreateNode(implementation.CreateDefinition(facility, null), leftListControl.TreeList.FocusedNode.Nodes);
            leftListControl.TreeList.FocusedNode.Expanded = true;
            leftListControl.TreeList.FocusedNode = n;
          }
        }
      }
    }

    /// <summary>
    /// Only tabs, which have a parent, can be removed; currentNode is cleared first so SaveChanges
    /// no longer writes to the removed node.
    /// </summary>
    private void RemoveTabItem_ItemClick(object sender, ItemClickEventArgs e)
    {
      TreeListNode node = leftListControl.TreeList.FocusedNode;
      if (node.ParentNode != null &&
          ConfirmationForm.Show(ConfirmationButtons.YesNo, Global.ApplicationTitle, Global.GetString("Are you sure you want to remove this tab?")) == DialogResult.Yes)
      {
        currentNode = null;
        node.ParentNode.Nodes.Remove(node);
      }
    }

    /// <summary>
    /// With a tab focused, its parent type is removed together with all its tabs.
    /// </summary>
    private void RemoveTypeItem_ItemClick(object sender, ItemClickEventArgs e)
    {
      if (ConfirmationForm.Show(ConfirmationButtons.YesNo, Global.ApplicationTitle, Global.GetString("Are you sure you want to remove this type?")) == DialogResult.Yes)
      {
        TreeListNode n = leftListControl.TreeList.FocusedNode;
        currentNode = null;
        if (n.ParentNode != null)
          n = n.ParentNode;
        leftListControl.TreeList.Nodes.Remove(n);
      }
    }

    /// <summary>
    /// The open control is saved before the swap and disposed only after the new control or panel
    /// is shown. Definition nodes get a fresh control from their implementation; the General
    /// Settings node shows the panel and disables the tree commands.
    /// </summary>
    private void TreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
    {
      SaveChanges();
      Control lastControl = currentControl;

      currentNode = leftListControl.TreeList.FocusedNode;
      BaseTrlDefinition definition = currentNode.Tag as BaseTrlDefinition;
      if (definition != null)
      {
        leftListControl.RemoveTabItem.Enabled = currentNode.ParentNode != null;
        leftListControl.AddTabItem.Enabled = true;
        leftListControl.RemoveTypeItem.Enabled = true;

        currentControl = definition.BaseTrlImplementation.ConfigurationControl();
        currentControl.Dock = DockStyle.Fill;
        currentControl.Parent = this;
        currentControl.Definition = definition;
        currentControl.BringToFront();
        currentControl.Show();
        schemeData.Hide();
      }
      else
      {
        leftListControl.AddTabItem.Enabled = false;
        leftListControl.RemoveTypeItem.Enabled = false;
        leftListControl.RemoveTabItem.Enabled = false;
        currentControl = null;
        schemeData.Show();
      }
      if (lastControl != null)
        lastControl.Dispose();
    }

    /// <summary>
    /// The General Settings node has no Tag; the rest of the form tells it apart by that null Tag.
    /// </summary>
    private void RefreshTree(SchemeDefinition definition)
    {
      leftListControl.TreeList.AppendNode(new object[] { Global.GetString("General Settings") }, null);
      foreach (TypeTrlDefinition type in definition.Types)
        CreateNode(type, leftListControl.TreeList.Nodes);
    }

    /// <summary>
    /// Appends under the collection's parent node, null for the root list; a type's tabs are added
    /// as children and the type is expanded.
    /// </summary>
    private TreeListNode CreateNode(BaseTrlDefinition def, TreeListNodes nodes)
    {
      TreeListNode newNode = leftListControl.TreeList.AppendNode(new object[] { NodeName(def) }, nodes.ParentNode);
      newNode.Tag = def;
      TypeTrlDefinition type = def as TypeTrlDefinition;
      if (type != null)
      {
        foreach (BaseTrlDefinition tabDef in type.TabTrls)
        {
          TreeListNode tabNode = leftListControl.TreeList.AppendNode(new object[] { NodeName(tabDef) }, newNode);
          tabNode.Tag = tabDef;
        }
        newNode.Expanded = true;
      }
      return newNode;
    }

    /// <summary>
    /// Returning false means this form never claims a connection on its own.
    /// </summary>
    public override bool CanHandle(IConnection connection)
    {
      return false;
    }

    /// <summary>
    /// The mail session is logged off along with the designer components.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        if (mapi != null)
          mapi.Logoff();
        mapi = null;
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the collapsible splitter that hides the left list, and enables saving with a .tsd
    /// file filter.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchemeEditorForm));
      this.leftListControl = new LeftListControl();
      this.collapsibleSplitter = new NJFLib.Controls.CollapsibleSplitter();
      this.SuspendLayout();
      // 
      // leftListControl
      // 
      resources.ApplyResources(this.leftListControl, "leftListControl");
      this.helpTopicProvider.SetHelpFile(this.leftListControl, "");
      this.helpTopicProvider.SetHelpTopic(this.leftListControl, "");
      this.leftListControl.Name = "leftListControl";
      // 
      // collapsibleSplitter
      // 
      this.collapsibleSplitter.AnimationDelay = 20;
      this.collapsibleSplitter.AnimationStep = 20;
      this.collapsibleSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
      this.collapsibleSplitter.ControlToHide = this.leftListControl;
      this.collapsibleSplitter.ExpandParentForm = false;
      this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter, "");
      this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter, "");
      this.collapsibleSplitter.HotColor = System.Drawing.Color.Lavender;
      resources.ApplyResources(this.collapsibleSplitter, "collapsibleSplitter");
      this.collapsibleSplitter.Name = "collapsibleSplitter";
      this.collapsibleSplitter.TabStop = false;
      this.collapsibleSplitter.UseAnimations = false;
      this.collapsibleSplitter.VisualStyle = NJFLib.Controls.VisualStyles.Mozilla;
      // 
      // SchemeEditorForm
      // 
      this.CanSaveFile = true;
      this.CanSaveFileAs = true;
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.collapsibleSplitter);
      this.Controls.Add(this.leftListControl);
      this.FilterForSave = "Toad Scheme Definition (*.tsd)|*.tsd";
      this.helpTopicProvider.SetHelpFile(this, "");
      this.helpTopicProvider.SetHelpTopic(this, "");
      this.Name = "SchemeEditorForm";
      this.SupportsFiles = true;
      this.ResumeLayout(false);
    }
  }
}
