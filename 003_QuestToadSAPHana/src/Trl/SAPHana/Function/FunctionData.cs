/*
 * Holds no state; an empty placeholder type for function-related data.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.Function
{
    public class FunctionData
    {
        public FunctionData()
        {
        }
    }
}
