/*
 * Runs a scheduled tool executable as another Windows user and reports its exit code back through
 * an anonymous pipe. ExecuteUnderUser first calls AccountManagement for the user, then
 * DoAutoScriptExecution logs the user on and picks a token through GetLogonUserToken, which
 * fetches the linked full token when the service holds SeTcbPrivilege. It then grants the user's
 * SID access to the interactive window station winsta0 and its default desktop, loads the profile
 * and starts the tool with CreateProcessAsUser. After the tool ends, it writes the exit code to
 * the pipe and waits for the tool's direct children. A finally block undoes the DACL changes; each
 * DACL edit runs under a named mutex that the add and delete paths share.
 */
using System;
using Toad.Scheduler.Helpers;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.IO.Pipes;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using System.DirectoryServices;
using System.Threading;
using System.Collections.Generic;
using System.Management;

namespace Scheduler.TdpStarter
{
    /// <summary>
    /// All members are static and no state is kept between calls. Everything a run needs is passed
    /// in as arguments or held in locals of DoAutoScriptExecution.
    /// </summary>
    public class Executer
    {
        /// <summary>
        /// Named mutex shared by AddAceToWindowStation and DeleteAceFromWindowStation. Concurrent
        /// runs therefore never read and rewrite the winsta0 DACL at the same time, where one run's
        /// rewrite could drop the ACEs another run just added.
        /// </summary>
        const string GLOBAL_MUTEX_NAME_WINSTATION = "WinstationMutex";
        /// <summary>
        /// Counterpart of the window-station mutex. AddAceToDesktop and DeleteAceFromDesktop hold
        /// it around each read-modify-write of the default desktop DACL.
        /// </summary>
        const string GLOBAL_MUTEX_NAME_DESKTOP = "DesktopMutex";
        /// <summary>
        /// Milliseconds passed to each WaitOne on the two mutexes. When it elapses, the ACE add or
        /// delete returns false instead of blocking the run.
        /// </summary>
        const int MUTEX_WAIT_TIMEOUT = 1 * 60 * 1000;       //1 minutes

        /// <summary>
        /// Entry point for one run. It returns the tool's exit code when the tool ran, or a
        /// negative code from DoAutoScriptExecution for a setup step that failed. It returns -152
        /// when the group setup or the execution path throws, and -153 for an exception outside
        /// that inner block. For example, a tool that exits with 2 makes this return 2, and
        /// rejected credentials return -150. The pipe handle string is passed through untouched.
        /// </summary>
        public static int ExecuteUnderUser(Toad.Scheduler.Helpers.Script script, String piphandle)
        {
            bool started = false;
            int err = 0;
            try
            {
                LogExecution.WriteLogExtended("Executer.ExecuteUnderUser: enter.");
                String currentDirectory = System.IO.Path.GetDirectoryName(script.FullName);
                LogExecution.WriteLogExtended("Executer.ExecuteUnderUser: execution directory - "+ currentDirectory);
                String arguments = script.GetcommandLine();
                LogExecution.WriteLogExtended("Executer.ExecuteUnderUser: args  - " + arguments);
                LogExecution.WriteLogExtended("Executer.ExecuteUnderUser: executable  - " + script.TDPExecutable);
                LogExecution.WriteLogExtended("Executer.ExecuteUnderUser: user  - " + script.User);
                LogExecution.WriteLogExtended("Executer.ExecuteUnderUser: domain  - " + script.Domain);
                LogExecution.WriteLogExtended("Executer.ExecuteUnderUser: key  - " + script.Key);
                // The password is kept in a local and, unlike the other script fields above, is
                // never written to the log.
                String password = script.Password;
                try
                {
                    LogExecution.WriteLogExtended("Executer.ExecuteUnderUser: before DoAddUserToRALLEREXAutomationGroup.");
                    // These calls run before DoAutoScriptExecution, so any exception from them
                    // skips the execution entirely and the run is reported as -152.
                    AccountManagement.DoAddUserToRALLEREXAutomationGroup(script.User, script.Domain);
                    AccountManagement.DoAddRALLEREXGroupToLocalPolicies();
                    LogExecution.WriteLogExtended("Executer.ExecuteUnderUser: before DoAutoScriptExecution ");
                    err = DoAutoScriptExecution(script.TDPExecutable, script.User, script.Domain, password, currentDirectory, arguments, piphandle);
                    // Set only when DoAutoScriptExecution returns normally, whatever value it
                    // returns. "not started" is therefore logged only when an exception escaped.
                    started = true;
                    LogExecution.WriteLogExtended("Executer.ExecuteUnderUser: after DoAutoScriptExecution");
                }
                catch (Exception e)
                {
                        LogExecution.WriteError("Executer.ExecuteUnderUser: DoAutoScriptExecution exception ",e);
                        err = -152;
                }

            }
            catch (Exception ex)
            {
                LogExecution.WriteError("Executer.ExecuteUnderUser: exception 2 ", ex);
                // Reached only if something outside the inner try throws, such as the first log
                // calls or reading the script's properties. The run is then reported as -153.
                err = -153;
            }
            finally
            {
                if (!started)
                {
                    LogExecution.WriteLogExtended("Executer.ExecuteUnderUser: not started");
                }
            }
      
            return err; 
        } 
         
        /// <summary>
        /// Passes the well-known Everyone SID (S-1-1-0), a GENERIC_READ plus SYNCHRONIZE mask and
        /// the user's logon token to AdjustDACL.AddAllowACEToDACL, then frees the SID buffer. It is
        /// called right after logon, before that token is used for the profile, environment block
        /// and process.
        /// </summary>
        private static void EnableUserProcessMutexShared(IntPtr token)
        {
                IntPtr workingSID = new IntPtr(0);
                Utils.ConvertStringSidToSid("S-1-1-0", ref workingSID);
                AdjustDACL.AddAllowACEToDACL(token, Utils.ACCESS_MASK.GENERIC_READ | Utils.ACCESS_MASK.SYNCHRONIZE, workingSID);

                Marshal.FreeHGlobal(workingSID);
        }

        /// <summary>
        /// Queries WMI Win32_Process for processes whose ParentProcessID equals the given id and
        /// blocks on each one's handle in turn, with no timeout. Any per-process failure is
        /// swallowed, so the remaining children are still waited for; one example is a child that
        /// exits between the query and GetProcessById. Only direct children match the query;
        /// processes those children start are not waited for.
        /// </summary>
        private static void WaitForChildProcessesExit(uint parentProcessId)
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(String.Format("Select * From Win32_Process Where ParentProcessID={0}", parentProcessId));
            ManagementObjectCollection collection = searcher.Get();
            foreach (ManagementObject mo in collection)
            {
                try {
                    string strName = Convert.ToString(mo["name"]);
                    LogExecution.WriteLogExtended(string.Format("wait for toad.exe's child process '{0}' exit ....",strName));
                    uint value = Convert.ToUInt32(mo["ProcessID"]);
                    Process process = Process.GetProcessById((int)value);
                    // INFINITE wait: this returns only when that child exits, so a child that
                    // never ends keeps the whole run from returning.
                    PInvokeHelper.WaitForSingleObject(process.Handle, PInvokeHelper.INFINITE);
                    LogExecution.WriteLogExtended(string.Format("child process '{0}' exited", strName));
                }
                catch (Exception) {

                }
            }
        }

        /// <summary>
        /// Turns on the privilege identified by tLUID in processToken, which must have been opened
        /// with TOKEN_ADJUST_PRIVILEGES, as HasSeTcbPrivilege does. Returns false when the call
        /// fails, and also when it succeeds without assigning the privilege, as happens when the
        /// account does not hold it at all.
        /// </summary>
        private static bool EnableSeTcbPrivilege(IntPtr processToken, PInvokeHelper.LUID tLUID)
        {
            PInvokeHelper.TOKEN_PRIVILEGES newPrivilege = new PInvokeHelper.TOKEN_PRIVILEGES();
            newPrivilege.PrivilegeCount = 1;
            newPrivilege.Privileges = new PInvokeHelper.LUID_AND_ATTRIBUTES[1];
            newPrivilege.Privileges[0].Luid = tLUID;
            newPrivilege.Privileges[0].Attributes = PInvokeHelper.SE_PRIVILEGE_ENABLED;

            // No previous-state buffer is requested (both trailing pointers are zero), so the
            // buffer-length argument is never used for output.
            var success = PInvokeHelper.AdjustTokenPrivileges(processToken, false, ref newPrivilege, 1024u, IntPtr.Zero, IntPtr.Zero);
            if (!success)
            {
                HandleWin32Error("AdjustTokenPrivileges error - ");
                return false;
            }
            else
            {
                // AdjustTokenPrivileges reports success even when it could not assign every
                // requested privilege. The last error is read as well, and anything other than
                // ERROR_SUCCESS counts as failure.
                var lastErr = Marshal.GetLastWin32Error();
                if (lastErr != PInvokeHelper.ERROR_SUCCESS)    //  ERROR_NOT_ALL_ASSIGNED 1300
                {
                    HandleWin32Error("AdjustTokenPrivileges failed with error - ");
                    return false;
                }
                else
                {
                    LogExecution.WriteLog("SeTcbPrivilege is enabled");
                    return true;
                }
            }
        }

