using Quest.Toad.SAPHana.Doe.Common.Enums;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Doe.SAPHana.FTIndex
{
    /// <summary>
    /// Интерфейс - свойства индекса
    /// </summary>
    public interface IIndexProperties
    {
        /// <summary>
        /// Колонки индекса
        /// </summary>
        IndexColumnsList IndexColumns { get; }

        /// <summary>
        /// Data access object used by the index properties; it is settable so callers can supply it
        /// after construction.
        /// </summary>
        ITrl Trl { get; set; }

        /// <summary>
        /// Index kind from the shared index type enum, read only through this interface.
        /// </summary>
        EnumIndexType IndexType { get; }
    }
}
