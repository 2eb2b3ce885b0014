/*
 * Validation callback that can replace the actual value through its ref parameter and receives
 * CancelEventArgs.
 */
using System.ComponentModel;

namespace Quest.Toad.SAPHana.Doe.Utils
{
    public delegate string ValidateValue(object oSender, string sValueName, 
        ref object oValueActual, object oValueOld, CancelEventArgs cancelEventArgs);
}
