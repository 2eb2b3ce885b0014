/*
 * Supplies the "Overview" node for a database object, shown as one ObjectOverviewControl that
 * hosts a set of related locators. The first time the node is shown, the control is built from
 * LayoutFile and DefaultTrls. Later displays reuse the existing control and only pass it the
 * current locators. Subclasses override DefaultTrls, LayoutFile and ImageIndex, whose defaults are
 * empty, an empty string and -1.
 */
using Quest.Toad.Dov;
using Quest.Toad.DB2.Common;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl
{
  public abstract class ObjectOverviewTrl : DB2BaseSqlTrl, ITrlImages {
    /// <summary>
    /// The related locators handed in at construction, passed to the control on creation and on
    /// every later Show.
    /// </summary>
    private TrlCollection _trls;

    public ObjectOverviewTrl(string trl, IConnection conn, TrlCollection trls): base(trl, conn) {
      this.Name = "Overview";
      _trls = trls;
    }

    protected override Control GetControl(Control previous) 
    {
      ObjectOverviewControl myControl;
       
      // Reusing a control that is already shown keeps its layout; only a different kind of control
      // causes a new one to be built.
      if(previous is ObjectOverviewControl) myControl = (ObjectOverviewControl)previous;
      else myControl = CreateObjectOverviewControl();
                  	
      return myControl;
    }

    public virtual string[] DefaultTrls {
      get {
        return new string[0];
      }
    }

    public override string Description {
      get {
        return Global.GetString("Object overview");
      }
      // Assignments are ignored, so the description always comes from the localized "Object
      // overview" string.
      set { }
    }

    public virtual string LayoutFile {
      get {
        return "";
      }
    }

    public virtual int ImageIndex {
      get {
        return -1;
      }
    }

    /// <summary>
    /// The selected image is the same as the normal image.
    /// </summary>
    public int SelectedImageIndex {
      get 
      { 
        return ImageIndex; 
      }
    }

    public int StateImageIndex {
      get { return -1; }
    }

    private ObjectOverviewControl CreateObjectOverviewControl() 
    {
      ObjectOverviewControl myControl = new Quest.Toad.Dov.ObjectOverviewControl(this, this.LayoutFile);
      myControl.InitializeTrls(this.DefaultTrls, _trls);

      return myControl;
    }

    /// <summary>
    /// Refreshes a reused control's locators before base.Show, which in turn can return that same
    /// control through GetControl.
    /// </summary>
    public override Control Show(Control previous)
    {
      if (previous is ObjectOverviewControl)
      {
        (previous as ObjectOverviewControl).UpdateTrls(this, _trls);
      }

      return base.Show(previous);
    }
  }
}
