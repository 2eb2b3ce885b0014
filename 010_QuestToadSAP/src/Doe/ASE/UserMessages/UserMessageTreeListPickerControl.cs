/*
 * Lets the user pick constraints to bind to a user message by moving entries between two tree
 * lists. Assigning Trl runs Initialize, which loads the existing bindings into the right list and
 * both selection dictionaries. SetListValus then fills the left list with either check constraints
 * or foreign keys, whichever the combo shows, and leaves out entries already chosen. The arrow
 * buttons move the focused node across and keep Selected in step. Entries are keyed by the text of
 * row column 1, a dot, then row column 0. OldSelected keeps the bindings as first loaded, while
 * Selected follows every move.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Nodes;
using Quest.FastData;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.ASE.UserMessages;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.UserMessages
{
  /// <summary>
  /// 树状列表检取器Control
  /// </summary>
  public class UserMessageTreeListPickerControl : Quest.Toad.Controls.BaseUserControl
  {
    /// <summary>
    /// Holds -1 for no limit; the setter turns any value of zero or below into -1.
    /// </summary>
    private int rightLimitNum = -1; //右侧列表限制个数

    /// <summary>
    /// Table of bindings read in Initialize; each right-list node's Tag holds one of its rows.
    /// </summary>
    private FastTable m_bindTable;
    private ITrl m_trl;

    /// <summary>
    /// Maps each right-list key to its second column text. Because Add throws on a duplicate key,
    /// an entry already present cannot be added twice.
    /// </summary>
    private Dictionary<string, string> m_selected;
    /// <summary>
    /// Snapshot of the bindings as loaded by Initialize; the buttons never change it.
    /// </summary>
    private Dictionary<string, string> m_OldSelected;

    private IContainer components;
    private PanelControl panelControl1;
    private TableLayoutPanel tableLayoutPanel1;
    private Quest.Toad.TreeList.ToadTreeList treeListControl_left;
    private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLeftName;
    private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLeftConstainType;
    private Quest.Toad.TreeList.ToadTreeList treeListControl_right;
    private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRightName;
    private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRightConstainType;
    private PanelControl panelControl6;
    private GroupControl groupControl_normal;
    private SimpleButton simpleButton_ltr;
    private SimpleButton simpleButton_rtl;
    private TrlListComboBox cbConstainType;
    private LabelControl lbConstainType;

    /// <summary>
    /// 构造函数
    /// </summary>
    public UserMessageTreeListPickerControl()
    {
      InitializeComponent();
    }

    #region IToadControl 成员

    /// <summary>
    /// CreateControl
    /// </summary>
    /// <param name="trl"></param>
    /// <param name="oldControl"></param>
    /// <returns></returns>
    public static Control CreateControl(ITrl trl, Control oldControl)
    {
      // Reuses the old control when it is already this type. Setting Trl then reloads its lists,
      // so the reused control shows fresh data.
      var newControl = oldControl as UserMessageTreeListPickerControl ?? new UserMessageTreeListPickerControl();
      newControl.Trl = trl;
      return newControl;
    }

    #endregion IToadControl 成员

    #region Property
    /// <summary>
    /// Trl
    /// </summary>
    public ITrl Trl
    {
      get
      {
        return m_trl;
      }
      set
      {
        // A null assignment is ignored, leaving the current Trl and lists as they are.
        if (value != null)
        {
          m_trl = value;
          Initialize();
        }
      }
    }

    /// <summary>
    /// 被选择数据
    /// </summary>
    public Dictionary<string, string> Selected => m_selected;

    /// <summary>
    /// 绑定之前
    /// </summary>
    public Dictionary<string, string> OldSelected => m_OldSelected;

    /// <summary>
    /// 右侧数据列数
    /// </summary>
    public int RightColumnCount
    {
      get
      {
        // Returns the child count of the first top-level right node, or 0 when the right list is
        // empty.
        if (treeListControl_right.Nodes.Count == 0)
        {
          return 0;
        }
        return treeListControl_right.Nodes[0].Nodes.Count;
      }
    }

    /// <summary>
    /// 右侧列表限制个数
    /// 设为-1为不限制个数
    /// </summary>
    public int RightLimitNum
    {
      get
      {
        return rightLimitNum;
      }
      set
      {
        // Skipped in design mode and before the designer has built the right list, so the stored
        // limit stays unchanged there.
        if (Global.InDesignMode)
        {
          return;
        }

        if (treeListControl_right == null)
        {
          return;
        }
        rightLimitNum = value > 0 ? value : -1;
        // For example, setting 2 while the first right node has 5 children clears the whole right
        // list.
        if (value != -1 && RightColumnCount > value)
        {
          treeListControl_right.Nodes.Clear();
        }
      }
    }
    #endregion Property

    /// <summary>
    /// 初始化
    /// </summary>
    protected void Initialize()
    {
      // Rebuilds the two combo entries; their texts are what simpleButton_rtl_Click compares with
      // row column 3.
      cbConstainType.Properties.Items.Clear();
      ImageComboBoxItem item = new ImageComboBoxItem("Check Constraint", "Check Constraint", 56);
      ImageComboBoxItem item2 = new ImageComboBoxItem("Foreign Key", "Foreign Key", 490);
      cbConstainType.Properties.Items.Add(item);
      cbConstainType.Properties.Items.Add(item2);
      cbConstainType.SelectedIndex = 0;
      // Selected is reset on every call, so bindings moved earlier are discarded when Trl is
      // reassigned.
      m_selected = new Dictionary<string, string>();
      treeListControl_right.Nodes.Clear();
      if (this.Trl != null)
      {
        m_OldSelected = new Dictionary<string, string>();
        m_bindTable = new FastTable();
        int seq = 0;
        // A UserMessagesListTrl loads no bindings, leaving the right list empty.
        if (!(this.Trl is UserMessagesListTrl))
        {
          TreeListNode node;
          if (this.Trl is UserMessagesTrl)
          {
            // The two branches differ only in where the UserMessagesTrl comes from: the Trl itself
            // here, or the InternalTrl of a SybaseShowTrl in the else branch.
            m_bindTable = ((UserMessagesTab.CreateMessageBindingTrl(this.Trl as UserMessagesTrl, this.Trl.Connection)) as SAP.Trl.SybaseShowTrl).FastTable;
            foreach (FastRow row in m_bindTable.Rows)
            {
              node = treeListControl_right.AppendNode(new object[] { $"{row[1]}.{row[0]}", row[2].ToString() }, seq, 111, 111, 111);
              m_OldSelected.Add($"{row[1]}.{row[0]}", row[2].ToString());
              m_selected.Add($"{row[1]}.{row[0]}", row[2].ToString());
              node.Tag = row;
              seq++;
            }
          }
          else
          {
            m_bindTable = ((UserMessagesTab.CreateMessageBindingTrl((this.Trl as SAP.Trl.SybaseShowTrl).InternalTrl as UserMessagesTrl, this.Trl.Connection)) as SAP.Trl.SybaseShowTrl).FastTable;
            foreach (FastRow row in m_bindTable.Rows)
            {
              node = treeListControl_right.AppendNode(new object[] { $"{row[1]}.{row[0]}", row[2].ToString() }, seq, 111, 111, 111);
              m_OldSelected.Add($"{row[1]}.{row[0]}", row[2].ToString());
              m_selected.Add($"{row[1]}.{row[0]}", row[2].ToString());
              node.Tag = row;
              seq++;
            }
          }     
        }
        // Runs after the bindings are loaded, so the left list leaves out entries that are already
        // bound.
        SetListValus(cbConstainType.SelectedIndex);
      }
    }

    #region private method
    private void simpleButton_ltr_Click(object sender, EventArgs e)
    {
      // Moves the focused left node to the end of the right list and copies its Tag row, so the
      // row can be moved back later.
      if (treeListControl_left.Nodes.Count > 0)
      {
        TreeListNode tnodeFocued = treeListControl_left.FocusedNode;
        var tempTable = treeListControl_right.AppendNode(new object[] { tnodeFocued.GetDisplayText("Name"), tnodeFocued.GetDisplayText("TableName") }, treeListControl_right.Nodes.Count, tnodeFocued.ImageIndex, tnodeFocued.ImageIndex, tnodeFocued.ImageIndex);
        tempTable.Tag = tnodeFocued.Tag;
        m_selected.Add(tnodeFocued.GetDisplayText("Name"), tnodeFocued.GetDisplayText("TableName"));
        treeListControl_left.Nodes.Remove(tnodeFocued);
      }
    }

    private void simpleButton_rtl_Click(object sender, EventArgs e)
    {
      if (treeListControl_right.Nodes.Count > 0)
      {
        TreeListNode tnodeFocued = treeListControl_right.FocusedNode;
        // A node goes back to the left list only when its row type matches the combo's current
        // type. Either way it is removed from the selection and from the right list.
        if ((tnodeFocued.Tag as FastRow)[3].ToString() == cbConstainType.Text)
        {
            treeListControl_left.AppendNode(new object[] { tnodeFocued.GetDisplayText("Name"), tnodeFocued.GetDisplayText("TableName") }, treeListControl_left.Nodes.Count, tnodeFocued.ImageIndex, tnodeFocued.ImageIndex, tnodeFocued.ImageIndex).Tag = tnodeFocued.Tag;
        }
        m_selected.Remove(tnodeFocued.GetDisplayText("Name"));
        treeListControl_right.Nodes.Remove(tnodeFocued);
      }
    }

    private void cbConstainType_SelectedIndexChanged(object sender, EventArgs e)
    {
      SetListValus(cbConstainType.SelectedIndex);
    }
    private void SetListValus(int selectindex)
    {
      if (this.Trl != null)
      {
        TreeListNode node;

        SAP.Trl.SybaseShowTrl tempTrl;
        // Index 0 loads check constraints; any other index loads foreign keys.
        if (selectindex == 0)
        {
          tempTrl = UserMessagesTab.CreateBindCheckConstainTrl(this.Trl, this.Trl.Connection) as SAP.Trl.SybaseShowTrl;
        }
        else {
          tempTrl = UserMessagesTab.CreateBindFKeyTrl(this.Trl, this.Trl.Connection) as SAP.Trl.SybaseShowTrl;
        }

        FastTable table = tempTrl.FastTable;
        treeListControl_left.Nodes.Clear();
        // Always 0 here because the list was just cleared.
        int seq = treeListControl_left.Nodes.Count;
        foreach (FastRow row in table.Rows)
        {
          if (m_selected != null && m_selected.Count > 0 && m_selected.ContainsKey($"{row[1]}.{row[0]}"))
          {
            // The counter still advances for skipped rows, so each node's index follows its row
            // position in the table.
            seq++;
            continue;
          }
          node = treeListControl_left.AppendNode(new object[] { $"{row[1]}.{row[0]}", row[2].ToString() }, seq, 111, 111, 111);
          node.Tag = row;
          seq++;
        }
        treeListControl_left.ExpandAll();
      }
    }

    #endregion private method

    /// <summary>
    /// Dispose
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Lays out a top panel with the type combo, then a three-column table. The left and right
    /// lists take 50% each, with a 98-pixel button column between them. It also wires the combo and
    /// button events to the handlers above.
    /// </summary>
    private void InitializeComponent()
    {
      this.panelControl1 = new PanelControl();
      this.cbConstainType = new TrlListComboBox();
      this.lbConstainType = new LabelControl();
      this.tableLayoutPanel1 = new TableLayoutPanel();
      this.treeListControl_left = new Quest.Toad.TreeList.ToadTreeList();
      this.tlcLeftName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.tlcLeftConstainType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.treeListControl_right = new Quest.Toad.TreeList.ToadTreeList();
      this.tlcRightName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.tlcRightConstainType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.panelControl6 = new PanelControl();
      this.groupControl_normal = new GroupControl();
      this.simpleButton_ltr = new SimpleButton();
      this.simpleButton_rtl = new SimpleButton();
      ((ISupportInitialize)(this.panelControl1)).BeginInit();
      this.panelControl1.SuspendLayout();
      ((ISupportInitialize)(this.cbConstainType.Properties)).BeginInit();
      this.tableLayoutPanel1.SuspendLayout();
      ((ISupportInitialize)(this.treeListControl_left)).BeginInit();
      ((ISupportInitialize)(this.treeListControl_right)).BeginInit();
      ((ISupportInitialize)(this.panelControl6)).BeginInit();
      this.panelControl6.SuspendLayout();
      ((ISupportInitialize)(this.groupControl_normal)).BeginInit();
      this.groupControl_normal.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelControl1
      // 
      this.panelControl1.Controls.Add(this.cbConstainType);
      this.panelControl1.Controls.Add(this.lbConstainType);
      this.panelControl1.Dock = DockStyle.Top;
      this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
      this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
      this.panelControl1.Location = new Point(0, 0);
      this.panelControl1.Name = "panelControl1";
      this.panelControl1.Size = new Size(417, 27);
      this.panelControl1.TabIndex = 0;
      // 
      // cbConstainType
      // 
      this.cbConstainType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.helpTopicProvider.SetHelpFile(this.cbConstainType, "");
      this.helpTopicProvider.SetHelpTopic(this.cbConstainType, "");
      this.cbConstainType.Location = new Point(81, 3);
      this.cbConstainType.Name = "cbConstainType";
      this.cbConstainType.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton(ButtonPredefines.Combo)});
      this.cbConstainType.Size = new Size(331, 20);
      this.cbConstainType.TabIndex = 35;
      this.cbConstainType.Trl = null;
      this.cbConstainType.TrlWithOwner = null;
      this.cbConstainType.SelectedIndexChanged += new EventHandler(this.cbConstainType_SelectedIndexChanged);
      // 
      // lbConstainType
      // 
      this.helpTopicProvider.SetHelpFile(this.lbConstainType, "");
      this.helpTopicProvider.SetHelpTopic(this.lbConstainType, "");
      this.lbConstainType.Location = new Point(5, 6);
      this.lbConstainType.Name = "lbConstainType";
      this.lbConstainType.Size = new Size(70, 13);
      this.lbConstainType.TabIndex = 34;
      this.lbConstainType.Text = "ConstainType:";
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 3;
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 98F));
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
      this.tableLayoutPanel1.Controls.Add(this.treeListControl_left, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.treeListControl_right, 2, 0);
      this.tableLayoutPanel1.Controls.Add(this.panelControl6, 1, 0);
      this.tableLayoutPanel1.Dock = DockStyle.Fill;
      this.helpTopicProvider.SetHelpFile(this.tableLayoutPanel1, "");
      this.helpTopicProvider.SetHelpTopic(this.tableLayoutPanel1, "");
      this.tableLayoutPanel1.Location = new Point(0, 27);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 1;
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
      this.tableLayoutPanel1.Size = new Size(417, 247);
      this.tableLayoutPanel1.TabIndex = 16;
      // 
      // treeListControl_left
      // 
      this.treeListControl_left.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
        this.tlcLeftName,
        this.tlcLeftConstainType});
      this.treeListControl_left.Dock = DockStyle.Fill;
      this.helpTopicProvider.SetHelpFile(this.treeListControl_left, "");
      this.helpTopicProvider.SetHelpTopic(this.treeListControl_left, "");
      this.treeListControl_left.Location = new Point(3, 3);
      this.treeListControl_left.Name = "treeListControl_left";
      this.treeListControl_left.OptionsPrint.UsePrintStyles = true;
      this.treeListControl_left.Size = new Size(153, 241);
      this.treeListControl_left.TabIndex = 16;
      this.treeListControl_left.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
      // 
      // tlcLeftName
      // 
      this.tlcLeftName.Caption = "Name";
      this.tlcLeftName.FieldName = "Name";
      this.tlcLeftName.Name = "tlcLeftName";
      this.tlcLeftName.Visible = true;
      this.tlcLeftName.VisibleIndex = 0;
      // 
      // tlcLeftConstainType
      // 
      this.tlcLeftConstainType.Caption = "TableName";
      this.tlcLeftConstainType.FieldName = "TableName";
      this.tlcLeftConstainType.Name = "tlcLeftConstainType";
      this.tlcLeftConstainType.Visible = true;
      this.tlcLeftConstainType.VisibleIndex = 1;
      // 
      // treeListControl_right
      // 
      this.treeListControl_right.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
        this.tlcRightName,
        this.tlcRightConstainType});
      this.treeListControl_right.Dock = DockStyle.Fill;
      this.helpTopicProvider.SetHelpFile(this.treeListControl_right, "");
      this.helpTopicProvider.SetHelpTopic(this.treeListControl_right, "");
      this.treeListControl_right.Location = new Point(260, 3);
      this.treeListControl_right.Name = "treeListControl_right";
      this.treeListControl_right.OptionsPrint.UsePrintStyles = true;
      this.treeListControl_right.Size = new Size(154, 241);
      this.treeListControl_right.TabIndex = 15;
      this.treeListControl_right.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
      // 
      // tlcRightName
      // 
      this.tlcRightName.Caption = "Name";
      this.tlcRightName.FieldName = "Name";
      this.tlcRightName.Name = "tlcRightName";
      this.tlcRightName.Visible = true;
      this.tlcRightName.VisibleIndex = 0;
      // 
      // tlcRightConstainType
      // 
      this.tlcRightConstainType.Caption = "TableName";
      this.tlcRightConstainType.FieldName = "TableName";
      this.tlcRightConstainType.Name = "tlcRightConstainType";
      this.tlcRightConstainType.Visible = true;
      this.tlcRightConstainType.VisibleIndex = 1;
      // 
      // panelControl6
      // 
      this.panelControl6.BorderStyle = BorderStyles.NoBorder;
      this.panelControl6.Controls.Add(this.groupControl_normal);
      this.panelControl6.Dock = DockStyle.Fill;
      this.helpTopicProvider.SetHelpFile(this.panelControl6, "");
      this.helpTopicProvider.SetHelpTopic(this.panelControl6, "");
      this.panelControl6.Location = new Point(162, 3);
      this.panelControl6.Name = "panelControl6";
      this.panelControl6.Size = new Size(92, 241);
      this.panelControl6.TabIndex = 12;
      // 
      // groupControl_normal
      // 
      this.groupControl_normal.BorderStyle = BorderStyles.NoBorder;
      this.groupControl_normal.Controls.Add(this.simpleButton_ltr);
      this.groupControl_normal.Controls.Add(this.simpleButton_rtl);
      this.helpTopicProvider.SetHelpFile(this.groupControl_normal, "");
      this.helpTopicProvider.SetHelpTopic(this.groupControl_normal, "");
      this.groupControl_normal.Location = new Point(5, 3);
      this.groupControl_normal.Name = "groupControl_normal";
      this.groupControl_normal.ShowCaption = false;
      this.groupControl_normal.Size = new Size(84, 82);
      this.groupControl_normal.TabIndex = 9;
      // 
      // simpleButton_ltr
      // 
      this.helpTopicProvider.SetHelpFile(this.simpleButton_ltr, "");
      this.helpTopicProvider.SetHelpTopic(this.simpleButton_ltr, "");
      this.simpleButton_ltr.Location = new Point(9, 20);
      this.simpleButton_ltr.Name = "simpleButton_ltr";
      this.simpleButton_ltr.Size = new Size(64, 21);
      this.simpleButton_ltr.TabIndex = 2;
      this.simpleButton_ltr.Text = ">>";
      this.simpleButton_ltr.Click += new EventHandler(this.simpleButton_ltr_Click);
      // 
      // simpleButton_rtl
      // 
      this.helpTopicProvider.SetHelpFile(this.simpleButton_rtl, "");
      this.helpTopicProvider.SetHelpTopic(this.simpleButton_rtl, "");
      this.simpleButton_rtl.Location = new Point(9, 47);
      this.simpleButton_rtl.Name = "simpleButton_rtl";
      this.simpleButton_rtl.Size = new Size(64, 21);
      this.simpleButton_rtl.TabIndex = 3;
      this.simpleButton_rtl.Text = "<<";
      this.simpleButton_rtl.Click += new EventHandler(this.simpleButton_rtl_Click);
      // 
      // UserMessageTreeListPickerControl
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Controls.Add(this.panelControl1);
      this.helpTopicProvider.SetHelpFile(this, "");
      this.helpTopicProvider.SetHelpTopic(this, "");
      this.Name = "UserMessageTreeListPickerControl";
      this.Size = new Size(417, 274);
      ((ISupportInitialize)(this.panelControl1)).EndInit();
      this.panelControl1.ResumeLayout(false);
      this.panelControl1.PerformLayout();
      ((ISupportInitialize)(this.cbConstainType.Properties)).EndInit();
      this.tableLayoutPanel1.ResumeLayout(false);
      ((ISupportInitialize)(this.treeListControl_left)).EndInit();
      ((ISupportInitialize)(this.treeListControl_right)).EndInit();
      ((ISupportInitialize)(this.panelControl6)).EndInit();
      this.panelControl6.ResumeLayout(false);
      ((ISupportInitialize)(this.groupControl_normal)).EndInit();
      this.groupControl_normal.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion Component Designer generated code
  }
}
