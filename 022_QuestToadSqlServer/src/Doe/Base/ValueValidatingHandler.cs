using System.ComponentModel;

namespace Quest.Toad.SqlServer.Doe.Base
{
    /// <summary>
    /// Checks (and may change) a value about to be set on a property of an editor object; returns
    /// the error text, or null when the value is fine.
    /// </summary>
    public delegate string ValueValidatingHandler(object sender, string propName, ref object valueActual, object valueOld, CancelEventArgs cancelEventArgs);
}