        /// <summary>
        /// Checks whether this service's process token has SeTcbPrivilege enabled and, if not,
        /// tries to enable it. The LUID is looked up once and reused for both PrivilegeCheck and
        /// EnableSeTcbPrivilege. The token is opened for query and adjust so one handle serves both
        /// calls, and it is closed in finally on every path. Any exception is logged and turns into
        /// false.
        /// </summary>
        private static bool HasSeTcbPrivilege()
        {
            PInvokeHelper.LUID tLUID = new PInvokeHelper.LUID();
            IntPtr processToken = IntPtr.Zero;
            try
            {
                // The LUID of SeTcbPrivilege on the local system is passed on, so the enable step
                // targets the same privilege that was checked.
                var rt = PInvokeHelper.LookupPrivilegeValue(null, PInvokeHelper.SETCBPRIVILEGE, ref tLUID);
                if (!rt)
                {
                    HandleWin32Error("Executer.DoAutoScriptExecution: LookupPrivilegeValue error - ");
                    return false;
                }

                PInvokeHelper.LUID_AND_ATTRIBUTES Privilege = new PInvokeHelper.LUID_AND_ATTRIBUTES();
                Privilege.Luid = tLUID;
                // PrivilegeCheck looks at the enabled state. A privilege that is present but
                // disabled gives Result false and leads to the enable attempt below.
                Privilege.Attributes = PInvokeHelper.SE_PRIVILEGE_ENABLED;

                PInvokeHelper.PRIVILEGE_SET PrivilegeSet = new PInvokeHelper.PRIVILEGE_SET
                {
                    Control = PInvokeHelper.PRIVILEGE_SET_ALL_NECESSARY,
                    PrivilegeCount = 1,
                    Privilege = new PInvokeHelper.LUID_AND_ATTRIBUTES[] { Privilege }
                };

                Boolean Result = false;

                uint access = Utils.TOKEN_QUERY | Utils.TOKEN_ADJUST_PRIVILEGES;

                // The handle is that of this service's own process, so the privilege checked is
                // the running service's, not the logged-on user's.
                var rt2 = Utils.OpenProcessToken(System.Diagnostics.Process.GetCurrentProcess().Handle, access, ref processToken);
                if (!rt2)
                {
                    HandleWin32Error("Executer.DoAutoScriptExecution: OpenProcessToken error - ");
                    return false;
                }

                rt = PInvokeHelper.PrivilegeCheck(processToken, ref PrivilegeSet, ref Result);
                if (!rt)
                {
                    HandleWin32Error("Executer.DoAutoScriptExecution: PrivilegeCheck error - ");
                    return false;
                }
                else
                {
                    if (Result)
                    {
                        return true;
                    }
                    else
                    {
                        LogExecution.WriteLog("try to enable SeTcbPrivilege ...");
                        // The LUID and the open token are reused here; the finally block closes
                        // the token after this call returns.
                        return EnableSeTcbPrivilege(processToken, tLUID);
                    }
                }

            }
            catch (Exception ex)
            {
                LogExecution.WriteLog("[Exception] Exception happens when trying to check if current process has SeTcbPrivilege:" + ex.Message);
            }
            finally
            {
                if (processToken != IntPtr.Zero)
                {
                    PInvokeHelper.CloseHandle(processToken);
                }
            }

            return false;
        }

