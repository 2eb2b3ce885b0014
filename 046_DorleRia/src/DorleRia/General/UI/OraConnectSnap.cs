/*
 * A connection user control that shows exactly one of four child connection controls, chosen by
 * the combo box: catalog, full, offline snapshot, or registered. The mode lives only in the
 * combo's SelectedIndex, and SelectedConnection translates it in both directions. Fill status and
 * connect parameters are read from whichever child matches the current mode. The control raises
 * DataChanged when the mode changes and when any child reports a change. The constructor has to
 * create the children before handlers are wired and before the first layout pass runs.
 */
using System;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
  /// <summary>
  ///  General connect control
  /// </summary>
  public partial class OraConnectSnap : Base.UCBaseDC
  {
    #region Ctor & misc
    /// <summary>
    ///  Initializes component, adds handler to events given by inheriting class.
    /// </summary>
    public OraConnectSnap()
    {
      // Creates the child controls; MyInitialization dereferences them, so it must run afterwards.
      InitializeComponent();

      MyInitialization();
    }

    private void MyInitialization()
    {
      // Changing the combo selection reruns the visibility switch and raises DataChanged.
      this.cbConnections.SelectedIndexChanged += new System.EventHandler( this.rbSnapshot_CheckedChanged );
      // custom events
      this.m_connectDB.DataChanged += new DorleRia.General.UI.ServerEventHandler( connectMySQLDB_DataChanged );
      // Each child's change notification is forwarded through OnDataChanged, so subscribers need
      // only this control's event.
      this.m_connectSnapshot.DataChanged += new DorleRia.General.UI.SnapshotHandler( connectMySQLSnapshot_DataChanged );
      this.m_ConnectDBCatalogConnect.DataChanged += new DorleRia.General.UI.ServerEventHandler( m_ConnectDBCatalogConnect_DataChanged );
      this.m_ConnectDBReg.DataChanged += new DorleRia.General.UI.ServerEventHandler( m_ConnectDBReg_DataChanged );

      // Starts in catalog mode, even though the designer's edit value names the full connection.
      SelectedConnection = ConnectType.CatalogConnect;
      // Shows the label and hides the busy picture.
      this.Refreshing = false;

      // Applies the layout explicitly, so the matching child is shown even if setting the index
      // raised no event.
      rbSnapshot_CheckedChanged( null, new EventArgs() );
    }
    #endregion

    #region event handler
    /// <summary>
    /// Hides the other three children and fills the area with the one for the current mode, then
    /// reports the change.
    /// </summary>
    private void rbSnapshot_CheckedChanged( object sender, System.EventArgs e )
    {
      if ( SelectedConnection == ConnectType.FullConnect )
      {
        m_connectSnapshot.Visible = false;
        m_ConnectDBCatalogConnect.Visible = false;
        m_ConnectDBReg.Visible = false;
        m_connectDB.Visible = true;
        m_connectDB.Dock = System.Windows.Forms.DockStyle.Fill;
      }
      else if ( SelectedConnection == ConnectType.CatalogConnect )
      {
        m_connectDB.Visible = false;
        m_connectSnapshot.Visible = false;
        m_ConnectDBReg.Visible = false;
        m_ConnectDBCatalogConnect.Visible = true;
        m_ConnectDBCatalogConnect.Dock = System.Windows.Forms.DockStyle.Fill;
      }
      else if ( SelectedConnection == ConnectType.Snapshot )
      {
        m_connectDB.Visible = false;
        m_ConnectDBCatalogConnect.Visible = false;
        m_ConnectDBReg.Visible = false;
        m_connectSnapshot.Visible = true;
        m_connectSnapshot.Dock = System.Windows.Forms.DockStyle.Fill;
      }
      else
      {
        m_connectSnapshot.Visible = false;
        m_connectDB.Visible = false;
        m_ConnectDBCatalogConnect.Visible = false;
        m_ConnectDBReg.Visible = true;
        m_ConnectDBReg.Dock = System.Windows.Forms.DockStyle.Fill;
      }
      OnDataChanged( false );
    }

    /// <summary>
    /// Raises DataChanged with a default-constructed ServerEventArgs, so subscribers learn only
    /// that something changed, not what changed.
    /// </summary>
    void OnDataChanged( bool needDBRefresh )
    {
      if ( DataChanged != null )
      {
        ServerEventArgs server_event = new ServerEventArgs();
        DataChanged( this, server_event );
      }
    }

    /// <summary>
    /// Child change notifications are relayed without their arguments.
    /// </summary>
    private void connectMySQLDB_DataChanged( object sender, ServerEventArgs args )
    {
      OnDataChanged( false );
    }

    private void connectMySQLSnapshot_DataChanged( object sender, SnapshotEventArgs args )
    {
      OnDataChanged( false );
    }

    private void m_ConnectDBCatalogConnect_DataChanged( object sender, ServerEventArgs args )
    {
      OnDataChanged( false );
    }

    private void m_ConnectDBReg_DataChanged( object sender, ServerEventArgs args )
    {
      OnDataChanged( false );
    }
    #endregion

    #region Properties and events
    /// <summary>
    /// Hide or show the "Catalogs" or "Schemas" list
    /// </summary>
    public bool HideSchemas
    {
      get
      {
        // The getter reads only the registered control; the setter pushes the value to all
        // children except the snapshot control.
        return m_ConnectDBReg.HideSchemas;
      }
      set
      {
        m_ConnectDBReg.HideSchemas = value;
        m_ConnectDBCatalogConnect.HideSchemas = value;
        m_connectDB.HideSchemas = value;
      }
    }
    /// <summary>
    ///  Registered DB's control
    /// </summary>
    public DB2ConnectRegistered ConnectDB2Registered
    {
      get
      {
        return m_ConnectDBReg;
      }
    }

    /// <summary>
    ///  Full connect UCControl
    /// </summary>
    public OraConnectDB ConnectOraSQLDB
    {
      get
      {
        return m_connectDB;
      }
    }

    /// <summary>
    ///  OraConnect UCControl
    /// </summary>
    public UCConnectSnapshot ConnectSnapshot
    {
      get
      {
        return m_connectSnapshot;
      }
    }

    /// <summary>
    ///  Catalog connect UCControl
    /// </summary>
    public OraConnectDBCatalog ConnectOraCatalog
    {
      get
      {
        return m_ConnectDBCatalogConnect;
      }
    }

    /// <summary>
    /// Checks whether all of the neccesery fields are filled
    /// </summary>
    public bool IsFilled
    {
      get
      {
        // makes two states from three by now
        return ( this.ThreeStateFillStatus == ConnectDialogFillStatus.Filled );
      }
    }

    /// <summary>
    /// Checks whether all of the neccesery fields are filled
    /// three state
    /// </summary>
    public ConnectDialogFillStatus ThreeStateFillStatus
    {
      get
      {
        if ( SelectedConnection == ConnectType.FullConnect )
        {
          return ConnectOraSQLDB.ThreeStateFillStatus;
        }
        else if ( SelectedConnection == ConnectType.CatalogConnect )
        {
          return m_ConnectDBCatalogConnect.ThreeStateFillStatus;
        }
        else if ( SelectedConnection == ConnectType.Snapshot )
        {
          // The snapshot control reports only a boolean, so this mode never returns a third state.
          if ( ConnectSnapshot.IsFilled )
          {
            return ConnectDialogFillStatus.Filled;
          }
          return ConnectDialogFillStatus.NotFilled;
        }
        else if ( SelectedConnection == ConnectType.RegisteredConnect )
        {
          return m_ConnectDBReg.ThreeStateFillStatus;
        }
        return ConnectDialogFillStatus.Filled;
      }
    }

    /// <summary>
    ///  Connect parameters
    /// </summary>
    public ConnectParams ConnectParameters
    {
      get
      {
        // Returns null in snapshot mode, so callers must check before use.
        switch ( SelectedConnection )
        {
          case ConnectType.CatalogConnect:
            {
              return m_ConnectDBCatalogConnect.ConnectParameters;
            }
          case ConnectType.FullConnect:
            {
              return ConnectOraSQLDB.ConnectParameters;
            }
          case ConnectType.RegisteredConnect:
            {
              return m_ConnectDBReg.ConnectParameters;
            }
          case ConnectType.Snapshot:
            {
              return null;
            }
          default:
            {
              return null;
            }
        }
      }
    }

    /// <summary>
    ///  Returns whether control is in refreshing state.
    /// </summary>
    public bool Refreshing
    {
      get
      {
        // The busy state is the picture box's visibility; setting it swaps the picture and the
        // "Connection type:" label, which share the top-left corner.
        return pbConnect.Visible;
      }
      set
      {
        lblConnType.Visible = !value;
        pbConnect.Visible = value;
      }
    }

    /// <summary>
    ///  What kind of snapshot is used (online/offline)
    /// </summary>
    public ConnectType SelectedConnection
    {
      get
      {
        // Indices 0 to 2 match the combo items "Catalog connection", "Full connection" and
        // "Offline snapshot" in that order.
        switch ( cbConnections.SelectedIndex )
        {
          case 0:
            return ConnectType.CatalogConnect;
          case 1:
            return ConnectType.FullConnect;
          case 2:
            return ConnectType.Snapshot;
          default:
            return ConnectType.RegisteredConnect;
        }
      }
      set
      {
        // The inverse of the getter mapping; the registered mode sets index 3.
        switch ( value )
        {
          case ConnectType.CatalogConnect:
            {
              cbConnections.SelectedIndex = 0;
              break;
            }
          case ConnectType.FullConnect:
            {
              cbConnections.SelectedIndex = 1;
              break;
            }
          case ConnectType.Snapshot:
            {
              cbConnections.SelectedIndex = 2;
              break;
            }
          case ConnectType.RegisteredConnect:
            {
              cbConnections.SelectedIndex = 3;
              break;
            }
        }
      }
    }

    /// <summary>
    /// Gets and sets text connection string (which user typed or saved text connection string
    /// </summary>
    public string FileText
    {
      get
      {
        return m_connectSnapshot.FileText;
      }
      set
      {
        // Writes to the snapshot control only when the text actually differs.
        if ( m_connectSnapshot.FileText != value )
        {
          m_connectSnapshot.FileText = value;
        }
      }
    }

    /// <summary>
    ///  Fires whenever something changes - connect type, parameters.
    /// </summary>
    public event ServerEventHandler DataChanged;
    #endregion
  }
}
