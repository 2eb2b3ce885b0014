/*
 * Event argument classes that carry data between UI components: a schema filter, wizard and
 * init-form results, connection options, project opening, connect dialog state, data scrolling,
 * row synchronization, sync wizard output and tree rebuilding. They hold no logic beyond public
 * read-write properties over private fields, so a handler can store results, such as ReturnState,
 * on the same instance the sender keeps. OpenProjectEventArgs and SyncWizardEventArgs derive from
 * WizardEventArgs and inherit its ReturnState and LinkParameters. Many setters compare before
 * assigning, but with no change notification the result is the same as a plain assignment.
 */
using System;
using System.Windows.Forms;
using DorleRia.General.Sys;
using DorleRia.General.UI.SchemaCompareBase;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.UI
{
  /// <summary>
  /// Object holds information for filter
  /// </summary>
  public class FilterEventArgs : System.EventArgs
  {
    /// <summary>
    /// Filter of objects
    /// </summary>
    private FilterSchema m_Filter;
    /// <summary>
    /// A plain pass-through, so a null filter is stored unchanged and any check is left to whoever
    /// reads it.
    /// </summary>
    public FilterSchema Filter
    { 
      get
      {
        return m_Filter;
      }
      set
      {
        m_Filter = value;
      }
    }
  }

  /// <summary>
  /// Object holds information for wizard
  /// </summary>
  public class WizardEventArgs : System.EventArgs
  {
    /// <summary>
    /// State which will be returned by wizard
    /// </summary>
    private bool m_ReturnState;
    /// <summary>
    /// Returned by wizard
    /// </summary>
    public bool ReturnState
    { 
      get
      {
        return m_ReturnState;
      }
      set
      {
        // The inequality test only skips a redundant write, and the field ends up equal to value
        // either way.
        if ( m_ReturnState != value )
        {
          m_ReturnState = value;
        }
      }
    }
    /// <summary>
    /// Parameters of database connection to be used by wizards
    /// </summary>
    private CNSParameters m_LinkParameters;
    /// <summary>
    /// Returned by wizard
    /// </summary>
    public CNSParameters LinkParameters
    { 
      get
      {
        return m_LinkParameters;
      }
      set
      {
        // For a class type, != compares references unless CNSParameters overloads the operator,
        // and in both cases the field then holds value.
        if ( m_LinkParameters != value )
        {
          m_LinkParameters = value;
        }
      }
    }
  }

  /// <summary>
  /// Object holds information for OpenProject
  /// </summary>
  public class ConnectOptionsEventArgs : System.EventArgs
  {
    /// <summary>
    /// State which controls showing advanced options page
    /// </summary>
    private bool m_ShowAdvOptions;
    /// <summary>
    /// Defaults to false until a handler or sender sets it.
    /// </summary>
    public bool ShowAdvOptions
    { 
      get
      {
        return m_ShowAdvOptions;
      }
      set
      {
        if ( m_ShowAdvOptions != value )
        {
          m_ShowAdvOptions = value;
        }
      }
    }
  }

  /// <summary>
  /// Adds the project file, commander, project description and instance to the ReturnState and
  /// LinkParameters inherited from WizardEventArgs, so a receiver that expects WizardEventArgs can
  /// also accept it.
  /// </summary>
  public class OpenProjectEventArgs : WizardEventArgs
  {
    private string m_File;
    private ICNSCommander cnscmder;
    private ICNSProject m_iProject;
    private CNSInstance m_cnsminstance;

    public string File
    {
      get
      {
        return m_File;
      }
      set
      {
        m_File = value;
      }
    }
    public ICNSCommander Commander
    {
      get
      {
        return cnscmder;
      }
      set
      {
        cnscmder = value;
      }
    }
    /// <summary>
    /// Despite its name, Description returns the ICNSProject object itself, not a text.
    /// </summary>
    public ICNSProject Description
    {
      get
      {
        return m_iProject;
      }
      set
      {
        m_iProject = value;
      }
    }
    public CNSInstance InstanceEnvironment
    { 
      get
      {
        return m_cnsminstance;
      }
      set
      {
        m_cnsminstance = value;
      }
    }
  }

  /// <summary>
  /// Object holds information for ConnectDlg
  /// </summary>
  public class ConnectDlgEventArgs : System.EventArgs
  {
    private CNSCommander cnscmder;
    private CNSInstance m_cnsminstance;
    private ConnectParams m_Connect1;
    private ConnectParams m_Connect2;
    /// <summary>
    /// Delegate controls status of progress out site
    /// </summary>
    private IProgressStatus m_ProgressStatusCtrl;
    private ICNSProject project;
    /// <summary>
    /// ConnectDlgEventArgs repeats ReturnState because it derives straight from EventArgs, so it
    /// cannot be passed where a WizardEventArgs is expected.
    /// </summary>
    private bool m_ReturnState;
    private CNSParameters parameters;
    private MethodInvoker m_GetServers;

    /// <summary>
    /// This class takes the concrete CNSCommander, whereas OpenProjectEventArgs takes the
    /// ICNSCommander interface, so commanders are not directly swappable between the two.
    /// </summary>
    public CNSCommander Commander
    { 
      get
      {
        return cnscmder;
      }
      set
      {
        cnscmder = value;
      }
    }
    public CNSInstance InstanceEnvironment
    { 
      get
      {
        return m_cnsminstance;
      }
      set
      {
        m_cnsminstance = value;
      }
    }
    public ConnectParams Connect1
    { 
      get
      {
        return m_Connect1;
      }
      set
      {
        // Connect1 and Connect2 are independent fields, and nothing here links them or checks them
        // against each other.
        if ( m_Connect1 != value )
        {
          m_Connect1 = value;
        }
      }
    }
    public ConnectParams Connect2
    { 
      get
      {
        return m_Connect2;
      }
      set
      {
        if ( m_Connect2 != value )
        {
          m_Connect2 = value;
        }
      }
    }
    public IProgressStatus ProgressStatusCtrl
    { 
      get
      {
        return m_ProgressStatusCtrl;
      }
      set
      {
        m_ProgressStatusCtrl = value;
      }
    }
    public ICNSProject Project
    { 
      get
      {
        return project;
      }
      set
      {
        project = value;
      }
    }
    /// <summary>
    /// State which will be returned by wizard
    /// </summary>
    public bool ReturnState
    {
      get
      {
        return m_ReturnState;
      }
      set
      {
        if ( m_ReturnState != value )
        {
          m_ReturnState = value;
        }
      }
    }

    public CNSParameters Parameters
    {
      get
      {
        return parameters;
      }
      set
      {
        if ( parameters != value )
        {
          parameters = value;
        }
      }
    }
    /// <summary>
    /// MethodInvoker is a parameterless void delegate that is only stored here and never invoked,
    /// so a caller must check it for null before calling. Delegate != compares targets and methods,
    /// not references.
    /// </summary>
    public MethodInvoker GetServersDelegate
    {
      get
      {
        return m_GetServers;
      }
      set
      {
        if ( m_GetServers != value )
        {
          m_GetServers = value;
        }
      }
    }
  }

  public class DataScrollEventArgs : System.EventArgs
  {
    private string m_Table;

    /// <summary>
    /// All users of Current share one instance and so one Table value, and the last assignment
    /// wins.
    /// </summary>
    public static readonly DataScrollEventArgs Current = new DataScrollEventArgs();

    public string Table
    { 
      get
      {
        return m_Table;
      }
      set
      {
        // For strings != compares contents, so assigning an equal but distinct string leaves the
        // old reference in place.
        if ( m_Table != value )
        {
          m_Table = value;
        }
      }
    }
  }

  /// <summary>
  /// Synchronize object state was changed
  /// </summary>
  public class SynchronizeStateEventArgs : System.EventArgs
  {
    private string m_Table;
    public string Table
    { 
      get
      {
        return m_Table;
      }
      set
      {
        if ( m_Table != value )
        {
          m_Table = value;
        }
      }
    }
    
    private bool m_Checked;
    public bool Checked
    { 
      get
      {
        return m_Checked;
      }
      set
      {
        if ( m_Checked != value )
        {
          m_Checked = value;
        }
      }
    }

    /// <summary>
    /// Defaults to 0 until set, and no range is enforced on it.
    /// </summary>
    private int m_Rowhandle;
    public int RowHandle
    { 
      get
      {
        return m_Rowhandle;
      }
      set
      {
        if ( m_Rowhandle != value )
        {
          m_Rowhandle = value;
        }
      }
    }

  }

  /// <summary>
  /// Object holds information for InitForm
  /// </summary>
  public class InitEventArgs : System.EventArgs
  {
    /// <summary>
    /// State which will be returned by Init form
    /// </summary>
    private bool m_ReturnState;
    /// <summary>
    /// Returned by Init form
    /// </summary>
    public bool ReturnState
    { 
      // InitEventArgs mirrors WizardEventArgs, but its LinkParameters is CNSCtlParameters, not
      // CNSParameters, and it does not derive from it.
      get
      {
        return m_ReturnState;
      }
      set
      {
        if ( m_ReturnState != value )
        {
          m_ReturnState = value;
        }
      }
    }
    /// <summary>
    /// Parameters of database connection to be used by wizards
    /// </summary>
    private CNSCtlParameters m_LinkParameters;
    /// <summary>
    /// Returned by wizard
    /// </summary>
    public CNSCtlParameters LinkParameters
    { 
      get
      {
        return m_LinkParameters;
      }
      set
      {
        if ( m_LinkParameters != value )
        {
          m_LinkParameters = value;
        }
      }
    }
  }

  /// <summary>
  /// Inherits ReturnState and LinkParameters, so a sync wizard reports success and connection data
  /// the same way as other wizards.
  /// </summary>
  public class SyncWizardEventArgs : WizardEventArgs
  {
    private bool m_NeedOpenScript;
    private bool m_GenerateSelfExe;
    private SyncTreeView m_Tree;
    /// <summary>
    /// Wizard can be recompared projects
    /// </summary>
    private bool m_RecompareAfter;

    /// <summary>
    /// Defaults to null; it only holds an exception for a receiver to read, and nothing here throws
    /// it.
    /// </summary>
    private System.Exception m_ExecutedError;

    /// <summary>
    /// Starts as an empty string rather than null, so readers can use ScriptText without a null
    /// check unless null is assigned later.
    /// </summary>
    private string m_ScriptText = string.Empty;

    private CNSInstance m_cnsminstance;


    public bool NeedOpenScript
    { 
      get
      {
        return m_NeedOpenScript;
      }
      set
      {
        if ( m_NeedOpenScript != value )
        {
          m_NeedOpenScript = value;
        }
      }
    }

    public bool GenerateSelfExe
    { 
      get
      {
        return m_GenerateSelfExe;
      }
      set
      {
        if ( m_GenerateSelfExe != value )
        {
          m_GenerateSelfExe = value;
        }
      }
    }
    public string ScriptText
    { 
      get
      {
        return m_ScriptText;
      }
      set
      {
        if ( m_ScriptText != value )
        {
          m_ScriptText = value;
        }
      }
    }

    public CNSInstance InstanceEnvironment
    { 
      get
      {
        return m_cnsminstance;
      }
      set
      {
        m_cnsminstance = value;
      }
    }

    public SyncTreeView Tree
    { 
      get
      {
        return m_Tree;
      }
      set
      {
        if ( m_Tree != value )
        {
          m_Tree = value;
        }
      }
    }
    public bool RecompareAfter
    { 
      get
      {
        return m_RecompareAfter;
      }
      set
      {
        // This setter assigns without comparing, unlike its neighbours, with the same outcome.
        m_RecompareAfter = value;
      }
    }

    public Exception ExecutedError
    { 
      get
      {
        return m_ExecutedError;
      }
      set
      {
        if ( m_ExecutedError != value )
        {
          m_ExecutedError = value;
        }
      }
    }
  }

  /// <summary>
  /// Special class for rebuilding objects tree
  /// </summary>
  public class BuildTreeEventArgs : System.EventArgs
  {
    /// <summary>
    /// Information class
    /// </summary>
    private CommandStopEventArgs m_StopArgs;

    /// <summary>
    /// StopArgs is passed through unchanged, and null is allowed.
    /// </summary>
    public CommandStopEventArgs StopArgs { get { return m_StopArgs; } set { m_StopArgs = value; } }

    private bool m_IsBuildFormRefresh;

    public bool IsBuildFormRefresh 
    {
      get
      {
        return m_IsBuildFormRefresh;
      }
      set
      {
        // Without braces the if guards only the following assignment.
        if ( m_IsBuildFormRefresh != value )
          m_IsBuildFormRefresh = value;
      }
    }

  }
}