        /// <summary>
        /// Logs the user on interactively and returns through usedtoken the token to start the tool
        /// with. Only a failing LogonUser returns false. Every later problem (no SeTcbPrivilege, an
        /// OS before Vista, a token-information error or an exception) still returns true, with
        /// usedtoken set to the plain logon token by the finally block. The caller owns the
        /// returned handle and must close it.
        /// </summary>
        private static bool GetLogonUserToken(String username, String domain, String password, out IntPtr usedtoken)
        {
            usedtoken = IntPtr.Zero;
            IntPtr logonToken = IntPtr.Zero;        // limited token
            IntPtr hTokenInformation = IntPtr.Zero;
            IntPtr hTokenLinked = IntPtr.Zero;      // full token
            try
            {
                // Interactive logon with the default provider. On failure the Win32 error is
                // logged and false is returned while usedtoken is still zero.
                var success = PInvokeHelper.LogonUser(username, domain, password, (int)PInvokeHelper.LogonType.LOGON32_LOGON_INTERACTIVE, (int)PInvokeHelper.LOGON32_PROVIDER.LOGON32_PROVIDER_DEFAULT, out logonToken);
                if (!success)
                {
                    HandleWin32Error("Executer.DoAutoScriptExecution: LogonUser error - ");
                    return false;
                }

                // The linked-token steps below run only when the service holds SeTcbPrivilege.
                // Otherwise the logon token is used as it is.
                if (!HasSeTcbPrivilege())
                {
                    LogExecution.WriteLog("the running appserver service doesn't have SeTcbPrivilege! Please check its log on info");
                    return true;
                }

                // if not Windows Vista or later, not support linked token. In that case, return logon user token -- logonToken directly
                if ( System.Environment.OSVersion.Version.Major < 6 ) {
                    LogExecution.WriteLog("OS is below Windows Vista, not support get linked token, use logon token directly");
                    return true;
                }

                // 4 is for TOKEN_ELEVATION_TYPE and pointer size is for Token linked token.
                int length = 4;
                // Four bytes hold the TOKEN_ELEVATION_TYPE value, which is read back as an Int32
                // below.
                hTokenInformation = Marshal.AllocHGlobal(length);
                if (hTokenInformation == IntPtr.Zero)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                // The out parameter reuses length; the four-byte buffer is read the same way in
                // either case.
                if (!PInvokeHelper.GetTokenInformation(logonToken, PInvokeHelper.TOKEN_INFORMATION_CLASS.TokenElevationType, hTokenInformation, length, out length))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                int tet = Marshal.ReadInt32(hTokenInformation);
                // Only a limited token has a full linked counterpart worth fetching; the other
                // elevation types keep the logon token. For example, an administrator logged on
                // under UAC usually gets a limited token here and is switched to the linked full
                // token. A standard user's token is of the default type and stays as it is.
                if (tet == (int)PInvokeHelper.TokenElevationType.TokenElevationTypeLimited)
                {
                    // TOKEN_LINKED_TOKEN holds a single handle, so a pointer-sized buffer is
                    // enough.
                    length = IntPtr.Size;
                    hTokenLinked = Marshal.AllocHGlobal(length);
                    if (hTokenLinked == IntPtr.Zero)
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }

                    if (!PInvokeHelper.GetTokenInformation(logonToken, PInvokeHelper.TOKEN_INFORMATION_CLASS.TokenLinkedToken, hTokenLinked, length, out length))
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }

                    PInvokeHelper.TOKEN_LINKED_TOKEN linkedToken = (PInvokeHelper.TOKEN_LINKED_TOKEN)Marshal.PtrToStructure(hTokenLinked, typeof(PInvokeHelper.TOKEN_LINKED_TOKEN));
                    // A zero linked handle leaves usedtoken unset. The finally block then falls
                    // back to the logon token, which is still open.
                    if (linkedToken.LinkedToken != IntPtr.Zero)
                    {
                        // The limited token is closed only once the full token is in hand, so
                        // exactly one token handle reaches the caller.
                        PInvokeHelper.CloseHandle(logonToken);
                        usedtoken = linkedToken.LinkedToken;    // from now on, use the full token
                        LogExecution.WriteLog("logon user linked token is obtained");
                    }
                }
                else
                {
                    LogExecution.WriteLog("logon user token is not limited token, no need to to fetch linked token");
                    // using logon user token -- logonToken directly
                }

            }
            catch (Win32Exception win32Exception)
            {
                // Errors from the token-information calls are logged here and not rethrown. The
                // method still returns true, and the finally block supplies the logon token.
                LogExecution.WriteLog(String.Format("Executer.DoAutoScriptExecution: Get token error. Error code ={0}", win32Exception.ErrorCode));
                LogExecution.WriteLog(String.Format("Error message: {0}", win32Exception.Message));
                LogExecution.WriteLog(String.Format("Error StackTrace: {0}", win32Exception.StackTrace));
            }
            catch (Exception exception)
            {
                LogExecution.WriteError("Executer.DoAutoScriptExecution: Get token error - " , exception);

            }
            finally
            {
                if (hTokenInformation != IntPtr.Zero) { Marshal.FreeHGlobal(hTokenInformation); hTokenInformation = IntPtr.Zero; }
                if (hTokenLinked != IntPtr.Zero) { Marshal.FreeHGlobal(hTokenLinked); hTokenLinked = IntPtr.Zero; }
            
                // logonToken is non-zero whenever LogonUser succeeded, so after a successful logon
                // usedtoken never stays zero.
                if (usedtoken == IntPtr.Zero && logonToken != IntPtr.Zero)
                {
                    // if the usedtoken not set, use logonToken directly
                    usedtoken = logonToken;
                }
            }

            return true;
        }

        /// <summary>
        /// Performs one run end to end and returns either the tool's exit code or a negative code
        /// for the setup step that failed. The codes are -150 logon, -149 current window station,
        /// -147 opening winsta0, -148 switching window stations, -146 opening the default desktop,
        /// -145 reading the SID, and -144 or -143 for the window-station or desktop ACEs. Every
        /// return, early or not, passes through the finally block. It removes the added ACEs,
        /// closes the desktop and window station, frees the SID and environment block, unloads the
        /// profile and closes the token, in that order.
        /// </summary>
        private static int DoAutoScriptExecution(String applicationName, String username, String domain, String password, String currDirectory, String commandLine, String piphandle)
        {
            IntPtr logonToken = IntPtr.Zero;
            IntPtr envBlock = IntPtr.Zero;

            PInvokeHelper.ProfileInfo profile = new PInvokeHelper.ProfileInfo();
            Boolean hasLoadedProfile = false;
            int self_defined_error = 0;

            IntPtr currWindowstation = IntPtr.Zero;
            IntPtr logonWindowstation = IntPtr.Zero;
            IntPtr desktop = IntPtr.Zero;
            IntPtr psid = IntPtr.Zero;
            // These flags record that an ACE was actually added, so cleanup only removes ACEs that
            // this run put in place.
            bool ok_add_ace_windstation = false;
            bool ok_add_ace_desktop = false;
            // Set once the tool's exit code has been read. The catch block then keeps that code
            // instead of replacing it with the last Win32 error.
            bool toolExited = false;
            try
            {
                // False means LogonUser rejected the logon. Every other token problem still comes
                // back as true with some token.
                Boolean logonSuccessful = GetLogonUserToken(username, domain, password, out logonToken);
                if (logonSuccessful == false)
                {
                    self_defined_error = -150;
                    return self_defined_error;      // return LogonUser with wrong credential
                }

                EnableUserProcessMutexShared(logonToken);

                // call the GetProcessWindowStation to save its handle in case we have to change to another windows station object.(which is impersonate a user and join the user's window station)
                currWindowstation = PInvokeHelper.GetProcessWindowStation();
                if (currWindowstation == IntPtr.Zero)
                {
                    HandleWin32Error("Executer.DoAutoScriptExecution: GetProcessWindowStation error - ");
                    self_defined_error = -149;
                    return self_defined_error;
                }

                // Only READ_CONTROL and WRITE_DAC are requested, because the handle is used solely
                // to read and rewrite the window station's DACL.
                logonWindowstation = PInvokeHelper.OpenWindowStation("winsta0", false, (uint)(PInvokeHelper.ACCESS_MASK.READ_CONTROL | PInvokeHelper.ACCESS_MASK.WRITE_DAC));
                if (logonWindowstation == IntPtr.Zero)
                {
                    HandleWin32Error("Executer.DoAutoScriptExecution: OpenWindowStation error - ");
                    self_defined_error = -147;
                    return self_defined_error;
                }

                // OpenDesktop looks up a desktop name in the calling process's current window
                // station. The process therefore switches to winsta0 before opening "default" and
                // switches back right after.
                var windowstationSet = PInvokeHelper.SetProcessWindowStation(logonWindowstation);
                if (windowstationSet == false)
                {
                    HandleWin32Error("Executer.DoAutoScriptExecution: SetProcessWindowStation error - ");
                    self_defined_error = -148;
                    return self_defined_error;
                }

                // The desktop handle carries READ_CONTROL and WRITE_DAC for the DACL edits, along
                // with read and write object access.
                desktop = PInvokeHelper.OpenDesktop("default", 0, false, (uint)(PInvokeHelper.ACCESS_MASK.READ_CONTROL | PInvokeHelper.ACCESS_MASK.WRITE_DAC | PInvokeHelper.ACCESS_MASK.DESKTOP_READOBJECTS | PInvokeHelper.ACCESS_MASK.DESKTOP_WRITEOBJECTS));
                if (desktop == IntPtr.Zero)
                {
                    HandleWin32Error("Executer.DoAutoScriptExecution: OpenDesktop error - ");
                    self_defined_error = -146;
                    return self_defined_error;
                }

                // Switching back at once keeps the service on its own window station for the rest
                // of the run.
                windowstationSet = PInvokeHelper.SetProcessWindowStation(currWindowstation);
                if (windowstationSet == false)
                {
                    HandleWin32Error("Executer.DoAutoScriptExecution: SetProcessWindowStation to old window station error - ");
                    self_defined_error = -148;
                    return self_defined_error;
                }
                else
                {
                    IntPtr tmp = IntPtr.Zero;
                    // Zeroing the saved handle tells the finally block that the switch back
                    // already happened, so SetProcessWindowStation is not called again.
                    currWindowstation = tmp;

                }
                // end of window station and desktop.

                if (!GetLogonSID(logonToken, out psid))
                {
                    WriteLog("Failed to get logon sid.");
                    self_defined_error = -145;
                    return self_defined_error;
                }
                // The window station ACEs are added before the desktop ACE, and the finally block
                // removes them in reverse, desktop first.
                if (!AddAceToWindowStation(logonWindowstation, psid))
                {
                    HandleWin32Error("Failed to AddAceToWindowStation.");
                    self_defined_error = -144;
                    return self_defined_error;
                }
                // Set straight after success, so a later failure such as on the desktop still gets
                // the window station ACEs removed.
                ok_add_ace_windstation = true;
                if (!AddAceToDesktop(desktop, psid))
                {
                    HandleWin32Error("Failed to AddAceToDesktop.");
                    self_defined_error = -143;
                    return self_defined_error;
                }
                ok_add_ace_desktop = true;

                // InheritHandle true marks the returned process handle as inheritable, while the
                // thread attributes below leave theirs non-inheritable.
                PInvokeHelper.SECURITY_ATTRIBUTES sa = new PInvokeHelper.SECURITY_ATTRIBUTES();

                // the process gets the default security descriptor from the logon token
                sa.SecurityDescriptor = IntPtr.Zero;
                // Length is the marshaled size of the struct, as the API expects.
                sa.Length = (uint)Marshal.SizeOf(sa);
                sa.InheritHandle = true;

                // Load the user profile

                LogExecution.WriteLogExtended("Executer.DoAutoScriptExecution: Loading user profile " + username + "...");
                // A fresh ProfileInfo is filled with its size and the user name. After a
                // successful LoadUserProfile, hProfile holds the handle that UnloadUserProfile
                // needs during cleanup.
                profile = new PInvokeHelper.ProfileInfo();
                profile.dwSize = Marshal.SizeOf(profile);
                profile.lpUserName = username;
                profile.dwFlags = 1;

                // Once true, hasLoadedProfile makes the finally block unload the profile even if a
                // later step throws.
                hasLoadedProfile = PInvokeHelper.LoadUserProfile(logonToken, ref profile);
                LogExecution.WriteLogExtended("Executer.DoAutoScriptExecution: Loading user profile " + username + " - " + hasLoadedProfile.ToString());
                
                // These failures throw rather than returning a negative code. The catch block
                // records the last Win32 error, and the method returns it after cleanup.
                if (!hasLoadedProfile)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                if (profile.hProfile == IntPtr.Zero)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                // New console for the tool, a Unicode environment to match the block
                // CreateEnvironmentBlock builds, and normal priority.
                PInvokeHelper.CreationFlags flags = PInvokeHelper.CreationFlags.CREATE_NEW_CONSOLE | PInvokeHelper.CreationFlags.CREATE_UNICODE_ENVIRONMENT | PInvokeHelper.CreationFlags.NORMAL_PRIORITY_CLASS;

                LogExecution.WriteLogExtended("Executer.DoAutoScriptExecution: Creating environment block..");
                // Builds the user's environment from the logon token without inheriting this
                // service's variables. The result is only logged. If it fails, envBlock stays zero
                // and the tool is started with this process's environment.
                var creventBlockResult = PInvokeHelper.CreateEnvironmentBlock(out envBlock, logonToken, false);
                LogExecution.WriteLogExtended("Executer.DoAutoScriptExecution: Creating environment block - "+ creventBlockResult.ToString());
                
                PInvokeHelper.PROCESS_INFORMATION pi;
                PInvokeHelper.SECURITY_ATTRIBUTES th_sa = new PInvokeHelper.SECURITY_ATTRIBUTES();
                th_sa.SecurityDescriptor = IntPtr.Zero;
                th_sa.Length = 0;
                th_sa.InheritHandle = false;

                // Lets the tool inherit this process's inheritable handles.
                bool bInheritHandles = true;

                PInvokeHelper.STARTUPINFO si = new PInvokeHelper.STARTUPINFO();

                // The ACEs added above grant the user's SID access to exactly this window station
                // and desktop.
                si.Desktop = "winsta0\\default";

                var success = PInvokeHelper.CreateProcessAsUser(logonToken, applicationName, commandLine,
                    ref sa, ref th_sa,      // security struct for process/thread, to add ace to window station and desktop
                    bInheritHandles, (uint)flags, envBlock, currDirectory, ref si, out pi);

                uint code = 0;
                if (success == false)
                {
                    // On failure the Win32 error code itself, a positive number, becomes the
                    // return value, and nothing is written to the pipe.
                    code = Convert.ToUInt32(HandleWin32Error("Executer.DoAutoScriptExecution: CreateProcessAsUser error - "));
                }
                else
                {
                    LogExecution.WriteLogExtended("Executer.DoAutoScriptExecution: CreateProcessAsUser success ");

                    // The tool's process id is kept before its handles are closed, for the
                    // child-process wait further down.
                    uint ppid = pi.ProcessId;
                    // No timeout: the run lasts exactly as long as the tool.
                    PInvokeHelper.WaitForSingleObject(pi.Process, PInvokeHelper.INFINITE);
                    PInvokeHelper.GetExitCodeProcess(pi.Process, ref code);
                    // Recording the exit code here lets the catch block keep it if the pipe write
                    // or the child wait throws afterwards.
                    self_defined_error = (int)code;
                    toolExited = true;
                    LogExecution.WriteLogExtended("Executer.DoAutoScriptExecution: TDP exit code is  " + code.ToString());

                    if (success && pi.Process != (IntPtr)(-1))
                    {
                        // Both handles from PROCESS_INFORMATION are closed once the exit code has
                        // been read.
                        PInvokeHelper.CloseHandle(pi.Process);
                    }
                    if (pi.Thread != (IntPtr)(-1))
                    {
                        PInvokeHelper.CloseHandle(pi.Thread);
                    }
                    // piphandle names the client end of an anonymous pipe. Whoever holds the
                    // server end reads the line written below.
                    using (PipeStream pipeStream = new AnonymousPipeClientStream(PipeDirection.Out, piphandle))
                    {
                        using (StreamWriter sr = new StreamWriter(pipeStream))
                        {
                            // Send a 'sync message' and wait for client to receive it.
                            sr.AutoFlush = true;
                            // The line has the form exitcode=<unsigned decimal>. For example, it
                            // is exitcode=0 for a clean exit, and exitcode=4294967295 when the
                            // tool exits with -1.
                            sr.WriteLine("exitcode=" + Convert.ToString(code));

                            // Blocks until the reader has taken everything from the pipe, so the
                            // exit code is delivered before the wait for child processes begins.
                            pipeStream.WaitForPipeDrain();
                        }

                    }
                    // The exit code is reported first; the method returns only after the tool's
                    // direct children have exited.
                    WaitForChildProcessesExit(ppid);
                }
                // The unsigned exit code is reinterpreted as int, so 4294967295 comes back as -1.
                return (int)code;
            }
            catch (Exception exception)
            {
                // Reports the tool's exit code if it ran, otherwise the last Win32 error at this
                // point, as the return value.
                if (!toolExited)
                {
                    self_defined_error = Marshal.GetLastWin32Error();
                }
                LogExecution.WriteError("Executer.DoAutoScriptExecution: exception WinError - " + self_defined_error, exception);
            }
            finally
            {
                LogExecution.WriteLogExtended("Executer.DoAutoScriptExecution: start to clean resourse. ");

                // Non-zero when a return or exception happened between saving the handle and
                // switching back. Calling SetProcessWindowStation with it leaves the service on
                // its own window station.
                if (currWindowstation != IntPtr.Zero)
                {
                    PInvokeHelper.SetProcessWindowStation(currWindowstation);
                }

                // remark: if end the process, ACE will be reset by windows, no need to "DeleteAce".
                if (desktop != IntPtr.Zero)
                {
                    // Each ACE removal happens only if this run added it, and before the handle it
                    // needs is closed.
                    if (ok_add_ace_desktop)
                    {
                        DeleteAceFromDesktop(desktop, psid);
                    }
                    // A failed close throws from this finally block. The exception leaves the
                    // method in place of its return value and reaches ExecuteUnderUser's inner
                    // catch, which reports -152.
                    if (PInvokeHelper.CloseDesktop(desktop) == false)
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }
                }
                // The window station is handled after the desktop, undoing the additions in
                // reverse order.
                if (logonWindowstation != IntPtr.Zero)
                {
                    if (ok_add_ace_windstation)
                    {
                        DeleteAceFromWindowStation(logonWindowstation, psid);
                    }
                    if (PInvokeHelper.CloseWindowStation(logonWindowstation) == false)
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }
                }
                // end of handle window station and hand desktop resource recycle

                if (psid != IntPtr.Zero)
                {
                    // psid was allocated with Marshal.AllocHGlobal in GetLogonSID, and FreeHGlobal
                    // matches that allocation.
                    Marshal.FreeHGlobal(psid);// MSDN example said to use LocalFree(psid); here. But LocalFree does not work. 
                }
                // The environment block and profile are released before the token they were
                // created from. UnloadUserProfile still needs logonToken open.
                if (envBlock != IntPtr.Zero && !PInvokeHelper.DestroyEnvironmentBlock(envBlock))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
                if (hasLoadedProfile && !PInvokeHelper.UnloadUserProfile(logonToken, profile.hProfile))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
                // The token is closed last. CloseHandle is declared here to return an integer, so
                // zero means failure.
                if (logonToken != IntPtr.Zero && PInvokeHelper.CloseHandle(logonToken) == 0)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                LogExecution.WriteLogExtended("Executer.DoAutoScriptExecution: finish to clean resourse. ");
            }
            // Reached only after the catch block ran. It returns the tool's exit code if that was
            // already read, otherwise the captured Win32 error.
            return self_defined_error;
        }

        /// <summary>
        /// Logs the message with the current last Win32 error appended and returns that error code.
        /// It must be called right after the failing API call, before another call can overwrite
        /// the thread's last error.
        /// </summary>
        private static int HandleWin32Error(String message)
        {
            var error = Marshal.GetLastWin32Error();
            Win32Exception win32Exception = new Win32Exception(error);
            LogExecution.WriteError(message + error, win32Exception);
            return error;
        }

        /// <summary>
        /// Reads the TokenUser information of hToken and copies its SID into a new HGlobal buffer
        /// returned through psid, which the caller frees. It uses a two-call pattern: a first call
        /// with a zero-length buffer only reports the needed size in dwIndex, and a second call
        /// fills a buffer of that size. If CopySid fails, psid stays allocated and is freed by the
        /// caller's cleanup.
        /// </summary>
        static bool GetLogonSID(IntPtr hToken, out IntPtr psid)
        {
            int dwIndex = 0;
            IntPtr dwLength = IntPtr.Zero;
            psid = IntPtr.Zero;
            try
            {

                // The result is not checked; only the size written to dwIndex is used.
                PInvokeHelper.GetTokenInformation(hToken, PInvokeHelper.TOKEN_INFORMATION_CLASS.TokenUser, IntPtr.Zero, dwLength.ToInt32(), out dwIndex);
                dwLength = Marshal.AllocHGlobal(dwIndex);

                if (PInvokeHelper.GetTokenInformation(hToken, PInvokeHelper.TOKEN_INFORMATION_CLASS.TokenUser, dwLength, dwIndex, out dwIndex))
                {
                    // TOKEN_USER holds a pointer into this same buffer, so the SID must be copied
                    // out before the buffer is freed in finally.
                    PInvokeHelper.TOKEN_USER tokenUser = (PInvokeHelper.TOKEN_USER)Marshal.PtrToStructure(
                                                                    dwLength, typeof(PInvokeHelper.TOKEN_USER));
                    var dwLengthSid = PInvokeHelper.GetLengthSid(tokenUser.User.Sid);

                    psid = Marshal.AllocHGlobal(dwLengthSid);

                    if (!PInvokeHelper.CopySid(dwLengthSid, psid, tokenUser.User.Sid))
                    {
                        WriteLog("Failed to copy sid. " + Marshal.GetLastWin32Error());
                        return false;
                    }
                    return true;
                }
                else
                {
                    WriteLog("Failed to get token info at 2. " + Marshal.GetLastWin32Error());
                    return false;

                }
            }
            catch (Exception ex)
            {

                WriteLog("Failed to get sid. " + ex.Message);
                return false;
            }
            finally
            {
                if (dwLength != IntPtr.Zero)
                    Marshal.FreeHGlobal(dwLength);
            }
        }

        /* Ref: Q165194, and http://support.microsoft.com/kb/150544
         * Q: A: CreateWindowStation returns a window station handle, to connect a process to a window station, both should be in the same session and have the same.
         * Q: A:  So I'm thinking that if I could restrict my connect call by session... that is what AccessCheckByTypeAndAuditAlarm is for ...
         * Q: A: the purpose of a window station is to store desktops, so if you want to safely share between sessions, this means that a desktop needs to be accessible by processes in different sessions, 
         * so long as they have the right authority.  This means that you need to modify the DACL on both the window station and the desktop.
         * Q: A: Ok, I modified my window station DACL to include Everyone, with GA and/or GR.  If I run a process in another session, when the window station is created, it can be connected to.
         * If I grant only a particular user access, then I can't connect - actually if I now grant both users, then if I try to connect from the first instance, I'm told access is denied.
         * But if I allow EVERYONE access, then no problem.*/
        private static bool AddAceToWindowStation(IntPtr hwinsta, IntPtr psid)
        {
            // Rewrites the window station DACL as all existing ACEs followed by two allow ACEs for
            // psid, built in tempAce and dupAce. The first ACE is inherit-only with GENERIC_ACCESS
            // and passes to objects created in the window station. The second carries WINSTA_ALL
            // and applies to the window station itself. The whole read-modify-write runs under the
            // window-station mutex.
            IntPtr tempAce = IntPtr.Zero;
            IntPtr dupAce = IntPtr.Zero;

            bool bSuccess = false;
            bool bDaclPresent = false;

            int lengthSD = 0;
            int aclInfoSize = 0;

            IntPtr acl = IntPtr.Zero;
            IntPtr newAcl = IntPtr.Zero;
            IntPtr psd = IntPtr.Zero;
            IntPtr psdNew = IntPtr.Zero;

            IntPtr ace = IntPtr.Zero;

            // Only the DACL is read and written; owner, group and SACL are left as they are.
            PInvokeHelper.SECURITY_INFORMATION si = PInvokeHelper.SECURITY_INFORMATION.DACL_SECURITY_INFORMATION;

            WriteLog("Start to add ace to windows station.");

            // using the Terminal Services mutex, because we are about to manipulate the window station list.
            // But unfortunately this application is not running as the "SYSTEM". So we add ACE to Mutex security, so that 
            // other processes can open the mutex and query permissions..

            using (System.Threading.Mutex hWinstationMutex = new System.Threading.Mutex(false, GLOBAL_MUTEX_NAME_WINSTATION))
            {
                // The mutex is created unowned and then waited on. A timeout returns false before
                // the try block, so ReleaseMutex in finally runs only while the mutex is held.
                if (!hWinstationMutex.WaitOne(MUTEX_WAIT_TIMEOUT))
                {
                    WriteLog("Cannot acquire mutex after 1 minutes.");
                    return false;
                }

                try
                {
                    // psd is still zero and aclInfoSize is 0, so this first call is expected to
                    // fail with ERROR_INSUFFICIENT_BUFFER and put the needed size into lengthSD.
                    if (!PInvokeHelper.GetUserObjectSecurity(hwinsta, ref si, psd, aclInfoSize, ref lengthSD))
                    {
                        if (Marshal.GetLastWin32Error() == PInvokeHelper.ERROR_INSUFFICIENT_BUFFER)
                        {

                            psd = Marshal.AllocHGlobal(lengthSD);
                            if (psd == IntPtr.Zero)
                            {

                                WriteLog("Can not alloc buffer for SECURITY_DESCRIPTOR.");
                                return false;
                            }

                            // psdNew gets the same size as the current descriptor. It is only
                            // initialized as an empty descriptor and then pointed at newAcl.
                            psdNew = Marshal.AllocHGlobal(lengthSD);
                            if (psdNew == IntPtr.Zero)
                            {
                                WriteLog("Can not alloc buffer for SECURITY_DESCRIPTOR 2.");
                                return false;
                            }

                            aclInfoSize = lengthSD;
                            if (!PInvokeHelper.GetUserObjectSecurity(hwinsta, ref si, psd, aclInfoSize,
                                ref lengthSD))
                            {
                                WriteLog("Not able to get user object security.");
                                return false;
                            }
                        }
                        else
                        {
                            WriteLog("First try to GetUserObjectSecurity does not return expect error.");
                            return false;
                        }
                    }
                    else
                    {
                        // A first call that succeeds with an empty buffer counts as failure,
                        // because no descriptor was read into psd.
                        WriteLog("This should be never enter...");
                        return false;
                    }


                    if (!PInvokeHelper.InitializeSecurityDescriptor(psdNew, PInvokeHelper.SECURITY_DESCRIPTOR_REVISION))
                    {
                        WriteLog("Can not InitializeSecurityDescriptor for psdNew.");
                        return false;
                    }

                    // acl receives a pointer into psd, so psd must stay allocated until the copy
                    // loop below is done. bDaclPresent false means the object has no DACL.
                    if (!PInvokeHelper.GetSecurityDescriptorDacl(psd, out bDaclPresent, ref acl, out bSuccess))
                    {
                        WriteLog("Can not GetSecurityDescriptorDacl from psd.");
                        return false;
                    }

                    // Only the ACL header is marshaled, for its AclSize byte count and its
                    // AceCount.
                    PInvokeHelper.ACL originalAcl = (PInvokeHelper.ACL)Marshal.PtrToStructure(acl, typeof(PInvokeHelper.ACL));
                    WriteLog("Windows station acl size is " + originalAcl.AclSize + ", ace count is: " + originalAcl.AceCount);

                    // Adds room for two new ACEs. Each ACCESS_ALLOWED_ACE already contains a
                    // four-byte SidStart field that the SID overlaps, hence minus sizeof(uint) per
                    // ACE. For example, with a 12-byte struct, a 28-byte SID and an existing
                    // AclSize of 100, this gives 100 + 24 + 56 - 8 = 172, or 36 bytes per added
                    // ACE.
                    aclInfoSize = originalAcl.AclSize + 2 * Marshal.SizeOf(typeof(PInvokeHelper.ACCESS_ALLOWED_ACE)) + 2 * PInvokeHelper.GetLengthSid(psid) - 2 * (Marshal.SizeOf(typeof(uint)));

                    newAcl = Marshal.AllocHGlobal(aclInfoSize);
                    if (newAcl == IntPtr.Zero)
                    {
                        WriteLog("Can not alloc memory for pNewAcl.");
                        return false;
                    }

                    if (!PInvokeHelper.InitializeAcl(newAcl, aclInfoSize, PInvokeHelper.ACL_REVISION))
                    {
                        WriteLog("Can not initialize acl.");
                        return false;
                    }

                    if (bDaclPresent)
                    {
                        // Existing ACEs are copied in their original order. Each is appended at
                        // uint.MaxValue, which AddAce takes as the end of the list.
                        for (int i = 0; i < originalAcl.AceCount; i++)
                        {
                            if (!PInvokeHelper.GetAce(acl, i, out ace))
                            {
                                WriteLog("Can not get ace.");
                                return false;
                            }
                            PInvokeHelper.ACE_HEADER aceHeader = (PInvokeHelper.ACE_HEADER)Marshal.PtrToStructure(ace, typeof(PInvokeHelper.ACE_HEADER));

                            if (!PInvokeHelper.AddAce(newAcl, PInvokeHelper.ACL_REVISION, uint.MaxValue, ace, aceHeader.AceSize))
                            {
                                WriteLog("Can not add ace.");
                                return false;
                            }
                        }
                    }
                    else
                        WriteLog("The DACL is not present.");

                    // Buffer for the first new ACE, sized like one share of the calculation above.
                    tempAce = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(PInvokeHelper.ACCESS_ALLOWED_ACE)) + PInvokeHelper.GetLengthSid(psid) - (Marshal.SizeOf(typeof(uint))));

                    if (tempAce == IntPtr.Zero)
                    {
                        WriteLog("Can not alloc memory for new ace.");
                        return false;
                    }

                    // The struct is read back from the fresh buffer only to get an instance; every
                    // field used is set below before it is written back.
                    PInvokeHelper.ACCESS_ALLOWED_ACE originalAce = (PInvokeHelper.ACCESS_ALLOWED_ACE)Marshal.PtrToStructure(tempAce, typeof(PInvokeHelper.ACCESS_ALLOWED_ACE));
                    originalAce.Header.AceType = PInvokeHelper.ACCESS_ALLOWED_ACE_TYPE;
                    // Inherit-only with object and container inheritance: this ACE grants nothing
                    // on the window station itself and is inherited by objects created inside it.
                    originalAce.Header.AceFlags = PInvokeHelper.CONTAINER_INHERIT_ACE |
                                            PInvokeHelper.INHERIT_ONLY_ACE |
                                            PInvokeHelper.OBJECT_INHERIT_ACE;
                    originalAce.Header.AceSize = (short)(Marshal.SizeOf(typeof(PInvokeHelper.ACCESS_ALLOWED_ACE)) + PInvokeHelper.GetLengthSid(psid) - (Marshal.SizeOf(typeof(uint))));

                    originalAce.Mask = PInvokeHelper.GENERIC_ACCESS;

                    Marshal.StructureToPtr(originalAce, tempAce, false);


                    // The SID is written at the SidStart offset, so it follows the header and mask
                    // inside one contiguous ACE, as AddAce expects.
                    IntPtr psidDest = (IntPtr)((long)tempAce + (long)Marshal.OffsetOf(typeof(PInvokeHelper.ACCESS_ALLOWED_ACE), "SidStart"));

                    if (!PInvokeHelper.CopySid(PInvokeHelper.GetLengthSid(psid), psidDest, psid))
                    {
                        WriteLog("Can not copy sid....");
                        return false;
                    }

                    if (!PInvokeHelper.AddAce(newAcl, PInvokeHelper.ACL_REVISION, uint.MaxValue, tempAce, (uint)originalAce.Header.AceSize))      //add as last ace
                    {
                        WriteLog("Can not add ace...." + Marshal.GetLastWin32Error());
                        return false;
                    }
                    dupAce = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(PInvokeHelper.ACCESS_ALLOWED_ACE)) + PInvokeHelper.GetLengthSid(psid) - (Marshal.SizeOf(typeof(uint))));

                    if (dupAce == IntPtr.Zero)
                    {
                        WriteLog("Can not alloc memory for new ace.");
                        return false;
                    }
                    PInvokeHelper.ACCESS_ALLOWED_ACE originalAce2 = (PInvokeHelper.ACCESS_ALLOWED_ACE)Marshal.PtrToStructure(dupAce, typeof(PInvokeHelper.ACCESS_ALLOWED_ACE));
                    originalAce2.Header.AceType = PInvokeHelper.ACCESS_ALLOWED_ACE_TYPE;
                    // This second ACE carries WINSTA_ALL and no flags that pass it on to child
                    // objects, so it is the one that grants access on the window station itself.
                    // DeleteAceFromWindowStation identifies both ACEs by exactly these mask and
                    // flag pairs.
                    originalAce2.Header.AceFlags = PInvokeHelper.NO_PROPAGATE_INHERIT_ACE;
                    originalAce2.Header.AceSize = (short)(Marshal.SizeOf(typeof(PInvokeHelper.ACCESS_ALLOWED_ACE)) + PInvokeHelper.GetLengthSid(psid) - (Marshal.SizeOf(typeof(uint))));
                    originalAce2.Mask = PInvokeHelper.WINSTA_ALL;
                    Marshal.StructureToPtr(originalAce2, dupAce, true);


                    psidDest = (IntPtr)((long)dupAce + (long)Marshal.OffsetOf(typeof(PInvokeHelper.ACCESS_ALLOWED_ACE), "SidStart"));

                    if (!PInvokeHelper.CopySid(PInvokeHelper.GetLengthSid(psid), psidDest, psid))
                    {
                        WriteLog("Can not copy sid 2....");
                        return false;
                    }

                    // The size passed comes from the first ACE's header; both ACEs were given the
                    // same size above.
                    if (!PInvokeHelper.AddAce(newAcl, PInvokeHelper.ACL_REVISION, uint.MaxValue, dupAce, (uint)originalAce.Header.AceSize))      //add as last ace
                    {
                        WriteLog("Can not add ace 2...." + Marshal.GetLastWin32Error());
                        return false;
                    }

                    // with the existing ACEs, insert the new ACE into the DACL. 
                    PInvokeHelper.SECURITY_DESCRIPTOR tempSd = (PInvokeHelper.SECURITY_DESCRIPTOR)Marshal.PtrToStructure(psdNew, typeof(PInvokeHelper.SECURITY_DESCRIPTOR));
                    // tempSd is a managed copy of the header in psdNew. The DACL is set on the
                    // copy, and the copy is written back so that psdNew points at newAcl.
                    if (!PInvokeHelper.SetSecurityDescriptorDacl(ref tempSd, true, newAcl, false))
                    {
                        WriteLog("Failed to Set a new DACL for the security descriptor....");
                        return false;
                    }
                    Marshal.StructureToPtr(tempSd, psdNew, true);
                    // set the new security descriptor for the window station. 
                    if (!PInvokeHelper.SetUserObjectSecurity(hwinsta, ref si, psdNew))
                    {
                        WriteLog("Failed to Set the new security descriptor for the window station....");
                        return false;
                    }
                    return true;
                }
                finally
                {
                    // Every buffer is freed on every path, and only then is the mutex released.
                    // newAcl is freed only after SetUserObjectSecurity has applied it, because
                    // psdNew points at it until then.
                    if (tempAce != IntPtr.Zero)
                        Marshal.FreeHGlobal(tempAce);

                    if (dupAce != IntPtr.Zero)
                        Marshal.FreeHGlobal(dupAce);

                    if (newAcl != IntPtr.Zero)
                        Marshal.FreeHGlobal(newAcl);

                    if (psd != IntPtr.Zero)
                        Marshal.FreeHGlobal(psd);

                    if (psdNew != IntPtr.Zero)
                        Marshal.FreeHGlobal(psdNew);

                    hWinstationMutex.ReleaseMutex();
                }
            }
        }


        /// <summary>
        /// Appends one allow ACE for psid to the end of the default desktop's DACL and keeps every
        /// existing ACE before it, under the desktop mutex. It follows the same read, copy, append
        /// and write sequence as AddAceToWindowStation. Here AddAccessAllowedAce builds the ACE, so
        /// room for only one extra ACE is reserved.
        /// </summary>
        private static bool AddAceToDesktop(IntPtr hdesk, IntPtr psid)
        {
            bool bDaclPresent = false;
            bool bSuccess = false;

            int lengthSD = 0;
            int aclInfoSize = 0;

            IntPtr acl = IntPtr.Zero;
            IntPtr newAcl = IntPtr.Zero;
            IntPtr psd = IntPtr.Zero;
            IntPtr psdNew = IntPtr.Zero;

            IntPtr ace = IntPtr.Zero;

            PInvokeHelper.SECURITY_INFORMATION si = PInvokeHelper.SECURITY_INFORMATION.DACL_SECURITY_INFORMATION;

            WriteLog("Start to add ace to desktop.");

            // Waits on GLOBAL_MUTEX_NAME_DESKTOP, which is shared with DeleteAceFromDesktop. A
            // timeout returns false before the try block, so the finally block only releases a
            // mutex that is held.
            using (System.Threading.Mutex hWinstationMutex = new System.Threading.Mutex(false, GLOBAL_MUTEX_NAME_DESKTOP))
            {
                if (!hWinstationMutex.WaitOne(MUTEX_WAIT_TIMEOUT))
                {
                    WriteLog("Cannot acquire mutex after 1 minutes.");
                    return false;
                }

                try
                {
                    // Same two-call size probe as for the window station: the zero-size call
                    // reports the needed length in lengthSD.
                    if (!PInvokeHelper.GetUserObjectSecurity(hdesk, ref si, psd, aclInfoSize, ref lengthSD))
                    {
                        if (Marshal.GetLastWin32Error() == PInvokeHelper.ERROR_INSUFFICIENT_BUFFER)
                        {
                            psd = Marshal.AllocHGlobal(lengthSD);
                            if (psd == IntPtr.Zero)
                            {
                                WriteLog("Can not alloc buffer for SECURITY_DESCRIPTOR.");
                                return false;
                            }

                            psdNew = Marshal.AllocHGlobal(lengthSD);
                            if (psdNew == IntPtr.Zero)
                            {
                                WriteLog("Can not alloc buffer for SECURITY_DESCRIPTOR for psdNew.");
                                return false;
                            }

                            aclInfoSize = lengthSD;
                            if (!PInvokeHelper.GetUserObjectSecurity(hdesk, ref si, psd, aclInfoSize,
                                ref lengthSD))
                            {
                                WriteLog("GetUserObjectSecurity 2.");
                                return false;
                            }
                        }
                        else
                        {
                            WriteLog("Other error for GetUserObjectSecurity 1.");
                            return false;
                        }
                    }

                    if (!PInvokeHelper.InitializeSecurityDescriptor(psdNew, PInvokeHelper.SECURITY_DESCRIPTOR_REVISION))
                    {
                        WriteLog("Can not InitializeSecurityDescriptor for psdNew.");
                        return false;
                    }
                    if (!PInvokeHelper.GetSecurityDescriptorDacl(psd, out bDaclPresent, ref acl, out bSuccess))
                    {
                        WriteLog("Can not GetSecurityDescriptorDacl from psd.");
                        return false;
                    }
                    PInvokeHelper.ACL originalAcl = (PInvokeHelper.ACL)Marshal.PtrToStructure(acl, typeof(PInvokeHelper.ACL));
                    WriteLog("desktop acl size is: " + originalAcl.AclSize + ", ace count is: " + originalAcl.AceCount);

                    // One ACE of room is reserved. With a 12-byte struct and a 28-byte SID on an
                    // 80-byte ACL, this gives 80 + 12 + 28 - 4 = 116.
                    aclInfoSize = originalAcl.AclSize + Marshal.SizeOf(typeof(PInvokeHelper.ACCESS_ALLOWED_ACE)) + PInvokeHelper.GetLengthSid(psid) - (Marshal.SizeOf(typeof(uint)));

                    newAcl = Marshal.AllocHGlobal(aclInfoSize);
                    if (newAcl == IntPtr.Zero)
                    {
                        WriteLog("Can not alloc memory for pNewAcl.");
                        return false;
                    }

                    if (!PInvokeHelper.InitializeAcl(newAcl, aclInfoSize, PInvokeHelper.ACL_REVISION))
                    {
                        WriteLog("Can not initialize acl.");
                        return false;
                    }

                    if (bDaclPresent)
                    {
                        for (int i = 0; i < originalAcl.AceCount; i++)
                        {
                            if (!PInvokeHelper.GetAce(acl, i, out ace))
                            {
                                WriteLog("Can not get ace.");
                                return false;
                            }
                            PInvokeHelper.ACE_HEADER aceHeader = (PInvokeHelper.ACE_HEADER)Marshal.PtrToStructure(ace, typeof(PInvokeHelper.ACE_HEADER));

                            if (!PInvokeHelper.AddAce(newAcl, PInvokeHelper.ACL_REVISION, uint.MaxValue, ace, aceHeader.AceSize))
                            {
                                WriteLog("Can not add ace.");
                                return false;
                            }
                        }
                    }
                    else
                        WriteLog("The DACL is not present.");

                    // The new ACE grants the listed standard and desktop rights and is appended
                    // after the copied ACEs. DeleteAceFromDesktop later looks for an ACE for this
                    // SID whose mask equals DESKTOP_ALL.
                    if (!PInvokeHelper.AddAccessAllowedAce(newAcl, PInvokeHelper.ACL_REVISION,
                        PInvokeHelper.ACCESS_MASK.DELETE | PInvokeHelper.ACCESS_MASK.READ_CONTROL | PInvokeHelper.ACCESS_MASK.WRITE_DAC | PInvokeHelper.ACCESS_MASK.WRITE_OWNER |
                        PInvokeHelper.ACCESS_MASK.DESKTOP_READOBJECTS | PInvokeHelper.ACCESS_MASK.DESKTOP_CREATEWINDOW | PInvokeHelper.ACCESS_MASK.DESKTOP_CREATEMENU |
                        PInvokeHelper.ACCESS_MASK.DESKTOP_HOOKCONTROL | PInvokeHelper.ACCESS_MASK.DESKTOP_JOURNALRECORD | PInvokeHelper.ACCESS_MASK.DESKTOP_JOURNALPLAYBACK |
                        PInvokeHelper.ACCESS_MASK.DESKTOP_ENUMERATE | PInvokeHelper.ACCESS_MASK.DESKTOP_WRITEOBJECTS | PInvokeHelper.ACCESS_MASK.DESKTOP_SWITCHDESKTOP, psid))
                    {
                        WriteLog("Can not add ace to dacl.");
                        return false;
                    }

                    // with the existing ACEs, insert the new ACE into the DACL. 
                    PInvokeHelper.SECURITY_DESCRIPTOR tempSd = (PInvokeHelper.SECURITY_DESCRIPTOR)Marshal.PtrToStructure(psdNew, typeof(PInvokeHelper.SECURITY_DESCRIPTOR));
                    if (!PInvokeHelper.SetSecurityDescriptorDacl(ref tempSd, true, newAcl, false))
                    {
                        WriteLog("Failed to Set a new DACL for the security descriptor....");
                        return false;
                    }
                    Marshal.StructureToPtr(tempSd, psdNew, true);
                    // set the new security descriptor for the desktop. 
                    if (!PInvokeHelper.SetUserObjectSecurity(hdesk, ref si, psdNew))
                    {
                        WriteLog("Failed to Set the new security descriptor for the desktop....");
                        return false;
                    }
                    return true;
                }
                finally
                {
                    // Buffers are freed on every path before the mutex is released.
                    if (newAcl != IntPtr.Zero)
                        Marshal.FreeHGlobal(newAcl);

                    if (psd != IntPtr.Zero)
                        Marshal.FreeHGlobal(psd);

                    if (psdNew != IntPtr.Zero)
                        Marshal.FreeHGlobal(psdNew);

                    hWinstationMutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Prefixes each message with the local time before passing it to the extended log.
        /// </summary>
        static void WriteLog(string message)
        {
            LogExecution.WriteLogExtended(string.Format("{0}: {1}", DateTime.Now, message));
        }

        // this function only delete the ACE we added previously, not all ACEs for this user.
        private static bool DeleteAceFromWindowStation(IntPtr hwinsta, IntPtr psid)
        {
            // Rebuilds the window station DACL without the two ACEs that AddAceToWindowStation
            // appended. It scans backwards from the last ACE, since those ACEs were appended at
            // the end. A match needs an access-allowed ACE for the same SID whose mask and flags
            // equal one of the two pairs used when adding. When no DACL or no match is found, the
            // descriptor is left unchanged and true is returned.
            bool bDaclPresent = false;
            bool bSuccess = false;

            int lengthSD = 0;
            int aclInfoSize = 0;

            IntPtr acl = IntPtr.Zero;
            IntPtr psd = IntPtr.Zero;
            IntPtr ace = IntPtr.Zero;

            PInvokeHelper.SECURITY_INFORMATION si = PInvokeHelper.SECURITY_INFORMATION.DACL_SECURITY_INFORMATION;

            IntPtr newAcl = IntPtr.Zero;
            IntPtr psdNew = IntPtr.Zero;

            WriteLog("Start DeleteAceFromWindowStation()");

            using (Mutex winstaMutex = new Mutex(false, GLOBAL_MUTEX_NAME_WINSTATION))
            {
                // we need the mutex here because we are about to manipulate the window station. 
                if (!winstaMutex.WaitOne(MUTEX_WAIT_TIMEOUT))
                {
                    WriteLog("Cannot acquire mutex after 1 minutes.");
                    return false;
                }

                try
                {
                    if (!PInvokeHelper.GetUserObjectSecurity(hwinsta, ref si, psd, aclInfoSize, ref lengthSD))  // If the buffer was too small, lpnLengthNeeded receives the required buffer size and the last error value is ERROR_INSUFFICIENT_BUFFER.
                    {
                        if (Marshal.GetLastWin32Error() == PInvokeHelper.ERROR_INSUFFICIENT_BUFFER)
                        {

                            psd = Marshal.AllocHGlobal(lengthSD);
                            if (psd == IntPtr.Zero)
                            {
                                WriteLog("Can not alloc buffer for SECURITY_DESCRIPTOR.");
                                return false;
                            }

                            aclInfoSize = lengthSD;
                            if (!PInvokeHelper.GetUserObjectSecurity(hwinsta, ref si, psd, aclInfoSize, ref lengthSD))
                            {
                                WriteLog("Not able to get user object security.");
                                return false;
                            }
                        }
                        else
                        {
                            WriteLog("First try to GetUserObjectSecurity does not return expect error.");
                            return false;
                        }
                    }
                    else
                    {
                        WriteLog("This should be never enter...");
                        return false;
                    }

                    // acl points into psd. The search loop and RemoveACEs both read ACEs from
                    // there, so psd is freed only in finally.
                    if (!PInvokeHelper.GetSecurityDescriptorDacl(psd, out bDaclPresent, ref acl, out bSuccess))
                    {
                        WriteLog("Can not GetSecurityDescriptorDacl from psd.");
                        return false;
                    }

                    PInvokeHelper.ACL originalAcl = (PInvokeHelper.ACL)Marshal.PtrToStructure(acl, typeof(PInvokeHelper.ACL));
                    WriteLog("Before delete: windows statation acl size is " + originalAcl.AclSize + ", ace count is: " + originalAcl.AceCount);
                    
                    if (bDaclPresent)
                    {
                        List<int> toBeRemovedIndexs = new List<int>();

                        // Stops once two indexes are collected, so older ACEs for the same SID
                        // earlier in the list are kept. Indexes are collected highest first.
                        for (int i = originalAcl.AceCount - 1; i > -1  && toBeRemovedIndexs.Count < 2 ; i--)  // ** reverse order
                        {
                            if (!PInvokeHelper.GetAce(acl, i, out ace))
                            {
                                WriteLog("Can not get ace.");
                                return false;
                            }

                            PInvokeHelper.ACE_HEADER aceHeader = (PInvokeHelper.ACE_HEADER)Marshal.PtrToStructure(ace, typeof(PInvokeHelper.ACE_HEADER));
                            if (aceHeader.AceType == PInvokeHelper.ACCESS_ALLOWED_ACE_TYPE)
                            {
                                PInvokeHelper.ACCESS_ALLOWED_ACE tempAce = (PInvokeHelper.ACCESS_ALLOWED_ACE)Marshal.PtrToStructure(ace, typeof(PInvokeHelper.ACCESS_ALLOWED_ACE));
                                IntPtr pCurrentSid = (IntPtr)((long)ace + (long)Marshal.OffsetOf(typeof(PInvokeHelper.ACCESS_ALLOWED_ACE), "SidStart"));
                                // The SID is compared in place, at the SidStart offset inside the
                                // ACE.
                                if (PInvokeHelper.EqualSid(pCurrentSid, psid))
                                {
                                    if (tempAce.Mask == PInvokeHelper.GENERIC_ACCESS &&
                                        tempAce.Header.AceFlags == (PInvokeHelper.CONTAINER_INHERIT_ACE | PInvokeHelper.INHERIT_ONLY_ACE | PInvokeHelper.OBJECT_INHERIT_ACE)
                                       ||
                                        tempAce.Mask == PInvokeHelper.WINSTA_ALL &&
                                        tempAce.Header.AceFlags == (PInvokeHelper.NO_PROPAGATE_INHERIT_ACE)
                                        ) { 
                                        WriteLog("Found previous added ace, the index is " + i);
                                        toBeRemovedIndexs.Add(i);
                                    }
                                }

                            }
                        }

                        int toBeRemovedAceCount = toBeRemovedIndexs.Count;

                        if (toBeRemovedAceCount > 0)
                        {
                            // The new ACL shrinks by one added-ACE size per match. For example,
                            // AclSize 172 with two matches of 36 bytes each (12-byte struct,
                            // 28-byte SID) gives 172 - 72 = 100.
                            aclInfoSize = originalAcl.AclSize - ((Marshal.SizeOf(typeof(PInvokeHelper.ACCESS_ALLOWED_ACE)) + PInvokeHelper.GetLengthSid(psid) - (Marshal.SizeOf(typeof(uint)))) * toBeRemovedAceCount);

                            newAcl = Marshal.AllocHGlobal(aclInfoSize);
                            if (newAcl == IntPtr.Zero)
                            {
                                WriteLog("Can not alloc memory for pNewAcl.");
                                return false;
                            }

                            if (!PInvokeHelper.InitializeAcl(newAcl, aclInfoSize, PInvokeHelper.ACL_REVISION))
                            {
                                WriteLog("Can not initialize acl.");
                                return false;
                            }
                            
                            // RemoveACEs copies every ACE that was not matched into newAcl,
                            // keeping their order.
                            if (!RemoveACEs(acl, newAcl, toBeRemovedIndexs))
                            {
                                return false;
                            }

                            originalAcl = (PInvokeHelper.ACL)Marshal.PtrToStructure(newAcl, typeof(PInvokeHelper.ACL));
                            WriteLog("After delete: windows statation acl size is " + originalAcl.AclSize + ", ace count is: " + originalAcl.AceCount);


                            /* BEGIN */
                            psdNew = Marshal.AllocHGlobal(lengthSD);
                            // psdNew is sized from the lengthSD read at the start and only holds
                            // an initialized descriptor that will point at newAcl.
                            if (psdNew == IntPtr.Zero)
                            {
                                WriteLog("Can not alloc buffer for SECURITY_DESCRIPTOR.");
                                return false;
                            }
                            if (!PInvokeHelper.InitializeSecurityDescriptor(psdNew, PInvokeHelper.SECURITY_DESCRIPTOR_REVISION))
                            {
                                WriteLog("Can not InitializeSecurityDescriptor for psdNew. The error is: " + Marshal.GetLastWin32Error());
                                return false;
                            }

                            // set the reduced DACL for the security descriptor. 
                            PInvokeHelper.SECURITY_DESCRIPTOR tempSd = (PInvokeHelper.SECURITY_DESCRIPTOR)Marshal.PtrToStructure(psdNew, typeof(PInvokeHelper.SECURITY_DESCRIPTOR));

                            if (!PInvokeHelper.SetSecurityDescriptorDacl(ref tempSd, true, newAcl, false))
                            {
                                WriteLog("Failed to Set a new DACL for the security descriptor. The error is: "+Marshal.GetLastWin32Error());
                                return false;
                            }
                            Marshal.StructureToPtr(tempSd, psdNew, true);
                            // set the new security descriptor for the window station. 

                            if (!PInvokeHelper.SetUserObjectSecurity(hwinsta, ref si, psdNew))
                            {
                                WriteLog("Failed to Set the new security descriptor for the window station. The error is: " + Marshal.GetLastWin32Error());
                                return false;
                            }
                            /* END */
                        }

                    }
                    // Also reached when no DACL is present or nothing matched; both count as
                    // success.
                    return true;
                }
                finally
                {
                    // Buffers are freed only after the new descriptor has been applied, and before
                    // the mutex is released.
                    if (psd != IntPtr.Zero)
                        Marshal.FreeHGlobal(psd);

                    if (psdNew != IntPtr.Zero)
                        Marshal.FreeHGlobal(psdNew);

                    if (newAcl != IntPtr.Zero)
                        Marshal.FreeHGlobal(newAcl);

                    winstaMutex.ReleaseMutex();
                }
            }
            
        }

        // ** sourceAcl's ace is rejected if its index is in the beRemovedIndex
        private static bool RemoveACEs(IntPtr sourceAcl, IntPtr desAcl, List<int> beRemovedIndex)
        {
            // Copies each ACE of sourceAcl into desAcl in order, skipping the indexes listed in
            // beRemovedIndex. desAcl must already be initialized and large enough, since AddAce at
            // uint.MaxValue appends each entry. For example, with AceCount 6 and indexes {5, 4},
            // ACEs 0 to 3 are copied. pSid holds a pointer to each ACE, not to a SID.
            var pSid = IntPtr.Zero;
            List<int> indexes = beRemovedIndex;

            PInvokeHelper.ACL originalAcl = (PInvokeHelper.ACL)Marshal.PtrToStructure(sourceAcl, typeof(PInvokeHelper.ACL));
            for (int i = 0; i < originalAcl.AceCount; i++)
            {
                // Contains scans the list on each call, which stays cheap because the callers pass
                // at most two indexes.
                if (!indexes.Contains(i))
                {
                    if (!PInvokeHelper.GetAce(sourceAcl, i, out pSid))
                    {
                        WriteLog("Can not get ace.");
                        return false;
                    }

                    PInvokeHelper.ACE_HEADER aceHeader = (PInvokeHelper.ACE_HEADER)Marshal.PtrToStructure(pSid, typeof(PInvokeHelper.ACE_HEADER));

                    if (!PInvokeHelper.AddAce(desAcl, PInvokeHelper.ACL_REVISION, uint.MaxValue, pSid, aceHeader.AceSize))
                    {
                        WriteLog("Can not add ace.");
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Desktop counterpart of DeleteAceFromWindowStation, run under the desktop mutex. It scans
        /// from the end for one access-allowed ACE with the same SID and a mask equal to
        /// DESKTOP_ALL. It removes that ACE with RemoveACEs and writes the reduced DACL back. When
        /// no DACL or no such ACE is found, nothing changes and true is returned.
        /// </summary>
        private static bool DeleteAceFromDesktop(IntPtr hdesk, IntPtr psid)
        {
            bool bDaclPresent = false;
            bool bSuccess = false;

            int lengthSD = 0;
            int aclInfoSize = 0;

            IntPtr acl = IntPtr.Zero;
            IntPtr psd = IntPtr.Zero;
            IntPtr ace = IntPtr.Zero;

            PInvokeHelper.SECURITY_INFORMATION si = PInvokeHelper.SECURITY_INFORMATION.DACL_SECURITY_INFORMATION;

            IntPtr newAcl = IntPtr.Zero;
            IntPtr psdNew = IntPtr.Zero;

            WriteLog("Start DeleteAceFromDesktop()");

            using (Mutex desktopMutex = new Mutex(false, GLOBAL_MUTEX_NAME_DESKTOP))
            {
                // we need the mutex here because we are about to manipulate the desktop. 
                if (!desktopMutex.WaitOne(MUTEX_WAIT_TIMEOUT))
                {
                    WriteLog("Cannot acquire mutex after 1 minutes.");
                    return false;
                }

                try
                {
                    if (!PInvokeHelper.GetUserObjectSecurity(hdesk, ref si, psd, aclInfoSize, ref lengthSD))  // If the buffer was too small, lpnLengthNeeded receives the required buffer size and the last error value is ERROR_INSUFFICIENT_BUFFER.
                    {
                        if (Marshal.GetLastWin32Error() == PInvokeHelper.ERROR_INSUFFICIENT_BUFFER)
                        {

                            psd = Marshal.AllocHGlobal(lengthSD);
                            if (psd == IntPtr.Zero)
                            {
                                WriteLog("Can not alloc buffer for SECURITY_DESCRIPTOR.");
                                return false;
                            }

                            aclInfoSize = lengthSD;
                            if (!PInvokeHelper.GetUserObjectSecurity(hdesk, ref si, psd, aclInfoSize, ref lengthSD))
                            {
                                WriteLog("Not able to get user object security.");
                                return false;
                            }
                        }
                        else
                        {
                            WriteLog("First try to GetUserObjectSecurity does not return expect error.");
                            return false;
                        }
                    }
                    else
                    {
                        WriteLog("This should be never enter...");
                        return false;
                    }

                    if (!PInvokeHelper.GetSecurityDescriptorDacl(psd, out bDaclPresent, ref acl, out bSuccess))
                    {
                        WriteLog("Can not GetSecurityDescriptorDacl from psd.");
                        return false;
                    }

                    PInvokeHelper.ACL originalAcl = (PInvokeHelper.ACL)Marshal.PtrToStructure(acl, typeof(PInvokeHelper.ACL));
                    WriteLog("Before delete: desktop acl size is " + originalAcl.AclSize + ", ace count is: " + originalAcl.AceCount);
                    
                    if (bDaclPresent)
                    {
                        List<int> toBeRemovedIndexs = new List<int>();

                        // The loop ends at the first match from the end, so at most one ACE is
                        // removed.
                        for (int i = originalAcl.AceCount - 1; i > -1 && toBeRemovedIndexs.Count < 1; i--)
                        {
                            if (!PInvokeHelper.GetAce(acl, i, out ace))
                            {
                                WriteLog("Can not get ace.");
                                return false;
                            }

                            PInvokeHelper.ACE_HEADER aceHeader = (PInvokeHelper.ACE_HEADER)Marshal.PtrToStructure(ace, typeof(PInvokeHelper.ACE_HEADER));
                            if (aceHeader.AceType == PInvokeHelper.ACCESS_ALLOWED_ACE_TYPE)
                            {
                                PInvokeHelper.ACCESS_ALLOWED_ACE tempAce = (PInvokeHelper.ACCESS_ALLOWED_ACE)Marshal.PtrToStructure(ace, typeof(PInvokeHelper.ACCESS_ALLOWED_ACE));
                                IntPtr pCurrentSid = (IntPtr)((long)ace + (long)Marshal.OffsetOf(typeof(PInvokeHelper.ACCESS_ALLOWED_ACE), "SidStart"));
                                if (PInvokeHelper.EqualSid(pCurrentSid, psid))
                                {
                                    if (tempAce.Mask == PInvokeHelper.DESKTOP_ALL)
                                    {
                                        WriteLog("Found previous added ace, the index is " + i);
                                        toBeRemovedIndexs.Add(i);
                                    }
                                }
                            }
                        }

                        int toBeRemovedAceCount = toBeRemovedIndexs.Count;

                        if (toBeRemovedAceCount > 0)
                        {
                            // Shrinks the ACL by one added-ACE size; with the 36-byte example that
                            // is AclSize minus 36.
                            aclInfoSize = originalAcl.AclSize - ((Marshal.SizeOf(typeof(PInvokeHelper.ACCESS_ALLOWED_ACE)) + PInvokeHelper.GetLengthSid(psid) - (Marshal.SizeOf(typeof(uint)))) * toBeRemovedAceCount);

                            newAcl = Marshal.AllocHGlobal(aclInfoSize);
                            if (newAcl == IntPtr.Zero)
                            {
                                WriteLog("Can not alloc memory for pNewAcl.");
                                return false;
                            }

                            if (!PInvokeHelper.InitializeAcl(newAcl, aclInfoSize, PInvokeHelper.ACL_REVISION))
                            {
                                WriteLog("Can not initialize acl.");
                                return false;
                            }

                            if (!RemoveACEs(acl, newAcl, toBeRemovedIndexs))
                            {
                                return false;
                            }

                            originalAcl = (PInvokeHelper.ACL)Marshal.PtrToStructure(newAcl, typeof(PInvokeHelper.ACL));
                            WriteLog("After delete: desktop acl size is " + originalAcl.AclSize + ", ace count is: " + originalAcl.AceCount);



                            /* BEGIN */
                            psdNew = Marshal.AllocHGlobal(lengthSD);
                            if (psdNew == IntPtr.Zero)
                            {
                                WriteLog("Can not alloc buffer for SECURITY_DESCRIPTOR.");
                                return false;
                            }
                            if (!PInvokeHelper.InitializeSecurityDescriptor(psdNew, PInvokeHelper.SECURITY_DESCRIPTOR_REVISION))
                            {
                                WriteLog("Can not InitializeSecurityDescriptor for psdNew. The error is: " + Marshal.GetLastWin32Error());
                                return false;
                            }

                            // set the reduced DACL for the security descriptor. 
                            PInvokeHelper.SECURITY_DESCRIPTOR tempSd = (PInvokeHelper.SECURITY_DESCRIPTOR)Marshal.PtrToStructure(psdNew, typeof(PInvokeHelper.SECURITY_DESCRIPTOR));

                            if (!PInvokeHelper.SetSecurityDescriptorDacl(ref tempSd, true, newAcl, false))
                            {
                                WriteLog("Failed to Set a new DACL for the security descriptor. The error is: " + Marshal.GetLastWin32Error());
                                return false;
                            }
                            Marshal.StructureToPtr(tempSd, psdNew, true);
                            // set the new security descriptor for the desktop. 

                            if (!PInvokeHelper.SetUserObjectSecurity(hdesk, ref si, psdNew))
                            {
                                WriteLog("Failed to Set the new security descriptor for the window station. The error is: " + Marshal.GetLastWin32Error());
                                return false;
                            }
                            /* END */
                        }

                    }
                    return true;
                }
                finally
                {
                    if (psd != IntPtr.Zero)
                        Marshal.FreeHGlobal(psd);

                    if (psdNew != IntPtr.Zero)
                        Marshal.FreeHGlobal(psdNew);

                    if (newAcl != IntPtr.Zero)
                        Marshal.FreeHGlobal(newAcl);

                    // Released after all buffers are freed, matching the successful WaitOne above.
                    desktopMutex.ReleaseMutex();
                }
            }
        }
    }
}
