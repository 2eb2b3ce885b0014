// Stand-in for NJFLib controls (not served): only the members the parts call.
using System;
using System.Collections.Generic;
using System.Data;

namespace NJFLib.Controls
{
    public enum VisualStyles { Mozilla, XP, Win9x, DoubleDots, Lines, Toad, /* SAP ASE/SA part (010): */ Explorer, NET, Office2003,
    // names the DB2 plug-in uses
    Default, }
}
