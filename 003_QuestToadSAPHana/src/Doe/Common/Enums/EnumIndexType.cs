using System.ComponentModel;
using Quest.Common.Attributes;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAPHana.Doe.Common.Enums
{
    /// <summary>
    /// Тип индекса
    /// </summary>
    public enum EnumIndexType
    {
        /// <summary>
        /// НЕТ индекса
        /// </summary>
        [GlobalizedName("HEAP")]
        [ScriptString("HEAP")]
        Heap,

        /// <summary>
        /// Кластерный индекс
        /// </summary>
        [GlobalizedName("Clustered")]
        [ScriptString("CLUSTERED")]
        Clustered,

        /// <summary>
        /// Не кластерный индекс
        /// </summary>
        [GlobalizedName("Nonclustered")]
        [ScriptString("NONCLUSTERED")]
        Nonclustered,

        /// <summary>
        /// XML индекс
        /// </summary>
        [GlobalizedName("XML")]
        [Browsable(false)]
        XML,

        /// <summary>
        /// Spatial индекс
        /// </summary>
        [Browsable(false)]
        [GlobalizedName("Spatial")]
        [ScriptString("SPATIAL")]
        Spatial,

        /// <summary>
        /// Columstore индекс
        /// </summary>
        [Browsable(false)]
        [GlobalizedName("Columnstore")]
        [ScriptString("NONCLUSTERED COLUMNSTORE")]
        Columnstore = 6
    }
}
