// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Trl
{
    public enum InitiallyEnum
    {
        Immediate, Deferred,
        IMMEDIATE = Immediate, DEFERRED = Deferred
    }
}
