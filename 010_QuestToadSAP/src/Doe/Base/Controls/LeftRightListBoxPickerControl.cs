/*
 * A two-list picker: items loaded into the left list can be moved to the right list and back with
 * the ">>" and "<<" buttons, and the right list's contents are the selection. The Sql, Parameters
 * and Trl setters pass their values to the child list controls. RightLimitNum caps how many items
 * the right list may hold. Every change to the right list ends with UpdateButtonStatus, which
 * enables or disables the buttons to match the limit and the right list's count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Util;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Doe.Base.Controls
{
    public partial class LeftRightListBoxPickerControl : Quest.Toad.Controls.BaseUserControl
  {
    /// <summary>
    /// Kept here only so the Trl getter can return it; the setter also pushes the same value into
    /// both child lists.
    /// </summary>
    private Quest.Toad.Trl.ITrl trl = null;

    public SqlFetchListBoxControl SqlFetchListBoxControl_Left
    {
        get { return this.sqlFetchListBoxControl_left; }
    }

    public SqlFetchListBoxControl SqlFetchListBoxControl_Right
    {
        get { return this.sqlFetchListBoxControl_right; }
    }

    public Sql Sql
    {
      set
      {
        // The right list is cleared before the null check, so even a null Sql empties the current
        // selection.
        if (Toad.Util.Global.InDesignMode == true)
          return;
        if (sqlFetchListBoxControl_right != null)
        {
          this.sqlFetchListBoxControl_right.ListBoxControl.Items.Clear();
          this.UpdateButtonStatus();
        }
        if (value == null)
          return;

        this.SqlFetchListBoxControl_Left.Sql = value;
      }
    }

    public object[] Parameters
    {
        get
        {
            return sqlFetchListBoxControl_left.Parameters; ;
        }
        set
        {
            // A null value is ignored, so the left list keeps its earlier parameters.
            if (value == null)
                return;
            sqlFetchListBoxControl_left.Parameters = value;

        }
    }
    public Quest.Toad.Trl.ITrl Trl
    {
      get { return this.trl; }
      set
      {
        if (Toad.Util.Global.InDesignMode == true)
          return;
        if (value == null)
          return;

        this.trl = value;
        if (SqlFetchListBoxControl_Left != null)
          SqlFetchListBoxControl_Left.Trl = this.Trl;

        if (SqlFetchListBoxControl_Right != null)
          SqlFetchListBoxControl_Right.Trl = this.Trl;
      }
    }

    public object[] SelectedItems
    {
      get
      {
        // The copy follows the right list's order, which is the order items were moved in, since
        // each move appends to the end.
        object[] selectedItems =
           new object[SqlFetchListBoxControl_Right.ListBoxControl.Items.Count];
        int idx = 0;
        foreach (var item in this.SqlFetchListBoxControl_Right.ListBoxControl.Items)
        {
          selectedItems[idx] = item;
          idx++;
        }

        return selectedItems;
      }
    }

    private int rightLimitNum = -1;

    public int RightLimitNum
    {
        set
        {
            if (Toad.Util.Global.InDesignMode == true)
                return;
            if (this.SqlFetchListBoxControl_Right == null)
                return;

            // Zero and negative values both become -1, which every check here treats as "no
            // limit".
            rightLimitNum = value > 0 ? value : -1;

            /* clear the items exceeding in the right listbox*/
            if (rightLimitNum != -1 && this.SqlFetchListBoxControl_Right.ListBoxControl.Items.Count > rightLimitNum)
              this.SqlFetchListBoxControl_Right.ListBoxControl.Items.Clear();

            this.UpdateButtonStatus();
        }
        get
        {
            return rightLimitNum;
        }
    }

    public LeftRightListBoxPickerControl()
    {
        // This call is required by the Windows.Forms Designer.
        InitializeComponent();
    }

    private void simpleButton_ltr_Click(object sender, EventArgs e)
    {
      // The limit is checked before each item is added. With a limit of 2, one item already on the
      // right and 3 selected, only the first selected item moves and the other two stay on the
      // left.
      DevExpress.XtraEditors.BaseListBoxControl.SelectedItemCollection selected_items = this.SqlFetchListBoxControl_Left.ListBoxControl.SelectedItems;

      object[] selItems = new object[selected_items.Count];
      int i = 0;
      foreach (object o in selected_items)
      {
        if (this.RightLimitNum != -1 && this.SqlFetchListBoxControl_Right.ListBoxControl.Items.Count >= this.RightLimitNum)
          break;
        this.SqlFetchListBoxControl_Right.ListBoxControl.Items.Add(o);
        selItems[i] = o;
        i++;
      }

      // Only the first i entries were filled. Items are removed after the loop so the
      // selected-items collection being enumerated is not changed while the loop runs.
      for (int j = 0; j < i; j++)
        this.sqlFetchListBoxControl_left.ListBoxControl.Items.Remove(selItems[j]);

      this.UpdateButtonStatus();
    }

    /// <summary>
    /// Moving back to the left has no limit, so every selected item moves.
    /// </summary>
    private void simpleButton_rtl_Click(object sender, EventArgs e)
    {
      DevExpress.XtraEditors.BaseListBoxControl.SelectedItemCollection selected_items = this.SqlFetchListBoxControl_Right.ListBoxControl.SelectedItems;

      object[] selItems = new object[selected_items.Count];
      int i = 0;
      foreach (object o in selected_items)
      {
        this.SqlFetchListBoxControl_Left.ListBoxControl.Items.Add(o);
        selItems[i] = o;
        i++;
      }

      foreach (object o in selItems)
        this.sqlFetchListBoxControl_right.ListBoxControl.Items.Remove(o);

      this.UpdateButtonStatus();
    }

    private void UpdateButtonStatus()
    {
        // ">>" is disabled only while a limit is set and the right list has reached it.
        if (this.RightLimitNum == -1)
        {
            this.simpleButton_ltr.Enabled = true;
        }
        else if (this.SqlFetchListBoxControl_Right.ListBoxControl.Items.Count >= this.RightLimitNum)
        {
            this.simpleButton_ltr.Enabled = false;
        }
        else
        {
            this.simpleButton_ltr.Enabled = true;
        }


        // "<<" is enabled only when the right list has at least one item.
        if (this.SqlFetchListBoxControl_Right.ListBoxControl.Items.Count <= 0)
            this.simpleButton_rtl.Enabled = false;
        else
            this.simpleButton_rtl.Enabled = true;
    }
  }
}
