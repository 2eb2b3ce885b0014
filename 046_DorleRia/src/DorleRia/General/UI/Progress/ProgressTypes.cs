/*
 * Progress display styles, implicitly numbered 0 to 2; default(ProgressTypes) is Dialog.
 */
namespace DorleRia.General.UI.Progress
{
    public enum ProgressTypes
    {        
        Dialog,
        Status,
        DoubleDialog
    }
}
