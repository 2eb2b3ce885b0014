// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Trl;

namespace Quest.Toad.Dov
{
    /// <summary>The Data tab of a table: its rows in a grid.</summary>
    public partial class TableDataViewControl : BaseGridViewControl
    {
    }
}
