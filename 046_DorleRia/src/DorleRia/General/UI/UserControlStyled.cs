using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
  /// <summary>
  /// Summary description for UserControlStyled.
  /// </summary>
  public class UserControlStyled : BaseUserControl
  {
    /// <summary>
    /// Container of components
    /// </summary>
    private System.ComponentModel.Container components;

    /// <summary>
    /// Constructor
    /// </summary>
    public UserControlStyled()
    {

      // The designer container is created first, then the control subscribes to the shared style
      // notifier.
      InitializeComponent();
      MyInitializeComponent();
    }

    /// <summary>
    /// Dispose routine
    /// </summary>
    /// <param name="disposing">If true, dispose</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        // The notifier instance outlives this control, so the handler must be removed here or the
        // notifier keeps a disposed control reachable and still calls into it.
        LookAndFeelEx.Instance.StyleChanged -= 
          new EventHandler ( this.Instance_StyleChanged );

        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
    #endregion

    /// <summary>
    /// First initialization
    /// </summary>
    private void MyInitializeComponent()
    {
      LookAndFeelEx.Instance.StyleChanged += 
        new EventHandler( this.Instance_StyleChanged );
    }

    /// <summary>
    /// Style changed
    /// </summary>
    private void Instance_StyleChanged(object sender, EventArgs e)
    {
      // Derived controls react through DoStyleChanged; this base class adds no behaviour of its
      // own.
      DoStyleChanged();
    }

    /// <summary>
    /// Prepare all embedded editors to be on the same skin of LookAndFeel.
    /// This must be overriden to standalone XtraControl
    /// </summary>
    private void PrepareEditors()
    {
      // Applies the shared style to every child control of this one.
      ControlStyles.Instance.PrepareControls( this );
    }

    /// <summary>
    /// Override this method in childs to implement specific style behaviour
    /// </summary>
    protected virtual void DoStyleChanged()
    {     
    }

    /// <summary>
    /// Override OnLoad
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      // Runs after base.OnLoad, so children a derived class adds before or during load are styled
      // too.
      base.OnLoad (e);
      PrepareEditors();
    }
  }
}
