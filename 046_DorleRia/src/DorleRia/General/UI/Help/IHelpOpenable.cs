namespace DorleRia.General.UI.Help
{
    using System.Windows.Forms;

    using DorleRia.General.SysInterfaces;
}
