/*
 * Wizard page for recurrence settings: a repeating interval (count plus unit) and an optional
 * limit to chosen weekdays or month days. The three checkbox and radio handlers all call
 * UpdateUIStatus, so which editors are enabled always follows the current choices. The public
 * properties read the editors' current values when the wizard asks for them, whether or not those
 * editors are enabled.
 */
using System;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Doe.Base;

namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{
  public partial class SpecifyRecurrenceControl : BaseWizardPageInnerControl
  {
    public SpecifyRecurrenceControl()
      : base()
    {
      InitializeComponent();
    }

    private void ceTriggerEventEvery_CheckedChanged(object sender, EventArgs e)
    {
      this.UpdateUIStatus();
    }

    private void ceEventOnFollowing_CheckedChanged(object sender, EventArgs e)
    {
      this.UpdateUIStatus();
    }

    private void radioGroupDays_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.UpdateUIStatus();
    }

    /// <summary>
    /// Recomputes every dependent Enabled flag from scratch, so the handlers can fire in any order.
    /// Radio index 0 means weekdays and 1 means month days; with no selection, both day groups stay
    /// disabled.
    /// </summary>
    private void UpdateUIStatus()
    {
      seTriggerEventEvery.Enabled = ceTriggerEventEvery.Checked;
      cbeTriggerEventEvery.Enabled = ceTriggerEventEvery.Checked;
      radioGroupDays.Enabled = ceEventOnFollowing.Checked;
      groupControlDaysOfWeek.Enabled = (radioGroupDays.SelectedIndex == 0) && ceEventOnFollowing.Checked;
      groupControlDaysOfMonth.Enabled = (radioGroupDays.SelectedIndex == 1) && ceEventOnFollowing.Checked;
    }

    public bool IsTriggerEventEveryInterval
    {
      get 
      {
        return ceTriggerEventEvery.Checked;
      }
    }

    public int TriggerEventEveryInterval
    {
      get
      {
        return Convert.ToInt32(seTriggerEventEvery.EditValue);
      }
    }

    public string TriggerEventEveryIntervalUnit
    {
      get
      {
        return this.cbeTriggerEventEvery.Text;
      }
    }

    /// <summary>
    /// Uses the same test UpdateUIStatus applies to the weekday group, so it is true only when that
    /// group is enabled.
    /// </summary>
    public bool IsTriggerEventDaysOfWeek
    {
      get
      {
        return ((this.ceEventOnFollowing.Checked) && (this.radioGroupDays.SelectedIndex == 0));
      }
    }

    public bool IsTriggerEventDaysOfMonth
    {
      get
      {
        return ((this.ceEventOnFollowing.Checked) && (this.radioGroupDays.SelectedIndex == 1));
      }
    }

    /// <summary>
    /// Joins the Text of each checked weekday box, quoted and comma-separated, in the group's
    /// Controls order. Every child of the group must be a CheckEdit or the cast fails. With none
    /// checked it returns an empty string.
    /// </summary>
    public string DaysOfWeek
    {
      get
      {
        string strResult = "";

        foreach (DevExpress.XtraEditors.CheckEdit edit in this.groupControlDaysOfWeek.Controls)
        {
          if (edit.Checked)
          {
            strResult += "'" + edit.Text + "',";
          }
        }
        
        // Drops the trailing comma, so checking only Friday gives 'Friday'.
        if (strResult.Length > 1)
        {
          strResult = strResult.Substring(0, strResult.Length - 1);
        }

        return strResult;
      }
    }

    /// <summary>
    /// Builds an unquoted list in the same way. The last-day box is sent as 0, so checking only
    /// that box gives "0".
    /// </summary>
    public string DaysOfMonth
    {
      get
      {
        string strResult = "";

        foreach (DevExpress.XtraEditors.CheckEdit edit in this.groupControlDaysOfMonth.Controls)
        {
          if (edit.Checked)
          {
            strResult += (edit.Text.Equals("Last day of the month") ? "0" : edit.Text) + ",";
          }
        }

        if (strResult.Length > 1)
        {
          strResult = strResult.Substring(0, strResult.Length - 1);
        }

        return strResult;
      }
    }
  }
}
