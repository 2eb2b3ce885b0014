// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData
{
    /// <summary>The plain conversion: the value when it already has the type, else Convert.ChangeType (null when that fails).</summary>
    public partial class DefaultFastConversion : IFastConversion
    {
        public virtual object Convert(object value, Type type)
        {
            if (value == null || value == DBNull.Value || type == null || type.IsInstanceOfType(value)) return value;
            try { return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture); }
            catch (Exception) { return null; }
        }
    }
}
