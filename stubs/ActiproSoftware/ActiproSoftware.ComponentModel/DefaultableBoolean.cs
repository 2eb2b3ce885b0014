// Stand-in for ActiproSoftware UIStudio/SyntaxEditor (not served): only the members the parts call.
using System;
using System.Collections.Generic;
using System.Data;

namespace ActiproSoftware.ComponentModel
{
    public enum DefaultableBoolean { Default, True, False }
}
