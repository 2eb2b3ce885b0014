// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.EMail
{
    /// <summary>Sends mail through the system's mail client. No mail client is installed here: Logon fails.</summary>
    public partial class Mapi
    {
        public enum ReturnValue { Success = 0, Cancel = 1, Failure = 2, LoginFailure = 3 }

        public ReturnValue ErrorValue { get; private set; }
        public string Error { get { return ErrorValue == ReturnValue.Success ? string.Empty : "No mail client is available (" + ErrorValue + ")."; } }
        public bool Logon(IntPtr parentWindow) { ErrorValue = ReturnValue.LoginFailure; return false; }
        public void Logoff() { }
        public void Reset() { ErrorValue = ReturnValue.Success; }
        public void SetSender(string name, string address) { }
        public void AddRecip(string address, string name, bool copy) { }
        public void Attach(string file) { }
        public bool Send(string subject, string text) { ErrorValue = ReturnValue.Failure; return false; }
    }
}
