/*
 * Declares CommandTypeEnum: Enable, Disable and Regenerate, with Enable as the default.
 */
using System.Windows.Forms;

namespace Quest.Toad.DB2.Doe.Mask
{    
    #region mask enums

    public enum CommandTypeEnum
    {
        Enable,
        Disable,
        Regenerate
    }

    #endregion
}
