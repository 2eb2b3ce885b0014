using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAPHana.Doe.Common.Enums
{
    /// <summary>
    /// Настройа On/Off
    /// </summary>
    public enum EnumOnOff
    {
        /// <summary>
        /// Включить
        /// </summary>
        [GlobalizedName("On")]
        On=1,

        /// <summary>
        /// Выключить
        /// </summary>
        [GlobalizedName("Off")]
        Off=2
    }
}
