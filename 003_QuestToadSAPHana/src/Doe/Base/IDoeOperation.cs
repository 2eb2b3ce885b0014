using System.Collections.Generic;

namespace Quest.Toad.SAPHana.Doe.Base
{
    /// <summary>
    /// Базовый интерфейс для операций DOE
    /// </summary>
    public interface IDoeOperation
    {
        /// <summary>
        /// Получить сообщения
        /// </summary>
        IEnumerable<ErrorInfo> GetErrorMessageList();

        /// <summary>
        /// Получить текст запроса на создание
        /// </summary>
        string GetCreateSql();

        /// <summary>
        /// Получить текст запроса на редактирование
        /// </summary>
        string GetAlterSql();

        /// <summary>
        /// Получить текст запроса на удаление
        /// </summary>
        string GetDropSql();
    }
}
