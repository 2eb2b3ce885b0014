using System;

namespace Quest.Toad.SAPHana.Doe.Base.Form
{
    /// <summary>
    /// Метод обработки события - "клавиша нажата"
    /// </summary>
    /// <param name="source">Источник</param>
    /// <param name="arg">Аргумент</param>
    public delegate void KeyPressedEventHandler(object source, EventArgs arg);
}
