/*
 * Hosts a DB2CLPServer singleton over .NET Remoting in its own process and keeps the process alive
 * until it is told to stop or has been idle for too long. Main reads the server number and
 * directories from the command line, prepares the environment through AdminApi, and opens an IPC
 * channel named after the server number. It then sets Ready and blocks on processEndEvent. The
 * DB2CLPServer.Terminate handler sets that event; otherwise the loop polls InUse and LastUsed to
 * measure idle time. Exceptions are appended to CLPExceptionTrace.log, and the channel is always
 * shut down on exit.
 */
using System;
using System.Collections;
using System.IO;
using Quest.Data.DB2.Admin;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;

namespace Quest.Toad.DB2CLP
{
  using DB2CLPServer = Toad.DB2Wrapper.DB2CLPServer;

  internal static class Process
  {
    [STAThread]
    private static void Main()
    {
      m_api.InitLog(@"c:\temp");
      m_api.WriteLog("Entering ToadDB2CLP.Main");

      string[] args = Environment.GetCommandLineArgs();
      int argCount = 0;
      foreach (string arg in args)
      {
        m_api.WriteLog("ARG # " + argCount + " = " + arg);

        // GetCommandLineArgs puts the executable path at index 0, so cases 1 to 3 are the first
        // three real arguments. A missing argument leaves the string.Empty default; without a
        // server number the port becomes "ToadDB2CLP-".
        switch(argCount)
        {
          case 1:
            serverNumber = arg;
            DB2CLPServer.DB2ServerNumber = arg;
            break;
          case 2:
            DB2CLPServer.DB2Directory = arg;
            break;
          case 3:
            appDataDirectory = arg;
            DB2CLPServer.TempDataDirectory = appDataDirectory + @"\Data\DB2Temp";
            break;
          default:
            break;
        }
        argCount++;
      }

      // If the DB2Server doesn't timeout we'll let it live for
      // five minutes and ten seconds.
      timeout = new TimeSpan(0, 5, 10);

      try
      {
        m_api.WriteLog("Entering ToadCLPProcess");
        m_api.SetApplicationContextType();
        m_api.SetDB2CLPEnv();

        IDictionary props = new Hashtable();
        props["typeFilterLevel"] = "Low";
        // "Low" limits deserialization on this channel to the basic remoting types.
        IServerChannelSinkProvider serverSinkProvider = new BinaryServerFormatterSinkProvider(props, null);
        m_api.WriteLog("Server # " + serverNumber);

        IDictionary channelProperties = new Hashtable();
        // Including the server number in the port name lets several CLP processes run side by
        // side, each reachable on its own port.
        channelProperties["portName"] = "ToadDB2CLP-" + serverNumber;
        channelProperties["exclusiveAddressUse"] = "False";
        channel = new IpcServerChannel(channelProperties, serverSinkProvider);
        m_api.WriteLog("New Server Channel");

        ChannelServices.RegisterChannel(channel, true);
        m_api.WriteLog("Channel Registered");
        RemotingConfiguration.RegisterWellKnownServiceType(typeof (DB2CLPServer), "ToadDB2CLPProcess", WellKnownObjectMode.Singleton);
        m_api.WriteLog("Server Type Registered ");
        
        DB2CLPServer.Terminate += DB2CLPServer_Terminate;

        m_api.WriteLog("Before Ready ");
        // Ready is set only after the channel and service type are registered, so a client that
        // sees it can connect.
        DB2CLPServer.Ready = true;
        m_api.WriteLog("After Ready ");

        TimeSpan waitTime = timeout;
        int tryCount = 1;

        // WaitOne returns true once Terminate sets the event, which ends the loop; false means
        // waitTime elapsed and the idle state must be checked again.
        while (!processEndEvent.WaitOne(waitTime))
        {
          m_api.WriteLog("Waited " + tryCount + " times.");

          DateTime now = DateTime.Now;
          DateTime lastUsed = DB2CLPServer.LastUsed;

          // If "LastUsed" is greater than or equal to "now" then the method call
          // is being processed and hasn't returned.  Everyone clock
          // should be in sync unless there's time changes between
          // calls, but let's fake that and reset the timeout.
          if (DB2CLPServer.InUse || (lastUsed >= now))
          {
            m_api.WriteLog("In use on try " + tryCount);
            waitTime = timeout;
          }
          else if ((now - lastUsed).Duration().CompareTo(timeout) >= 0)
          {
            m_api.WriteLog("Timeout on try " + tryCount);
            break;
          }
          else
          {
            m_api.WriteLog("Not in use on try " + tryCount);
            // Waits only for the remaining idle allowance. If LastUsed was 2:00 ago, the next wait
            // is 5:10 - 2:00 = 3:10.
            waitTime = (timeout - (now - lastUsed).Duration());
          }

          tryCount++;
        }
      }
      catch (Exception exc)
      {
        m_api.WriteLog("Before Log Except ");
        LogException(exc);
        m_api.WriteLog("After Log Except ");
      }
      finally
      {
        m_api.WriteLog("Is Channel null? ");
        // The channel is still null when an exception occurred before it was constructed.
        if (channel != null)
        {
          m_api.WriteLog("Channel not null. ");

          // - Stop Listeneing so we can't be connecated to by mistake.
          channel.StopListening(null);
          m_api.WriteLog("Stopped Listening. ");
          
          // - Reset the MultiChannel so that subsequent calls to
          //   ChannelServices.RegisterChannel(Channel, true) don't
          //   fail with a "Channels.IChannelReceiver expected".
          ChannelServices.UnregisterChannel(channel);
          m_api.WriteLog("Unregistered Channel. ");
        }
      }
    }

