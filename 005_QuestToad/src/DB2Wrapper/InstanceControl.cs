using System;
using Quest.Toad.Util;
using Quest.Data.DB2.Admin;
using Quest.Toad.Exceptions;

namespace Quest.Toad.DB2Wrapper
{

  /// <summary>
  /// Wraps the DB2 admin API to quiesce one instance; everything is a no-op when the admin DLL
  /// cannot be used, leaving the fields null.
  /// </summary>
  public sealed class InstanceControl
  {
    private AdminApi            m_api = null;
    private SqlCommunicationArea m_communicationArea = null;

    private string m_instance;
    private string m_userName;

    /// <summary>
    /// Initializes a new instance of the InstanceControl class.
    /// </summary>
    ///
    /// <param name="instance">The name of the instance where the
    /// control commands will be issued.  If an empty string is
    /// specified, then the value of the environment variable DB2INSTANCE
    /// is used instead.
    /// </param>
    ///
    /// <param name="userName">User name under which the instance
    /// is running.
    /// </param>

    public InstanceControl(string instance, string userName)
    {
      if (Util.CanUseAdminDll)
      {
        m_communicationArea = new SqlCommunicationArea();
        m_api = new AdminApi();

        if (!String.IsNullOrEmpty(instance))
        {
          m_instance = instance;
        }
        else
        {
          // An empty or null instance name falls back to DB2INSTANCE, which may itself be null if
          // the variable is unset.
          m_instance = Environment.GetEnvironmentVariable("DB2INSTANCE");
        }
        m_userName = userName;

      }

    }


    /// <summary>
    /// Quiesce the database manager.
    /// </summary>
    /// <param name="password">
    /// Password which the instance will run under.
    /// </param>
    ///
    /// <param name="immediate">
    /// Shut down the instance within (immediate = true)
    /// or after (immediate = false) waiting the
    /// timeout (specified in seconds) for all
    /// applications to terminate.
    /// </param>
    ///
    /// <param name="force">
    /// Shut down the instance even if there are users or
    /// applications connected to the system.
    /// </param>
    ///
    /// <param name="timeout">
    /// Time in seconds to wait before beginning the shutdown
    /// if immediate is set to false.
    /// </param>
    ///
    /// <param name="allowUser">
    /// Optionally allow only the specified user to connect to
    /// the instance.
    /// </param>
    ///
    /// <param name="allowGroup">
    /// Optionally allow only the specified group to connect to
    /// the instance.
    /// </param>


    public void Quiesce( string password, bool immediate, bool force, int timeout,
                         string allowUser, string allowGroup)
    {
      if (Util.CanUseAdminDll)
      {
        try
        {
          m_api.Attach(m_instance, m_userName, password);

          // Empty allow-user and allow-group strings are passed as null so that no restriction is
          // applied.
          m_api.QUiesceInstance(m_instance, immediate, force, timeout,
                                (String.IsNullOrEmpty(allowUser) ? null : allowUser),
                                (String.IsNullOrEmpty(allowGroup) ? null : allowGroup),
                                m_communicationArea);
          // The SQLCA is checked after the call so that errors reported only through it still
          // surface as AdminApiException.
          m_api.CheckSQLCAErrorMessage(m_communicationArea);
        }
        catch (AdminApiException e)
        {
          // Admin errors are rethrown as DatabaseException against the current connection, keeping
          // the error code.
          throw new DatabaseException(e.Message, e.ErrorCode, Global.CurrentConnection, e.InnerException);
        }
        finally
        {
          // Detach runs even if Attach threw, so it must tolerate a failed or missing attachment.
          m_api.Detach();
        }
      }
    }

  }

}
