using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Utilities.Load
{
    /// <summary>The LUW LOAD utility dialog.</summary>
    public class LoadTableLUW : BaseUtilForm
    {
    }
}
