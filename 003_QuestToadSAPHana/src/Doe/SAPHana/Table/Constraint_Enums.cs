using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Table
{
    #region CONSTRAINT ENUMS

    /// <summary>
    /// Правило ключа
    /// </summary>
    public enum ConstraintRuleEnum
    {
        /// <summary>
        /// Отсутствует
        /// </summary>
        [GlobalizedName("NONE")]
        NONE,

        /// <summary>
        /// Обновление
        /// </summary>
        [GlobalizedName("UPDATE")]
        UPDATE,

        /// <summary>
        /// Удаление
        /// </summary>
        [GlobalizedName("DELETE")]
        DELETE
    };

    /// <summary>
    /// Тип ограничения для внешнего ключа
    /// </summary>
    public enum ConstraintTypeEnum
    {
        /// <summary>
        /// Первичный ключ
        /// </summary>
        [GlobalizedName("Primary Key")]
        PRIMARYKEY,

        /// <summary>
        /// Внешний ключ
        /// </summary>
        [GlobalizedName("Foreign Key")]
        FOREIGNKEY,

        /// <summary>
        /// Уникальный
        /// </summary>
        [GlobalizedName("Unique")]
        UNIQUE
    };

    /// <summary>
    /// Действия при удалении
    /// </summary>
    public enum Delete_Action
    {
        /// <summary>
        /// Нет действия
        /// </summary>
        [GlobalizedName("NO ACTION")]
        NO_ACTION,

        /// <summary>
        /// Ограничение
        /// </summary>
        [GlobalizedName("RESTRICT")]
        RESTRICT,

        /// <summary>
        /// с каскадом
        /// </summary>
        [GlobalizedName("CASCADE")]
        CASCADE,

        /// <summary>
        /// Задать по умолчанию
        /// </summary>
        [GlobalizedName("SET DEFAULT")]
        SET_DEFAULT,

        /// <summary>
        /// Задать пустым
        /// </summary>
        [GlobalizedName("SET NULL")]
        SET_NULL
    };
    
    /// <summary>
    /// Действия при обновлении
    /// </summary>
    public enum Update_Action    
    {
        /// <summary>
        /// Нет действия
        /// </summary>
        [GlobalizedName("NO ACTION")]
        NO_ACTION,

        /// <summary>
        /// Ограничение
        /// </summary>
        [GlobalizedName("RESTRICT")]
        RESTRICT,

        /// <summary>
        /// Каскад
        /// </summary>
        [GlobalizedName("CASCADE")]
        CASCADE,

        /// <summary>
        /// Задать по умолчанию
        /// </summary>
        [GlobalizedName("SET DEFAULT")]
        SET_DEFAULT,

        /// <summary>
        /// Задать пустым
        /// </summary>
        [GlobalizedName("SET NULL")]
        SET_NULL
    };

    #endregion
}
