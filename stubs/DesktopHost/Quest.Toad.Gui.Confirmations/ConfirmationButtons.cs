// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Gui.Confirmations
{
    public enum ConfirmationButtons { OK, OKCancel, OkRetryCancel, YesNo, YesNoCancel, RetryCancel, None, Yes = 0x100, No = 0x200, Ok = OK, OkOnly = OK,
        // Oracle part (052):
        MB_OK = OK, OKOnly = OK, YesNoCustomized = YesNo,
        // hub client part (019):
        Close = OK,
        // names the DB2 plug-in uses
        RetryAbort, }
}
