/*
 * Propagation choice with Serial as 0, so an unset value is Serial.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Enums
{
    public enum DbmsMviewParallelismEnum
    {
        [GlobalizedName("Serial Propagation")]
        Serial = 0,
        
        [GlobalizedName("Parallel propagation")]
        Parallel
    }
}