    /// <summary>
    /// Appends to the log in UTF-8. If the log itself cannot be written, the error goes to Trace
    /// instead and is never rethrown out of Main.
    /// </summary>
    static void LogException(Exception exc)
    {
      string file = appDataDirectory + @"\CLPExceptionTrace.log";
      StreamWriter output = null;

      try
      {
        output = new StreamWriter(file, true, System.Text.Encoding.UTF8);

        WriteException(exc, output);
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.TraceError(ex.Message);
      }
      finally
      {
        if (output != null)
        {
          output.Close();
        }
      }
    }

    static void WriteException(Exception exc, StreamWriter output)
    {
      // Recursing first writes the innermost exception, with the timestamp header, and then each
      // outer exception after it. The date therefore appears once per chain.
      if (exc.InnerException != null)
      {
        WriteException(exc.InnerException, output);

        output.WriteLine("Outer exception:\n");
        output.WriteLine();
      }
      else
      {
        output.WriteLine("New exception: {0}", DateTime.Now);
        output.WriteLine();
      }

      output.WriteLine("{0}: {1}", exc.GetType().FullName, exc.Message);
      output.WriteLine();
      output.WriteLine("Stack trace:");
      output.WriteLine();

      output.WriteLine(exc.StackTrace);
      output.WriteLine();
    }

    static string serverNumber = string.Empty;
    static string appDataDirectory = string.Empty;
    /// <summary>
    /// m_api is shared by Main and the Terminate handler for logging.
    /// </summary>
    static AdminApi m_api = new AdminApi();
    static TimeSpan timeout;
    /// <summary>
    /// Starts unsignalled. It is set only by DB2CLPServer_Terminate, which may run on a remoting
    /// thread while Main waits.
    /// </summary>
    static readonly ManualResetEvent processEndEvent = new ManualResetEvent(false);
    static IpcServerChannel channel;

    private static void DB2CLPServer_Terminate(object sender, EventArgs e)
    {
      m_api.WriteLog("Terminate: Before End Event ");

      processEndEvent.Set();

      m_api.WriteLog("Terminate: After End Event ");
    }
  }
}
