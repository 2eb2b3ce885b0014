using System;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Plan
{
  /// <summary>
  /// The Plan DBRM for DB2.
  /// </summary>
  public sealed class PlanDBRMsTrl : DB2BaseSqlTrl, ITrlShowExtended, ITrlHelpTopic
  {
    private readonly string m_HelpTopicID;

    /// <summary>
    /// This is shared by all instances, and it stays null until Init has run.
    /// </summary>
    static private Sql sqlDBRMs;

    /// <summary>
    /// Linker init.
    /// </summary>
    //! DO NOT REMOVE - Needed to register SQLs!!!!!
    public static void Init()
    {
      sqlDBRMs = new Sql(typeof(PlanDBRMsTrl), "ShowPlanDBRMs", "Show Plan DBRMs", strDBRMs_ZOS, "DB2ZOS", "8.1");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PlanDBRMsTrl"/> class.
    /// </summary>
    /// <param name="trl">The TRL.</param>
    /// <param name="conn">The conn.</param>
    public PlanDBRMsTrl(string trl, IConnection conn)
      : base(trl, conn)
    {
      TrlParser parser = new TrlParser(trl);
      m_HelpTopicID = "1003";
      Name = DB2Captions.DBRMs;
      Sql = sqlDBRMs;
      // The single parameter is the plan name, taken from the object part of the trl.
      Parameters = new object[] { parser.DatabaseObject };
    }

    /// <summary>
    /// It sets the Columns captions after each time a query is executed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected override void Done(Object sender, EventArgs args)
    {
      SetColumnCaptions(
        new System.Collections.Generic.Dictionary<string, string>
          {
            { "NAME", DB2Captions.Name },
            { "PDSNAME", DB2Captions.PDSName },
          }
        );
      
      base.Done(sender, args);
    }

    /// <summary>
    /// Associates the control with the data.
    /// </summary>
    /// <param name="control">The control.</param>
    public void BindControlAndData(BaseGridViewControl control)
    {
      control.Trl = this;
    }

    /// <summary>
    /// Reuses the previous control when it is already a BaseGridViewControl. Grid options are set
    /// again every time, because a reused control can carry settings from another view.
    /// </summary>
    public override Control Show(Control previous)
    {
      BaseGridViewControl b;
      if (previous is BaseGridViewControl)
        b = (BaseGridViewControl)previous;
      else
        b = new BaseGridViewControl();

      b.Grid.AllowOpenInReportDesigner = false;
      b.Grid.AllowOpenInTableBrowser = false;
      b.Grid.ShowNavigatorPanel = SettingOverride.False;

      BindControlAndData(b);

      return b;
    }

    Control ITrlShow.Show()
    {
      return Show(null);
    }

    /// <summary>
    /// Get the help topic ID.
    /// </summary>
    public string HelpTopic
    {
      get { return m_HelpTopicID; }
    }

    /// <summary>
    /// Get the help file name.
    /// </summary>
    public string HelpFile
    {
      get { return "Toad.chm"; }
    }

		/// <summary>
		/// The names are right-trimmed on the server. One row is returned for each DBRM bound to
		/// the plan, and plans without DBRMs return no rows.
		/// </summary>
		private static string strDBRMs_ZOS = "select sysibm.rtrim(d.Name) as Name, d.PdsName from Sysibm.SysPlan p inner join Sysibm.SysDBRM d on p.Name = d.PlName where p.Name = ? order by p.Name for fetch only with UR";

  }
}
