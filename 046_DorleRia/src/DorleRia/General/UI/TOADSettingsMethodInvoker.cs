/*
 * Delegate that takes an ICNSPLSettings object and returns nothing.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI
{
    public delegate void TOADSettingsMethodInvoker( ICNSPLSettings plsettings );
}
