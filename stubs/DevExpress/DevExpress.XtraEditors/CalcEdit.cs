// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraEditors
{
    /// <summary>A numeric editor with a calculator drop-down, over the spin editor (a WinForms NumericUpDown).</summary>
    public class CalcEdit : SpinEdit
    {
    }
}
