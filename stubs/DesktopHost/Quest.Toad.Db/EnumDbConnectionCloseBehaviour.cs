// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    public enum EnumDbConnectionCloseBehaviour
    {
        CloseNormal, CloseForce, CloseLost, Default = CloseNormal, Close = CloseNormal, ForceClosed = CloseForce, INCLUDE_VIP_TIMEOUT = CloseLost + 1
    }
}
